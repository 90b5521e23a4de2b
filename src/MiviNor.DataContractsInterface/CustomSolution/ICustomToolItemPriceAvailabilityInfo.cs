using System;

namespace MiviNor.DataContractsInterface.CustomSolution
{
    /// <summary>
    ///     Holds the pricing and availability information for a single item in a tool assembly. Not all items in the assembly
    ///     will have this information. Note that the unit price for an item may not be the same from item to item,
    ///     even if the two items have the same material number. This can happen when the two items are at two different levels
    ///     of the tool item heirachy. For example an item in a holder and another item in an extension, or an item in a holder
    ///     and
    ///     and another item in a sleave.
    /// </summary>
    public interface ICustomToolItemPriceAvailabilityInfo
    {
        /// <summary>
        ///     The price for one unit of this item.
        /// </summary>
        decimal UnitListPrice { get; set; }

        /// <summary>
        /// Net price for one unit after contract terms, in the currency of the enclosing info.
        /// </summary>
        decimal UnitNetPrice { get; set; }

        /// <summary>
        /// Net price over the whole quantity of this item, so a quantity of 2 at 10.50 each gives
        /// 21.00.
        /// </summary>
        decimal TotalNetPrice { get; set; }

        /// <summary>
        ///     When non-zero, this portion of the configuration can be shipped correctly.
        /// </summary>
        int AvailableQuantity { get; set; }

        /// <summary>
        /// Date the item becomes available, when it is not in stock now.
        /// </summary>
        DateTime? AvailableOn { get; set; }

        /// <summary>
        ///     Information about the expected arrival date for the remainder of the order.
        /// </summary>
        string LeadTime { get; set; }
    }
}
