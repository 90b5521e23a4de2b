using System.Collections.Generic;

using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContractsInterface
{
    /// <summary>
    /// A tool item as placed in an assembly, with its Ms/Wps port and its edit rules.
    /// </summary>
    public interface IToolItemInfo : IItemInfo, IActivityInfo, ISortOrder, IDatabaseObject
    {
        /// <summary>
        /// Null when the item has no Ms tool item.
        /// </summary>
        long? MsToolItemId { get; }

        /// <summary>
        /// Within the Ms adapter, from where does the selected object originate.
        /// e.g. 1 and 2 for the TH690
        /// </summary>
        short MsPortNumber { get; }

        /// <summary>
        /// Indicates whether the tool is connected in taper mode or in FTMs.
        /// </summary>
        ToolItemConnectionMode ToolItemConnectionMode { get; }

        /// <summary>
        /// Determines whether the item must appear as open MS/WPS for client apps even
        /// if the item is closed. This is needed because Title 2 is not loaded if 
        /// DrawingData is not there.
        /// </summary>
        bool IsMsOpen { get; }
        /// <summary>
        /// See comments in IsMsOpen
        /// </summary>
        bool IsWpsOpen { get; }

        /// <summary>
        /// Contains information about this tool item, if it is a tool extension. Otherwise, null.
        /// </summary>
        IToolExtensionInfo ToolExtensionInfo { get; set; }

        /// <summary>
        /// Offset applied to the item within the assembly.
        /// </summary>
        decimal Offset { get; set; }
        bool IsCustomTool { get; }
        AssemblyItemGroup AssemblyItemGroup { get; }
        /// <summary>
        /// Tells clients whether the user may delete or edit this item.
        /// </summary>
        bool IsDeletable { get; }
        bool IsEditable { get; }
        // Returns true if the ToolItem is assigned ISO category which drives feeds and speeds, and therefore the editor should call
        // RecalculateFeedAndSpeedUsingNcMachineFromToolAssembly when the item is changed on the client.
        bool DrivesFeedAndSpeed { get; }

        /// <summary>
        /// If necessary, the caller can override the order in which the WPS's port number are to be displayed.
        /// </summary>
        /// <remarks>
        /// This is needed in some rare cases. For example, in Workholding where tooling is clamped in a ring that has two
        /// clamping diameter. The ToolItem that belongs to this type of Workholding needs to know if this item is clamped
        /// diameter = port 1 or diameter = port 2.
        /// </remarks>
        Dictionary<int, PropId> OverrideWpsPortNumberOrder { get; }
    }
}
