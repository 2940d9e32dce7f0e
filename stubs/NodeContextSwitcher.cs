// Stand-in for the CMS core's node context: sets the current node of the request for as long as
// the switcher lives, then puts back the previous one.
using RallaTro.IO.HttpContextExtensions;

namespace RallaTro.IO.Data.Access.ContextSwitchers;

public sealed class NodeContextSwitcher : IDisposable
{
    private readonly HttpContextStorageService? _storage;
    private readonly Guid? _previousNodeId;

    public NodeContextSwitcher(HttpContextStorageService? storage, Guid nodeId)
    {
        _storage = storage;
        _previousNodeId = storage?.CurrentNodeId;
        if (storage != null)
        {
            storage.CurrentNodeId = nodeId;
        }
    }

    public void Dispose()
    {
        if (_storage != null)
        {
            _storage.CurrentNodeId = _previousNodeId;
        }
    }
}
