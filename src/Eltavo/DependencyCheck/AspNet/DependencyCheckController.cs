/*
 * Serves a GET endpoint, guarded by the token header scheme, that returns the dependencies the
 * service reports as loaded and, when the check query flag is true, first passes them to the
 * service's status loader.
 */
using Eltavo.DependencyCheck.Models;
using BotWorker.ApiPlayground;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Eltavo.DependencyCheck.AspNet
{
    [Route("api/[controller]")]
    [ApiController]
    public class DependencyCheckController : ControllerBase
    {
        private IDependencyCheckService _dependencyCheckService;

        public DependencyCheckController(IDependencyCheckService dependencyCheckService)
        {
            _dependencyCheckService = dependencyCheckService;
        }

        [Authorize(AuthenticationSchemes = DependencyCheckAuthenticationDefaults.AuthenticationScheme)]
        [HttpGet]
        public async Task<IEnumerable<DependencyInfo>> GetLoadedDependencies([FromQuery] bool check = false)
        {
            // default(CancellationToken) never signals, so an aborted request does not stop either
            // service call.
            var dependencies = await _dependencyCheckService.GetLoadedDependencies(default(CancellationToken));
            if (check)
            {
                await _dependencyCheckService.LoadDependencyStatus(dependencies, default(CancellationToken));
            }
            return dependencies;
        }
    }
}
