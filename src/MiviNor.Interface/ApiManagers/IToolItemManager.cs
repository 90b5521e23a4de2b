/*
 * Edits a tool assembly's misc items and its tree of tool items. Misc items are listed, added,
 * replaced, updated and deleted. Tool items are added, inserted, swapped or deleted, each with a
 * ToolItemConnectionMode.
 */
namespace MiviNor.Interface.ApiManagers
{
    using System.Collections.Generic;
    using Enumerations.Constants;
    using Enumerations.Enum;
    using DataContractsInterface;

    public interface IToolItemManager
    {
        IList<IMiscItem> GetToolAssemblyMiscItems(IToolAssembly toolAssembly);
        IMiscItem AddMiscItem(IMiscItemInfo miscItemInfo);
        void DeleteMiscItem(IMiscItemInfo miscItemInfo);
        /// <summary>
        /// Replaces one object id with another within an assembly for a brand, and returns an id.
        /// </summary>
        long ReplaceMiscItem(long toolAssemblyId, long objectIdOld, long objectIdNew, Brand brand);
        IToolItem GetToolAssemblyToolTree(IToolAssembly toolAssembly);
        /// <summary>
        /// toolItemPortNumber defaults to 0. The method returns a list of ids rather than a single
        /// one.
        /// </summary>
        IList<long> AddToolItemToToolTree(IToolItemInfoExtended toolItemInfoExtended, IGroupedFilters lastFiltersUsed,
            Units desiredUnits, long toolItemIdToConnectTo, ToolItemConnectionMode toolItemConnectionMode,
            short toolItemPortNumber = 0);
        /// <summary>
        /// Takes separate ms and wps tool item ids to connect to, plus an ms port number.
        /// </summary>
        long InsertToolItem(IToolItemInfoExtended toolItemInfo, IGroupedFilters lastFiltersUsed, long msToolItemIdToConnectTo,
            long wpsToolItemIdToConnectTo, short msPortNumberToConnectTo, Units desiredUnits, ToolItemConnectionMode toolItemConnectionMode);
        /// <summary>
        /// Swaps out the item with the given id, using the same filter, port, unit and mode inputs
        /// as InsertToolItem.
        /// </summary>
        long SwapToolItem(IToolItemInfoExtended toolItemInfo, IGroupedFilters lastFiltersUsed, long toolItemIdToSwapOut, 
            short msPortNumberToConnectTo, Units desiredUnits, ToolItemConnectionMode toolItemConnectionMode);
        void DeleteToolItemFromToolTree(IToolItemInfoExtended toolItemInfoExtended, ToolItemConnectionMode toolItemConnectionMode);
        bool UpdateMiscItem(IMiscItemInfo miscItemInfo);
    }
}
