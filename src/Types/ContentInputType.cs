/*
 * Defines the GraphQL input for creating content. Name, language, parent id and node type id are
 * required, while fields, the publish flag and type may be omitted.
 */
using GraphQL.Types;

namespace RallaTro.IO.GraphQL.Types;

public class ContentInputType : InputObjectGraphType
{
    public ContentInputType()
    {
        Name = "ContentInput";

        Field<NonNullGraphType<StringGraphType>>("name");
        Field<NonNullGraphType<StringGraphType>>("language");
        Field<NonNullGraphType<GuidGraphType>>("parentId");
        Field<NonNullGraphType<GuidGraphType>>("nodeTypeId");
        Field<ListGraphType<FieldInputType>>("fields");
        Field<BooleanGraphType>("isPublished");
        Field<StringGraphType>("type");
    }
}
