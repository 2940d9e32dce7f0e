/*
 * Exercises the content mutations end to end: each test sends a mutation through the example host,
 * then reads its result or a follow-up query to see what changed in the stored data. Several tests
 * also check the error message returned for an unknown id. The three constants name records beside
 * those shared from ExampleHost. xUnit builds a new instance, and so a new host, for each test and
 * disposes it afterwards.
 */
using System.Text.Json;
using static RallaTro.IO.GraphQL.Tests.ExampleHost;

namespace RallaTro.IO.GraphQL.Tests;

public class ContentMutationTests : IDisposable
{
    private const string AboutDraft = "44444444-0000-0000-0000-000000000004";
    private const string AboutPublished = "44444444-0000-0000-0000-000000000003";
    private const string ImageType = "22222222-0000-0000-0000-000000000004";

    private readonly ExampleHost _host = new();

    public void Dispose() => _host.Dispose();

    [Fact]
    public async Task CreateContent_PublishesAVersionWithTheFieldsItsTypeHas()
    {
        // The colour value is sent but does not come back: the single field read later is title,
        // so values for field names the chosen node type lacks are dropped.
        var data = await _host.Data($$"""
            mutation { createContent(content: { name: "News", language: "en-US", parentId: "{{Home}}", nodeTypeId: "{{PageType}}",
              isPublished: true, fields: [{ name: "title", value: "Latest news" }, { name: "colour", value: "red" }] }) { id } }
            """);
        var id = data.GetProperty("createContent").GetProperty("id").GetString();

        data = await _host.Data($$"""
            { content(id: "{{id}}") { parent { name } versions { language { culture } fields { value fieldType { name } } } }
              contentByType(id: "{{PageType}}") { name } }
            """);
        var version = Assert.Single(data.GetProperty("content").GetProperty("versions").EnumerateArray());
        Assert.Equal("en-US", version.GetProperty("language").GetProperty("culture").GetString());
        var field = Assert.Single(version.GetProperty("fields").EnumerateArray());
        Assert.Equal("Latest news", field.GetProperty("value").GetString());
        Assert.Equal("title", field.GetProperty("fieldType").GetProperty("name").GetString());
        Assert.Equal("Home", data.GetProperty("content").GetProperty("parent").GetProperty("name").GetString());
        // News comes after the three pages of that type the host starts with.
        Assert.Equal(new[] { "About", "Team", "Contact", "News" }, Names(data.GetProperty("contentByType")));
    }

    [Fact]
    public async Task CreateContent_OfTypeMedia_IsAMedia_AndStaysUnpublishedUnlessAsked()
    {
        // No isPublished is sent, so the new version stays a draft, and Banner's latestVersion
        // reads null below.
        await _host.Data($$"""
            mutation { createContent(content: { name: "Banner", language: "en-US", parentId: "00000000-0000-0000-0000-000000000000",
              nodeTypeId: "{{ImageType}}", type: "Media", fields: [{ name: "file", value: "{{LogoBlob}}" }] }) { id } }
            """);

        var data = await _host.Data("{ medias { name latestVersion { id } } contents { name } }");
        Assert.Equal(new[] { "Logo", "Banner" }, Names(data.GetProperty("medias")));
        Assert.Equal(JsonValueKind.Null, data.GetProperty("medias")[1].GetProperty("latestVersion").ValueKind);
        // contents still lists only Home, so a node created with type Media shows up among medias
        // and not among contents.
        Assert.Equal(new[] { "Home" }, Names(data.GetProperty("contents")));
    }

    [Fact]
    public async Task CreateContentVersion_IsNumberedAfterTheOthers_AndPublishedWhenAsked()
    {
        var data = await _host.Data($$"""
            mutation { createContentVersion(content: { nodeId: "{{About}}", language: "de-DE", isPublished: true,
              fields: [{ name: "title", value: "Über uns" }] }) { versions(language: "de-DE") { versionNumber fields { value } } } }
            """);

        var version = Assert.Single(data.GetProperty("createContentVersion").GetProperty("versions").EnumerateArray());
        // About's versions are 1 (AboutPublished) and 2 (AboutDraft, as the publish test shows).
        // The first de-DE version is therefore numbered 3: numbering follows the node's existing
        // versions, not the language's.
        Assert.Equal(3, version.GetProperty("versionNumber").GetInt32());
        Assert.Equal("Über uns", version.GetProperty("fields")[0].GetProperty("value").GetString());
        // Error returns the message of the request's error. It equals the resolver's exception
        // text because the module passes exception messages through to the client.
        Assert.Equal("Content not found", await _host.Error($$"""
            mutation { createContentVersion(content: { nodeId: "{{Unknown}}", language: "de-DE" }) { id } }
            """));
    }

    [Fact]
    public async Task SaveContentVersion_StoresTheValues()
    {
        var data = await _host.Data($$"""
            mutation { saveContentVersion(version: { versionId: "{{AboutPublished}}", fields: [{ name: "title", value: "About RallaTro" }] }) {
              latestVersion { fields { value } } } }
            """);

        // latestVersion reads the saved value straight back, so the change is already visible in
        // the mutation's own response.
        Assert.Equal("About RallaTro", data.GetProperty("saveContentVersion").GetProperty("latestVersion").GetProperty("fields")[0].GetProperty("value").GetString());
        Assert.Equal("Cannot find version Id: " + Unknown, await _host.Error($$"""
            mutation { saveContentVersion(version: { versionId: "{{Unknown}}", fields: [] }) { id } }
            """));
    }

    [Fact]
    public async Task PublishAndUnpublish_MoveTheVersionInAndOutOfThePublicView()
    {
        var data = await _host.Data($$"""
            mutation { publishContentVersion(version: { versionId: "{{AboutDraft}}" }) { latestVersion { versionNumber } versions { id } } }
            """);
        // Once published, AboutDraft becomes the latest version (2) and versions lists both.
        // Unpublishing it again below makes version 1 the latest.
        Assert.Equal(2, data.GetProperty("publishContentVersion").GetProperty("latestVersion").GetProperty("versionNumber").GetInt32());
        Assert.Equal(2, data.GetProperty("publishContentVersion").GetProperty("versions").GetArrayLength());

        data = await _host.Data($$"""
            mutation { unpublishContentVersion(version: { versionId: "{{AboutDraft}}" }) { latestVersion { versionNumber } } }
            """);
        Assert.Equal(1, data.GetProperty("unpublishContentVersion").GetProperty("latestVersion").GetProperty("versionNumber").GetInt32());
    }

    [Fact]
    public async Task DeleteContentVersion_RemovesTheVersion()
    {
        var data = await _host.Data($$"""
            mutation { deleteContentVersion(version: { versionId: "{{AboutPublished}}" }) { versions { id } } }
            """);

        // The count is zero, not one: AboutDraft still exists but is unpublished, and versions
        // lists published ones only, so the list is empty once the published version is removed.
        Assert.Equal(0, data.GetProperty("deleteContentVersion").GetProperty("versions").GetArrayLength());
    }

    [Fact]
    public async Task DeleteContent_TakesTheNodeOutOfEveryList()
    {
        var data = await _host.Data($$"""
            mutation { deleteContent(content: { nodeId: "{{Contact}}" }) }
            """);
        Assert.True(data.GetProperty("deleteContent").GetBoolean());

        data = await _host.Data($$"""
            { content(id: "{{Home}}") { children { name } } contentByType(id: "{{PageType}}") { name } search(query: "write to us") { name } }
            """);
        // Deleting Contact removes it from Home's children, from the node-type list and from the
        // search results alike.
        Assert.Equal(new[] { "About" }, Names(data.GetProperty("content").GetProperty("children")));
        Assert.Equal(new[] { "About", "Team" }, Names(data.GetProperty("contentByType")));
        Assert.Empty(Names(data.GetProperty("search")));
        Assert.Equal("Cannot find content Id: " + Unknown, await _host.Error($$"""
            mutation { deleteContent(content: { nodeId: "{{Unknown}}" }) }
            """));
    }
}
