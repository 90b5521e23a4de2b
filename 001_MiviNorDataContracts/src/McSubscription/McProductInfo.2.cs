using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.Enumerations.Subscr;

namespace MiviNor.DataContracts.McSubscription
{
    /// <summary>
    /// Data contract for one purchasable product and its price. The namespace string is part of the
    /// wire contract, so renaming it breaks existing clients.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    public class McProductInfo : ZalveRoProductInfo
    {
        [DataMember]
        public ProductId ProductId { get; set; }
        [DataMember]
        public decimal? Price { get; set; }
        [DataMember]
        public string ImagePath { get; set; }
        [DataMember]
        public string ProductDescription { get; set; }
        [DataMember]
        public CurrencyType CurrencyType { get; set; }
        [DataMember]
        public PaymentFrequencyType PaymentFrequencyType { get; set; }
        [DataMember]
        public int ProductPricingId { get; set; }
    }
}
