/*
 * Holds the values for one tool item of an assembly, most of them fixed once construction ends.
 * The first constructor assigns every value it has a parameter for, and each other constructor
 * chains into it, directly or through the lightweight one, filling what it does not take with
 * defaults such as DateTime.Now dates, quantity 1 or a null owner. Values the main constructor
 * cannot receive (CloseMsPort, IsBestFit and, on two paths, the final Brand) are set afterwards in
 * the chaining constructor's own body, so the body's value wins. No constructor sets
 * SortOrderIndex.
 */
using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Data for one tool item in an assembly. Most values are fixed at construction; ObjectId,
    /// ToolExtensionInfo, Offset and SortOrderIndex stay settable.
    /// </summary>
    public class ToolItemInfo : IToolItemInfoExtended
    {
        /// <summary>
        /// Comes from the toolId argument, 0 when it is omitted; the owner-copy constructor does
        /// not pass it, so copies made under a new owner get 0.
        /// </summary>
        public long Id { get; private set; }

        /// <summary>
        /// Getter-only, so only constructor bodies can set it; the copy and lightweight
        /// constructors do, and it is false on every other path.
        /// </summary>
        public bool IsBestFit { get; }

        public string ImageName { get; private set; }

        public string Description { get; private set; }

        /// <summary>
        /// Null for lightweight and placeholder items, which chain with no owner.
        /// </summary>
        public IToolAssembly Owner { get; private set; }

        /// <summary>
        /// Not range-checked; the lightweight and placeholder paths always give 1.
        /// </summary>
        public int Quantity { get; private set; }

        /// <summary>
        /// One of the values that stays writable after construction; the placeholder constructor
        /// uses it as the item's only real value.
        /// </summary>
        public long ObjectId { get; set; }

        public long ParentNodeId { get; private set; }

        /// <summary>
        /// Null unless passed in; the owner-copy constructor drops it, so the copy gets null.
        /// </summary>
        public long? MsToolItemId { get; private set; }

        /// <summary>
        /// The lightweight constructor's relatedToolItemPort argument ends up here.
        /// </summary>
        public short MsPortNumber { get; private set; }

        /// <summary>
        /// Normal unless passed in; the owner-copy constructor leaves it at Normal.
        /// </summary>
        public ToolItemConnectionMode ToolItemConnectionMode { get; private set; }

        public bool IsMsOpen { get; private set; }

        /// <summary>
        /// Defaults to true, and the owner-copy constructor resets it to true whatever the source
        /// held.
        /// </summary>
        public bool IsWpsOpen { get; private set; }

        /// <summary>
        /// Defaults to MSToolHolding; the lightweight and placeholder bodies overwrite it after
        /// chaining.
        /// </summary>
        public Brand Brand { get; private set; }

        public string OtherBrandDescription { get; private set; }

        public ToolStatus ToolStatus { get; private set; }

        public bool IsCustomTool { get; private set; }

        public AssemblyItemGroup AssemblyItemGroup { get; private set; }

        public bool HasReplacement { get; private set; }

        public AssemblyToolItemSide Side { get; private set; }

        /// <summary>
        /// Null when ProductInfo is null.
        /// </summary>
        public IEnumerable<IToolProductSparePart> SpareParts => ProductInfo?.SpareParts;

        /// <summary>
        /// The source of SpareParts, which follows any replacement of this object.
        /// </summary>
        public IToolProductInfo ProductInfo { get; private set; }

        public IToolExtensionInfo ToolExtensionInfo { get; set; }

        /// <summary>
        /// Only the main and copy constructors take an offset, so every other path starts at 0.
        /// </summary>
        public decimal Offset { get; set; }

        /// <summary>
        /// The new-item and lightweight paths set this from DateTime.Now (local time), not from any
        /// stored value.
        /// </summary>
        public DateTime DateCreated { get; private set; }

        public DateTime DateModified { get; private set; }

        public string CreatedBy { get; private set; }

        public string ModifiedBy { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// The main constructor has no parameter for it, so it is false unless the copy,
        /// lightweight or owner-copy constructor sets it in its body.
        /// </summary>
        public bool CloseMsPort { get; private set; }

        /// <summary>
        /// Getter-only like IsEditable and DrivesFeedAndSpeed, so it is fixed by the constructor
        /// that ran.
        /// </summary>
        public bool IsDeletable { get; }

        public bool IsEditable { get; }

        public bool DrivesFeedAndSpeed { get; }

        /// <summary>
        /// Holds the dictionary reference it was given, so the copy constructor's result shares the
        /// source's dictionary, and the other paths may leave it null.
        /// </summary>
        public Dictionary<int, PropId> OverrideWpsPortNumberOrder { get; }

        /// <summary>
        /// Set by no constructor, so every new instance, copies included, starts at 0 until a
        /// caller assigns it.
        /// </summary>
        public int SortOrderIndex { get; set; }

        /// <summary>
        /// Main constructor; every other constructor chains here. toolId becomes Id, and
        /// OverrideWpsPortNumberOrder may stay null.
        /// </summary>
        public ToolItemInfo(long objectId, long parentNodeId, Interface.IToolAssembly owner, string name, string imageName,
            string description,
            AssemblyToolItemSide side, int quantity,
            DateTime dateCreated, DateTime dateModified, string createdBy, string modifiedBy,
            long toolId = default(long), short msPortNumber = default(short), bool isWpsOpen = true,
            IToolProductInfo productInfo = null, IToolExtensionInfo toolextensionInfo = null, Brand brand = Brand.MSToolHolding, ToolStatus toolStatus = ToolStatus.ACTIVE,
            bool hasReplacement = false, bool isCustomTool = false, AssemblyItemGroup assemblyItemGroup = AssemblyItemGroup.Other,
            bool isDeletable = false, bool isEditable = false, string otherBrandDescription = null, bool isMsOpen = true,
            bool drivesFeedAndSpeed = false, long? msToolItemId = null, ToolItemConnectionMode toolItemConnectionMode = ToolItemConnectionMode.Normal, Dictionary<int, PropId> overrideWpsPortNumberOrder = null,
            decimal offset = 0)
        {
            ObjectId = objectId;
            ParentNodeId = parentNodeId;
            Owner = owner;
            Name = name;
            ImageName = imageName;
            Description = description;
            Side = side;
            Quantity = quantity;
            ModifiedBy = modifiedBy;
            CreatedBy = createdBy;
            DateModified = dateModified;
            DateCreated = dateCreated;
            // The parameter named toolId is stored as Id.
            Id = toolId;
            MsPortNumber = msPortNumber;
            IsWpsOpen = isWpsOpen;
            ProductInfo = productInfo;
            ToolExtensionInfo = toolextensionInfo;
            Brand = brand;
            ToolStatus = toolStatus;
            IsCustomTool = isCustomTool;
            HasReplacement = hasReplacement;
            AssemblyItemGroup = assemblyItemGroup;
            IsDeletable = isDeletable;
            IsEditable = isEditable;
            OtherBrandDescription = otherBrandDescription;
            IsMsOpen = isMsOpen;
            DrivesFeedAndSpeed = drivesFeedAndSpeed;
            MsToolItemId = msToolItemId;
            ToolItemConnectionMode = toolItemConnectionMode;
            OverrideWpsPortNumberOrder = overrideWpsPortNumberOrder;
            // Offset is the only writable value that the main constructor takes as a parameter
            // with a default.
            Offset = offset;
        }

        /// <summary>
        /// Copies from another item.
        /// </summary>
        public ToolItemInfo(IToolItemInfoExtended infoExtended)
            : this(
                infoExtended.ObjectId, infoExtended.ParentNodeId, infoExtended.Owner, infoExtended.Name, infoExtended.ImageName,
                infoExtended.Description, infoExtended.Side,
                infoExtended.Quantity, infoExtended.DateCreated, infoExtended.DateModified, infoExtended.CreatedBy,
                infoExtended.ModifiedBy,
                infoExtended.Id, infoExtended.MsPortNumber, infoExtended.IsWpsOpen,
                infoExtended.ProductInfo, infoExtended.ToolExtensionInfo, infoExtended.Brand, infoExtended.ToolStatus,
                infoExtended.HasReplacement, infoExtended.IsCustomTool, infoExtended.AssemblyItemGroup,
                infoExtended.IsDeletable, infoExtended.IsEditable, infoExtended.OtherBrandDescription,
                infoExtended.IsMsOpen,
                infoExtended.DrivesFeedAndSpeed, infoExtended.MsToolItemId, infoExtended.ToolItemConnectionMode,
                infoExtended.OverrideWpsPortNumberOrder, infoExtended.Offset)
        {
            // The main constructor has no parameters for these two, so the copy takes them here;
            // without these lines a copy would report false for both.
            CloseMsPort = infoExtended.CloseMsPort;
            IsBestFit = infoExtended.IsBestFit;
        }

        /// <summary>
        /// For a new item, both dates are set to the local current time and CreatedBy and
        /// ModifiedBy stay null.
        /// </summary>
        public ToolItemInfo(long objectId, long parentNodeId, Interface.IToolAssembly owner, string name, string imageName,
            string description,
            AssemblyToolItemSide side, int quantity, long toolId = default(long), short msPortNumber = default(short),
            bool isWpsOpen = true, IToolProductInfo productInfo = null, IToolExtensionInfo toolextensionInfo = null, Brand brand = Brand.MSToolHolding,
            ToolStatus toolStatus = ToolStatus.ACTIVE, bool hasReplacement = false, bool isCustomTool = false,
            AssemblyItemGroup assemblyItemGroup = AssemblyItemGroup.Other, bool isDeletable = false, bool isEditable = false,
            string otherBrandDescription = null, bool isMsOpen = true, bool drivesFeedAndSpeed = false,
            long? msToolItemId = null, ToolItemConnectionMode toolItemConnectionMode = ToolItemConnectionMode.Normal, Dictionary<int, PropId> overrideWpsPortNumberOrder = null)
            : this(
                objectId, parentNodeId, owner, name, imageName, description, side,
                quantity, DateTime.Now, DateTime.Now, null, null, toolId,
                msPortNumber, isWpsOpen, productInfo, toolextensionInfo, brand, toolStatus, hasReplacement,
                isCustomTool, assemblyItemGroup, isDeletable, isEditable, otherBrandDescription, isMsOpen,
                drivesFeedAndSpeed, msToolItemId, toolItemConnectionMode, overrideWpsPortNumberOrder)
        {
        }

        /// <summary>
        /// Lightweight item with no owner or description, quantity 1 and Id 0.
        /// </summary>
        public ToolItemInfo(long objectId, long parentNodeId, AssemblyToolItemSide side, string imageName = null,
            string name = null, short relatedToolItemPort = default(short), bool closeMsPort = false,
            bool isBestFitItem = false, Brand brand = Brand.MSToolHolding)
            : this(
                objectId, parentNodeId, null, name, imageName, null, side, 1, DateTime.Now, DateTime.Now, null, null,
                default(long), relatedToolItemPort)
        {
            // CloseMsPort, IsBestFit and brand are not passed to the chained call, so they are set
            // here. Without this Brand would stay MSToolHolding.
            CloseMsPort = closeMsPort;
            // IsBestFit is getter-only, which is why this assignment must happen inside a
            // constructor.
            IsBestFit = isBestFitItem;
            // For the placeholder call ToolItemInfo(5, someBrand), the chain passes MSToolHolding,
            // this line sets Brand to MSToolHolding, and the placeholder body then replaces it
            // with someBrand.
            Brand = brand;
        }

        /// <summary>
        /// Copies an item under a new owner. Id, MsPortNumber and IsWpsOpen are not passed, so they
        /// become 0, 0 and true, and the other fields the main constructor defaults are reset too.
        /// </summary>
        public ToolItemInfo(IToolItemInfoExtended toolItemInfoExtended, ToolAssembly owner)
            : this(
                toolItemInfoExtended.ObjectId, toolItemInfoExtended.ParentNodeId, owner, toolItemInfoExtended.Name,
                toolItemInfoExtended.ImageName,
                toolItemInfoExtended.Description, toolItemInfoExtended.Side, toolItemInfoExtended.Quantity,
                toolItemInfoExtended.DateCreated, toolItemInfoExtended.DateModified, 
                toolItemInfoExtended.CreatedBy,
                toolItemInfoExtended.ModifiedBy, 
                productInfo: toolItemInfoExtended.ProductInfo, toolextensionInfo: toolItemInfoExtended.ToolExtensionInfo, brand: toolItemInfoExtended.Brand, toolStatus: toolItemInfoExtended.ToolStatus,
                hasReplacement: toolItemInfoExtended.HasReplacement, isCustomTool: toolItemInfoExtended.IsCustomTool, assemblyItemGroup: toolItemInfoExtended.AssemblyItemGroup, isDeletable: toolItemInfoExtended.IsDeletable,
                isEditable: toolItemInfoExtended.IsEditable, otherBrandDescription: toolItemInfoExtended.OtherBrandDescription,
                isMsOpen: toolItemInfoExtended.IsMsOpen, drivesFeedAndSpeed: toolItemInfoExtended.DrivesFeedAndSpeed)
        {
            // The chained constructor has no CloseMsPort parameter, so it is copied here.
            CloseMsPort = toolItemInfoExtended.CloseMsPort;
        }

        /// <summary>
        /// Placeholder keyed only by objectId, with an empty name and image and a side cast from
        /// -1.
        /// </summary>
        public ToolItemInfo(long objectId, Brand brand = Brand.MSToolHolding)
            : this(objectId, 0, (AssemblyToolItemSide)(-1), "", "", 0, false, false, Brand.MSToolHolding)
        {
            // The chained call always passes MSToolHolding; the requested brand is applied here.
            Brand = brand;
        }
    }
}
