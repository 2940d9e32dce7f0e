/*
 * Exposes one field of a repeatable component. The field id and value map directly, and fieldType
 * looks up FieldId in the node type field repository. Because it is a resolver, that definition is
 * only fetched when a query actually selects fieldType.
 */
using GraphQL.Builders;
using GraphQL.Types;
using RallaTro.IO.Data.DataModels;
using RallaTro.IO.Data.Repositories;

namespace RallaTro.IO.GraphQL.Types
{
    public class RepeatableComponentFieldDataType : ObjectGraphType<RepeatableComponentFieldDataModel>
    {
        public RepeatableComponentFieldDataType(NodeTypeFieldRepository nodeTypeFieldRepository)
        {
            Field(d => d.FieldId).Description("Field Id from field");
            Field(d => d.Value).Description("Value from field");
            Field<NodeTypeFieldDataType>("fieldType").Resolve(context =>
            {
                return nodeTypeFieldRepository.GetById(context.Source.FieldId);
            }).Description("Field Type from field");
        }
    }
}
