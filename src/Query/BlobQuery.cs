/*
 * Adds two blob lookups to the shared query type: one loads a blob by its own id, the other first
 * asks node access for the blob id belonging to a node in a given language and then loads that
 * blob.
 */
using System;
using GraphQL;
using GraphQL.Types;
using RallaTro.IO.Data.Access.Abstractions;
using RallaTro.IO.GraphQL.Pipelines.QueryTypeResolving;
using RallaTro.IO.GraphQL.Types;


namespace RallaTro.IO.GraphQL.Query
{
    public class BlobQuery : IQueryTypeResolvingPipeline
    {
        private readonly IBlobAccess _blobAccess;
        private readonly INodePublicAccess _nodePublicAccess;

        public BlobQuery(IBlobAccess blobAccess, INodePublicAccess nodePublicAccess)
        {
            _blobAccess = blobAccess;
            _nodePublicAccess = nodePublicAccess;
        }

        public void Execute(QueryTypeResolvingPipelineArgs args)
        {
            args.OpenGraphType.Field<BlobDataType>("blob")
                 .Arguments(
                     new QueryArgument<GuidGraphType>
                     {
                         Name = "id"
                     })
                 .Resolve(context =>
                 {
                     // The id is read as a non-nullable Guid and passed straight to the blob
                     // access, with none of the null fallback the content fields use.
                     return _blobAccess.GetById(context.GetArgument<Guid>("id"));
                 });

            args.OpenGraphType.Field<BlobDataType>("blobByMedia")
                 .Arguments(
                     new QueryArgument<GuidGraphType>
                     {
                         Name = "id"
                     },
                     new QueryArgument<StringGraphType>
                     {
                         Name = "language"
                     })
                 .Resolve(context =>
                 {
                     // The node id, the fixed value -1 and the language together yield a blob id,
                     // which then goes to the same blob lookup the "blob" field uses.
                     Guid blobId = _nodePublicAccess.GetBlobId(context.GetArgument<Guid>("id"), -1,
                         context.GetArgument<string>("language"));
                     return _blobAccess.GetById(blobId);
                 });
        }
    }
}
