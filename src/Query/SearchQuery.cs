/*
 * Adds a "search" field that hands a text query and an optional list of node type ids to the
 * search service and returns the matches as content.
 */
using GraphQL;
using GraphQL.Types;
using RallaTro.IO.Data.Access.Abstractions;
using RallaTro.IO.Data.Index.Services;
using RallaTro.IO.GraphQL.Pipelines.QueryTypeResolving;
using RallaTro.IO.GraphQL.Types;
using System.Collections.Generic;

namespace RallaTro.IO.GraphQL.Query
{
    public class SearchQuery : IQueryTypeResolvingPipeline
    {
        private readonly SearchService _searchService;

        public SearchQuery(SearchService searchService)
        {
            _searchService = searchService;
        }

        public void Execute(QueryTypeResolvingPipelineArgs args)
        {
            args.OpenGraphType.Field<ListGraphType<ContentDataType>>("search")
                .Arguments(
                    new QueryArgument<StringGraphType>
                    {
                        Name = "query"
                    },
                    new QueryArgument<ListGraphType<StringGraphType>> 
                    {
                        Name = "nodeTypeIds"
                    })
                .Resolve(context =>
                {
                    // Both arguments are passed exactly as read, so either can arrive as null when
                    // omitted; the third argument is always false for calls from this field.
                    return _searchService.Search(context.GetArgument<string>("query"), context.GetArgument<List<string>>("nodeTypeIds"), false);
                });
        }
    }
}
