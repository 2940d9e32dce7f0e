/*
 * Defines the VersionPublishInput input, which holds just one required GUID, versionId.
 */
using GraphQL.Types;

namespace RallaTro.IO.GraphQL.Types
{
    public class VersionPublishInputType : InputObjectGraphType
    {
        public VersionPublishInputType()
        {
            Name = "VersionPublishInput";
            Field<NonNullGraphType<GuidGraphType>>("versionId");
        }
    }
}
