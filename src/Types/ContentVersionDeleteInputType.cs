/*
 * Defines the GraphQL input ContentVersionDeleteInput, whose only field, versionId, is a required
 * GUID.
 */
using GraphQL.Types;

namespace RallaTro.IO.GraphQL.Types
{
    public class ContentVersionDeleteInputType : InputObjectGraphType
    {
        public ContentVersionDeleteInputType()
        {
            Name = "ContentVersionDeleteInput";
            Field<NonNullGraphType<GuidGraphType>>("versionId");
        }
    }
}
