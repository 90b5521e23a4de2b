using System.Collections.Generic;
using System.Linq;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;

namespace MiviNor.Data
{
	public class LinkedToolAssembly : ToolAssembly
	{
    /// <summary>
    /// Maps each tool item id in the copy to the id of the item it came from.
    /// </summary>
    internal Dictionary<long, long> LinkedToolItemToOrigToolItem { get; private set; }
    IToolAssemblyWithToolItemTreeCopyResult _tempAssemblyWithToolItemTreeCopyResult;

		/// <summary>
		/// Create a copy of a ToolAssembly, with all its items excluding the given item
		/// </summary>
		/// <param name="toolAssemblyCopyItemsFrom">ToolAssembly to copy items from</param>
		/// <param name="toolItemToExclude">Item to exclude in the copy</param>
    /// <param name="tempAssemblyWithToolItemTreeCopyResult">Previously obtained tool assembly which has the tool items copied from original tool assembly</param>
		public LinkedToolAssembly(IToolAssembly toolAssemblyCopyItemsFrom, IToolItem toolItemToExclude, IToolAssemblyWithToolItemTreeCopyResult tempAssemblyWithToolItemTreeCopyResult, IToolAssemblyInfoExtended toolAssemblyInfoExtended, IToolItemManager toolItemManager) : base(toolAssemblyInfoExtended, toolItemManager)
		{
      LinkedToolItemToOrigToolItem = new Dictionary<long, long>();
      _tempAssemblyWithToolItemTreeCopyResult = tempAssemblyWithToolItemTreeCopyResult;
      CopyItemsRecursivelyExceptThisItem(toolAssemblyCopyItemsFrom.GetToolTreeRoot(true), toolItemToExclude);
      
			UpdateToolTree();
			SetPointerToSelf();
		}

		/// <summary>
		/// Walks the source tree depth first from rootItem. The excluded item gets no entry, but
		/// its neighbors are still visited.
		/// </summary>
		private void CopyItemsRecursivelyExceptThisItem(IToolItem rootItem, IToolItem excludingItem, IToolItem parentItem = null)
		{
      if (rootItem == null) return;
			if (rootItem != excludingItem)
			{
        if (parentItem != null)
        {
          // The parent's copied id is found by searching the map by original id, so the parent
          // must already be mapped. SingleOrDefault yields 0 when the parent was the excluded item
          // and throws if two copies share one original.
          LastSelectedRelatedItemsGroup = new RelatedItemsGroup(LinkedToolItemToOrigToolItem.SingleOrDefault(m => m.Value == parentItem.Info.Id).Key, rootItem.Info.MsPortNumber);
        }
        // A missing entry in the copy result gives id 0, not an error.
        long toolItemId = _tempAssemblyWithToolItemTreeCopyResult.OldToNewToolItemIdMap.FirstOrDefault(x => x.Key == rootItem.Info.Id).Value;

        // Add throws on a duplicate key, so two originals mapped to the same new id, or two
        // unmapped ones both at 0, stop construction.
        LinkedToolItemToOrigToolItem.Add(toolItemId, rootItem.Info.Id);
			}

      if (rootItem.WorkpieceSideToolItemNeighbors == null) return;

      foreach (var neighborItem in rootItem.WorkpieceSideToolItemNeighbors)
      {
        CopyItemsRecursivelyExceptThisItem(neighborItem, excludingItem, rootItem);
      }
		}
	}
}
