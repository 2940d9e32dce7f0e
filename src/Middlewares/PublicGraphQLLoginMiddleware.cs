/*
 * Signs in requests to paths beginning with /graphql as a fixed "public-graphql" cookie identity
 * when they carry no claims, then passes every request on to the next delegate. Setup paths are
 * passed through first, with no sign-in. So are requests whose first claim has a non-empty value.
 */
using System;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;

namespace RallaTro.IO.GraphQL.Middlewares;

public class PublicGraphQLLoginMiddleware
{
    private readonly RequestDelegate _next;

    public PublicGraphQLLoginMiddleware(RequestDelegate next)
    {
        _next = next;
    }

    public async Task Invoke(HttpContext context)
    {
        if (context.Request.Path.StartsWithSegments("/rallatro/setup") ||
            context.Request.Path.StartsWithSegments("/rallatro/Setup"))
        {
            await _next(context);

            return;
        }

        // A user counts as signed in only when its first claim has a non-empty value.
        if (!string.IsNullOrEmpty(context?.User.Claims.FirstOrDefault()?.Value))
        {
            await _next(context);

            return;
        }

        if (context.Request.Path.ToString().StartsWith("/graphql", StringComparison.InvariantCultureIgnoreCase))
        {
            Login(context);

            await _next(context);

            return;
        }

        await _next(context);
    }

    private void Login(HttpContext context)
    {
        var claims = new ClaimsIdentity(new[]
        {
            new Claim(ClaimTypes.Name, "public-graphql")
        }, "Cookies");

        var principal = new ClaimsPrincipal(claims);

        // The sign-in blocks until done, so context.User is set only afterwards.
        context.SignInAsync("Cookies", principal).GetAwaiter().GetResult();

        // The cookie from SignInAsync only takes effect on later requests, so the principal is
        // also set here for the rest of this one.
        context.User = principal;
    }
}
