/*
 * Adds a "setting" field that looks up one setting by its name through the settings access.
 */
using RallaTro.IO.Data.Access.Abstractions;
using RallaTro.IO.GraphQL.Pipelines.QueryTypeResolving;
using RallaTro.IO.GraphQL.Types;
using GraphQL;
using GraphQL.Types;


namespace RallaTro.IO.GraphQL.Query
{
    public class SettingsQuery : IQueryTypeResolvingPipeline
    {
        private readonly ISettingsPublicAccess _settingsPublicAccess;

        public SettingsQuery(ISettingsPublicAccess settingsPublicAccess)
        {
            _settingsPublicAccess = settingsPublicAccess;
        }

        public void Execute(QueryTypeResolvingPipelineArgs args)
        {
            args.OpenGraphType.Field<SettingDataType>("setting")
                 .Arguments(new QueryArgument<StringGraphType>
                 {
                     Name = "name"
                 })
                 .Resolve(context =>
                 {
                     // The name reaches the lookup exactly as given, with no null check or
                     // trimming, so an omitted argument arrives at GetByName as null.
                     return _settingsPublicAccess.GetByName(context.GetArgument<string>("name"));
                 });
        }
    }
}
