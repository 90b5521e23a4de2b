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
    /// Maintains the ToolItem group needed to unify tools of different brands
    /// but still maintain the connection based upon port number of the related
    /// assembly item.
    /// </summary>
    public class RelatedItemsGroup : IRelatedItemsGroup
    {
        /// <summary>
        /// Gets the assembly item that "relates" to another assembly item.
        /// </summary>
        public long RelatedAssemblyItemId { get; private set; }

        /// <summary>
        /// Gets the parent node Id for the Related Assembly Item.
        /// </summary>
        public long RelatedAssemblyItemParentNodeId { get; }

        public long? MachineSideAssemblyItemId { get; private set; }

        /// <summary>
        /// Gets the brand of this derived data.
        /// </summary>
        public Enum.Brand Brand { get; }

        /// <summary>
        /// Gets or the brand of the related assembly item.
        /// </summary>
        public Enum.Brand RelatedAssemblyItemBrand { get; }

        /// <summary>
        /// Gets the related assembly item's Name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the image name of the assembly item that "relates" to another assembly item.
        /// </summary>
        public string ImageName { get; private set; }

        /// <summary>
        /// Gets the artwork image name for the assembly item.
        /// </summary>
        public string ArtworkImageName { get; private set; }

        /// <summary>
        /// Gets the machine-side relationship of the assembly to screw-machines.
        /// </summary>
        public AssemblyToolItemSide Side { get; private set; }

        /// <summary>
        /// Gets the assembly item that "relates" to another assembly item.
        /// </summary>
        public long ToolItemId { get; private set; }

        /// <summary>
        /// Gets for which mill the tool assembly was modeled. This determines whether an item
        /// should even be displayed for screw-machine users.
        /// </summary>
        public AssemblyItemGroup ItemGroup { get; private set; }

        public short PortNumber { get; private set; }

        /// <summary>
        /// Gets the tools for this assembly item.
        /// </summary>
        public IEnumerable<IToolItemInfoExtended> Tools { get; private set; }

        /// <summary>
        /// Gets the filters used to produce this result set.
        /// </summary>
        public IGroupedFilters Filters { get; private set; }

        /// <summary>
        /// Gets enum of related item for BMT-55.
        /// </summary>
        public object ToolItemGroup { get; }

        /// <summary>
        /// This is the only publicly settable property; it is never set by any constructor, so it
        /// starts null.
        /// </summary>
        public List<IRelatedItemsGroup> MatchingRelatedGroups { get; set; }

        /// <summary>
        /// Initializes a new instance of the RelatedItemsGroup class.
        /// </summary>
        /// <param name="toolItemId">
        /// The assembly item that "relates" to another assembly item.
        /// </param>
        /// <param name="relatedAssemblyItemId">
        /// Sets the RelatedAssemblyItemID property.
        /// </param>
        /// <param name="name">
        /// The related tool item's Name.
        /// </param>
        /// <param name="imageName">
        /// The image name for the assembly item that "relates" to another assembly item.
        /// </param>
        /// <param name="artworkImageName">
        /// The artwork image name for the assembly item.
        /// </param>
        /// <param name="side">
        /// The machine-side relationship of the assembly to screw-machines.
        /// </param>
        /// <param name="itemGroup">
        /// For which mill the tool assembly was modeled: determines whether an item
        /// should even be displayed for screw-machine users.
        /// </param>
        /// <param name="portNumber">
        /// Port number on the RelatedAssemblyItem for which to match items.
        /// </param>
        /// <param name="tools">
        /// The tools for this assembly item.
        /// </param>
        /// <param name="filters">
        /// The filters used to produce this result set.
        /// </param>
        /// <param name="machineSideAssemblyItemId">
        /// The Machine-side ToolItem Id of this WorkSide ToolItem.
        /// </param>
        /// <param name="toolItemGroup">
        /// The Bmt55 item group.
        /// </param>
        /// <param name="parentNodeId">
        /// The parent node Id of the peer RelatedAssemblyItem.
        /// </param>
        /// <param name="brand">
        /// The brand for this related item.
        /// </param>
        /// <param name="releatedAssemblyItemBrand">
        /// The brand of the related assembly item.
        /// </param>
        public RelatedItemsGroup(long toolItemId, long relatedAssemblyItemId, string name, string imageName, string artworkImageName, AssemblyToolItemSide side, AssemblyItemGroup itemGroup, short portNumber, IEnumerable<IToolItemInfoExtended> tools, IGroupedFilters filters = null, long? machineSideAssemblyItemId = null, object toolItemGroup = null, long parentNodeId = 0, Enum.Brand brand = default(Enum.Brand), Enum.Brand releatedAssemblyItemBrand = default(Enum.Brand))
        {
            ToolItemId = toolItemId;
            ItemGroup = itemGroup;
            PortNumber = portNumber;
            RelatedAssemblyItemId = relatedAssemblyItemId;
            Name = name;
            ImageName = imageName;
            ArtworkImageName = artworkImageName;
            Side = side;
            Tools = tools;
            Filters = filters;
            MachineSideAssemblyItemId = machineSideAssemblyItemId;
            ToolItemGroup = toolItemGroup;
            RelatedAssemblyItemParentNodeId = parentNodeId;
            Brand = brand;
            // An unset related brand (the enum default) falls back to this group's Brand, so the
            // default value itself can never be stored explicitly while Brand differs. Brand must
            // be assigned before this line.
            RelatedAssemblyItemBrand = releatedAssemblyItemBrand == default(Enum.Brand) ? Brand : releatedAssemblyItemBrand;
        }

        /// <summary>
        /// Initializes a new instance of the RelatedItemsGroup class.
        /// </summary>
        /// <param name="relatedItemsGroup">
        /// The RelatedItemsGroup.
        /// </param>
        /// <param name="relatedAssemblyItemId">
        /// The description of the value being added.
        /// </param>
        public RelatedItemsGroup(IRelatedItemsGroup relatedItemsGroup, long relatedAssemblyItemId)
            : this(relatedItemsGroup.ToolItemId, 0, relatedItemsGroup.Name, relatedItemsGroup.ImageName, relatedItemsGroup.ArtworkImageName, relatedItemsGroup.Side, relatedItemsGroup.ItemGroup, relatedItemsGroup.PortNumber, relatedItemsGroup.Tools, relatedItemsGroup.Filters, brand: relatedItemsGroup.Brand)
        {
            // The chained constructor passes 0 here, and it is overwritten now; the parent node
            // id, machine-side id and tool item group are not copied from the source and stay at
            // their defaults.
            RelatedAssemblyItemId = relatedAssemblyItemId;
        }

        /// <summary>
        /// Initializes a new instance of the RelatedItemsGroup class.
        /// Creates an empty RelatedItemsGroup with the AssemblyItemId for the
        /// matching assembly item and the port number for the match.
        /// </summary>
        /// <param name="relatedAssemblyItemId">
        /// The AssemblyItemId for the matching assembly item.
        /// </param>
        /// <param name="relatedAssemblyItemPort">
        /// The port number for the match.
        /// </param>
        public RelatedItemsGroup(long relatedAssemblyItemId, short relatedAssemblyItemPort)
            : this(
                0,
                relatedAssemblyItemId,
                string.Empty,
                string.Empty,
                string.Empty,
                AssemblyToolItemSide.Unknown,
                AssemblyItemGroup.MillMaster,
                relatedAssemblyItemPort,
                null)
        {
        }
    }
}
