/*
 * Carries the query graph type that query pipelines add fields to.
 */
using RallaTro.IO.GraphQL.Query;

namespace RallaTro.IO.GraphQL.Pipelines.QueryTypeResolving
{
    public class QueryTypeResolvingPipelineArgs
    {
        public GenericQuery OpenGraphType { get; set; }
    }
}
