using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Mvc.Testing;

namespace RallaTro.IO.GraphQL.Tests;

/// <summary>
/// The example host in memory, on its own copy of the example's data file, with a client that keeps
/// its cookies.
/// </summary>
public sealed class ExampleHost : IDisposable
{
    public const string Home = "33333333-0000-0000-0000-000000000001";
    public const string About = "33333333-0000-0000-0000-000000000002";
    public const string Team = "33333333-0000-0000-0000-000000000003";
    public const string Contact = "33333333-0000-0000-0000-000000000004";
    public const string Logo = "33333333-0000-0000-0000-000000000006";
    public const string Unknown = "33333333-0000-0000-0000-0000000000ff";
    public const string PageType = "22222222-0000-0000-0000-000000000002";
    public const string Anna = "66666666-0000-0000-0000-000000000001";
    public const string Ben = "66666666-0000-0000-0000-000000000002";
    public const string LogoBlob = "88888888-0000-0000-0000-000000000001";

    private readonly WebApplicationFactory<Program> _factory = new();

    public ExampleHost()
    {
        Client = _factory.CreateClient();
    }

    public HttpClient Client { get; }

    public async Task<HttpResponseMessage> Post(string query) => await Client.PostAsJsonAsync("/graphql", new { query });

    /// <summary>The response's data; fails when the response has errors.</summary>
    public async Task<JsonElement> Data(string query)
    {
        var root = await Root(query);
        Assert.False(root.TryGetProperty("errors", out var errors), errors.ToString());
        return root.GetProperty("data");
    }

    /// <summary>The message of the response's first error.</summary>
    public async Task<string?> Error(string query) =>
        (await Root(query)).GetProperty("errors")[0].GetProperty("message").GetString();

    /// <summary>The whole response: data and errors.</summary>
    public async Task<JsonElement> Root(string query) =>
        JsonDocument.Parse(await (await Post(query)).Content.ReadAsStringAsync()).RootElement;

    public static string?[] Names(JsonElement list) => list.EnumerateArray().Select(e => e.GetProperty("name").GetString()).ToArray();

    public void Dispose() => _factory.Dispose();

}
