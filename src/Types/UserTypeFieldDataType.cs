/*
 * Exposes a user type field's id, name and type as a GraphQL object, returned as fieldType on user
 * field values.
 */
using GraphQL.Types;
using RallaTro.IO.Data.DataModels;

namespace RallaTro.IO.GraphQL.Types
{
    public class UserTypeFieldDataType : ObjectGraphType<UserTypeFieldDataModel>
    {
        public UserTypeFieldDataType()
        {
            Field(d => d.Id).Description("Id from field type");
            Field(d => d.Name).Description("Name from field type");
            Field(d => d.Type).Description("Type from field type");
        }
    }
}
