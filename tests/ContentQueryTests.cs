using System.Text.Json;
using static RallaTro.IO.GraphQL.Tests.ExampleHost;

namespace RallaTro.IO.GraphQL.Tests;

public class ContentQueryTests : IDisposable
{
    private readonly ExampleHost _host = new();

    public void Dispose() => _host.Dispose();

    [Fact]
    public async Task ContentById_ServesTheNodeWithItsType_AndNullForAnUnknownId()
    {
        var data = await _host.Data($$"""
            { content(id: "{{About}}") { id name sortOrder nodeTypeId nodeType { id name sortOrder } }
            dataset(id: "{{Contact}}") { name } unknown: content(id: "{{Unknown}}") { id } }
            """);

        var content = data.GetProperty("content");
        Assert.Equal(About, content.GetProperty("id").GetString());
        Assert.Equal("About", content.GetProperty("name").GetString());
        Assert.Equal(0, content.GetProperty("sortOrder").GetInt32());
        Assert.Equal(PageType, content.GetProperty("nodeTypeId").GetString());
        Assert.Equal("Page", content.GetProperty("nodeType").GetProperty("name").GetString());
        Assert.Equal("Contact", data.GetProperty("dataset").GetProperty("name").GetString());
        Assert.Equal(JsonValueKind.Null, data.GetProperty("unknown").ValueKind);
    }

    [Fact]
    public async Task RootListsAndContentByType_LeaveOutDeletedNodes_AndSplitContentFromMedia()
    {
        var data = await _host.Data($$"""
            { contents { name } medias { name } media(id: "{{Logo}}") { name }
            contentByType(id: "{{PageType}}") { name } }
            """);

        Assert.Equal(new[] { "Home" }, Names(data.GetProperty("contents")));
        Assert.Equal(new[] { "Logo" }, Names(data.GetProperty("medias")));
        Assert.Equal("Logo", data.GetProperty("media").GetProperty("name").GetString());
        Assert.Equal(new[] { "About", "Team", "Contact" }, Names(data.GetProperty("contentByType")));
    }

    [Fact]
    public async Task ChildrenAndParents_FollowTheTree_AndTakeTheNearestAncestorThatFits()
    {
        var data = await _host.Data($$"""
            { home: content(id: "{{Home}}") { children { name } parent { name } }
            team: content(id: "{{Team}}") { parent { name } parentByName(name: "Home") { name }
              parentByTypeId(nodeTypeId: "{{PageType}}") { name } missing: parentByName(name: "Nowhere") { name } } }
            """);

        Assert.Equal(new[] { "About", "Contact" }, Names(data.GetProperty("home").GetProperty("children")));
        Assert.Equal(JsonValueKind.Null, data.GetProperty("home").GetProperty("parent").ValueKind);
        var team = data.GetProperty("team");
        Assert.Equal("About", team.GetProperty("parent").GetProperty("name").GetString());
        Assert.Equal("Home", team.GetProperty("parentByName").GetProperty("name").GetString());
        Assert.Equal("About", team.GetProperty("parentByTypeId").GetProperty("name").GetString());
        Assert.Equal(JsonValueKind.Null, team.GetProperty("missing").ValueKind);
    }

    [Fact]
    public async Task Versions_ArePublishedOnes_InTheLanguageGiven()
    {
        var data = await _host.Data($$"""
            { about: content(id: "{{About}}") { versions { versionNumber fields { value fieldType { name } } } latestVersion { versionNumber } }
            home: content(id: "{{Home}}") { all: versions { versionNumber } german: versions(language: "de-DE") { versionNumber language { culture name } }
              latestVersion(language: "en-US") { versionNumber } } }
            """);

        var about = data.GetProperty("about");
        var version = Assert.Single(about.GetProperty("versions").EnumerateArray());
        Assert.Equal(1, version.GetProperty("versionNumber").GetInt32());
        Assert.Equal("About us", version.GetProperty("fields")[0].GetProperty("value").GetString());
        Assert.Equal("title", version.GetProperty("fields")[0].GetProperty("fieldType").GetProperty("name").GetString());
        Assert.Equal(1, about.GetProperty("latestVersion").GetProperty("versionNumber").GetInt32());
        var home = data.GetProperty("home");
        Assert.Equal(2, home.GetProperty("all").GetArrayLength());
        var german = Assert.Single(home.GetProperty("german").EnumerateArray());
        Assert.Equal("de-DE", german.GetProperty("language").GetProperty("culture").GetString());
        Assert.Equal(1, home.GetProperty("latestVersion").GetProperty("versionNumber").GetInt32());
    }

    [Fact]
    public async Task RepeatableComponents_AreReadFromTheFieldsJsonValue()
    {
        // Fields whose value is not a JSON array fail their repeatableComponents, so errors are expected.
        var data = (await _host.Root($$"""
            { content(id: "{{About}}") { latestVersion { fields { fieldType { name }
            repeatableComponents { id nodeType { name } fields { value fieldType { name } } } } } } }
            """)).GetProperty("data");

        var field = data.GetProperty("content").GetProperty("latestVersion").GetProperty("fields").EnumerateArray()
            .Single(f => f.GetProperty("fieldType").GetProperty("name").GetString() == "components");
        var component = Assert.Single(field.GetProperty("repeatableComponents").EnumerateArray());
        Assert.Equal("Teaser", component.GetProperty("nodeType").GetProperty("name").GetString());
        Assert.Equal("Meet the team", component.GetProperty("fields")[0].GetProperty("value").GetString());
        Assert.Equal("heading", component.GetProperty("fields")[0].GetProperty("fieldType").GetProperty("name").GetString());
    }

    [Fact]
    public async Task FieldRelations_ResolveTheIdsInOrder_DroppingUnknownAndDeletedOnes()
    {
        async Task<Dictionary<string, JsonElement>> AboutFields() => (await _host.Data($$"""
            { content(id: "{{About}}") { latestVersion { fields { fieldType { name }
            relationsContent { name } relationsMedia { name } relationsUsers { name } blobs { id } } } } }
            """)).GetProperty("content").GetProperty("latestVersion").GetProperty("fields").EnumerateArray()
            .ToDictionary(f => f.GetProperty("fieldType").GetProperty("name").GetString()!);

        var fields = await AboutFields();
        Assert.Equal(new[] { "Contact", "Team" }, Names(fields["related"].GetProperty("relationsContent")));
        Assert.Equal(new[] { "Logo" }, Names(fields["related"].GetProperty("relationsMedia")));
        Assert.Equal(new[] { "Ben Writer", "Anna Admin" }, Names(fields["author"].GetProperty("relationsUsers")));
        Assert.Equal(LogoBlob, Assert.Single(fields["image"].GetProperty("blobs").EnumerateArray()).GetProperty("id").GetString());

        await _host.Data($$"""mutation { deleteContent(content: { nodeId: "{{Contact}}" }) }""");
        Assert.Equal(new[] { "Team" }, Names((await AboutFields())["related"].GetProperty("relationsContent")));
    }

    [Fact]
    public async Task RelatedNodesAndUsers_AreThoseWhoseValuesNameTheNode()
    {
        var data = await _host.Data($$"""
            { team: content(id: "{{Team}}") { relatedNodesByFieldName(fieldName: "related") { name }
              other: relatedNodesByFieldName(fieldName: "author") { name } latestVersion { relationsUsers { name } } }
            about: content(id: "{{About}}") { relationsUsers { name } } }
            """);

        var team = data.GetProperty("team");
        Assert.Equal(new[] { "About" }, Names(team.GetProperty("relatedNodesByFieldName")));
        Assert.Empty(Names(team.GetProperty("other")));
        Assert.Equal(new[] { "Ben Writer" }, Names(team.GetProperty("latestVersion").GetProperty("relationsUsers")));
        Assert.Equal(new[] { "Anna Admin" }, Names(data.GetProperty("about").GetProperty("relationsUsers")));
    }
}
