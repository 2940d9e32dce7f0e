/*
 * Carries the node Id of a media item to delete.
 */
namespace RallaTro.IO.GraphQL.Models;

public class MediaDeleteInputModel
{
    public Guid NodeId { get; set; }
}
