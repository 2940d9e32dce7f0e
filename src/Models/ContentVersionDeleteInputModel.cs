/*
 * Carries the Id of the version that deleteContentVersion removes.
 */
namespace RallaTro.IO.GraphQL.Models;

public class ContentVersionDeleteInputModel
{
    public Guid VersionId { get; set; }
}
