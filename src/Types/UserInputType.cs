/*
 * Defines the UserInput input. Unlike the other inputs here, every field is optional, including
 * userId, and field values arrive as FieldInput pairs.
 */
using GraphQL.Types;

namespace RallaTro.IO.GraphQL.Types
{
    public class UserInputType : InputObjectGraphType
    {
        public UserInputType()
        {
            Name = "UserInput";
            Field<GuidGraphType>("userId");
            Field<StringGraphType>("email");
            Field<StringGraphType>("name");
            Field<GuidGraphType>("userTypeId");
            Field<ListGraphType<FieldInputType>>("fields");
        }
    }
}
