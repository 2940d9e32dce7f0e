/*
 * Defines the GraphQL input for adding a version to an existing node. Language and node id are
 * required, while fields and the publish flag are optional.
 */
using GraphQL.Types;

namespace RallaTro.IO.GraphQL.Types;

public class ContentVersionCreateInputType : InputObjectGraphType
{
    public ContentVersionCreateInputType()
    {
        Name = "ContentVersionInput";

        Field<NonNullGraphType<StringGraphType>>("language");
        Field<NonNullGraphType<GuidGraphType>>("nodeId");
        Field<ListGraphType<FieldInputType>>("fields");
        Field<BooleanGraphType>("isPublished");
    }
}
