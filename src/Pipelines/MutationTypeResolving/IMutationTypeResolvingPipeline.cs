/*
 * Contract for a pipeline that runs on mutation-type-resolving arguments and returns nothing.
 */
namespace RallaTro.IO.GraphQL.Pipelines.MutationTypeResolving;

public interface IMutationTypeResolvingPipeline
{
    void Execute(MutationTypeResolvingPipelineArgs args);
}
