/*
 * Exposes a settings model's id, name and value as a GraphQL object, with no resolvers or lookups.
 */
using GraphQL.Types;
using RallaTro.IO.Data.DataModels;

namespace RallaTro.IO.GraphQL.Types
{
    public class SettingDataType : ObjectGraphType<SettingsDataModel>
    {
        public SettingDataType()
        {
            Field(d => d.Id).Description("Id from setting");
            Field(d => d.Name).Description("Name from setting");
            Field(d => d.Value).Description("Value from setting");
        }
    }
}
