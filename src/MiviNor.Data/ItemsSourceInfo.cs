using System.Collections.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Data
{
    /// <summary>
    /// Tree node that also carries the tool items found under it, their item group and the ranking
    /// settings. relatedToolItemId and relatedToolItemPort are the item the picked one connects to.
    /// </summary>
    public class ItemsSourceInfo : TreeItemsNodeSourceInfo, IItemsSourceInfo
    {
        public virtual bool IsMachineSideRelated => false;

        public virtual bool HasSideAssociated => false;

        /// <summary>It holds the tool items of its node, so it is a terminal node (a leaf of the tree).</summary>
        public override bool IsTerminalNode => true;

        public AssemblyItemGroup ItemGroup { get; }

        public bool IsRankingSupported { get; set; }

        public List<long> InsertObjectIds { get; set; }

        public List<PropId> MandatoryFiltersToSupportRanking { get; set; }

        public IRelatedItemsGroup RelatedItemsGroupInfo { get; set; }

        /// <summary>
        /// Node known only by brand and name, as used to look a node up by its unique name.
        /// </summary>
        public ItemsSourceInfo(Brand brand, string name)
            : this(0, brand, 0, name)
        {
        }

        public ItemsSourceInfo(long nodeId, Brand brand, long nodeChildrenCount, string name, string imageName = null, string artworkImageName = null,
            IEnumerable<IToolItemInfoExtended> toolItemsList = null, IGroupedFilters filterList = null, AssemblyItemGroup itemGroup = default(AssemblyItemGroup),
            Dictionary<NodeImageType, IList<string>> imageTypeToName = null, long? relatedToolItemId = null, short? relatedToolItemPort = null,
            string nameEnglish = null, string secondaryName = null, AssemblyToolItemSide itemSide = AssemblyToolItemSide.None)
            : base(nodeId, brand, nodeChildrenCount, name, imageName, filterList, relatedToolItemId, relatedToolItemPort, nameEnglish, secondaryName, itemSide)
        {
            ArtworkImageName = artworkImageName;
            ToolItemsList = toolItemsList;
            ItemGroup = itemGroup;
            ImageTypeToNameDictionary = imageTypeToName;
        }
    }
}
