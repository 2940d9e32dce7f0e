// Stand-in for the CMS core's data access: each class works over the in-memory DataStore.
using RallaTro.IO.Data.Access.Abstractions;
using RallaTro.IO.Data.DataModels;
using RallaTro.IO.Data.Enums;

namespace RallaTro.IO.Data.Access;

public class NodeAccess : INodeAccess
{
    private readonly DataStore _store;

    public NodeAccess(DataStore store)
    {
        _store = store;
    }

    public NodeDataModel Create(string name, Guid nodeTypeId, Guid parentId, TypeEnum type)
    {
        var node = new NodeDataModel
        {
            Id = Guid.NewGuid(),
            ParentId = parentId,
            Name = name,
            NodeTypeId = nodeTypeId,
            IsMedia = type == TypeEnum.Media,
            SortOrder = _store.Nodes.Where(n => n.ParentId == parentId).Select(n => n.SortOrder + 1).DefaultIfEmpty(0).Max()
        };
        _store.Nodes.Add(node);
        return node;
    }

    public NodeVersionDataModel? CreateVersion(Guid nodeId, string culture)
    {
        var language = _store.Language(culture);
        if (language == null || GetById(nodeId) == null)
        {
            return null;
        }

        var version = new NodeVersionDataModel
        {
            Id = Guid.NewGuid(),
            NodeId = nodeId,
            LanguageId = language.Id,
            Created = DateTime.UtcNow,
            LastChange = DateTime.UtcNow,
            VersionNumber = _store.VersionsOf(nodeId, false).Select(v => v.VersionNumber + 1).DefaultIfEmpty(1).Max()
        };
        _store.Versions.Add(version);
        return version;
    }

    public void Save(NodeVersionDataModel version)
    {
        foreach (var field in version.Fields.Where(f => f.Id == Guid.Empty))
        {
            field.Id = Guid.NewGuid();
        }
        version.LastChange = DateTime.UtcNow;
    }

    public void SetPublishState(Guid versionId, bool published)
    {
        var version = GetVersion(versionId);
        if (version != null)
        {
            version.IsPublished = published;
        }
    }

    public NodeDataModel? GetById(Guid id) => _store.Nodes.FirstOrDefault(n => n.Id == id);

    public NodeVersionDataModel? GetVersion(Guid versionId) => _store.Versions.FirstOrDefault(v => v.Id == versionId);

    public void Delete(Guid nodeId, Guid userId)
    {
        var node = GetById(nodeId);
        if (node != null)
        {
            node.IsDeleted = true;
        }
    }

    public void RemoveVersion(Guid nodeId, Guid versionId, Guid userId) =>
        _store.Versions.RemoveAll(v => v.NodeId == nodeId && v.Id == versionId);

    public IEnumerable<NodeDataModel> GetRelatedNodesByFieldName(Guid id, string fieldName) => _store.RelatedNodes(id, fieldName, false);
}

public class NodePublicAccess : INodePublicAccess
{
    private readonly DataStore _store;

    public NodePublicAccess(DataStore store)
    {
        _store = store;
    }

    public NodeDataModel? GetById(Guid id) => _store.Nodes.FirstOrDefault(n => n.Id == id);

    public IEnumerable<NodeDataModel> GetChildren(Guid parentId) => Live(n => n.ParentId == parentId);

    public IEnumerable<NodeDataModel> GetChildren(Guid parentId, TypeEnum type) =>
        Live(n => n.ParentId == parentId && n.IsMedia == (type == TypeEnum.Media));

    public IEnumerable<NodeDataModel> GetByNodeTypeId(Guid nodeTypeId) => Live(n => n.NodeTypeId == nodeTypeId);

    public NodeDataModel? GetAncestor(Guid id) => GetById(GetById(id)?.ParentId ?? Guid.Empty);

    public NodeDataModel? GetAncestorByNodeTypeId(Guid id, Guid nodeTypeId) => Ancestors(id).FirstOrDefault(n => n.NodeTypeId == nodeTypeId);

    public NodeDataModel? GetAncestorByName(Guid id, string name) => Ancestors(id).FirstOrDefault(n => n.Name == name);

    public IEnumerable<NodeVersionDataModel> GetUnMappedVersions(Guid nodeId, string? culture)
    {
        var language = culture == null ? null : _store.Language(culture);
        return _store.VersionsOf(nodeId, true).Where(v => culture == null || v.LanguageId == language?.Id).OrderBy(v => v.VersionNumber).ToList();
    }

    public NodeVersionDataModel? GetLatestUnmappedVersion(Guid nodeId, string? culture) => GetUnMappedVersions(nodeId, culture).LastOrDefault();

    public IEnumerable<NodeDataModel> GetRelatedNodesByFieldName(Guid id, string fieldName) => _store.RelatedNodes(id, fieldName, true);

    public Guid GetBlobId(Guid mediaId, int versionNumber, string? culture)
    {
        var versions = GetUnMappedVersions(mediaId, culture);
        var version = versionNumber == -1 ? versions.LastOrDefault() : versions.FirstOrDefault(v => v.VersionNumber == versionNumber);
        return version?.Fields.SelectMany(f => DataStore.ExtractIds(f.Value)).FirstOrDefault(id => _store.Blobs.Any(b => b.Id == id)) ?? Guid.Empty;
    }

    private IEnumerable<NodeDataModel> Live(Func<NodeDataModel, bool> filter) =>
        _store.Nodes.Where(n => !n.IsDeleted && filter(n)).OrderBy(n => n.SortOrder).ToList();

    private IEnumerable<NodeDataModel> Ancestors(Guid id)
    {
        for (var node = GetAncestor(id); node != null; node = GetAncestor(node.Id))
        {
            yield return node;
        }
    }
}

public class NodeTypeAccess : INodeTypeAccess
{
    private readonly DataStore _store;

    public NodeTypeAccess(DataStore store)
    {
        _store = store;
    }

    public NodeTypeDataModel? GetById(Guid id, bool flag = false) => _store.NodeTypes.FirstOrDefault(t => t.Id == id);
}

public class UserAccess : IUserAccess
{
    private readonly DataStore _store;

    public UserAccess(DataStore store)
    {
        _store = store;
    }

    public UserDataModel? GetById(Guid id, bool flag = false) => _store.Users.FirstOrDefault(u => u.Id == id);

    public UserDataModel? GetByEmail(string? email) =>
        _store.Users.FirstOrDefault(u => u.Email.Equals(email, StringComparison.OrdinalIgnoreCase));

    public void SaveFields(Guid userId, List<UserFieldDataModel> fields)
    {
        var user = GetById(userId);
        if (user == null)
        {
            return;
        }

        foreach (var field in fields)
        {
            var stored = user.Fields.FirstOrDefault(f => f.FieldId == field.FieldId);
            if (stored != null)
            {
                stored.Value = field.Value;
            }
            else
            {
                field.Id = Guid.NewGuid();
                field.UserId = userId;
                user.Fields.Add(field);
            }
        }
    }
}

public class UserTypeAccess : IUserTypeAccess
{
    private readonly DataStore _store;

    public UserTypeAccess(DataStore store)
    {
        _store = store;
    }

    public UserTypeDataModel? GetById(Guid id) => _store.UserTypes.FirstOrDefault(t => t.Id == id);
}

public class GroupAccess : IGroupAccess
{
    private readonly DataStore _store;

    public GroupAccess(DataStore store)
    {
        _store = store;
    }

    public GroupDataModel? GetById(Guid id) => _store.Groups.FirstOrDefault(g => g.Id == id);
}

public class GroupUserAccess : IGroupUserAccess
{
    private readonly DataStore _store;

    public GroupUserAccess(DataStore store)
    {
        _store = store;
    }

    public IEnumerable<GroupUserDataModel> GetByUserId(Guid userId) => _store.GroupUsers.Where(g => g.UserId == userId).ToList();
}

public class BlobAccess : IBlobAccess
{
    private readonly DataStore _store;

    public BlobAccess(DataStore store)
    {
        _store = store;
    }

    public BlobDataModel? GetById(Guid id, bool flag = false) => _store.Blobs.FirstOrDefault(b => b.Id == id);
}

public class RelationAccess : IRelationAccess
{
    private readonly DataStore _store;

    public RelationAccess(DataStore store)
    {
        _store = store;
    }

    public List<Guid> ExtractUUIDs(string? value) => DataStore.ExtractIds(value);

    /// <summary>A relation for each user or node whose field values name id.</summary>
    public IEnumerable<RelationDataModel> GetByTarget(Guid id) =>
        _store.Users.Where(u => u.Fields.Any(f => ExtractUUIDs(f.Value).Contains(id))).Select(u => u.Id)
            .Concat(_store.Nodes.Where(n => _store.VersionsOf(n.Id, false).Any(v => v.Fields.Any(f => ExtractUUIDs(f.Value).Contains(id)))).Select(n => n.Id))
            .Select(sourceId => new RelationDataModel { SourceId = sourceId }).ToList();
}

public class SettingsPublicAccess : ISettingsPublicAccess
{
    private readonly DataStore _store;

    public SettingsPublicAccess(DataStore store)
    {
        _store = store;
    }

    public SettingsDataModel? GetByName(string name) => _store.Settings.FirstOrDefault(s => s.Name == name);
}
