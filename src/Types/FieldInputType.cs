/*
 * Defines the FieldInput input object, a name/value pair of required strings that other inputs
 * nest as lists.
 */
using GraphQL.Types;

namespace RallaTro.IO.GraphQL.Types
{
    public class FieldInputType : InputObjectGraphType
    {
        public FieldInputType()
        {
            Name = "FieldInput";
            Field<NonNullGraphType<StringGraphType>>("name");
            Field<NonNullGraphType<StringGraphType>>("value");
        }
    }
}
