/*
 * Exposes a node type's id, name and sort order as a GraphQL object, the type that repeatable
 * components resolve as nodeType.
 */
using GraphQL.Types;
using RallaTro.IO.Data.DataModels;

namespace RallaTro.IO.GraphQL.Types
{
    public class NodeTypeDataType : ObjectGraphType<NodeTypeDataModel>
    {
        public NodeTypeDataType()
        {
            Field(d => d.Id).Description("Id from node type");
            Field(d => d.Name).Description("Name from node type");
            Field(d => d.SortOrder).Description("Sortorder from node type");
        }
    }
}
