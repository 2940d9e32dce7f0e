using System.Text.Json;
using static RallaTro.IO.GraphQL.Tests.ExampleHost;

namespace RallaTro.IO.GraphQL.Tests;

public class UserTests : IDisposable
{
    private readonly ExampleHost _host = new();

    public void Dispose() => _host.Dispose();

    [Fact]
    public async Task AnonymousCall_IsSignedInAsPublicGraphQL()
    {
        var response = await _host.Post("{ me { id } }");

        Assert.Contains(response.Headers, h => h.Key == "Set-Cookie");
        var root = JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
        Assert.Equal("Cannot find user. email: public-graphql", root.GetProperty("errors")[0].GetProperty("message").GetString());
    }

    [Fact]
    public async Task Me_IsTheUserSignedIn_WhoKeepsTheirOwnCookie()
    {
        (await _host.Client.PostAsync("/signin?email=anna@example.com", null)).EnsureSuccessStatusCode();

        var response = await _host.Post("{ me { id } }");
        Assert.DoesNotContain(response.Headers, h => h.Key == "Set-Cookie");
        var me = (await _host.Data("""
            { me { id name email userTypeId permissions groups { name permissions } fields { value fieldType { name type } } } }
            """)).GetProperty("me");
        Assert.Equal(Anna, me.GetProperty("id").GetString());
        Assert.Equal("anna@example.com", me.GetProperty("email").GetString());
        Assert.Equal("content.read,content.write", me.GetProperty("permissions").GetString());
        Assert.Equal(new[] { "Editors", "Readers" }, Names(me.GetProperty("groups")));
        Assert.Equal("", me.GetProperty("groups")[1].GetProperty("permissions").GetString());
        Assert.Equal("Runs the site", me.GetProperty("fields")[0].GetProperty("value").GetString());
        Assert.Equal("bio", me.GetProperty("fields")[0].GetProperty("fieldType").GetProperty("name").GetString());
    }

    [Fact]
    public async Task UserById_ResolvesTheRelationsInItsFields_AndNullForAnUnknownId()
    {
        var data = await _host.Data($$"""
            { user(id: "{{Anna}}") { name relatedNodesByFieldName(fieldName: "author") { name }
                fields { fieldType { name } relationsContent { name } relationsMedia { name } relationsUsers { name } blobs { id } } }
              unknown: user(id: "{{Unknown}}") { id } }
            """);

        var user = data.GetProperty("user");
        Assert.Equal(new[] { "About" }, Names(user.GetProperty("relatedNodesByFieldName")));
        var fields = user.GetProperty("fields");
        Assert.Equal(new[] { "About" }, Names(fields[1].GetProperty("relationsContent")));
        Assert.Equal(new[] { "Ben Writer" }, Names(fields[1].GetProperty("relationsUsers")));
        Assert.Equal(new[] { "Logo" }, Names(fields[2].GetProperty("relationsMedia")));
        Assert.Equal(LogoBlob, fields[2].GetProperty("blobs")[0].GetProperty("id").GetString());
        Assert.Equal(JsonValueKind.Null, data.GetProperty("unknown").ValueKind);
    }

    [Fact]
    public async Task SearchUser_MatchesNameEmailOrValues_IgnoringCase_OfTheUserTypesGiven()
    {
        var data = await _host.Data("""
            { byValue: searchUser(query: "TEAM") { name } byEmail: searchUser(query: "anna@") { name }
              ofType: searchUser(query: "example", userTypeIds: ["55555555-0000-0000-0000-000000000001"]) { name }
              otherType: searchUser(query: "example", userTypeIds: ["55555555-0000-0000-0000-000000000002"]) { name } }
            """);

        Assert.Equal(new[] { "Ben Writer" }, Names(data.GetProperty("byValue")));
        Assert.Equal(new[] { "Anna Admin" }, Names(data.GetProperty("byEmail")));
        Assert.Equal(new[] { "Anna Admin", "Ben Writer" }, Names(data.GetProperty("ofType")));
        Assert.Empty(Names(data.GetProperty("otherType")));
    }

    [Fact]
    public async Task SaveUser_ReplacesTheValuesOfItsTypesFields_AndKeepsTheOthers()
    {
        var data = await _host.Data($$"""
            mutation { saveUser(user: { userId: "{{Ben}}", fields: [{ name: "bio", value: "Edits the news" },
              { name: "avatar", value: "{{LogoBlob}}" }, { name: "shoeSize", value: "44" }] }) { fields { value fieldType { name } } } }
            """);

        var fields = data.GetProperty("saveUser").GetProperty("fields").EnumerateArray()
            .ToDictionary(f => f.GetProperty("fieldType").GetProperty("name").GetString()!, f => f.GetProperty("value").GetString());
        Assert.Equal(new Dictionary<string, string?>
        {
            ["bio"] = "Edits the news",
            ["favourite"] = "44444444-0000-0000-0000-000000000005",
            ["avatar"] = LogoBlob
        }, fields);
        Assert.Equal("Cannot find user with Id: " + Unknown, await _host.Error($$"""
            mutation { saveUser(user: { userId: "{{Unknown}}", fields: [] }) { id } }
            """));
    }

    [Fact]
    public async Task SaveMe_SavesTheSignedInUser()
    {
        (await _host.Client.PostAsync("/signin?email=ben@example.com", null)).EnsureSuccessStatusCode();

        await _host.Data("""mutation { saveMe(user: { fields: [{ name: "bio", value: "Signed in" }] }) { id } }""");

        var user = (await _host.Data($$"""{ user(id: "{{Ben}}") { fields { value } } }""")).GetProperty("user");
        Assert.Equal("Signed in", user.GetProperty("fields")[0].GetProperty("value").GetString());
    }
}
