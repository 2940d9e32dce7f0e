// Stand-in for the CMS core's repositories: lookups by id over the in-memory DataStore.
using RallaTro.IO.Data.DataModels;

namespace RallaTro.IO.Data.Repositories;

public class NodeRepository
{
    private readonly DataStore _store;

    public NodeRepository(DataStore store)
    {
        _store = store;
    }

    public NodeDataModel? GetById(Guid id) => _store.Nodes.FirstOrDefault(n => n.Id == id);
}

public class NodeTypeRepository
{
    private readonly DataStore _store;

    public NodeTypeRepository(DataStore store)
    {
        _store = store;
    }

    public NodeTypeDataModel? GetById(Guid id) => _store.NodeTypes.FirstOrDefault(t => t.Id == id);
}

public class NodeTypeFieldRepository
{
    private readonly DataStore _store;

    public NodeTypeFieldRepository(DataStore store)
    {
        _store = store;
    }

    public NodeTypeFieldDataModel? GetById(Guid id) =>
        _store.NodeTypes.SelectMany(t => t.Groups).SelectMany(g => g.Fields).FirstOrDefault(f => f.Id == id);
}

public class UserTypeFieldRepository
{
    private readonly DataStore _store;

    public UserTypeFieldRepository(DataStore store)
    {
        _store = store;
    }

    public UserTypeFieldDataModel? GetById(Guid id) =>
        _store.UserTypes.SelectMany(t => t.Groups).SelectMany(g => g.Fields).FirstOrDefault(f => f.Id == id);
}

public class LanguageRepository
{
    private readonly DataStore _store;

    public LanguageRepository(DataStore store)
    {
        _store = store;
    }

    public LanguageDataModel? GetById(Guid id) => _store.Languages.FirstOrDefault(l => l.Id == id);
}
