using MiviNor.Enumerations.Constants;
using System;

namespace MiviNor.DataContractsInterface.McSubscription
{
    /// <summary>
    /// Cart totals; Discount is the difference between SubTotal and Total.
    /// </summary>
    public interface ZalveRoShoppingCartInfo
    {
        /// <summary>
        /// SubTotal plus VAT after discount.
        /// </summary>
        Decimal Total { get; }
        /// <summary>
        /// Price without VAT before discount.
        /// </summary>
        Decimal SubTotal { get; }
        /// <summary>
        /// Discount = SubTotal - Total (saved in the database to avoid additional calculation in the gateway).
        /// </summary>
        Decimal Discount { get; }
        /// <summary>
        /// Result of applying the coupon.
        /// </summary>
        CouponStatus CouponStatus { get; }
        /// <summary>
        /// Coupon code means the campaign has an external medium: must be numeric
        /// </summary>
        int? CouponCode { get; }
        ///<summary>
        ///  Saved to the database to avoid additional call to MPD when subscribing.
        /// </summary>
        Int32 ProductPricingId { get; }

        /// <summary>
        /// Null when nothing renews.
        /// </summary>
        DateTime? RenewalDateUtc { get; }

        /// <summary>
        /// Credit accumulates from over payment toward renewals or upgrades.
        /// </summary>
        decimal? Credit { get; }
    }
}
