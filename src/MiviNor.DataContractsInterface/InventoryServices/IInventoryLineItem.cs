using MiviNor.Enumerations.Constants;
using System;

namespace MiviNor.DataContractsInterface.InventoryServices
{
    /// <summary>
    /// This interface specifies the functionality of a line item in an inventory file.
    /// </summary>
    public interface IInventoryLineItem
    {
        /// <summary>
        /// Gets the line number of the inventory line item in the inventory file.
        /// </summary>
        /// <value>The line number of the inventory line item in the inventory file.</value>
        Int32 LineNumber { get; }

        /// <summary>
        /// Gets the manufacturer of the inventory line item.
        /// </summary>
        /// <value>The manufacturer of the inventory line item.</value>
        String Manufacturer { get; }

        /// <summary>
        /// Gets the manufacturer part number of the inventory line item.
        /// </summary>
        /// <value>The manufacturer part number of the inventory line item.</value>
        String ManufacturerPartNumber { get; }

        /// <summary>
        /// Gets the customer part number of the inventory line item.
        /// </summary>
        /// <value>The customer part number of the inventory line item.</value>
        String CustomerPartNumber { get; }

        /// <summary>
        /// Gets the quantity of the inventory line item.
        /// </summary>
        /// <value>The quantity of the inventory line item.</value>
        String Quantity { get; }
    }
}
