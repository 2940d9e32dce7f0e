/*
 * Carries the createContentVersion argument: target node, version language, named field values and
 * publish flag.
 */
namespace RallaTro.IO.GraphQL.Models;

public class ContentVersionCreateInputModel
{
    public Guid NodeId { get; set; }
    public string Language { get; set; } = null!;
    public List<FieldInputModel>? Fields { get; set; }
    public bool IsPublished { get; set; }
}
