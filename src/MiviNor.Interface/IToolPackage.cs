/*
 * A package of tool assemblies that supports adding and deleting assemblies by their extended
 * info.
 */
namespace MiviNor.Interface
{
    public interface IToolPackage
    {
        IToolPackageInfo Info { get; }
        IAssemblyCollection Assemblies { get; }
        /// <summary>
        /// Returns the IToolAssembly built for the given info.
        /// </summary>
        IToolAssembly AddToolAssembly(IToolAssemblyInfoExtended toolAssemblyInfoExtended);
        void DeleteToolAssembly(IToolAssemblyInfoExtended toolAssemblyInfoExtended);
    }
}
