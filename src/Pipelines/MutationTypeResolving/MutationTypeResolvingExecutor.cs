/*
 * Applies each registered mutation pipeline, in the order the injected sequence yields them, to
 * one shared args object, so every pipeline adds fields to the same mutation type.
 */
using System.Collections.Generic;

namespace RallaTro.IO.GraphQL.Pipelines.MutationTypeResolving
{
    public class MutationTypeResolvingExecutor
    {
        private readonly IEnumerable<IMutationTypeResolvingPipeline> _pipelinesEntries;

        public MutationTypeResolvingExecutor(IEnumerable<IMutationTypeResolvingPipeline> pipelinesEntries)
        {
            _pipelinesEntries = pipelinesEntries;
        }

        public void Run(MutationTypeResolvingPipelineArgs args)
        {
            foreach (IMutationTypeResolvingPipeline pipeline in _pipelinesEntries)
            {
                pipeline.Execute(args);
            }
        }
    }
}
