/*
 * Builds the root mutation graph type by handing itself to the executor as OpenGraphType, so
 * pipelines such as ContentMutation and UserMutation add their fields to it during construction.
 */
using GraphQL.Types;
using RallaTro.IO.GraphQL.Pipelines.MutationTypeResolving;

namespace RallaTro.IO.GraphQL.Mutation
{
    public class GenericMutation : ObjectGraphType
    {
        private readonly MutationTypeResolvingExecutor _mutationTypeResolvingExecutor;

        public GenericMutation(MutationTypeResolvingExecutor mutationTypeResolvingExecutor)
        {
            //save and open a reference for later usage
            _mutationTypeResolvingExecutor = mutationTypeResolvingExecutor;

            _mutationTypeResolvingExecutor.Run(new()
            {
                OpenGraphType = this
            });
        }
    }
}
