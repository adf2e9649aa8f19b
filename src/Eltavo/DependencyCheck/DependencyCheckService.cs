using Eltavo.DependencyCheck.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Eltavo.DependencyCheck
{
    public class DependencyCheckService : IDependencyCheckService
    {
        /// <summary>
        /// Lists the assemblies loaded in the running process, each with its name and version.
        /// </summary>
        public Task<IEnumerable<DependencyInfo>> GetLoadedDependencies(CancellationToken cancellationToken)
        {
            IEnumerable<DependencyInfo> dependencies = AppDomain.CurrentDomain.GetAssemblies()
                .Select(assembly => assembly.GetName())
                .Select(name => new DependencyInfo { Name = name.Name, Version = name.Version?.ToString() })
                .ToList();
            return Task.FromResult(dependencies);
        }

        /// <summary>
        /// Sets "OK" where the assembly and each assembly it references load, else the message of the load error.
        /// </summary>
        public Task LoadDependencyStatus(IEnumerable<DependencyInfo> dependencies, CancellationToken cancellationToken)
        {
            foreach (DependencyInfo dependency in dependencies)
            {
                try
                {
                    foreach (AssemblyName reference in Assembly.Load(dependency.Name).GetReferencedAssemblies())
                    {
                        Assembly.Load(reference);
                    }
                    dependency.Status = "OK";
                }
                catch (Exception exception)
                {
                    dependency.Status = exception.Message;
                }
            }
            return Task.CompletedTask;
        }
    }
}
