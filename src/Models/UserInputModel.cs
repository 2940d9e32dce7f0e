/*
 * Input shape for a user, keyed by UserId, with email, name, an optional user type and field
 * inputs.
 */
using System;
using System.Collections.Generic;

namespace RallaTro.IO.GraphQL.Models;

public class UserInputModel
{
    public Guid UserId { get; set; }

    public string Email { get; set; }
    public string Name { get; set; }
    public Guid? UserTypeId { get; set; }

    public List<FieldInputModel> Fields { get; set; }
}
