/*
 * Maps a group model to a GraphQL object with id and name, plus a permissions string that reads as
 * empty rather than null when AccessPermissions is unset.
 */
using GraphQL.Types;
using RallaTro.IO.Data.DataModels;

namespace RallaTro.IO.GraphQL.Types
{
    public class GroupDataType : ObjectGraphType<GroupDataModel>
    {
        public GroupDataType()
        {
            Field(d => d.Id).Description("Id from group");
            Field(d => d.Name).Description("Name from group");
            Field<string>(
               "permissions",
               d => d.AccessPermissions ?? string.Empty
           ).Description("Access Permission from group");
        }
    }
}
