/*
 * Registers two user mutations that write field values for a user. saveUser targets the user named
 * by Id in the input, and saveMe targets the user whose email is the first claim of the current
 * request. Both load the user's type and keep only input fields whose names match a field in any
 * of its groups. They pass that list to SaveFields, then reload the user.
 */
using GraphQL;
using GraphQL.Types;

using Microsoft.AspNetCore.Http;

using RallaTro.IO.Data.Access.Abstractions;
using RallaTro.IO.Data.DataModels;
using RallaTro.IO.GraphQL.Models;
using RallaTro.IO.GraphQL.Pipelines.MutationTypeResolving;
using RallaTro.IO.GraphQL.Types;

namespace RallaTro.IO.GraphQL.Mutation
{
	public class UserMutation : IMutationTypeResolvingPipeline
	{
		private readonly IUserAccess _userAccess;
		private readonly IUserTypeAccess _userTypeAccess;
		private readonly IHttpContextAccessor _httpContextAccessor;

		public UserMutation(IUserAccess userAccess, IUserTypeAccess userTypeAccess, IHttpContextAccessor httpContextAccessor)
		{
			_userAccess = userAccess;
			_userTypeAccess = userTypeAccess;
			_httpContextAccessor = httpContextAccessor;
		}

		public void Execute(MutationTypeResolvingPipelineArgs args)
		{
			args.OpenGraphType.Field<UserDataType>("saveUser")
				.Argument<NonNullGraphType<UserInputType>>("user")
				.Resolve(context =>
				{
					var maybeUser = context.GetArgument<UserInputModel>("user");
					var user = _userAccess.GetById(maybeUser.UserId);
					// A missing user or user type aborts the mutation with an exception before any
					// write.
					if (user == null)
					{
						throw new Exception("Cannot find user with Id: " + maybeUser.UserId);
					}
					var userType = _userTypeAccess.GetById(user.UserTypeId);
					if (userType == null)
					{
						throw new Exception("Cannot find user type with Id: " + user.UserTypeId);
					}

					// A fresh list holds only matched fields; e.g. inputs "bio" and "unknown",
					// with just "bio" defined, yield one entry, and "unknown" is dropped silently.
					var fields = new List<UserFieldDataModel>();
					foreach (var field in maybeUser.Fields)
					{
						var userTypeField = userType.Groups.SelectMany(g => g.Fields).FirstOrDefault(f => f.Name.Equals(field.Name));
						if (userTypeField != null)
						{
							fields.Add(new UserFieldDataModel
							{
								FieldId = userTypeField.Id,
								UserId = user.Id,
								Value = field.Value
							});
						}
					}

					_userAccess.SaveFields(user.Id, fields);
					return _userAccess.GetById(user.Id);
				});

			args.OpenGraphType.Field<UserDataType>("saveMe")
				.Argument<NonNullGraphType<UserInputType>>("user")
				.Resolve(context =>
				{
					var maybeUser = context.GetArgument<UserInputModel>("user");
					// The caller's identity comes from the request, not the input; the input's
					// UserId appears only in the error text below.
					var email = _httpContextAccessor.HttpContext?.User.Claims.FirstOrDefault()?.Value;
					var user = _userAccess.GetByEmail(email);
					if (user == null)
					{
						throw new Exception("Cannot find user with Id: " + maybeUser.UserId);
					}
					var userType = _userTypeAccess.GetById(user.UserTypeId);
					if (userType == null)
					{
						throw new Exception("Cannot find user type with Id: " + user.UserTypeId);
					}

					var fields = new List<UserFieldDataModel>();
					foreach (var field in maybeUser.Fields)
					{
						var userTypeField = userType.Groups.SelectMany(g => g.Fields).FirstOrDefault(f => f.Name.Equals(field.Name));
						if (userTypeField != null)
						{
							fields.Add(new UserFieldDataModel
							{
								FieldId = userTypeField.Id,
								UserId = user.Id,
								Value = field.Value
							});
						}
					}

					// Same filtering and save as saveUser, applied to the caller's own record.
					_userAccess.SaveFields(user.Id, fields);
					return _userAccess.GetById(user.Id);
				});
		}
	}
}
