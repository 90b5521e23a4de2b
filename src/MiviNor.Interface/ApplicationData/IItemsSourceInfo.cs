using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using System.Collections.Generic;

namespace MiviNor.Interface.ApplicationData
{
    /// <summary>
    /// Interface that represents some source of item information, such as a node in the tree (TreeNodeNodeSourceInfo) or an item in an item grid (TreeNodeLeafSourceInfo).
    /// This provides a convenient way to share some common properties between different structs.
    /// </summary>
    public interface IItemsSourceInfo : ITreeItemsNodeSourceInfo
    {
        /// <summary>
        /// True when the item belongs on the machine side of an assembly.
        /// </summary>
        bool IsMachineSideRelated { get; }
        /// <summary>
        /// ITC, jaw and soft jaw bool.
        /// </summary>
        bool HasSideAssociated { get; }
        /// <summary>
        /// Tool item group.
        /// </summary>
        AssemblyItemGroup ItemGroup { get; }

        /// <summary>
        /// Ranking also needs MandatoryFiltersToSupportRanking to be satisfied.
        /// </summary>
        bool IsRankingSupported { get; set; }
        /// <summary>
        /// Object ids to insert.
        /// </summary>
        List<long> InsertObjectIds { get; set; }
        List<Enumerations.Constants.PropId> MandatoryFiltersToSupportRanking { get; set; }
        IRelatedItemsGroup RelatedItemsGroupInfo { get; set; } //Information about current object so far added to the assembly.
    }
}
