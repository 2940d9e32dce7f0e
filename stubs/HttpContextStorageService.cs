// Stand-in for the CMS core's per-request storage: holds the node that the request works on.
namespace RallaTro.IO.HttpContextExtensions;

public class HttpContextStorageService
{
    public Guid? CurrentNodeId { get; set; }
}
