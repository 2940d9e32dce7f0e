/*
 * Registers the GraphQL module's services and hooks its endpoint into the request pipeline.
 * AddRallaTroGraphQL adds the request-context accessor, two type-resolving executors and eight
 * resolving pipelines as singletons. It then sets up GraphQL.NET with GenericSchema,
 * System.Text.Json serialization and every graph type in the schema's assembly. UseRallaTroGraphQL
 * puts PublicGraphQLLoginMiddleware ahead of the endpoint at /graphql, so the middleware runs
 * first for each request that reaches it.
 */
using GraphQL;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using RallaTro.IO.GraphQL.Middlewares;
using RallaTro.IO.GraphQL.Mutation;
using RallaTro.IO.GraphQL.Pipelines.MutationTypeResolving;
using RallaTro.IO.GraphQL.Pipelines.QueryTypeResolving;
using RallaTro.IO.GraphQL.Query;
using RallaTro.IO.GraphQL.Schema;

namespace RallaTro.IO.GraphQL;

/// <summary>
/// The module's start: the host registers it after the CMS data layer and uses it after its
/// authentication.
/// </summary>
public static class RallaTroGraphQLExtensions
{
    public static IServiceCollection AddRallaTroGraphQL(this IServiceCollection services)
    {
        services.AddHttpContextAccessor();
        services.AddSingleton<QueryTypeResolvingExecutor>();
        services.AddSingleton<MutationTypeResolvingExecutor>();
        // Six classes are registered under this interface and two under the mutation one. A
        // constructor that asks for an IEnumerable of the interface gets all of them in this
        // order; one that asks for the interface alone gets only the last registered.
        services.AddSingleton<IQueryTypeResolvingPipeline, ContentQuery>();
        services.AddSingleton<IQueryTypeResolvingPipeline, MediaQuery>();
        services.AddSingleton<IQueryTypeResolvingPipeline, BlobQuery>();
        services.AddSingleton<IQueryTypeResolvingPipeline, SearchQuery>();
        services.AddSingleton<IQueryTypeResolvingPipeline, SettingsQuery>();
        services.AddSingleton<IQueryTypeResolvingPipeline, UserQuery>();
        services.AddSingleton<IMutationTypeResolvingPipeline, ContentMutation>();
        services.AddSingleton<IMutationTypeResolvingPipeline, UserMutation>();

        services.AddGraphQL(builder => builder
            .AddSchema<GenericSchema>()
            .AddSystemTextJson()
            .AddGraphTypes(typeof(GenericSchema).Assembly)
            // The messages that the resolvers throw reach the client.
            .AddUnhandledExceptionHandler(context => context.ErrorMessage = context.OriginalException.Message));

        return services;
    }

    public static IApplicationBuilder UseRallaTroGraphQL(this IApplicationBuilder app)
    {
        app.UseMiddleware<PublicGraphQLLoginMiddleware>();
        app.UseGraphQL("/graphql");

        return app;
    }
}
