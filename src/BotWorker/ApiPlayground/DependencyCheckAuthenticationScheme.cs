using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Primitives;
using System;
using System.Security.Claims;
using System.Text.Encodings.Web;
using System.Threading.Tasks;

namespace BotWorker.ApiPlayground
{
    public class DependencyCheckAuthenticationSchemeOptions : AuthenticationSchemeOptions
    {
        //
        // Summary:
        //     String for comparision with the authentication header.
        public string Token { get; set; }
    }

    public class DependencyCheckAuthenticationScheme : AuthenticationHandler<DependencyCheckAuthenticationSchemeOptions>
    {
        public DependencyCheckAuthenticationScheme(IOptionsMonitor<DependencyCheckAuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder) : base(options, logger, encoder)
        {
        }

        //
        // Summary:
        //     Threads that calls this scheme must have added in Http header with the key 'token'.
        protected override async Task<AuthenticateResult> HandleAuthenticateAsync()
        {
            if (!Request.Headers.TryGetValue(DependencyCheckAuthenticationDefaults.HeaderKey, out StringValues header))
            {
                // A missing header fails without writing a body; the normal challenge then
                // produces the response.
                return AuthenticateResult.Fail("Header Not Found.");
            }

            // StringValues compares as a string here; a header repeated with several values never
            // matches a single token.
            if (Options.Token != header)
            {
                // The 401 and body are written before returning Fail; the challenge below leaves
                // this started response alone.
                Request.HttpContext.Response.StatusCode = StatusCodes.Status401Unauthorized;
                await Request.HttpContext.Response.WriteAsync("Invalid Token");
                return AuthenticateResult.Fail("Invalid Token.");
            }

            // The identity is given an authentication type, so IsAuthenticated is true even though
            // it carries no claims.
            return AuthenticateResult.Success(new(new(new ClaimsIdentity(DependencyCheckAuthenticationDefaults.AuthenticationType)), DependencyCheckAuthenticationDefaults.AuthenticationScheme)
            {
                Properties = { ExpiresUtc = DateTimeOffset.UtcNow.AddHours(1)}
            });
        }

        //
        // Summary:
        //     Challenges only a response that a wrong token has not already written.
        protected override Task HandleChallengeAsync(AuthenticationProperties properties)
        {
            return Response.HasStarted ? Task.CompletedTask : base.HandleChallengeAsync(properties);
        }
    }

    public static class DependencyCheckAuthenticationDefaults
    {
        public const string AuthenticationType = "DependencyCheck";
        public const string AuthenticationScheme = "DependencyCheckToken";
        /// <summary>
        /// Header names are matched case-insensitively, so "Token" is accepted as well.
        /// </summary>
        public const string HeaderKey = "token";
    }
}
