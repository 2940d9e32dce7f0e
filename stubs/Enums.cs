// Stand-in for the CMS core's node kinds.
namespace RallaTro.IO.Data.Enums;

public enum TypeEnum
{
    Content,
    Media
}
