/*
 * Describes a user as a GraphQL object. Scalar columns map directly, while groups, field values
 * and related nodes are resolved on demand through the services passed to the constructor. Three
 * of those services are kept in fields for the resolvers, and nodeAccess is captured by its lambda
 * instead. Field values come from running the user-fetched pipeline on the source user and reading
 * back the fields it leaves on the args.
 */
using GraphQL;
using GraphQL.Builders;
using GraphQL.Types;
using RallaTro.IO.Data.Access.Abstractions;
using RallaTro.IO.Data.Access.Pipelines.UserFetched;
using RallaTro.IO.Data.DataModels;

namespace RallaTro.IO.GraphQL.Types
{
    public class UserDataType : ObjectGraphType<UserDataModel>
    {
        private readonly IGroupUserAccess _groupUserAccess;
        private readonly IGroupAccess _groupAccess;
        private readonly UserFetchedExecutor _userFetchedExecutor;
        public UserDataType(
            IGroupUserAccess groupUserAccess,
            IGroupAccess groupAccess,
            INodeAccess nodeAccess,
            UserFetchedExecutor userFetchedExecutor)
        {
            _groupUserAccess = groupUserAccess;
            _groupAccess = groupAccess;
            _userFetchedExecutor = userFetchedExecutor;
            Field(d => d.Id).Description("Id from user");
            Field(d => d.Name).Description("Name from user");
            Field(d => d.Email).Description("E-Mail from user");
            Field(d => d.UserTypeId).Description("User-Type Id from user");
            // A null AccessPermissions is reported as an empty string.
            Field<string>(
               "permissions",
               d => d.AccessPermissions ?? string.Empty
            ).Description("Access Permission from user");
            Field<ListGraphType<GroupDataType>>("groups").Resolve(
                context =>
                {
                    // Each group membership row for the user is turned into its group by GroupId,
                    // giving one list entry per membership row.
                    return _groupUserAccess.GetByUserId(context.Source.Id)
                        .Select((g) =>
                        {
                            return _groupAccess.GetById(g.GroupId);
                        });
                });
            Field<ListGraphType<UserFieldDataType>>("fields").Resolve(context =>
            {
                UserFetchedPipelineArgs userFetchedPipelineArgs = new UserFetchedPipelineArgs()
                {
                    User = context.Source
                };
                // The pipeline must run before User.Fields is read, because the result is taken
                // from the args after Run returns.
                _userFetchedExecutor.Run(userFetchedPipelineArgs);
                return userFetchedPipelineArgs.User.Fields;
            }).Description("Field Values");
            Field<ListGraphType<ContentDataType>>("relatedNodesByFieldName").Resolve(context =>
            {
                // fieldName is an optional string argument, so GetArgument yields null when a
                // query omits it. That value and the user id are passed on to
                // GetRelatedNodesByFieldName.
                return nodeAccess.GetRelatedNodesByFieldName(context.Source.Id, context.GetArgument<string>("fieldName"));
            }).Arguments(new List<QueryArgument>()
            {
                new QueryArgument<StringGraphType>() { Name = "fieldName" }
            });
        }
    }
}
