/*
 * Registers four content fields on the shared query type, all backed by node access: two
 * single-node lookups by id, a list of root content nodes and a list of nodes of one node type.
 * Execute is virtual, so a subclass can replace or extend this set of fields.
 */
using System;
using GraphQL;
using GraphQL.Types;
using RallaTro.IO.Data.Access.Abstractions;
using RallaTro.IO.Data.Enums;
using RallaTro.IO.GraphQL.Pipelines.QueryTypeResolving;
using RallaTro.IO.GraphQL.Types;

namespace RallaTro.IO.GraphQL.Query
{
    public class ContentQuery : IQueryTypeResolvingPipeline
    {
        private readonly INodePublicAccess _nodePublicAccess;

        public ContentQuery(INodePublicAccess nodePublicAccess)
        {
            _nodePublicAccess = nodePublicAccess;
        }

        public virtual void Execute(QueryTypeResolvingPipelineArgs args)
        {
            args.OpenGraphType.Field<ContentDataType>("content")
                .Arguments(
                    new QueryArgument<GuidGraphType>
                    {
                        Name = "id"
                    })
                .Resolve(context =>
                {
                    // A missing or null id falls back to Guid.Empty instead of failing, so what an
                    // empty id returns is left to the node lookup.
                    Guid? id = context.GetArgument<Guid?>("id");
                    return _nodePublicAccess.GetById(id ?? Guid.Empty);
                }).Description("Get content by id");

            // Same resolver as "content"; only the field name and description differ.
            args.OpenGraphType.Field<ContentDataType>("dataset")
                .Arguments(
                    new QueryArgument<GuidGraphType>
                    {
                        Name = "id"
                    })
                .Resolve(context =>
                {
                    Guid? id = context.GetArgument<Guid?>("id");
                    return _nodePublicAccess.GetById(id ?? Guid.Empty);
                }).Description("Get dataset");


            args.OpenGraphType.Field<ListGraphType<ContentDataType>>("contents")
                .Resolve(context =>
                {
                    // Takes no arguments; Guid.Empty is passed as the parent id together with
                    // TypeEnum.Content.
                    return _nodePublicAccess.GetChildren(Guid.Empty, TypeEnum.Content);
                }).Description("Get root nodes");

            args.OpenGraphType.Field<ListGraphType<ContentDataType>>("contentByType")
                .Arguments(
                    new QueryArgument<GuidGraphType>
                    {
                        Name = "id"
                    })
                .Resolve(context =>
                {
                    Guid? id = context.GetArgument<Guid?>("id");
                    // A missing node type id also falls back to Guid.Empty, as in the single-node
                    // fields.
                    return _nodePublicAccess.GetByNodeTypeId(id ?? Guid.Empty);
                }).Description("Get content by node typeid");
        }
    }
}
