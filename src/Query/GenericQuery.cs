/*
 * The root query type fills itself during construction: it hands itself to the query executor, so
 * each query pipeline adds its fields before the constructor returns.
 */
using GraphQL.Types;
using RallaTro.IO.GraphQL.Pipelines.QueryTypeResolving;

namespace RallaTro.IO.GraphQL.Query
{
    public class GenericQuery : ObjectGraphType
    {
        private readonly QueryTypeResolvingExecutor _queryTypeResolvingExecutor;

        public GenericQuery(QueryTypeResolvingExecutor queryTypeResolvingExecutor)
        {
            _queryTypeResolvingExecutor = queryTypeResolvingExecutor;

            _queryTypeResolvingExecutor.Run(new QueryTypeResolvingPipelineArgs
            {
                OpenGraphType = this
            });
        }
    }
}
