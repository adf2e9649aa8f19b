/*
 * Starts BotWorker in memory with the token set to test-token and calls the dependency check
 * endpoint over HTTP. One theory expects the right token to return the loaded assemblies, with
 * statuses only when check=true is asked. The other expects 401 for a missing or wrong token.
 */
using Eltavo.DependencyCheck.Models;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Xunit;

namespace BotWorker.Tests
{
    public class DependencyCheckTests : IClassFixture<WebApplicationFactory<Program>>
    {
        private readonly HttpClient _client;

        public DependencyCheckTests(WebApplicationFactory<Program> factory)
        {
            // The setting overrides DependencyCheck:Token, so Program registers authentication
            // with this value.
            _client = factory.WithWebHostBuilder(builder => builder.UseSetting("DependencyCheck:Token", "test-token")).CreateClient();
        }

        [Theory]
        [InlineData("api/DependencyCheck", null)]
        [InlineData("api/DependencyCheck?check=true", "OK")]
        public async Task RightTokenListsLoadedAssemblies(string url, string ownStatus)
        {
            // xUnit builds a new class instance, and so a new client, per test case, so headers
            // added here never pile up across cases.
            _client.DefaultRequestHeaders.Add("token", "test-token");
            List<DependencyInfo> dependencies = await _client.GetFromJsonAsync<List<DependencyInfo>>(url);

            DependencyInfo own = dependencies.Single(dependency => dependency.Name == "BotWorker");
            Assert.Equal(typeof(Program).Assembly.GetName().Version.ToString(), own.Version);
            Assert.Equal(ownStatus, own.Status);
            // Without check, every Status must stay null; with check=true, none may be null.
            Assert.All(dependencies, dependency => Assert.Equal(ownStatus == null, dependency.Status == null));
        }

        [Theory]
        [InlineData(null, "")]
        [InlineData("wrong", "Invalid Token")]
        public async Task MissingOrWrongTokenGets401(string token, string body)
        {
            if (token != null)
            {
                _client.DefaultRequestHeaders.Add("token", token);
            }
            HttpResponseMessage response = await _client.GetAsync("api/DependencyCheck");

            Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
            Assert.Equal(body, await response.Content.ReadAsStringAsync());
        }
    }
}
