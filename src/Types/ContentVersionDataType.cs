/*
 * Exposes a stored content version as a GraphQL object. Its id, dates and version number map
 * straight from the model, while language, field values and related users are looked up per
 * request through the injected repositories and access services. The field values are not read
 * directly off the version. The resolver loads the version's node and that node's type, runs the
 * version-fetched pipeline with both, and returns the fields the pipeline leaves on the version.
 * Related users come from relations whose target is this version's id.
 */
using GraphQL.Builders;
using GraphQL.Types;
using RallaTro.IO.Data.Access.Abstractions;
using RallaTro.IO.Data.Access.Pipelines.NodeVersionFetched;
using RallaTro.IO.Data.DataModels;
using RallaTro.IO.Data.Repositories;

namespace RallaTro.IO.GraphQL.Types
{
    public class ContentVersionDataType : ObjectGraphType<NodeVersionDataModel>
    {
        public ContentVersionDataType(
            LanguageRepository languageRepository,
            NodeVersionFetchedExecutor nodeVersionFetchedExecutor,
            IRelationAccess relationAccess,
            IUserAccess userAccess,
            NodeRepository nodeRepository,
            NodeTypeRepository nodeTypeRepository
            )
        {
            Field(d => d.Id).Description("Id from content version");
            Field(d => d.Created).Description("Created date from content version");
            Field(d => d.LastChange).Description("Last change date from content version");
            Field(d => d.VersionNumber).Description("Version number from content version");

            Field<LanguageDataType>("language").Resolve(context =>
            {
                return languageRepository.GetById(context.Source.LanguageId);
            }).Description("Language object");

            Field<ListGraphType<ContentFieldDataType>>("fields")
            .Resolve(context =>
            {
                var node = nodeRepository.GetById(context.Source.NodeId);
                // If no node matches the version's NodeId, the fields list resolves to null and
                // the pipeline is never run.
                if (node == null) { return null; }
                var nodeType = nodeTypeRepository.GetById(node.NodeTypeId);
                var nodeVersionFetchedArgs = new NodeVersionFetchedPipelineArgs()
                {
                    Version = context.Source,
                    NodeType = nodeType
                };
                // Run must come before Version.Fields is read, because the returned list is taken
                // from the args object after the pipeline has worked on it.
                nodeVersionFetchedExecutor.Run(nodeVersionFetchedArgs);
                return nodeVersionFetchedArgs.Version.Fields;
            }).Description("Field Values");
            Field<ListGraphType<UserDataType>>("relationsUsers").Resolve(context =>
            {
                var relations = relationAccess.GetByTarget(context.Source.Id);
                var users = new List<UserDataModel>();
                foreach (var relation in relations)
                {
                    UserDataModel? user = userAccess.GetById(relation.SourceId);
                    // Relation sources with no matching user are skipped, so the list can be
                    // shorter than the number of relations.
                    if (user is not null)
                    {
                        users.Add(user);
                    }
                }
                return users;
            });
        }
    }
}
