/*
 * Per-item price and availability answer: the item's row number and order number, requested
 * quantity, price, weight, minimum order quantity, lead time, dated availabilities, an
 * availability status and messages grouped by message type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.eCommerce
{
    /// <summary>
    /// Price, Weight and Availability are registered as known types because the matching members
    /// are interface-typed; any other implementation would need its own entry here.
    /// </summary>
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS + ".eCommerce")]
    [KnownType(typeof(Price))]
    [KnownType(typeof(Weight))]
    [KnownType(typeof(Availability))]
    public class PriceAndAvailability : IPriceAndAvailability
    {
        #region Data Members
        [DataMember]
        public int ItemRowNumber { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public double RequestedQuantity { get; set; }
        [DataMember]
        public IPrice Price { get; set; }
        [DataMember]
        public IWeight Weight { get; set; }
        [DataMember]
        public int MinOrderQuantity { get; set; }
        [DataMember]
        public string LeadTime { get; set; }
        [DataMember]
        public IList<IAvailability> Availabilities { get; set; }
        [DataMember]
        public Dictionary<AppMessageType, List<string>> WarningsAndErrors { get; set; }
        [DataMember]
        public ItemAvailabilityStatus ItemAvailabilityStatus { get; set; }
        #endregion
    }
}
