// Stand-in for the CMS core's data access contracts: only the members that the GraphQL module calls.
using RallaTro.IO.Data.DataModels;
using RallaTro.IO.Data.Enums;

namespace RallaTro.IO.Data.Access.Abstractions;

/// <summary>Back-office access: sees every version, published or not.</summary>
public interface INodeAccess
{
    NodeDataModel Create(string name, Guid nodeTypeId, Guid parentId, TypeEnum type);
    NodeVersionDataModel? CreateVersion(Guid nodeId, string culture);
    void Save(NodeVersionDataModel version);
    void SetPublishState(Guid versionId, bool published);
    NodeDataModel? GetById(Guid id);
    NodeVersionDataModel? GetVersion(Guid versionId);
    void Delete(Guid nodeId, Guid userId);
    void RemoveVersion(Guid nodeId, Guid versionId, Guid userId);
    IEnumerable<NodeDataModel> GetRelatedNodesByFieldName(Guid id, string fieldName);
}

/// <summary>Public access: sees published versions only.</summary>
public interface INodePublicAccess
{
    NodeDataModel? GetById(Guid id);
    IEnumerable<NodeDataModel> GetChildren(Guid parentId);
    IEnumerable<NodeDataModel> GetChildren(Guid parentId, TypeEnum type);
    IEnumerable<NodeDataModel> GetByNodeTypeId(Guid nodeTypeId);
    NodeDataModel? GetAncestor(Guid id);
    NodeDataModel? GetAncestorByNodeTypeId(Guid id, Guid nodeTypeId);
    NodeDataModel? GetAncestorByName(Guid id, string name);
    IEnumerable<NodeVersionDataModel> GetUnMappedVersions(Guid nodeId, string? culture);
    NodeVersionDataModel? GetLatestUnmappedVersion(Guid nodeId, string? culture);
    IEnumerable<NodeDataModel> GetRelatedNodesByFieldName(Guid id, string fieldName);
    Guid GetBlobId(Guid mediaId, int versionNumber, string? culture);
}

public interface INodeTypeAccess
{
    NodeTypeDataModel? GetById(Guid id, bool flag = false);
}

public interface IUserAccess
{
    UserDataModel? GetById(Guid id, bool flag = false);
    UserDataModel? GetByEmail(string? email);
    void SaveFields(Guid userId, List<UserFieldDataModel> fields);
}

public interface IUserTypeAccess
{
    UserTypeDataModel? GetById(Guid id);
}

public interface IGroupAccess
{
    GroupDataModel? GetById(Guid id);
}

public interface IGroupUserAccess
{
    IEnumerable<GroupUserDataModel> GetByUserId(Guid userId);
}

public interface IBlobAccess
{
    BlobDataModel? GetById(Guid id, bool flag = false);
}

public interface IRelationAccess
{
    List<Guid> ExtractUUIDs(string? value);
    IEnumerable<RelationDataModel> GetByTarget(Guid id);
}

public interface ISettingsPublicAccess
{
    SettingsDataModel? GetByName(string name);
}
