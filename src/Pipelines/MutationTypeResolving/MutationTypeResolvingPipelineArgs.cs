/*
 * Carries the mutation graph type that mutation pipelines add fields to.
 */
using RallaTro.IO.GraphQL.Mutation;

namespace RallaTro.IO.GraphQL.Pipelines.MutationTypeResolving
{
    public class MutationTypeResolvingPipelineArgs
    {
        public GenericMutation OpenGraphType { get; set; }
    }
}
