using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Data
{
    /// <summary>
    /// This represent a single node that is a leaf node (no children)
    /// If that is a sub-system it holds the list of tools that have the selected tool as compatible tool
    /// If this represent cutting tools assembly the list is the tools items that represent this component id.
    /// </summary>
    public class TreeItemsLeafSourceInfo : ITreeItemsLeafSourceInfo
    {
        /// <summary>
        /// Search source for a leaf node. It is list based, not node based.
        /// </summary>
        public long NodeId { get; private set; }
        public string Name { get; private set; }
        public string NameEnglish { get; private set; }
        public bool IsForCustomToolSearch { get; set; }
        public string SecondaryName { get; }
        public bool IsTerminalNode => true;

        /// <summary>
        /// List of all tools found for the node query
        /// </summary>
        public IEnumerable<IToolItemInfoExtended> ToolItemsList { get; private set; }

        /// <summary>
        /// Can any of the filters be edited for the search, this determines is display of filters mode
        /// </summary>
        public virtual bool CanEditFilters => true;

        /// <summary>
        /// Is this search source node based
        /// </summary>
        public bool IsNodeBased => false;

        /// <summary>
        /// Is this search source list based
        /// </summary>
        public virtual bool IsItemsListBased => true;

        /// <summary>
        /// Image name to display to the user for the item
        /// </summary>
        public string ImageName { get; private set; }

        /// <summary>
        /// Tool Item id from which this is generated as replacement tool
        /// </summary>
        public long? FromToolItemId { get; set; }

        /// <summary>
        /// With "FromToolItemId"
        /// </summary>
        public short? FromToolItemPort { get; set; }

        /// <summary>
        /// Image to use as artwork
        /// </summary>
        public string ArtworkImageName { get; private set; }

        public Dictionary<NodeImageType, IList<string>> ImageTypeToNameDictionary { get; protected set; }
        public string Description { get; protected set; }
        public List<string> TreeNodeChildDetailHeader { get; protected set; }
        public List<ITreeNodeDetail> TreeNodeDetailList { get; protected set; }
        public IGroupedFilters FilterList { get; set; }
        public IRelatedItemsGroup RelatedItemsGroupInfo { get; set; }
        public AssemblyToolItemSide ToolItemSide { get; set; }
        public Brand Brand { get; private set; }
        public bool IsCustomToolNode { get; private set; }
        public long? MsObjectId { get; set; }

        /// <summary>
        /// Constructor for a plain list of tools. The node id stays 0, and the name and images stay
        /// null.
        /// </summary>
        public TreeItemsLeafSourceInfo(IEnumerable<IToolItemInfoExtended> toolItemsList, Brand brand, long? fromToolItemId = null, short? fromToolItemPort = null)
        {
            FromToolItemId = fromToolItemId;
            FromToolItemPort = fromToolItemPort;
            ToolItemsList = toolItemsList;
            FilterList = null;
            Brand = brand;
        }


        /// <summary>
        /// Constructor for a full leaf node, with names, images, filters and a side.
        /// </summary>
        public TreeItemsLeafSourceInfo(long nodeId, Brand brand, string nodeName, string imageName, string artworkImageName, IEnumerable<IToolItemInfoExtended> toolItemsList, AssemblyToolItemSide toolItemSide,
                IGroupedFilters filterList, long? fromToolItemId = null, short? fromToolItemPort = null, Dictionary<NodeImageType, IList<string>> imageTypeToNameDictionary = null,
                bool isCustomToolNode = false, string nameEnglish = null, string secondaryName = null, bool isForCustomTool = false)
        {
            FromToolItemId = fromToolItemId;
            FromToolItemPort = fromToolItemPort;
            NodeId = nodeId;
            Name = nodeName;
            NameEnglish = nameEnglish;
            SecondaryName = secondaryName;
            ImageName = imageName;
            ArtworkImageName = artworkImageName;
            ToolItemsList = toolItemsList;
            ToolItemSide = toolItemSide;
            FilterList = filterList;
            ImageTypeToNameDictionary = imageTypeToNameDictionary;
            Brand = brand;
            IsCustomToolNode = isCustomToolNode; ;
            IsForCustomToolSearch = isForCustomTool;
        }

        /// <summary>
        /// Enumerates the whole list on every call. It throws if the list is null, which the
        /// constructors allow.
        /// </summary>
        public long ChildCount => ToolItemsList.Count();

        public bool IsRootPage => false;

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Shallow copy. The tool list, filters and dictionaries are still shared with the
        /// original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Replaces the list instead of changing it in place. A clone made earlier keeps the old
        /// list.
        /// </summary>
        public void UpdateToolItemList(List<IToolItemInfoExtended> listToolItemInfoExtended)
        {
            ToolItemsList = listToolItemInfoExtended;
        }
    }
}
