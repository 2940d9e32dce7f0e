// Stand-in for the CMS core's "fetched" pipelines: each fills a field's FinalValue, the value that
// clients get, from its stored Value.
using RallaTro.IO.Data.DataModels;

namespace RallaTro.IO.Data.Access.Pipelines.NodeVersionFetched
{
    public class NodeVersionFetchedPipelineArgs
    {
        public NodeVersionDataModel Version { get; set; } = null!;
        public NodeTypeDataModel? NodeType { get; set; }
    }

    public class NodeVersionFetchedExecutor
    {
        public void Run(NodeVersionFetchedPipelineArgs args)
        {
            foreach (var field in args.Version.Fields)
            {
                field.FinalValue = field.Value;
            }
        }
    }
}

namespace RallaTro.IO.Data.Access.Pipelines.UserFetched
{
    public class UserFetchedPipelineArgs
    {
        public UserDataModel User { get; set; } = null!;
    }

    public class UserFetchedExecutor
    {
        public void Run(UserFetchedPipelineArgs args)
        {
            foreach (var field in args.User.Fields)
            {
                field.FinalValue = field.Value;
            }
        }
    }
}
