/*
 * Exposes one field value of a content node as a GraphQL object type. The value field returns the
 * resolved FinalValue, while the structured fields parse the raw Value instead. They read it
 * either as a JSON list of repeatable components or as a set of ids, which are looked up as
 * content nodes, media nodes, users or blobs. Ids that find nothing, or that find a node of the
 * wrong kind, are dropped, so each list holds only the matches that were found.
 */
using GraphQL.Types;
using RallaTro.IO.Data.Access.Abstractions;
using RallaTro.IO.Data.DataModels;
using RallaTro.IO.Data.Enums;
using RallaTro.IO.Data.Repositories;
using System.Text.Json;

namespace RallaTro.IO.GraphQL.Types;

public class ContentFieldDataType : ObjectGraphType<NodeFieldDataModel>
{
    public ContentFieldDataType
        (
            NodeTypeFieldRepository nodeTypeFieldRepository,
            IRelationAccess relationAccess,
            INodePublicAccess nodePublicAccess,
            IUserAccess userAccess,
            IBlobAccess blobAccess
        )
    {
        Field(d => d.Id).Description("Id from field");
        Field(d => d.FieldId).Description("Field Id from field");
        Field(d => d.SortOrder).Description("Sort Order from field");
        Field(d => d.DataSetRowId).Description("Data Set Row Id from field");

        Field<StringGraphType>("value")
            .Resolve(context =>
            {
                // A null FinalValue becomes an empty string, so clients never receive null for
                // this field.
                return context.Source.FinalValue ?? "";
            })
            .Description("Value from field");

        Field<NodeTypeFieldDataType>("fieldType")
            .Resolve(context =>
            {
                // The field type is looked up by FieldId, which identifies this value's field
                // definition and not the value itself.
                return nodeTypeFieldRepository.GetById(context.Source.FieldId);
            })
            .Description("Field Type from field");

        Field<ListGraphType<RepeatableComponentsDataType>>("repeatableComponents")
            .Resolve(context => 
            {
                var result = new List<RepeatableComponentsDataModel>();
                var jsonData = context.Source.Value;
                // An empty or null Value gives an empty list instead of a deserialization error.
                if (!string.IsNullOrEmpty(jsonData))
                {
                    // Case-insensitive matching lets camelCase JSON keys bind to the model's
                    // properties. Malformed JSON throws and fails this field, and the JSON literal
                    // null yields a null list.
                    result = JsonSerializer.Deserialize<List<RepeatableComponentsDataModel>>(jsonData, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
                }

                return result;
            });

        Field<ListGraphType<ContentDataType>>("relationsContent")
            .Resolve(context =>
            {
                // Ids are taken from the raw Value, not FinalValue, so the same stored text feeds
                // all four relation fields below.
                var guids = relationAccess.ExtractUUIDs(context.Source.Value);
                var contents = new List<NodeDataModel>();

                foreach (var guid in guids)
                {
                    var content = nodePublicAccess.GetById(guid);
                    // Content relations keep only content nodes that are not deleted, as relationsMedia
                    // does for media.
                    if (content is not null && !content.IsMedia && !content.IsDeleted)
                    {
                        contents.Add(content);
                    }
                }

                return contents;
            });

        Field<ListGraphType<ContentDataType>>("relationsMedia")
            .Resolve(context =>
            {
                var guids = relationAccess.ExtractUUIDs(context.Source.Value);
                var contents = new List<NodeDataModel>();

                foreach (var guid in guids)
                {
                    var content = nodePublicAccess.GetById(guid);
                    // This is relationsContent with the media check reversed, and deleted media
                    // are still left out.
                    if (content is not null && content.IsMedia && !content.IsDeleted)
                    {
                        contents.Add(content);
                    }
                }

                return contents;
            });

        Field<ListGraphType<UserDataType>>("relationsUsers")
            .Resolve(context =>
            {
                var guids = relationAccess.ExtractUUIDs(context.Source.Value);
                var users = new List<UserDataModel>();

                foreach (var guid in guids)
                {
                    var user = userAccess.GetById(guid, false);
                    // Users get no kind or deleted check here: any id that finds a user is kept.
                    if (user is not null)
                    {
                        users.Add(user);
                    }
                }

                return users;
            });

        Field<ListGraphType<BlobDataType>>("blobs")
            .Resolve(context =>
            {
                var guids = relationAccess.ExtractUUIDs(context.Source.Value);
                var blobs = new List<BlobDataModel>();

                foreach (var guid in guids)
                {
                    var blob = blobAccess.GetById(guid, false);
                    // Missing blobs are skipped, and the blobs that are found keep the order in
                    // which their ids were extracted.
                    if (blob is not null)
                    {
                        blobs.Add(blob);
                    }
                }

                return blobs;
            })
            .Description("Media urls");
    }
}
