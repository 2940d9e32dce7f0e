/*
 * Exposes one field value of a user as a GraphQL object. Besides id, field id and value, it reads
 * the raw Value as a list of GUIDs via ExtractUUIDs and resolves those ids in four ways: as
 * content nodes, as media nodes, as users and as blobs. Each relation list keeps the order of the
 * extracted ids and drops ids that do not resolve or that fail its filter, so one value can feed
 * several lists at once. fieldType looks up the field definition by FieldId.
 */
using GraphQL.Builders;
using GraphQL.Types;
using RallaTro.IO.Data.Access.Abstractions;
using RallaTro.IO.Data.DataModels;
using RallaTro.IO.Data.Repositories;

namespace RallaTro.IO.GraphQL.Types
{
    public class UserFieldDataType : ObjectGraphType<UserFieldDataModel>
    {
        public UserFieldDataType(
            UserTypeFieldRepository userTypeFieldRepository,
            INodeAccess nodeAccess,
            IRelationAccess relationAccess,
            IUserAccess userAccess,
            IBlobAccess blobAccess
            )
        {
            Field(d => d.Id).Description("Id from field");
            Field(d => d.FieldId).Description("Field Id from field");
            Field<StringGraphType>("value").Resolve(context =>
            {
                // value returns FinalValue, not the raw Value that the relation lists parse, and
                // reports a missing FinalValue as an empty string.
                return context.Source.FinalValue ?? "";
            }).Description("Value from field");
            Field<UserTypeFieldDataType>("fieldType").Resolve(context =>
            {
                return userTypeFieldRepository.GetById(context.Source.FieldId);
            }).Description("FieldType from field");
            Field<ListGraphType<ContentDataType>>("relationsContent").Resolve(context =>
            {
                // Example: if Value holds two GUIDs, one for a non-deleted, non-media node and one
                // for a media node, this list returns only the first, and relationsMedia returns
                // only the second.
                List<Guid> targetIds = relationAccess.ExtractUUIDs(context.Source.Value);
                List<NodeDataModel> contents = new List<NodeDataModel>();
                foreach (Guid targetId in targetIds)
                {
                    var content = nodeAccess.GetById(targetId);
                    // Only entries that are not media and not deleted count as content, and ids with
                    // no matching node are dropped.
                    if (content is not null && content.IsMedia == false && content.IsDeleted == false)
                    {
                        contents.Add(content);
                    }
                }
                return contents;
            });
            Field<ListGraphType<ContentDataType>>("relationsMedia").Resolve(context =>
            {
                List<Guid> targetIds = relationAccess.ExtractUUIDs(context.Source.Value);
                List<NodeDataModel> medias = new List<NodeDataModel>();
                foreach (Guid targetId in targetIds)
                {
                    var media = nodeAccess.GetById(targetId);
                    // Media must also not be deleted, as the content list checks too.
                    if (media is not null && media.IsMedia == true && media.IsDeleted == false)
                    {
                        medias.Add(media);
                    }
                }
                return medias;
            });
            Field<ListGraphType<UserDataType>>("relationsUsers").Resolve(context =>
            {
                // User ids are only checked for existence; there is no deleted or media filter
                // here, unlike the two node lists.
                List<Guid> targetIds = relationAccess.ExtractUUIDs(context.Source.Value);
                List<UserDataModel> users = new List<UserDataModel>();
                foreach (Guid targetId in targetIds)
                {
                    var user = userAccess.GetById(targetId);
                    if (user is not null)
                    {
                        users.Add(user);
                    }
                }
                return users;
            });
            Field<ListGraphType<BlobDataType>>("blobs").Resolve(context =>
            {
                // Blob ids come from the same extraction, so an id that also names a node or user
                // can appear here too, since each list does its own lookup.
                List<Guid> targetIds = relationAccess.ExtractUUIDs(context.Source.Value);
                List<BlobDataModel> blobs = new List<BlobDataModel>();
                foreach (Guid targetId in targetIds)
                {
                    var blob = blobAccess.GetById(targetId);
                    if (blob is not null)
                    {
                        blobs.Add(blob);
                    }
                }
                return blobs;
            }).Description("Media urls");
        }
    }
}
