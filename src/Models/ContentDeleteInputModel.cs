/*
 * Carries the node Id of the content that deleteContent removes.
 */
namespace RallaTro.IO.GraphQL.Models;

public class ContentDeleteInputModel
{
    public Guid NodeId { get; set; }
}
