/*
 * Input shapes for creating a node's media version in a language and for deleting one by id.
 */
using System;

namespace RallaTro.IO.GraphQL.Models;

public class MediaVersionCreateInputModel
{
    public Guid NodeId { get; set; }

    public string Language { get; set; }
}

public class MediaVersionDeleteInputModel
{
    public Guid VersionId { get; set; }
}
