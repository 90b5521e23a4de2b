using System.Runtime.Serialization;
using Constants = MiviNor.Enumerations.Constants;
using Enums = MiviNor.Enumerations.Enum;
using Subscr = MiviNor.Enumerations.Subscr;
namespace MiviNor.DataContracts.McSubscription
{
    /// <summary>
    /// Only the members that match the current charge class are meaningful. The others arrive with
    /// their default values, 0 or null, so readers must check the charge class before trusting a 0.
    /// </summary>
    [DataContract(Namespace = Namespaces.PaymentDataContractsNamespace)]
    public class McAccountsContext
    {
        #region Data members
        /// <summary>
        /// For getting the amount to charge for a shopify payment source, when charge class is McShopifyCharge.
        /// </summary>
        [DataMember]
        public int PaymentSourceId { get; set; }

        /// <summary>
        /// For getting the amount to charge for a payment card (which will only be McShopifyCharge), AddressImpl, or McStripePaymentCard, 
        /// when charge class is McPaymentCardCharge.
        /// </summary>
        [DataMember]
        public Subscr.PaymentSourceType PaymentSourceType { get; set; }

        /// <summary> 
        /// For getting the payment amount when charging with Stripe, when charge class is McStripePaymentCharge. 
        /// </summary>
        [DataMember]
        public string PaymentSourceToken { get; set; }

        /// <summary>
        /// The first of 2 Stripe test amounts that between the 2 amounts should sum to an amount that
        /// Stripe accepts as a test for a $5.00-some charge within 7 max tries for SCA.
        /// Used for McStripePaymentCard.
        /// </summary>
        [DataMember]
        public int AmountOne { get; set; }

        /// <summary>
        /// The second of 2 Stripe test amounts that between the 2 amounts should sum to an amount that
        /// Stripe accepts as a test for a $5.00-some charge within 7 max tries for SCA.
        /// </summary>
        [DataMember]
        public int AmountTwo { get; set; }
        /// <summary>
        /// Kept as a string so a card ending 0042 keeps its leading zeros; an int would turn it
        /// into 42.
        /// </summary>
        [DataMember]
        public string LastFourDigits { get; set; }
        #endregion
    }
}
