/*
 * Carries the createContent argument: node name, parent, node type and kind. An optional language
 * and named field values seed a first version.
 */
using RallaTro.IO.Data.Enums;

namespace RallaTro.IO.GraphQL.Models;

public class ContentCreateInputModel
{
    public string Name { get; set; } = null!;
    public string? Language { get; set; }
    public Guid ParentId { get; set; }
    public Guid NodeTypeId { get; set; }
    public List<FieldInputModel>? Fields { get; set; }
    public bool IsPublished { get; set; }
    public TypeEnum Type { get; set; }
}
