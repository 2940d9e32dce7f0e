/*
 * Exposes a content node as a GraphQL object type whose scalar fields map straight from the node
 * model and whose object fields are resolved on demand through the injected access services. Each
 * resolver reads the node's Id or NodeTypeId from context.Source. Navigation fields such as
 * children, the parent lookups and versions return further node or version objects, so a query can
 * walk the content tree as deep as it asks. Only relationsUsers touches request state: it switches
 * the node context for the current request while it looks up the users related to this node.
 */
using GraphQL;
using GraphQL.Types;
using Microsoft.AspNetCore.Http;
using RallaTro.IO.Data.Access.Abstractions;
using RallaTro.IO.Data.Access.ContextSwitchers;
using RallaTro.IO.Data.DataModels;
using RallaTro.IO.HttpContextExtensions;

namespace RallaTro.IO.GraphQL.Types;

public class ContentDataType : ObjectGraphType<NodeDataModel>
{
    public ContentDataType(INodeTypeAccess nodeTypeAccess, INodePublicAccess nodePublicAccess, IRelationAccess relationAccess, IUserAccess userAccess, IHttpContextAccessor httpContextAccessor)
    {
        Field(d => d.Id).Description("Id from content node");
        Field(d => d.Name).Description("Name from content node");
        Field(d => d.SortOrder).Description("Sort order from content node");
        Field(d => d.NodeTypeId).Description("Node Type Id from content node");

        Field<NodeTypeDataType>("nodeType")
            .Resolve(context =>
             {
                 // The second argument is passed as false here, as in the other GetById calls in
                 // these types that pass one.
                 return nodeTypeAccess.GetById(context.Source.NodeTypeId, false);
             }
            )
            .Description("Node Type object");

        // Children come back as ContentDataType again, so the same resolvers apply at every nested
        // level of a query.
        Field<ListGraphType<ContentDataType>>("children")
            .Resolve(context =>
            {
                return nodePublicAccess.GetChildren(context.Source.Id);
            });


        Field<ContentDataType>("parentByTypeId")
            .Arguments(new List<QueryArgument>()
            {
                new QueryArgument<GuidGraphType>
                {
                    Name = "nodeTypeId",
                }
            })
            .Resolve(context =>
            {
                // The argument is optional in the schema, so when it is omitted GetArgument
                // returns Guid.Empty and that value is passed on as the node type to search for.
                return nodePublicAccess.GetAncestorByNodeTypeId(context.Source.Id, context.GetArgument<Guid>("nodeTypeId"));
            });


        Field<ContentDataType>("parent")
            .Resolve(context =>
            {
                return nodePublicAccess.GetAncestor(context.Source.Id);
            });

        Field<ContentDataType>("parentByName")
            .Arguments(new List<QueryArgument>()
            {
                new QueryArgument<StringGraphType>
                {
                    Name = "name",
                }
            })
            .Resolve(context =>
            {
                // An omitted name reaches GetAncestorByName as null, because the argument has no
                // default.
                return nodePublicAccess.GetAncestorByName(context.Source.Id, context.GetArgument<string>("name"));
            });

        Field<ListGraphType<ContentVersionDataType>>("versions")
            .Arguments(new List<QueryArgument>()
            {
                new QueryArgument<StringGraphType>
                {
                    Name = "language",
                }
            })
            .Resolve(context =>
            {
                // The explicit null default means an omitted language reaches GetUnMappedVersions
                // as null, not as an empty string, and that method decides how null is treated.
                return nodePublicAccess.GetUnMappedVersions(context.Source.Id, context.GetArgument<string>("language", null!));
            });

        Field<ContentVersionDataType>("latestVersion")
            .Arguments(new List<QueryArgument>()
            {
                new QueryArgument<StringGraphType>
                {
                    Name = "language",
                }
            })
            .Resolve(context =>
            {
                // As in versions, a missing language is forwarded as null, so the choice of
                // language is left to GetLatestUnmappedVersion.
                return nodePublicAccess.GetLatestUnmappedVersion(context.Source.Id, context.GetArgument<string>("language", null!));
            });

        Field<ListGraphType<ContentDataType>>("relatedNodesByFieldName")
            .Arguments(new List<QueryArgument>()
            {
                new QueryArgument<StringGraphType>
                {
                    Name = "fieldName",
                },
            })
            .Resolve(context =>
            {
                return nodePublicAccess.GetRelatedNodesByFieldName(context.Source.Id, context.GetArgument<string>("fieldName"));
            });

        Field<ListGraphType<UserDataType>>("relationsUsers")
            .Resolve(context =>
            {
                // The storage service is fetched from the request's service provider on each call.
                // When there is no current HttpContext it is null, and it is handed to the
                // switcher as null.
                var httpContextStorageService = httpContextAccessor.HttpContext?.RequestServices.GetService(typeof(HttpContextStorageService)) as HttpContextStorageService;

                // The discarded variable keeps the switcher alive until the resolver returns. Both
                // lookups below therefore run inside the switched context, and it is disposed
                // afterwards, even if an exception is thrown.
                using var _ = new NodeContextSwitcher(httpContextStorageService, context.Source.Id);

                var relations = relationAccess.GetByTarget(context.Source.Id);
                var users = new List<UserDataModel>();

                foreach (var relation in relations)
                {
                    var data = userAccess.GetById(relation.SourceId, false);
                    // Relations whose source id finds no user are skipped, so the list can be
                    // shorter than the number of relations.
                    if (data != null)
                    {
                        users.Add(data);
                    }
                }

                return users;
            });
    }
}
