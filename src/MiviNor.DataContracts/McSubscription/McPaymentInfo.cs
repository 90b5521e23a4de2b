/*
 * Payment source record made of an identifying type and id, values for display, verified and
 * default flags, and a Provider reference.
 */
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Subscr;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    public class McPaymentInfo : ZalveRoPaymentInfo
	{
        [DataMember]
        public PaymentSourceType PaymentSourceType { get; set; }
        [DataMember]
        public int PaymentSourceId { get; set; }
        [DataMember]
        public string PaymentName { get; set; }
        /// <summary>
        /// Both are strings, so their formats, such as the layout of the expiry, are set by whoever
        /// fills them, not by this type.
        /// </summary>
        [DataMember]
        public string LastFourDigits { get; set; }
        [DataMember]
        public string ExpiryDate { get; set; }
        [DataMember]
        public bool IsVerified { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        /// <summary>
        /// Provider is an enum, paired with the free-text ProviderKey.
        /// </summary>
        [DataMember]
        public Provider Provider { get; set; }
        [DataMember]
        public string ProviderKey { get; set; }
    }
}
