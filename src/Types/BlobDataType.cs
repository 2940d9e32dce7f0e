/*
 * Exposes a blob model as a GraphQL object type, mapping its id, type, file extension, data and
 * url properties one to one.
 */
using GraphQL.Types;
using RallaTro.IO.Data.DataModels;

namespace RallaTro.IO.GraphQL.Types;

public class BlobDataType : ObjectGraphType<BlobDataModel>
{
    public BlobDataType()
    {
        Field(d => d.Id).Description("Id from blob");
        Field(d => d.Type).Description("Type from blob");
        Field(d => d.FileExtension).Description("Fileextension from blob");
        Field(d => d.Data).Description("Data from blob");
        Field(d => d.Url).Description("Url from blob");
    }
}
