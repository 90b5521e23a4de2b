/*
 * Product offer with a product id, optional price, image and description, currency, payment
 * frequency, pricing id and visibility flag.
 */
using MiviNor.DataContracts.User;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Subscr;
using MiviNor.Enumerations.User;
using CurrencyType = MiviNor.Enumerations.Subscr.CurrencyType;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    public class McProductInfo : ZalveRoProductInfo
    {
        [DataMember]
        public ProductId ProductId { get; set; }

        /// <summary>
        /// Nullable, so a product can be sent without a price. Null and zero are distinct values.
        /// </summary>
        [DataMember]
        public decimal? Price { get; set; }

        [DataMember]
        public string ImagePath { get; set; }

        [DataMember]
        public string ProductDescription { get; set; }

        /// <summary>
        /// Resolved by the alias at the top of the file to the Subscr CurrencyType. A using alias
        /// outranks the imported namespaces, so a type with the same name in
        /// MiviNor.Enumerations.User cannot be picked up here.
        /// </summary>
        [DataMember]
        public CurrencyType CurrencyType { get; set; }

        [DataMember]
        public PaymentFrequencyType PaymentFrequencyType { get; set; }

        [DataMember]
        public int ProductPricingId { get; set; }

        [DataMember]
        public bool IsVisible { get; set; }
    }
}
