/*
 * Adds to the partial IToolAssemblyInfo interface, which the compiler merges with its other
 * partial declaration into one contract. Also declares IToolAssemblyItems, which pairs a tool item
 * tree with miscellaneous items. Of these assembly members, only Description, IsCollapsed and
 * WarningsAndErrors have setters.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContractsInterface
{
    public partial interface IToolAssemblyInfo
    {
        /// <summary>
        ///     Unique object ID in MiviNor's master database.
        /// </summary>
        long Id { get; }

        /// <summary>
        /// Description about the tool assembly.
        /// </summary>
        string Description { get; set; }
        bool IsCollapsed { get; set; }

        /// <summary>
        /// Contains the definition of every ToolItem in this assembly.
        /// </summary>
        IToolAssemblyItems ToolAssemblyItems { get; }

        /// <summary>
        /// The setter replaces the whole dictionary. The getter-only List and Dictionary members
        /// below still return objects whose contents callers can change.
        /// </summary>
        Dictionary<AppMessageType, List<string>> WarningsAndErrors { get; set; }
        List<Brand> Brands { get; }
        List<ModelComplexity> ModelComplexities { get; }
        FeedAndSpeed.IFeedAndSpeedCalculationInfo FeedAndSpeedCalculationInfo { get; }
        Dictionary<long, IConnectableItemsGroupInformation> MachineConnectableItemsInfo { get; }
        Dictionary<long, IConnectableItemsGroupInformation> WorkpieceConnectableItemsInfo { get; }
        string CompatibilityVersion { get; }
        int ParentFolderId { get; }
        ToolItemTreeState ToolItemTreeState { get; }
        ToolItemConnectionMode DefaultToolItemConnectionMode { get; }
        ToolLibraryType TargetLibraryType { get; }
        bool IsLastAssemblyInstanceOfCustomTool { get; }
        bool IsRestricted { get; }
        int MaxPortSortOrderIndexValue { get; }
    }

    public interface IToolAssemblyItems
    {
        /// <summary>
        /// Both members are settable, so the tree and the misc items can be replaced independently.
        /// </summary>
        IToolItemTree ToolItemTree { get; set; }
        IEnumerable<IMiscItemInfo> MiscItems { get; set; }
    }
}
