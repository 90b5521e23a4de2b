namespace MiviNor.Data
{
    using System.Collections.Generic;

    using MiviNor.Enumerations;
    using Enum = MiviNor.Enumerations.Enum;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Pub;
    using MiviNor.Interface;
    using MiviNor.Interface.ApplicationData;

    /// <summary>
    /// Info needed to display workpiece side related Items on the Catalog Database TabControl.
    /// </summary>
    public class RelatedItemsWorkpieceSideSourceInfo : ItemsSourceInfo, IRelatedItemsWorkpieceSideSourceInfo
    {
        /// <summary>
        /// Gets a value indicating whether this tool item is for use machine side.
        /// </summary>
        public override bool IsMachineSideRelated => false;

        /// <summary>
        /// Gets a value indicating whether this Node has a side.
        /// </summary>
        public override bool HasSideAssociated => true;

        /// <summary>
        /// Initializes a new instance of the RelatedItemsWorkpieceSideSourceInfo class.
        /// </summary>
        /// <param name="nodeId">
        /// The id of the node.
        /// </param>
        /// <param name="brand">
        /// The brand.
        /// </param>
        /// <param name="nodeChildrenCount">
        /// Total number of children of current node.
        /// </param>
        /// <param name="name">
        /// The name of this assembly item.
        /// </param>
        /// <param name="imageName">
        /// The image name for the artwork of this assembly item.
        /// </param>
        /// <param name="artworkImageName">
        /// The artwork image name for the assembly item.
        /// </param>
        /// <param name="toolItemsList">
        /// The Tool Items List.
        /// </param>
        /// <param name="filterList">
        /// The filter list for getting this tool items.
        /// </param>
        /// <param name="toolAssemblyItemId">
        /// The Tool Assembly Item Id.
        /// </param>
        /// <param name="toolAssemblyItemPort">
        /// The Tool Assembly Item Port.
        /// </param>
        /// <param name="itemGroup">
        /// The item group.
        /// </param>
        /// <param name="imageTypeToNameDictionary">
        /// Dictionary containing it value pair between NodeImageType and Path.
        /// </param>
        /// <param name="nameEnglish">
        /// This node's name in English. As entered by a user or provided with default library.
        /// </param>
        /// <param name="secondaryName">
        /// This node's secondary name. As entered by a user or provided with default library.
        /// </param>
        public RelatedItemsWorkpieceSideSourceInfo(long nodeId, Enum.Brand brand, long nodeChildrenCount, string name, string imageName, string artworkImageName, IEnumerable<IToolItemInfoExtended> toolItemsList, IGroupedFilters filterList, long toolAssemblyItemId, short toolAssemblyItemPort, AssemblyItemGroup itemGroup = default(AssemblyItemGroup), Dictionary<NodeImageType, IList<string>> imageTypeToNameDictionary = null, string nameEnglish = null, string secondaryName = null)
            : base(nodeId, brand, nodeChildrenCount, name, imageName, artworkImageName, toolItemsList, filterList, itemGroup, imageTypeToNameDictionary, toolAssemblyItemId, toolAssemblyItemPort, nameEnglish, secondaryName)
        {
        }
    }
}
