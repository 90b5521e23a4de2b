/*
 * Request payload for eCommerce service calls. It bundles credentials, the recipient, shipping
 * address and carrier, the order and order item ids to act on, query context, a test-mode flag, a
 * country code, customer search values and account details. It is a partial data contract in the
 * base contract namespace, not the ".eCommerce" sub-namespace used by most contracts here, so its
 * wire name differs from theirs. References and collections start null unless a caller assigns
 * them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContracts.PurchasingAccount;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.eCommerce
{
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS)]
    [KnownType(typeof(CustomerSearchFieldValue))]
    [KnownType(typeof(JaldetiaUserAccountInfo))]
    [KnownType(typeof(JaldetiaCustomerAccountInfo))]
    public partial class ECommerceServiceRequestContext
    {
        #region Data Members
        [DataMember]
        public CredentialsBase CredentialsBase { get; set; }
        [DataMember]
        public RecipientInfo RecipientInfo { get; set; }
        [DataMember]
        public ShippingAddress ShippingAddress { get; set; }
        [DataMember]
        public CarrierInfo CarrierInfo { get; set; }
        [DataMember]
        public long OrderId { get; set; }
        [DataMember]
        public IList<OrderInfoRequests> OrderInfoRequests { get; set; }
        [DataMember]
        public List<long> OrderItemIds { get; set; }
        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }
        [DataMember]
        public bool IsECommerceTestMode { get; set; }
        [DataMember]
        public string EmailAddressToSendDocTo { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        /// <summary>
        /// Entries are interface-typed, so the serializer rebuilds them through the
        /// CustomerSearchFieldValue known type declared on the class.
        /// </summary>
        [DataMember]
        public IList<ICustomerSearchFieldValue> CustomerSearchFieldValues { get; set; }
        /// <summary>
        /// This member and the one below are interface-typed too; the two Jaldetia known types on
        /// the class let their concrete classes round-trip.
        /// </summary>
        [DataMember]
        public IJaldetiaUserAccountInfo JaldetiaUserAccountInfo { get; set; }
        [DataMember]
        public IJaldetiaCustomerAccountInfo JaldetiaCustomerAccountInfo { get; set; }
        #endregion
    }
}
