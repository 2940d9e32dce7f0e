/*
 * Adds user fields to the shared query type: "me" for the caller, "searchUser" for text search
 * over users, and "user" for lookup by id. Only "me" reads the HTTP request and logs, and it fails
 * the field rather than returning null when no user matches.
 */
using GraphQL;
using GraphQL.Types;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using RallaTro.IO.Data.Access.Abstractions;
using RallaTro.IO.Data.DataModels;
using RallaTro.IO.Data.Index.Services;
using RallaTro.IO.GraphQL.Pipelines.QueryTypeResolving;
using RallaTro.IO.GraphQL.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RallaTro.IO.GraphQL.Query
{
    public class UserQuery : IQueryTypeResolvingPipeline
    {
        private readonly IUserAccess _userAccess;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly ILogger<UserQuery> _logger;
        private readonly SearchService _searchService;

        public UserQuery(IUserAccess userAccess, IHttpContextAccessor httpContextAccessor, ILogger<UserQuery> logger, SearchService searchService)
        {
            _userAccess = userAccess;
            _httpContextAccessor = httpContextAccessor;
            _logger = logger;
            _searchService = searchService;
        }

        public virtual void Execute(QueryTypeResolvingPipelineArgs args)
        {
            args.OpenGraphType.Field<UserDataType>("me")
                .Resolve(context =>
                {
                    // The email is the value of whichever claim comes first on the current user;
                    // with no HTTP context or no claims it is null and is still passed to the
                    // lookup.
                    string email = _httpContextAccessor.HttpContext?.User.Claims.FirstOrDefault()?.Value;
                    UserDataModel user = _userAccess.GetByEmail(email);
                    if (user == null)
                    {
                        // The error is logged and then thrown, so "me" ends in a field error
                        // rather than a null user.
                        _logger.LogError("Cannot find user. email: " + email);
                        throw new Exception("Cannot find user. email: " + email);
                    }
                    return user;
                });

            args.OpenGraphType.Field<ListGraphType<UserDataType>>("searchUser")
                 .Arguments(
                     new QueryArgument<StringGraphType>
                     {
                         Name = "query"
                     },
                     new QueryArgument<ListGraphType<StringGraphType>>
                     {
                         Name = "userTypeIds"
                     })
                .Resolve(context =>
                {
                    // Arguments are passed as read, so an omitted query or type list arrives as
                    // null.
                    return _searchService.SearchUser(context.GetArgument<string>("query"), context.GetArgument<List<string>>("userTypeIds"));
                });

            args.OpenGraphType.Field<UserDataType>("user")
                 .Arguments(
                     new QueryArgument<GuidGraphType>
                     {
                         Name = "id"
                     })
                .Resolve(context =>
                {
                    Guid? id = context.GetArgument<Guid?>("id");
                    // Unlike "me", whatever GetById returns is passed through unchecked, and a
                    // null id becomes Guid.Empty.
                    return _userAccess.GetById(id ?? Guid.Empty);
                });
        }
    }
}
