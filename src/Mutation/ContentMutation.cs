/*
 * Registers content mutations on the shared mutation graph type: creating and deleting content
 * nodes, and creating, saving, deleting, publishing and unpublishing their language versions. Each
 * resolver binds its argument to an input model and loads the node or version through INodeAccess.
 * Field input is resolved name by name to a node type field through INodeTypeAccess, then written
 * onto the version by updating an existing entry or appending a new one, and the version is saved.
 * Delete resolvers look up the calling user by email so their Id can be passed along. Every
 * resolver except deleteContent returns the node reloaded by Id after the change.
 */
using GraphQL;
using GraphQL.Types;

using Microsoft.AspNetCore.Http;

using RallaTro.IO.Data.Access.Abstractions;
using RallaTro.IO.Data.DataModels;
using RallaTro.IO.GraphQL.Models;
using RallaTro.IO.GraphQL.Pipelines.MutationTypeResolving;
using RallaTro.IO.GraphQL.Types;

namespace RallaTro.IO.GraphQL.Mutation
{
	public class ContentMutation : IMutationTypeResolvingPipeline
	{
		private readonly INodeAccess _nodeAccess;
		private readonly INodeTypeAccess _nodeTypeAccess;
		private readonly IUserAccess _userAccess;
		private readonly IHttpContextAccessor _httpContextAccessor;

		public ContentMutation(INodeAccess nodeAccess, INodeTypeAccess nodeTypeAccess, IUserAccess userAccess, IHttpContextAccessor httpContextAccessor)
		{
			_nodeAccess = nodeAccess;
			_nodeTypeAccess = nodeTypeAccess;
			_userAccess = userAccess;
			_httpContextAccessor = httpContextAccessor;
		}

		/// <summary>
		/// Adds seven fields to args.OpenGraphType; their resolvers run later per request and use
		/// the access services captured in the constructor.
		/// </summary>
		public void Execute(MutationTypeResolvingPipelineArgs args)
		{
			args.OpenGraphType.Field<ContentDataType>("createContent")
				.Argument<NonNullGraphType<ContentInputType>>("content")
				.Resolve(context =>
				{
					var contentInput = context.GetArgument<ContentCreateInputModel>("content");
					// The node is created before any version so its Id exists for CreateVersion;
					// without a Language the node gets no version and Fields are ignored.
					var content = _nodeAccess.Create(contentInput.Name, contentInput.NodeTypeId, contentInput.ParentId, contentInput.Type);


					NodeVersionDataModel? version = null;
					if (!string.IsNullOrEmpty(contentInput.Language))
					{
						version = _nodeAccess.CreateVersion(content.Id, contentInput.Language);
					}

					// Fields need a version to live on, so they apply only when a Language
					// produced one.
					if (contentInput.Fields?.Any() == true && version != null)
					{
						var nodeType = _nodeTypeAccess.GetById(content.NodeTypeId, false);
						foreach (var field in contentInput.Fields)
						{
							// Names match case-sensitively across all groups and the first match
							// wins; e.g. input "title" misses a type field "Title", and that value
							// is dropped.
							var nodeTypeField = nodeType!.Groups.SelectMany(g => g.Fields).FirstOrDefault(f => f.Name.Equals(field.Name));
							if (nodeTypeField != null)
							{
								// A repeated input name overwrites the earlier value instead of
								// adding a second entry for the same field Id.
								var dataField = version.Fields.FirstOrDefault(f => f.FieldId.Equals(nodeTypeField.Id));
								if (dataField != null)
								{
									dataField.Value = field.Value;
								}
								else
								{
									version.Fields.Add(new NodeFieldDataModel
									{
										VersionId = version.Id,
										FieldId = nodeTypeField.Id,
										Value = field.Value,
									});
								}

								//only save the version and publish if a node type field was found
								_nodeAccess.Save(version);
								if (contentInput.IsPublished)
								{
									_nodeAccess.SetPublishState(version.Id, true);
								}
							}
						}
					}

					// Reloads the node by Id rather than returning the object from Create.
					return _nodeAccess.GetById(content.Id);
				});

			args.OpenGraphType.Field<BooleanGraphType>("deleteContent")
				.Argument<NonNullGraphType<ContentDeleteInputType>>("content")
				.Resolve(context =>
				{
					var contentInput = context.GetArgument<ContentDeleteInputModel>("content");
					var content = _nodeAccess.GetById(contentInput.NodeId);
					if (content == null)
					{
						throw new Exception("Cannot find content Id: " + contentInput.NodeId);
					}

					// The value of the first claim on the current user is taken as the email; with
					// no HTTP context, no claims or no matching user, user is null.
					var user = _userAccess.GetByEmail(_httpContextAccessor.HttpContext?.User.Claims.FirstOrDefault()?.Value);
					// When no user matched, Guid.Empty is passed as the user Id.
					_nodeAccess.Delete(content.Id, user?.Id ?? Guid.Empty);
					return true;
				});

			args.OpenGraphType.Field<ContentDataType>("saveContentVersion")
				.Argument<NonNullGraphType<NodeVersionInputType>>("version")
				.Resolve(context =>
				{
					var version = context.GetArgument<NodeVersionInputModel>("version");
					// The node and its type are derived from the stored version rather than
					// supplied by the caller.
					var nodeVersion = _nodeAccess.GetVersion(version.VersionId);
					if(nodeVersion == null)
					{
						throw new Exception("Cannot find version Id: " + version.VersionId);
					}

					var node = _nodeAccess.GetById(nodeVersion.NodeId);
					var nodeType = _nodeTypeAccess.GetById(node!.NodeTypeId);
					// Same name-to-field matching as createContent; unmatched names are skipped
					// without error.
					foreach (var field in version.Fields)
					{
						var nodeTypeField = nodeType!.Groups.SelectMany(g => g.Fields).FirstOrDefault(f => f.Name.Equals(field.Name));
						if (nodeTypeField != null)
						{
							var dataField = nodeVersion.Fields.FirstOrDefault(f => f.FieldId.Equals(nodeTypeField.Id));
							if (dataField != null)
							{
								dataField.Value = field.Value;
							}
							else
							{
								nodeVersion.Fields.Add(new NodeFieldDataModel
								{
									VersionId = nodeVersion.Id,
									FieldId = nodeTypeField.Id,
									Value = field.Value,
								});
							}
						}
					}

					// Saved once after all fields, even when no name matched, unlike the create
					// resolvers, which save only on a match.
					_nodeAccess.Save(nodeVersion);
					return _nodeAccess.GetById(node.Id);
				});


			args.OpenGraphType.Field<ContentDataType>("createContentVersion")
				.Argument<NonNullGraphType<ContentVersionCreateInputType>>("content")
				.Resolve(context =>
				{
					var contentInput = context.GetArgument<ContentVersionCreateInputModel>("content");
					var content = _nodeAccess.GetById(contentInput.NodeId);
					if(content == null)
					{
						throw new Exception("Content not found");
					}

					// Language is required by this model, unlike createContent, so every call asks
					// for a version on the found node.
					var version = _nodeAccess.CreateVersion(content.Id, contentInput.Language);


					if (contentInput.Fields?.Any() == true && version != null)
					{
						// The node type is found through the version's NodeId, the same node as
						// content.
						var node = _nodeAccess.GetById(version.NodeId);
						var nodeType = _nodeTypeAccess.GetById(node!.NodeTypeId);
						
						foreach (var field in contentInput.Fields)
						{
							var nodeTypeField = nodeType!.Groups.SelectMany(g => g.Fields).FirstOrDefault(f => f.Name.Equals(field.Name));
							if (nodeTypeField != null)
							{
								var dataField = version.Fields.FirstOrDefault(f => f.FieldId.Equals(nodeTypeField.Id));
								if (dataField != null)
								{
									dataField.Value = field.Value;
								}
								else
								{
									version.Fields.Add(new NodeFieldDataModel
									{
										VersionId = version.Id,
										FieldId = nodeTypeField.Id,
										Value = field.Value,
									});
								}

								//only save the version if a node type field was found
								_nodeAccess.Save(version);
							}
						}
					}

					// Publishing here does not depend on any field name matching, unlike
					// createContent.
					if (contentInput.IsPublished)
					{
						
						_nodeAccess.SetPublishState(version.Id, true);
					}

					return _nodeAccess.GetById(version.NodeId);
				});

			args.OpenGraphType.Field<ContentDataType>("deleteContentVersion")
			.Argument<NonNullGraphType<ContentVersionDeleteInputType>>("version")
			.Resolve(context =>
			{
				var maybeVersion = context.GetArgument<ContentVersionDeleteInputModel>("version");
				var version = _nodeAccess.GetVersion(maybeVersion.VersionId);
				if(version == null)
				{
					throw new Exception("Content not found");
				}

				// The caller is resolved as in deleteContent; removal takes the node Id and
				// version Id together.
				var user = _userAccess.GetByEmail(_httpContextAccessor.HttpContext?.User.Claims.FirstOrDefault()?.Value);
				_nodeAccess.RemoveVersion(version.NodeId, version.Id, user?.Id ?? Guid.Empty);
				// Returns the parent node using the NodeId read before removal.
				return _nodeAccess.GetById(version.NodeId);
			});

			// Publish and unpublish share the input type and differ only in the flag passed to
			// SetPublishState.
			args.OpenGraphType.Field<ContentDataType>("publishContentVersion")
				.Argument<NonNullGraphType<VersionPublishInputType>>("version")
				.Resolve(context =>
				{
					var maybeVersion = context.GetArgument<SimpleVersionInputModel>("version");
					var version = _nodeAccess.GetVersion(maybeVersion.VersionId);
					if(version == null)
					{
						throw new Exception("Content not found");
					}
					_nodeAccess.SetPublishState(version.Id, true);

					return _nodeAccess.GetById(version.NodeId);
				});

			// Same lookup as publishContentVersion, with the flag set to false.
			args.OpenGraphType.Field<ContentDataType>("unpublishContentVersion")
				.Argument<NonNullGraphType<VersionPublishInputType>>("version")
				.Resolve(context =>
				{
					var maybeVersion = context.GetArgument<SimpleVersionInputModel>("version");
					var version = _nodeAccess.GetVersion(maybeVersion.VersionId);
					if(version == null)
					{
						throw new Exception("Content not found");
					}

					_nodeAccess.SetPublishState(version.Id, false);

					return _nodeAccess.GetById(version.NodeId);
				});
		}
	}
}
