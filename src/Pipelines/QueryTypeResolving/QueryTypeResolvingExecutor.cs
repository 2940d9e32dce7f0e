/*
 * Passes one shared args object through each registered query pipeline in enumeration order, so
 * every pipeline adds its fields to the query type the args carry.
 */
using System.Collections.Generic;

namespace RallaTro.IO.GraphQL.Pipelines.QueryTypeResolving
{
    public class QueryTypeResolvingExecutor
    {
        private readonly IEnumerable<IQueryTypeResolvingPipeline> _queryTypeResolvings;

        public QueryTypeResolvingExecutor(IEnumerable<IQueryTypeResolvingPipeline> queryTypeResolvings)
        {
            _queryTypeResolvings = queryTypeResolvings;
        }

        public void Run(QueryTypeResolvingPipelineArgs args)
        {
            foreach (var pipeline in _queryTypeResolvings)
            {
                pipeline.Execute(args);
            }
        }
    }
}
