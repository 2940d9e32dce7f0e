// Stand-in for the CMS core's data models: only the members that the GraphQL module reads or sets,
// plus the ids that the stand-in's own lookups need.
namespace RallaTro.IO.Data.DataModels;

public class NodeDataModel
{
    public Guid Id { get; set; }
    public Guid ParentId { get; set; }
    public string Name { get; set; } = null!;
    public int SortOrder { get; set; }
    public Guid NodeTypeId { get; set; }
    public bool IsMedia { get; set; }
    public bool IsDeleted { get; set; }
}

public class NodeVersionDataModel
{
    public Guid Id { get; set; }
    public Guid NodeId { get; set; }
    public Guid LanguageId { get; set; }
    public DateTime Created { get; set; }
    public DateTime LastChange { get; set; }
    public int VersionNumber { get; set; }
    public bool IsPublished { get; set; }
    public List<NodeFieldDataModel> Fields { get; set; } = new();
}

public class NodeFieldDataModel
{
    public Guid Id { get; set; }
    public Guid VersionId { get; set; }
    public Guid FieldId { get; set; }
    public string? Value { get; set; }
    public string? FinalValue { get; set; }
    public int SortOrder { get; set; }
    public Guid? DataSetRowId { get; set; }
}

public class NodeTypeDataModel
{
    public Guid Id { get; set; }
    public string Name { get; set; } = null!;
    public int SortOrder { get; set; }
    public List<NodeTypeGroupDataModel> Groups { get; set; } = new();
}

public class NodeTypeGroupDataModel
{
    public List<NodeTypeFieldDataModel> Fields { get; set; } = new();
}

public class NodeTypeFieldDataModel
{
    public Guid Id { get; set; }
    public string Name { get; set; } = null!;
    public string Type { get; set; } = null!;
}

public class RepeatableComponentsDataModel
{
    public Guid Id { get; set; }
    public Guid NodeTypeId { get; set; }
    public List<RepeatableComponentFieldDataModel> Fields { get; set; } = new();
}

public class RepeatableComponentFieldDataModel
{
    public Guid FieldId { get; set; }
    public string? Value { get; set; }
}

public class UserDataModel
{
    public Guid Id { get; set; }
    public string Name { get; set; } = null!;
    public string Email { get; set; } = null!;
    public Guid UserTypeId { get; set; }
    public string? AccessPermissions { get; set; }
    public List<UserFieldDataModel> Fields { get; set; } = new();
}

public class UserFieldDataModel
{
    public Guid Id { get; set; }
    public Guid FieldId { get; set; }
    public Guid UserId { get; set; }
    public string? Value { get; set; }
    public string? FinalValue { get; set; }
}

public class UserTypeDataModel
{
    public Guid Id { get; set; }
    public List<UserTypeGroupDataModel> Groups { get; set; } = new();
}

public class UserTypeGroupDataModel
{
    public List<UserTypeFieldDataModel> Fields { get; set; } = new();
}

public class UserTypeFieldDataModel
{
    public Guid Id { get; set; }
    public string Name { get; set; } = null!;
    public string Type { get; set; } = null!;
}

public class GroupDataModel
{
    public Guid Id { get; set; }
    public string Name { get; set; } = null!;
    public string? AccessPermissions { get; set; }
}

public class GroupUserDataModel
{
    public Guid GroupId { get; set; }
    public Guid UserId { get; set; }
}

public class LanguageDataModel
{
    public Guid Id { get; set; }
    public string Culture { get; set; } = null!;
    public string Name { get; set; } = null!;
}

public class BlobDataModel
{
    public Guid Id { get; set; }
    public string Type { get; set; } = null!;
    public string FileExtension { get; set; } = null!;
    public string? Data { get; set; }
    public string? Url { get; set; }
}

public class SettingsDataModel
{
    public Guid Id { get; set; }
    public string Name { get; set; } = null!;
    public string? Value { get; set; }
}

public class RelationDataModel
{
    public Guid SourceId { get; set; }
}
