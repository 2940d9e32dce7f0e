/*
 * Input shapes that name a version by id; one of them also carries field inputs for that version.
 */
using System;
using System.Collections.Generic;

namespace RallaTro.IO.GraphQL.Models;

public class NodeVersionInputModel
{
    public Guid VersionId { get; set; }

    public List<FieldInputModel> Fields { get; set; }
}

public class SimpleVersionInputModel
{
    public Guid VersionId { get; set; }
}
