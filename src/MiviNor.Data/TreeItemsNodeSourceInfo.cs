/*
 * Describes a node-based search source: a tree node, by id and brand, whose children are searched,
 * with its display names, image, filters and the tool item and port it may have been reached from.
 * Its child count is the count given at construction, not the length of the tool item list, which
 * starts unset and is filled later through UpdateToolItemList. Subclasses can override the
 * filter-editing, terminal, list-based and root-page flags.
 */
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using System.Collections.Generic;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Data
{
    /// <summary>
    /// This represent a search with root node greater than 0, search is performed per node children list
    /// </summary>
    public class TreeItemsNodeSourceInfo : ITreeItemsNodeSourceInfo
    {
        /// <summary>
        /// Stays 0 when the short constructor is used.
        /// </summary>
        public long NodeChildrenCount { get; private set; }
        public AssemblyToolItemSide ToolItemSide { get; }
        public long? FromToolItemId { get; set; }
        public bool IsForCustomToolSearch { get; set; }
        public short? FromToolItemPort { get; set; }
        public long NodeId { get; private set; }
        public string Name { get; private set; }
        public string NameEnglish { get; private set; }
        public string SecondaryName { get; }
        public virtual bool IsTerminalNode => false;
        /// <summary>
        /// Null until UpdateToolItemList or a subclass sets it.
        /// </summary>
        public IEnumerable<IToolItemInfoExtended> ToolItemsList { get; protected set; }
        /// <summary>
        /// Can any of the filters be edited for the search, this determines is display of filters mode
        /// </summary>
        public virtual bool CanEditFilters => true;

        /// <summary>
        /// Is this search source node based
        /// </summary>
        public bool IsNodeBased => true;

        /// <summary>
        /// Is this search source list based
        /// </summary>
        public virtual bool IsItemsListBased => false;

        public string ImageName { get; protected set; }
        public string ArtworkImageName { get; protected set; }
        public Dictionary<NodeImageType, IList<string>> ImageTypeToNameDictionary { get; protected set; }
        public IGroupedFilters FilterList { get; set; }
        public long ChildCount => NodeChildrenCount;
        public Brand Brand { get; private set; }

        /// <summary>
        /// Short form: only id, brand, origin and side are set; names, image, filters and child
        /// count keep their defaults.
        /// </summary>
        public TreeItemsNodeSourceInfo(long nodeId, Brand brand, long? fromToolItemId = null, short? fromPort = null, AssemblyToolItemSide itemSide = AssemblyToolItemSide.None)
        {
            FromToolItemId = fromToolItemId;
            FromToolItemPort = fromPort;
            NodeId = nodeId;
            Brand = brand;
            ToolItemSide = itemSide;
        }

        /// <summary>
        /// ArtworkImageName and ImageTypeToNameDictionary are set by neither constructor and remain
        /// null here.
        /// </summary>
        public TreeItemsNodeSourceInfo(long nodeId, Brand brand, long nodeChildrenCount, string name, string imageName, IGroupedFilters filterList,
            long? fromToolItemId = null, short? fromToolItemPort = null, string nameEnglish = null, string secondaryName = null, AssemblyToolItemSide itemSide = AssemblyToolItemSide.None)
        {
            FromToolItemId = fromToolItemId;
            FromToolItemPort = fromToolItemPort;
            ImageName = imageName;
            FilterList = filterList;
            Name = name;
            NameEnglish = nameEnglish;
            SecondaryName = secondaryName;
            NodeChildrenCount = nodeChildrenCount;
            NodeId = nodeId;
            Brand = brand;
            ToolItemSide = itemSide;
        }

        /// <summary>
        /// Shallow copy: the clone shares the same filter list, tool item list and image dictionary
        /// references as the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        public virtual bool IsRootPage => false;

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Replaces the list reference; ChildCount is not affected.
        /// </summary>
        public void UpdateToolItemList(List<IToolItemInfoExtended> listToolItemInfoExtended)
        {
            ToolItemsList = listToolItemInfoExtended;
        }
    }
}
