/*
 * Checks the blob, blobByMedia, search and setting queries against the data the example host
 * starts with, reading the JSON data that each query returns. xUnit makes a new instance of the
 * class, and so a new ExampleHost, for each test and disposes it afterwards.
 */
using System.Text.Json;
using static RallaTro.IO.GraphQL.Tests.ExampleHost;

namespace RallaTro.IO.GraphQL.Tests;

public class BlobSearchSettingsTests : IDisposable
{
    private readonly ExampleHost _host = new();

    public void Dispose() => _host.Dispose();

    [Fact]
    public async Task Blob_ServesTheStoredBlob_AndNullForAnUnknownId()
    {
        // The alias unknown lets one request ask for blob twice. An id with no stored blob yields
        // null for that field, not an error.
        var data = await _host.Data($$"""
            { blob(id: "{{LogoBlob}}") { id type fileExtension data url } unknown: blob(id: "{{Unknown}}") { id } }
            """);

        var blob = data.GetProperty("blob");
        Assert.Equal("image/png", blob.GetProperty("type").GetString());
        Assert.Equal("png", blob.GetProperty("fileExtension").GetString());
        Assert.Equal("iVBORw0KGgo=", blob.GetProperty("data").GetString());
        Assert.Equal("/media/logo.png", blob.GetProperty("url").GetString());
        Assert.Equal(JsonValueKind.Null, data.GetProperty("unknown").ValueKind);
    }

    [Fact]
    public async Task BlobByMedia_IsTheBlobNamedInTheLatestPublishedVersion_InThatLanguage()
    {
        // Logo resolves only in en-US. The de-DE call and the call for Home both come back as null
        // rather than as errors.
        var data = await _host.Data($$"""
            { logo: blobByMedia(id: "{{Logo}}", language: "en-US") { id } german: blobByMedia(id: "{{Logo}}", language: "de-DE") { id }
              noBlob: blobByMedia(id: "{{Home}}", language: "en-US") { id } }
            """);

        Assert.Equal(LogoBlob, data.GetProperty("logo").GetProperty("id").GetString());
        Assert.Equal(JsonValueKind.Null, data.GetProperty("german").ValueKind);
        Assert.Equal(JsonValueKind.Null, data.GetProperty("noBlob").ValueKind);
    }

    [Fact]
    public async Task Search_MatchesLiveNamesOrPublishedValues_IgnoringCase_OfTheNodeTypesGiven()
    {
        var data = await _host.Data($$"""
            { byValue: search(query: "WELCOME") { name } byName: search(query: "team") { name } draft: search(query: "draft") { name }
              deleted: search(query: "archive") { name } ofType: search(query: "o", nodeTypeIds: ["{{PageType}}"]) { name } }
            """);

        // Assert.Equal on arrays compares element by element, so the order of the matching nodes
        // is checked as well as which ones match. The upper-case WELCOME still finds Home because
        // matching ignores case.
        Assert.Equal(new[] { "Home" }, Names(data.GetProperty("byValue")));
        Assert.Equal(new[] { "About", "Team" }, Names(data.GetProperty("byName")));
        Assert.Empty(Names(data.GetProperty("draft")));
        Assert.Empty(Names(data.GetProperty("deleted")));
        Assert.Equal(new[] { "About", "Team", "Contact" }, Names(data.GetProperty("ofType")));
    }

    [Fact]
    public async Task Setting_IsFoundByName_AndNullForAnUnknownName()
    {
        var data = await _host.Data("""{ setting(name: "siteName") { id name value } unknown: setting(name: "none") { id } }""");

        Assert.Equal("RallaTro demo", data.GetProperty("setting").GetProperty("value").GetString());
        Assert.Equal(JsonValueKind.Null, data.GetProperty("unknown").ValueKind);
    }
}
