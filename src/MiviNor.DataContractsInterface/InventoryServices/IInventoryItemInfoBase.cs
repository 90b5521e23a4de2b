using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using System;

namespace MiviNor.DataContractsInterface.InventoryServices
{
    /// <summary>
    /// This interface specifies the common functionality of all inventory item information objects.
    /// </summary>
    public interface IInventoryItemInfoBase
    {
        /// <summary>
        /// Gets the database identifier of the inventory item.
        /// </summary>
        /// <value>The database identifier of the inventory item.</value>
        string DatabaseId { get; }

        /// <summary>
        /// The item number of an inventory item.
        /// </summary>
        /// <value>The item number of an inventory item.</value>
        string ItemNumber { get; }

        /// <summary>
        /// The brand of the inventory item.
        /// </summary>
        Brand Brand { get; }

        /// <summary>
        /// When the brand of an inventory item is "other", this string will hold the name of the other brand.
        /// </summary>
        string OtherBrandDescription { get; }

        /// <summary>
        /// Gets the order number of the inventory item.
        /// </summary>
        /// <value>The order number of the inventory item.</value>
        string OrderNumber { get; }

        /// <summary>
        /// Gets the MiviNor global object identifier of the inventory item.
        /// </summary>
        /// <value>The object identifier of the inventory item.</value>
        long ObjectId { get; }

        /// <summary>
        /// Gets the type of the inventory where the item is located.
        /// </summary>
        /// <value>The type of the inventory where the item is located.</value>
        InventorySystemType InventorySystemType { get; }

        /// <summary>
        /// An unique customer inventory Id.
        /// </summary>
        /// <value>An unique customer inventory Id</value>
        int UserInventoryId { get; }

        /// <summary>
        /// Gets the modified UTC.
        /// </summary>
        /// <value>The modified UTC.</value>
        DateTime ModifiedUtc { get; set; }
    }
}
