/*
 * Builds a library view from raw library info. Each tool becomes a tool assembly, and each item
 * becomes a product info. Inventories and folders are exposed as given.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.DataContractsInterface.ToolLibrary;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;


namespace MiviNor.Data
{
   public class ToolLibraryInfoExt : IToolLibraryInfoExt
   {
      public ToolLibraryInfoExt(IToolLibraryInfo toolLibraryInfo, IToolItemManager toolItemManager, IUser user)
      {
         // Select is deferred, so AddMyToolJobToUser runs once per tool, during the ToList on the
         // next line. Tools must be non-null, or Select throws.
         var toolAssemblyInfos = toolLibraryInfo.Tools.Select(toolAssemblyInfo => new ToolAssemblyInfoExtended(toolAssemblyInfo, user.AddMyToolJobToUser(), true));
         ToolAssemblies = toolAssemblyInfos.Select(toolAssemblyInfo => new API.ToolAssemblyExt(toolAssemblyInfo, toolItemManager)).Cast<IToolAssembly>().ToList();

         ToolItems = new List<IToolProductInfoExt>();
         // Items may be null; ToolItems is then an empty list, never null.
         if (toolLibraryInfo.Items != null)
         {
            toolLibraryInfo.Items.ForEach(item => ToolItems.Add(new ToolProductInfoExt(item)));
         }


         // These lists are assigned as received and may be null.
         InventoryInfos = toolLibraryInfo.Inventories;
         FolderInfos = toolLibraryInfo.ToolsFolderInfos;
      }

      public List<IToolAssembly> ToolAssemblies { get; }
      public List<IToolProductInfoExt> ToolItems { get; }
      public List<IFolderInfo> FolderInfos { get; }
      public List<IInventoryInfo> InventoryInfos { get; }
   }
}
