using System.Collections.Generic;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.DataContractsInterface.CustomSolution
{
    /// <summary>
    ///     Contains pricing and availability information about a specific custom tool assembly identified by ObjectId. Use this information
    ///     to display quote information and to initialize the "Place Order" form.
    /// </summary>
    public interface ICustomToolPriceAvailabilityInfo
    {
        /// <summary>
        /// Ids the configuration; separate orders for the same tool differ by this value.
        /// </summary>
        int ConfigurationId { get; set; }

        /// <summary>
        ///     If non-zero, this custom tool was configured from a quote or an order that was submitted earlier. Note that this
        ///     could be a previous quote/order that is "active" (this.IsActiveConfiguration is true) or is "inactive"
        ///     (this.IsActiveConfiguration is false). We currently use zero to indicate non-existence. If two separate
        ///     orders exist for the same tool, the most recent order is used. Those orders are differentiated by configuration
        ///     id.
        /// </summary>
        long OrderId { get; set; }

        /// <summary>
        ///     The currency for which the pricing information is valid. In most cases, pricing information for a given contract
        ///     number is valid only in the primary currency of the company with which the contract has been negotiated. An
        ///     example is are contracts denominated in Euros. However, some companies have contracts for
        ///     worldwide pricing that they negotiate in their corporate headquarter. A local subsidiary
        ///     would get a worldwide contract which is negotiated in US Dollars.
        /// </summary>
        string Currency { get; set; }

        /// <summary>
        ///     List of quantity and per quantity item price, TotalNetPrice, and available quantity information for each item in
        ///     the tool assembly. Not all items will have this information; only the one that determined the present
        ///     configuration (i.e., the one that the buyer was allowed to choose from after the other items were chosen).
        ///     Also note that the same item may appear multiple times in this list if the item is at multiple levels of the
        ///     tool hierarchy. For example: holder+item and extension+item.
        /// </summary>
        List<ICustomToolItemPriceAvailabilityInfo> PriceAvailabilityInfos { get; set; }

        #region Information As Used

        /// <summary>
        ///     This is information about the buyer "as used" (e.g., ship-to address and carrier contract number. This information
        ///     may be different than what is stored in the configuration inforamtion.
        /// </summary>

        IRecipientInfo SoldToUsed { get; set; }

        /// <summary>
        ///     This is information about the buyer "as used" (e.g., ship-to address and carrier contract number. This information
        ///     may be different than what is stored in the recipient information.
        /// </summary>
        IShippingAddress ShipToUsed { get; set; }

        /// <summary>
        ///     This is information about the buyer "as used" (e.g., ship-to address and carrier contract number. This information
        ///     may be different than what is stored in the configuration inforamtion.
        /// </summary>

        ICarrierInfo CarrierUsed { get; set; }

        #endregion Information As Used

        /// <summary>
        ///     Tool item MaterialNumber of the item that matched the current search criterea. Note that there may be more items
        ///     in the tool assembly that match that same search criterea.
        /// </summary>
        string MaterialNumberOfToolMatchingConfiguration { get; set; }

        /// <summary>
        /// Object id of the matching tool and the ids of its parent modules in the assembly.
        /// </summary>
        long ObjectIdOfToolMatchingConfiguration { get; set; }
        List<long> ParentModuleIdsOfToolMatchingConfiguration { get; set; }

        /// <summary>
        ///     The minimum quantity that can be ordered of this custom tool. This value is primarily a function of the
        ///     minimum quantity for PMD items
        /// </summary>
        int MinimumOrderQuantity { get; set; }
    }
}
