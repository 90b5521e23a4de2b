/*
 * Wraps package info and reaches the package's tool assemblies through an IToolAssemblyManager.
 * The assembly collection is fetched from the manager on the first read of Assemblies. Each add or
 * delete goes through the manager and then fetches the collection again, so Assemblies matches the
 * manager after every change.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;

namespace MiviNor.Data
{
    public class ToolPackage : IToolPackage
    {
        IAssemblyCollection _assemblies;

        public IToolPackageInfo Info { get; private set; }

        public IAssemblyCollection Assemblies
        {
            get
            {
                // Loaded lazily; it stays cached until an add or delete reloads it.
                if (_assemblies == null)
                {
                    UpdateToolAssemblies();
                }

                return _assemblies;
            }
            private set
            {
                _assemblies = value;
            }
        }
        private readonly IToolAssemblyManager _toolAssemblyManager;

        public ToolPackage(IToolPackageInfo toolPackageInfo, IToolAssemblyManager toolAssemblyManager)
        {
            Info = toolPackageInfo;
            _toolAssemblyManager = toolAssemblyManager;
        }

        private void UpdateToolAssemblies()
        {
            Assemblies = _toolAssemblyManager.GetToolPackagesToolAssemblies(this);
        }

        public IToolAssembly AddToolAssembly(IToolAssemblyInfoExtended toolAssemblyInfoExtended)
        {
            // Ties the given assembly info to this package before the manager adds it.
            var toolPackageInfoExtended = new ToolAssemblyInfoExtended(toolAssemblyInfoExtended, this);
            var returnObj = _toolAssemblyManager.AddToolAssemblyToToolPackage(toolPackageInfoExtended);
            UpdateToolAssemblies();
            return returnObj;
        }

        public void DeleteToolAssembly(IToolAssemblyInfoExtended toolAssemblyInfoExtended)
        {
            _toolAssemblyManager.DeleteToolAssemblyFromToolPackage(toolAssemblyInfoExtended);
            UpdateToolAssemblies();
        }
    }
}
