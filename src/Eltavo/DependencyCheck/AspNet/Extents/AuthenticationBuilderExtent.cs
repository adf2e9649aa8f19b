/*
 * Registers the header-token authentication scheme under its default scheme name with the given
 * token, and registers the controller as a scoped service.
 */
using BotWorker.ApiPlayground;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.DependencyInjection;

namespace Eltavo.DependencyCheck.AspNet.Extents
{
    public static class AuthenticationBuilderExtent
    {
        public static AuthenticationBuilder AddDependencyCheckAuthentication(this AuthenticationBuilder authenticationBuilder, string token)
        {
            // The token passed here is the value each request's token header must equal; adding
            // this scheme twice under the same name throws.
            return authenticationBuilder.AddScheme<DependencyCheckAuthenticationSchemeOptions, DependencyCheckAuthenticationScheme>(DependencyCheckAuthenticationDefaults.AuthenticationScheme, (option) =>
            {
                option.Token = token;
            });
        }

        public static IServiceCollection AddDependencyCheckController(this IServiceCollection services)
        {
            return services.AddScoped<DependencyCheckController>();
        }
    }
}
