/*
 * One named field value, matched by name against node type fields in the content mutations.
 */
namespace RallaTro.IO.GraphQL.Models;

public class FieldInputModel
{
    public string Name { get; set; } = null!;
    public string? Value { get; set; }
}
