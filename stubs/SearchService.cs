// Stand-in for the CMS core's search index: a scan of the in-memory DataStore, ignoring case.
using RallaTro.IO.Data.DataModels;

namespace RallaTro.IO.Data.Index.Services;

public class SearchService
{
    private readonly DataStore _store;

    public SearchService(DataStore store)
    {
        _store = store;
    }

    /// <summary>Live nodes whose name or published values contain the query, of the given node types when any are given.</summary>
    public IEnumerable<NodeDataModel> Search(string? query, List<string>? nodeTypeIds, bool flag) =>
        _store.Nodes.Where(n => !n.IsDeleted && OfType(n.NodeTypeId, nodeTypeIds) &&
            (Contains(n.Name, query) || _store.VersionsOf(n.Id, true).Any(v => v.Fields.Any(f => Contains(f.Value, query))))).ToList();

    /// <summary>Users whose name, e-mail or values contain the query, of the given user types when any are given.</summary>
    public IEnumerable<UserDataModel> SearchUser(string? query, List<string>? userTypeIds) =>
        _store.Users.Where(u => OfType(u.UserTypeId, userTypeIds) &&
            (Contains(u.Name, query) || Contains(u.Email, query) || u.Fields.Any(f => Contains(f.Value, query)))).ToList();

    private static bool OfType(Guid typeId, List<string>? typeIds) =>
        typeIds == null || typeIds.Count == 0 || typeIds.Contains(typeId.ToString(), StringComparer.OrdinalIgnoreCase);

    private static bool Contains(string? value, string? query) =>
        value?.Contains(query ?? "", StringComparison.OrdinalIgnoreCase) == true;
}
