// Stand-in for the CMS core's database and its registration: the data is loaded once from a JSON
// file and kept in memory, so changes last until the process ends.
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using RallaTro.IO.Data.Access;
using RallaTro.IO.Data.Access.Abstractions;
using RallaTro.IO.Data.Access.Pipelines.NodeVersionFetched;
using RallaTro.IO.Data.Access.Pipelines.UserFetched;
using RallaTro.IO.Data.DataModels;
using RallaTro.IO.Data.Index.Services;
using RallaTro.IO.Data.Repositories;
using RallaTro.IO.HttpContextExtensions;

namespace RallaTro.IO.Data;

public class DataStore
{
    public List<LanguageDataModel> Languages { get; set; } = new();
    public List<NodeTypeDataModel> NodeTypes { get; set; } = new();
    public List<NodeDataModel> Nodes { get; set; } = new();
    public List<NodeVersionDataModel> Versions { get; set; } = new();
    public List<UserTypeDataModel> UserTypes { get; set; } = new();
    public List<UserDataModel> Users { get; set; } = new();
    public List<GroupDataModel> Groups { get; set; } = new();
    public List<GroupUserDataModel> GroupUsers { get; set; } = new();
    public List<BlobDataModel> Blobs { get; set; } = new();
    public List<SettingsDataModel> Settings { get; set; } = new();

    public static DataStore Load(string dataFile) =>
        JsonSerializer.Deserialize<DataStore>(File.ReadAllText(dataFile), new JsonSerializerOptions(JsonSerializerDefaults.Web))!;

    /// <summary>Every GUID written in the value, in order.</summary>
    public static List<Guid> ExtractIds(string? value) =>
        value == null ? new() : Regex.Matches(value, "[0-9a-fA-F]{8}-([0-9a-fA-F]{4}-){3}[0-9a-fA-F]{12}").Select(m => Guid.Parse(m.Value)).ToList();

    public LanguageDataModel? Language(string culture) =>
        Languages.FirstOrDefault(l => l.Culture.Equals(culture, StringComparison.OrdinalIgnoreCase));

    public IEnumerable<NodeTypeFieldDataModel> NodeTypeFields(Guid nodeTypeId) =>
        NodeTypes.Where(t => t.Id == nodeTypeId).SelectMany(t => t.Groups).SelectMany(g => g.Fields);

    public IEnumerable<NodeVersionDataModel> VersionsOf(Guid nodeId, bool publishedOnly) =>
        Versions.Where(v => v.NodeId == nodeId && (v.IsPublished || !publishedOnly));

    /// <summary>The nodes whose field named fieldName names id; the public view reads published versions of live nodes.</summary>
    public IEnumerable<NodeDataModel> RelatedNodes(Guid id, string fieldName, bool publicView) =>
        Nodes.Where(n => !(publicView && n.IsDeleted) && VersionsOf(n.Id, publicView).Any(v => v.Fields.Any(f =>
            NodeTypeFields(n.NodeTypeId).Any(t => t.Id == f.FieldId && t.Name == fieldName) && ExtractIds(f.Value).Contains(id)))).ToList();
}

public static class DataServiceCollectionExtensions
{
    /// <summary>Registers the data layer over the data in dataFile.</summary>
    public static IServiceCollection AddRallaTroData(this IServiceCollection services, string dataFile)
    {
        services.AddSingleton(_ => DataStore.Load(dataFile));
        services.AddSingleton<INodeAccess, NodeAccess>();
        services.AddSingleton<INodePublicAccess, NodePublicAccess>();
        services.AddSingleton<INodeTypeAccess, NodeTypeAccess>();
        services.AddSingleton<IUserAccess, UserAccess>();
        services.AddSingleton<IUserTypeAccess, UserTypeAccess>();
        services.AddSingleton<IGroupAccess, GroupAccess>();
        services.AddSingleton<IGroupUserAccess, GroupUserAccess>();
        services.AddSingleton<IBlobAccess, BlobAccess>();
        services.AddSingleton<IRelationAccess, RelationAccess>();
        services.AddSingleton<ISettingsPublicAccess, SettingsPublicAccess>();
        services.AddSingleton<NodeRepository>();
        services.AddSingleton<NodeTypeRepository>();
        services.AddSingleton<NodeTypeFieldRepository>();
        services.AddSingleton<UserTypeFieldRepository>();
        services.AddSingleton<LanguageRepository>();
        services.AddSingleton<SearchService>();
        services.AddSingleton<NodeVersionFetchedExecutor>();
        services.AddSingleton<UserFetchedExecutor>();
        services.AddScoped<HttpContextStorageService>();
        return services;
    }
}
