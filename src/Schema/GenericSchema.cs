/*
 * Builds the schema with root query and mutation types from the service provider;
 * GetRequiredService throws if either is unregistered, and resolving GenericQuery runs every query
 * pipeline.
 */
using System;
using GraphQL.Types;
using Microsoft.Extensions.DependencyInjection;
using RallaTro.IO.GraphQL.Query;
using RallaTro.IO.GraphQL.Mutation;

namespace RallaTro.IO.GraphQL.Schema
{
    public class GenericSchema : global::GraphQL.Types.Schema
    {
        public GenericSchema(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            Query = serviceProvider.GetRequiredService<GenericQuery>();
            Mutation = serviceProvider.GetRequiredService<GenericMutation>();
        }
    }
}
