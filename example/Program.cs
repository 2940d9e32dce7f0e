// Example host: does the CMS's part around the GraphQL module and no more. The data layer is the
// stand-in in stubs/; /signin is a stand-in sign-in that trusts the e-mail it is given.
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using RallaTro.IO.Data;
using RallaTro.IO.GraphQL;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddAuthentication("Cookies").AddCookie("Cookies");
builder.Services.AddRallaTroData(builder.Configuration["DataFile"] ?? Path.Combine(AppContext.BaseDirectory, "data.json"));
builder.Services.AddRallaTroGraphQL();

var app = builder.Build();

app.UseAuthentication();

app.MapPost("/signin", async (HttpContext context, string email) =>
{
    var identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, email) }, "Cookies");
    await context.SignInAsync("Cookies", new ClaimsPrincipal(identity));
    return Results.Ok();
});

app.UseRallaTroGraphQL();

app.Run();
