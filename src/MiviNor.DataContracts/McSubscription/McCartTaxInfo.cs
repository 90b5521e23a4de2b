using System.Collections.Generic;
using Constants = MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    /// <summary>
    /// Rounding example: 2.345 becomes 2.35 with MidpointRounding.AwayFromZero, where the default
    /// to-even rounding gives 2.34. WarningsAndErrors is a field; DataContractSerializer serializes
    /// fields marked DataMember the same as properties.
    /// </summary>
    [DataContract(Namespace = Namespaces.PaymentDataContractsNamespace)]
    public class McCartTaxInfo
    {
        #region Data members
        /// <summary>
        /// The buyer's tax for the cart containing this command's suborders, in the cart's Stripe currency, 
        /// excluding the shipping address and InventoryPartner fees,
        /// rounded with MidpointRounding.AwayFromZero to 2 decimal places.
        /// </summary>
        [DataMember]
        public decimal TotalTax { get; set; }

        /// <summary>
        /// Key: SubOrder.SubOrderId
        /// Value: tax on the SubOrder cost (not shipping)
        /// </summary>
        [DataMember]
        public Dictionary<long, decimal> SubOrderIdToTax { get; set; }

        /// <summary>
        /// Warnings and retryable errors, if any.
        /// Key: Constants.AppMessageType
        /// Value: List of strings (a period is appended in the UI, so no period currently should follow any 
        /// given string that wouldn't mind the period appended, but help should be consulted later.)
        /// </summary>
        [DataMember]
        public Dictionary<Constants.AppMessageType, List<string>> WarningsAndErrors;
        #endregion
    }
}
