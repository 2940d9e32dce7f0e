/*
 * Contract for a pipeline that runs on query-type-resolving arguments and returns nothing.
 */
namespace RallaTro.IO.GraphQL.Pipelines.QueryTypeResolving;

public interface IQueryTypeResolvingPipeline
{
    void Execute(QueryTypeResolvingPipelineArgs args);
}
