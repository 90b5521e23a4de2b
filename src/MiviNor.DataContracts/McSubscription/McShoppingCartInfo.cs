/*
 * Shopping cart figures with coupon state, the pricing id, an optional renewal date and an
 * optional credit.
 */
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.Enumerations.Constants;
using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    public class McShoppingCartInfo : ZalveRoShoppingCartInfo
    {
        /// <summary>
        /// Total, SubTotal and Discount are sent independently; this class does not compute Total
        /// from the other two.
        /// </summary>
        [DataMember]
        public decimal Total { get; set; }
        [DataMember]
        public decimal SubTotal { get; set; }
        [DataMember]
        public decimal Discount { get; set; }
        [DataMember]
        public CouponStatus CouponStatus { get; set; }
        /// <summary>
        /// A nullable int: null means no code is set, and only numeric codes fit.
        /// </summary>
        [DataMember]
        public int? CouponCode { get; set; }
        [DataMember]
        public int ProductPricingId { get; set; }
        [DataMember]
        public DateTime? RenewalDateUtc { get; set; }
        [DataMember]
        public decimal? Credit { get; set; }
    }
}
