/*
 * Full recipient contract: extends RecipientInfoBase's id, name, sales organization and default
 * flag with title, first and last name, email, distribution channel, division, payment terms, a
 * shipping address and counts of users, orders and quotes.
 */
using System;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.DataContracts.eCommerce
{
    /// <summary>
    /// ShippingAddress is the known type that lets the interface-typed ShippingAddress member
    /// deserialize.
    /// </summary>
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS + ".eCommerce")]
    [KnownType(typeof(ShippingAddress))]
    public class RecipientInfo : RecipientInfoBase, IRecipientInfo
    {
        #region Data Members
        [DataMember]
        public String Title { get; set; }
        [DataMember]
        public String FirstName { get; set; }
        [DataMember]
        public String LastName { get; set; }
        [DataMember]
        public String EmailAddress { get; set; }
        [DataMember]
        public String DistributionChannel { get; set; }
        [DataMember]
        public String Division { get; set; }
        [DataMember]
        public String PaymentTerms { get; set; }
        [DataMember]
        public IShippingAddress ShippingAddress { get; set; }
        /// <summary>
        /// These counts are carried as sent and read 0 when the sender leaves them out.
        /// </summary>
        [DataMember]
        public int NumberOfUsers { get; set; }
        [DataMember]
        public int NumberOfOrders { get; set; }
        [DataMember]
        public int NumberOfQuotes { get; set; }
        #endregion
    }
}
