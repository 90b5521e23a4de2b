/*
 * Items source for a related-items group that is always machine-side related and always has a side
 * associated. The group's tools and images can be swapped in later through UpdateSourceProperties
 * without rebuilding the object. One constructor takes all node data explicitly. The other derives
 * the node id, images, tools, item group, assembly item id and port from the group itself.
 */
using MiviNor.Data;
using MiviNor.Interface;
using System;
using System.Collections.Generic;

using MiviNor.Interface.ApplicationData;

namespace MiviNor.Data
{
    public class RelatedInsertAboveItemSourceInfo : ItemsSourceInfo, IRelatedInsertAboveItemSourceInfo
    {
        /// <summary>
        /// Both overrides return a constant true whatever the group holds.
        /// </summary>
        public override bool IsMachineSideRelated
        {
            get { return true; }
        }

        public IRelatedItemsGroup RelatedItemGroup { get; private set; }

        public override bool HasSideAssociated
        {
            get { return true; }
        }

        /// <summary>
        /// Changes only the tool list, the group and the image names; the node id, item group, and
        /// assembly item id and port keep their values from construction. A null group throws on
        /// the first line, before anything changes.
        /// </summary>
        public void UpdateSourceProperties(IRelatedItemsGroup releItemsGroup)
        {
            this.ToolItemsList = releItemsGroup.Tools;
            this.RelatedItemGroup = releItemsGroup;
            this.ImageName = releItemsGroup.ImageName;
            this.ArtworkImageName = releItemsGroup.ArtworkImageName;
        }

        /// <summary>
        /// Here relatedItemsGroup is only stored, never read, so its data can differ from the node
        /// values passed explicitly; itemGroup defaults to its type's default value, and the
        /// dictionary and names default to null.
        /// </summary>
        public RelatedInsertAboveItemSourceInfo(IRelatedItemsGroup relatedItemsGroup,
                                                long nodeId,
                                                Enumerations.Enum.Brand brand,
                                                long nodeChildrenCount,
                                                string name,
                                                string imageName,
                                                string artworkImageName,
                                                IEnumerable<IToolItemInfoExtended> toolItemsList,
                                                IGroupedFilters filterList,
                                                long toolAssemblyItemId,
                                                short toolAssemblyItemPort,
                                                Enumerations.Pub.AssemblyItemGroup itemGroup = new Enumerations.Pub.AssemblyItemGroup(),
                                                Dictionary<Enumerations.Constants.NodeImageType, IList<string>> imageTypeToNameDictionary = null,
                                                string nameEnglish = null,
                                                string secondaryName = null)
            : base(nodeId,
                    brand,
                    nodeChildrenCount,
                    name,
                    imageName,
                    artworkImageName,
                    toolItemsList,
                    filterList,
                    itemGroup,
                    imageTypeToNameDictionary,
                    toolAssemblyItemId,
                    toolAssemblyItemPort,
                    nameEnglish,
                    secondaryName)
        {
            this.RelatedItemGroup = relatedItemsGroup;
        }

        /// <summary>
        /// Reads relatedItemsGroup in the base call, so a null group throws NullReferenceException;
        /// e.g. a group with ToolItemId 42 and PortNumber 1 passes 42 as the node id and 1 as the
        /// port to the base.
        /// </summary>
        public RelatedInsertAboveItemSourceInfo(IRelatedItemsGroup relatedItemsGroup,
                                                Enumerations.Enum.Brand brand,
                                                long nodeChildrenCount,
                                                string name,
                                                IGroupedFilters filterList,
                                                Dictionary<Enumerations.Constants.NodeImageType, IList<string>> imageTypeToNameDictionary = null,
                                                 string nameEnglish = null,
                                                 string secondaryName = null)
            : base(relatedItemsGroup.ToolItemId,
                    brand,
                    nodeChildrenCount,
                    name,
                    relatedItemsGroup.ImageName,
                    relatedItemsGroup.ArtworkImageName,
                    relatedItemsGroup.Tools,
                    filterList,
                    relatedItemsGroup.ItemGroup,
                    imageTypeToNameDictionary,
                    relatedItemsGroup.RelatedAssemblyItemId,
                    relatedItemsGroup.PortNumber,
                    nameEnglish,
                    secondaryName)
        {
            this.RelatedItemGroup = relatedItemsGroup;
        }
    }
}
