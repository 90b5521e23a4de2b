using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;
using System;

namespace MiviNor.DataContractsInterface.InventoryServices
{
    /// <summary>
    /// This interface specifies the functionality of inventory item information.
    /// </summary>
    public partial interface IInventoryItemInfo : IInventoryItemInfoBase
    {
        /// <summary>
        /// Gets the grade of the inventory item.
        /// </summary>
        /// <value>The grade of the inventory item.</value>
        String Grade { get; }

        /// <summary>
        /// Gets the catalog number of the inventory item.
        /// </summary>
        /// <value>The catalog number of the inventory item.</value>
        String CatalogNumber { get; }

        /// <summary>
        /// Gets the description of the inventory item.
        /// </summary>
        /// <value>The description of the inventory item.</value>
        String Description { get; }

        /// <summary>
        /// Gets the quantity of the inventory item.
        /// </summary>
        /// <value>The quantity of the inventory item.</value>
        Int32? Quantity { get; }

        /// <summary>
        /// Gets the name of the inventory.
        /// </summary>
        /// <value>The name of the inventory.</value>
        String InventoryName { get; }

        /// <summary>
        /// Indicates if inventory item is in the catalog.
        /// </summary>
        Boolean IsInCatalog { get; }

        /// <summary>
        /// Gets the status of the inventory item.
        /// </summary>
        ToolStatus Status { get; }

        /// <summary>
        /// The object id of the parent node where the item is stored.
        /// </summary>
        long ParentNodeId { get; }

        /// <summary>
        /// Returns the image name for the inventory item (can be empty).
        /// </summary>
        string ImageName { get; }

        /// <summary>
        /// Gets type of tool library where inventory item can be placed (AllShopTools or OnMachine only).
        /// </summary>
        ToolLibraryType TargetLibraryType { get; }
    }
}
