/*
 * Builds the web host: registers controllers, the scoped service that lists and checks loaded
 * assemblies, the check controller, and token authentication configured from
 * DependencyCheck:Token, then serves the controllers.
 */
using Eltavo.DependencyCheck;
using Eltavo.DependencyCheck.AspNet.Extents;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllers();
builder.Services.AddScoped<IDependencyCheckService, DependencyCheckService>();
builder.Services.AddDependencyCheckController();
builder.Services.AddAuthentication().AddDependencyCheckAuthentication(builder.Configuration["DependencyCheck:Token"]);

WebApplication app = builder.Build();
// Authentication runs before authorization so the user is set before access is decided.
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.Run();
