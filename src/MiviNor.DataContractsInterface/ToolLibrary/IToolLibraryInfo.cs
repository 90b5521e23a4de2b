/*
 * Contents of a tool library as four separate lists: tool assemblies, individual library items,
 * inventories and the folders that organize the tools.
 */
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.DataContractsInterface.InventoryServices;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.ToolLibrary
{
    public interface IToolLibraryInfo
    {
        List<IToolAssemblyInfo> Tools { get; }
        List<IToolLibraryItemInfo> Items { get; }
        List<IInventoryInfo> Inventories { get; }
        List<IFolderInfo> ToolsFolderInfos { get; }
    }
}
