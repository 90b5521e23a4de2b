/*
 * Bundles a tool library's assemblies, products, inventories and folders; IUser exposes one for
 * tools and one for workholdings.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.DataContractsInterface.InventoryServices;

namespace MiviNor.Interface
{
    public interface IToolLibraryInfoExt
    {
        List<IToolAssembly> ToolAssemblies { get; }
        List<IToolProductInfoExt> ToolItems { get; }
        List<IInventoryInfo> InventoryInfos { get; }
        List<IFolderInfo> FolderInfos { get; }
    }
}
