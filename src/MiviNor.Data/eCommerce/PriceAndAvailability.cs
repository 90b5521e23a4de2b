/*
 * Gathers the result of a price and availability check for one order row: requested quantity,
 * price, weight, availability entries, minimum order quantity, lead time, and warnings or errors
 * grouped by message type.
 */
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;

namespace MiviNor.Data.eCommerce
{
    public class PriceAndAvailability : IPriceAndAvailability
    {
        #region Constructors
        /// <summary>
        /// The moq argument becomes MinOrderQuantity; the list and dictionary arguments are stored
        /// by reference.
        /// </summary>
        public PriceAndAvailability(int itemRowNumber, string orderNumber, double requestedQuantity, IPrice price, IWeight weight, IList<IAvailability> availabilities, Dictionary<AppMessageType, List<string>> warningsAndErrors, int moq, string leadTime)
        {
            ItemRowNumber = itemRowNumber;
            OrderNumber = orderNumber;
            RequestedQuantity = requestedQuantity;
            Price = price;
            Weight = weight;
            Availabilities = availabilities;
            WarningsAndErrors = warningsAndErrors;
            MinOrderQuantity = moq;
            LeadTime = leadTime;
        }
        #endregion

        #region Properties

        public int ItemRowNumber { get; private set; }
        public string OrderNumber { get; private set; }
        public double RequestedQuantity { get; private set; }
        public IPrice Price { get; private set; }
        public IWeight Weight { get; private set; }
        public int MinOrderQuantity { get; private set; }
        public string LeadTime { get; private set; }
        public IList<IAvailability> Availabilities { get; private set; }
        public Dictionary<AppMessageType, List<string>> WarningsAndErrors { get; private set; }
        /// <summary>
        /// The only property writable after construction; it holds the enum's default value until a
        /// caller sets it.
        /// </summary>
        public ItemAvailabilityStatus ItemAvailabilityStatus { get; set; }
        #endregion
    }
}
