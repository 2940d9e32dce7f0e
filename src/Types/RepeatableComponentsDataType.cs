/*
 * Exposes a repeatable component. Its id and node type id map directly, fields passes the
 * component's own field list on to RepeatableComponentFieldDataType, and nodeType is looked up by
 * NodeTypeId in the node type repository.
 */
using GraphQL.Builders;
using GraphQL.Types;
using RallaTro.IO.Data.DataModels;
using RallaTro.IO.Data.Repositories;

namespace RallaTro.IO.GraphQL.Types
{
    public class RepeatableComponentsDataType : ObjectGraphType<RepeatableComponentsDataModel>
    {
        public RepeatableComponentsDataType(NodeTypeRepository nodeTypeRepository)
        {
            Field(d => d.Id).Description("Id from repeatable component");
            Field(d => d.NodeTypeId).Description("Field Id from field");
            Field<ListGraphType<RepeatableComponentFieldDataType>>("fields").Resolve(context =>
            {
                // No lookup happens here; each item's fieldType is resolved later by the field
                // type's own resolver.
                return context.Source.Fields;
            }).Description("Value from field");
            Field<NodeTypeDataType>("nodeType").Resolve(context =>
            {
                return nodeTypeRepository.GetById(context.Source.NodeTypeId);
            }).Description("NodeType from repeatable component");
        }
    }
}
