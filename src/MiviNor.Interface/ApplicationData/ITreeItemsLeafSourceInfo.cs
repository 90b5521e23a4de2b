using MiviNor.Enumerations.Constants;
using MiviNor.DataContractsInterface.MachiningFeature;
using System.Collections.Generic;

namespace MiviNor.Interface.ApplicationData
{
    /// <summary>
    /// Interface that represents some source of item information, such as a node in the tree (TreeNodeNodeSourceInfo) or an item in an item grid (TreeNodeLeafSourceInfo).
    /// This provides a convenient way to share some common properties between different structs.
    /// </summary>
    public interface ITreeItemsLeafSourceInfo : IToolsSourceInfo
    {
        /// <summary>
        /// Name and if exist, Description.
        /// </summary>
        string Description { get; }

        /// <summary>
        ///  Gets the list child details headers for each node.
        /// </summary>
        List<string> TreeNodeChildDetailHeader { get; }

        /// <summary>
        ///  Gets count of number of tree node children for each child node detail list collection.
        /// </summary>
        List<ITreeNodeDetail> TreeNodeDetailList { get; }

        /// <summary>
        /// Settable here, while ITreeItemsNodeSourceInfo exposes the side as read-only.
        /// </summary>
        AssemblyToolItemSide ToolItemSide { get; set; }

        bool IsCustomToolNode { get; }
        IRelatedItemsGroup RelatedItemsGroupInfo { get; set; }

        /// <summary>
        /// Null when no matching MS object exists.
        /// </summary>
        long? MsObjectId { get; set; }
    }
}
