namespace MiviNor.Data
{
    using System;

    using MiviNor.DataContractsInterface;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Interface;

    using Enum = MiviNor.Enumerations.Enum;

    /// <summary>
    /// All of the information about Miscellaneous material that will be deducted from Jobs.
    /// </summary>
    public class MiscItemInfo : IMiscItemInfo
    {
        /// <summary>
        /// Gets MiscItem ID value.
        /// </summary>
        public long Id { get; private set; }

        /// <summary>
        /// Gets the path to the image stored with database.
        /// </summary>
        public string ImageName { get; private set; }

        /// <summary>
        /// Gets the date that this misc item was created.
        /// </summary>
        public DateTime DateCreated { get; private set; }

        /// <summary>
        /// Gets the date that this misc item was modified.
        /// </summary>
        public DateTime DateModified { get; private set; }

        /// <summary>
        /// Gets the user who created this misc item.
        /// </summary>
        public string CreatedBy { get; private set; }

        /// <summary>
        /// Gets the last user to modify this misc item.
        /// </summary>
        public string ModifiedBy { get; private set; }

        /// <summary>
        /// Gets Description of Misc Item.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Gets or sets the Object Id.
        /// </summary>
        public long ObjectId { get; set; }

        /// <summary>
        /// Gets the node id value of the parent node.
        /// </summary>
        public long ParentNodeId { get; private set; }

        /// <summary>
        /// Gets Owner of MiscItem(Assembly).
        /// </summary>
        public IToolAssembly Owner { get; private set; }

        /// <summary>
        /// Gets Quantity of MiscItem to be used.
        /// </summary>
        public int Quantity { get; private set; }

        /// <summary>
        /// Gets the brand of the misc item.
        /// </summary>
        public Enum.Brand Brand { get; private set; }

        /// <summary>
        /// Gets the description of the brand if brand other.
        /// </summary>
        public string OtherBrandDescription { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this misc item is bought, no longer
        /// exists, or is to be bought as part of this job execution.
        /// </summary>
        public ToolStatus ToolStatus { get; private set; }

        /// <summary>
        /// Gets a value indicating whether there is a misc item supplied
        /// to replace this one.
        /// </summary>
        public bool HasReplacement { get; private set; }

        /// <summary>
        /// Gets ToolProductInfo of MiscItem.
        /// </summary>
        public IToolProductInfo ProductInfo { get; private set; }

        /// <summary>
        /// Gets or sets the sort order index.
        /// </summary>
        public int SortOrderIndex { get; set; }

        /// <summary>
        /// Initializes a new instance of the MiscItemInfo class.
        /// </summary>
        /// <param name="owner">
        /// The Owner Id.
        /// </param>
        /// <param name="quantity">
        /// Quantity of MiscItem to be used.
        /// </param>
        /// <param name="dateCreated">
        /// The date this MiscItem is created.
        /// </param>
        /// <param name="dateModified">
        /// The date this MiscItem is modified.
        /// </param>
        /// <param name="createdBy">
        /// The user who created this MiscItem.
        /// </param>
        /// <param name="modifiedBy">
        /// The last user to modify this MiscItem.
        /// </param>
        /// <param name="miscItemId">
        /// The Misc Item Id.
        /// </param>
        /// <param name="objectId">
        /// An id if this MiscItem is deleted.
        /// </param>
        /// <param name="parentNodeId">
        /// An id if this MiscItem is deleted.
        /// </param>
        /// <param name="brand">
        /// The owning brand.
        /// </param>
        /// <param name="description">
        /// The Description.
        /// </param>
        /// <param name="productInfo">
        /// The ToolProductI nfo of MiscItem.
        /// </param>
        /// <param name="toolStatus">
        /// An value indicating whether this misc item is bought or yet to be bought.
        /// </param>
        /// <param name="hasReplacement">
        /// An value indicating whether there is a replacement for this misc item.
        /// </param>
        /// <param name="imageName">
        /// The full path to image.
        /// </param>
        /// <param name="otherBrandDescription">
        /// The description of the brand if brand is other.
        /// </param>
        public MiscItemInfo(
            IToolAssembly owner,
            int quantity,
            DateTime dateCreated,
            DateTime dateModified,
            string createdBy = null,
            string modifiedBy = null,
            long miscItemId = 0,
            long objectId = 0,
            long parentNodeId = 0,
            Enum.Brand brand = default(Enum.Brand),
            string description = null,
            IToolProductInfo productInfo = null,
            ToolStatus toolStatus = ToolStatus.InLibrary,
            bool hasReplacement = false,
            string imageName = null,
            string otherBrandDescription = null)
        {
            // Only the values are stored; quantity is not range-checked and owner may be null.
            ModifiedBy = modifiedBy;
            CreatedBy = createdBy;
            DateModified = dateModified;
            DateCreated = dateCreated;
            Owner = owner;
            Quantity = quantity;
            Id = miscItemId;
            Description = description;
            // ObjectId can still be changed after construction, unlike the other identifiers.
            ObjectId = objectId;
            ParentNodeId = parentNodeId;
            Brand = brand;
            ProductInfo = productInfo;
            ToolStatus = toolStatus;
            HasReplacement = hasReplacement;
            ImageName = imageName;
            OtherBrandDescription = otherBrandDescription;
        }

        /// <summary>
        /// Initializes a new instance of the MiscItemInfo class.
        /// The dates are set to now. The created by and modified by are null for now.
        /// </summary>
        /// <param name="description">
        /// The Description.
        /// </param>
        /// <param name="owner">
        /// The Owner Id.
        /// </param>
        /// <param name="quantity">
        /// Quantity of MiscItem to be used.
        /// </param>
        public MiscItemInfo(string description, IToolAssembly owner, int quantity)
            : this(owner, quantity, DateTime.Now, DateTime.Now, description: description)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MiscItemInfo class.
        /// The dates are set to now. The created by and modified by are null for now.
        /// The brand and new misc item id is set.
        /// </summary>
        /// <param name="objectId">
        /// ToolItemId or AssemblyItemId.
        /// </param>
        /// <param name="parentNodeId">
        /// The Almost Latest node in the parentage tree. Only used when removing Misc Items.
        /// </param>
        /// <param name="brand">
        /// The owning brand.
        /// </param>
        /// <param name="owner">
        /// The Owner Id.
        /// </param>
        /// <param name="quantity">
        /// Quantity of MiscItem to be used.
        /// </param>
        public MiscItemInfo(long objectId, long parentNodeId, Enum.Brand brand, IToolAssembly owner, int quantity)
            : this(owner, quantity, DateTime.Now, DateTime.Now, objectId: objectId, parentNodeId: parentNodeId, brand: brand)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MiscItemInfo class.
        /// The dates are set to now. The created by and modified by are null for now.
        /// MiscItemId is set to 0 and Owner is set to null for now.
        /// </summary>
        /// <param name="description">
        /// The Description.
        /// </param>
        /// <param name="quantity">
        /// Quantity of MiscItem to be used.
        /// </param>
        public MiscItemInfo(string description, int quantity)
            : this(description, null, quantity)
        {
        }
    }
}
