/*
 * Adds a related items group to a tree leaf node. Every node value goes straight to
 * TreeItemsLeafSourceInfo: the id, brand, name, images, tools, tool side and filters, the optional
 * source tool item id and port, the image dictionary, the custom-tool flag and both names. This
 * class only keeps the group reference. The group parameter is last and defaults to null, so
 * callers that leave it out get a leaf with no group.
 */
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using System;
using System.Collections.Generic;

namespace MiviNor.Data
{
    /// <summary>
    /// This is a leaf node of related inserts. It adds an optional related items group to the tree
    /// leaf.
    /// </summary>
    public class RelatedInsertAboveItemsLeafSourceInfo : TreeItemsLeafSourceInfo, IRelatedInsertAboveItemsLeafSourceInfo
    {
        /// <summary>
        /// The related group is the last optional argument and is not passed to the base.
        /// </summary>
        public RelatedInsertAboveItemsLeafSourceInfo(long nodeId, 
                                                    Enumerations.Enum.Brand brand, 
                                                    string nodeName, 
                                                    string imageName, 
                                                    string artworkImageName, 
                                                    IEnumerable<IToolItemInfoExtended> toolItemsList, 
                                                    Enumerations.Constants.AssemblyToolItemSide toolItemSide, 
                                                    IGroupedFilters filterList, 
                                                    long? fromToolItemId = null, 
                                                    short? fromToolItemPort = null, 
                                                    Dictionary<Enumerations.Constants.NodeImageType, IList<string>> imageTypeToNameDictionary = null,
                                                    bool isCustomToolNode = false,
                                                    string nameEnglish = null,
                                                    string secondaryName = null,
                                                    IRelatedItemsGroup relatedItemGroupPropertiesOwner = null)
            : base(nodeId, brand, nodeName, imageName, artworkImageName, toolItemsList, toolItemSide, filterList, fromToolItemId, fromToolItemPort, imageTypeToNameDictionary, isCustomToolNode, nameEnglish, secondaryName)
        {
            // The group is stored as passed and not read for the node id, images or tools, which
            // come only from the separate arguments, so those values can differ from the group's
            // own.
            this.RelatedItemsGroup = relatedItemGroupPropertiesOwner;
        }

        /// <summary>
        /// The property is get-only, so it can be set only in the constructor, and it stays null
        /// when no group was supplied.
        /// </summary>
        public IRelatedItemsGroup RelatedItemsGroup { get; }
    }
}
