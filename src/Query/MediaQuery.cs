/*
 * Adds media fields to the shared query type: a list of top-level media nodes and a single node by
 * id, both read through node access.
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
    public class MediaQuery : IQueryTypeResolvingPipeline
    {
        private readonly INodePublicAccess _nodePublicAccess;

        public MediaQuery(INodePublicAccess nodePublicAccess)
        {
            _nodePublicAccess = nodePublicAccess;
        }

        public void Execute(QueryTypeResolvingPipelineArgs args)
        {
            args.OpenGraphType.Field<ListGraphType<ContentDataType>>("medias")
                .Resolve(context =>
                {
                    // Uses the same Guid.Empty parent id as the root content list, but with
                    // TypeEnum.Media.
                    return _nodePublicAccess.GetChildren(Guid.Empty, TypeEnum.Media);
                });

            args.OpenGraphType.Field<ContentDataType>("media")
                .Arguments(
                    new QueryArgument<GuidGraphType>
                    {
                        Name = "id"
                    })
                .Resolve(context =>
                {
                    // Same lookup as the "content" field: a missing id becomes Guid.Empty, and
                    // nothing here limits the result to media nodes.
                    Guid? id = context.GetArgument<Guid?>("id");
                    return _nodePublicAccess.GetById(id ?? Guid.Empty);
                }).Description("Get content by id");
        }
    }
}
