using Eltavo.DependencyCheck.Models;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Eltavo.DependencyCheck
{
    public interface IDependencyCheckService
    {
        Task<IEnumerable<DependencyInfo>> GetLoadedDependencies(CancellationToken cancellationToken);

        /// <summary>
        /// Fills Status into the entries it is given.
        /// </summary>
        Task LoadDependencyStatus(IEnumerable<DependencyInfo> dependencies, CancellationToken cancellationToken);
    }
}
