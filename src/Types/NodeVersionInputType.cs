/*
 * Defines the NodeVersionInput input: a required version GUID plus an optional list of name/value
 * FieldInput entries.
 */
using GraphQL.Types;

namespace RallaTro.IO.GraphQL.Types
{
    public class NodeVersionInputType : InputObjectGraphType
    {
        public NodeVersionInputType()
        {
            Name = "NodeVersionInput";
            Field<NonNullGraphType<GuidGraphType>>("versionId");
            Field<ListGraphType<FieldInputType>>("fields");
        }
    }
}
