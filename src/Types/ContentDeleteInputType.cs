/*
 * Defines the GraphQL input for deleting content, which takes a single required node id.
 */
using GraphQL.Types;

namespace RallaTro.IO.GraphQL.Types;

public class ContentDeleteInputType : InputObjectGraphType
{
    public ContentDeleteInputType()
    {
        Name = "ContentDeleteInput";

        Field<NonNullGraphType<GuidGraphType>>("nodeId");
    }
}
