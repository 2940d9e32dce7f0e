/*
 * Exposes a language model's id, culture code and name as a GraphQL object, the type behind a
 * content version's language field.
 */
using GraphQL.Types;
using RallaTro.IO.Data.DataModels;

namespace RallaTro.IO.GraphQL.Types
{
    public class LanguageDataType : ObjectGraphType<LanguageDataModel>
    {
        public LanguageDataType()
        {
            Field(d => d.Id).Description("Id from language");
            Field(d => d.Culture).Description("Culture code from language");
            Field(d => d.Name).Description("Name from language");
        }
    }
}
