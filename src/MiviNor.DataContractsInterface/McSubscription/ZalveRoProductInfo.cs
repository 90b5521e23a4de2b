/*
 * A product offer: product id, visibility, nullable price, image path, description, currency,
 * payment frequency and pricing id. The alias picks the Subscr CurrencyType, because
 * Enumerations.User is imported here as well and also declares a CurrencyType, so the name would
 * otherwise be ambiguous.
 */
using MiviNor.Enumerations.Subscr;
using MiviNor.Enumerations.User;
using CurrencyType = MiviNor.Enumerations.Subscr.CurrencyType;
using System;

namespace MiviNor.DataContractsInterface.McSubscription
{
    public interface ZalveRoProductInfo
    {
        ProductId ProductId { get; }

        bool IsVisible { get; }

        /// <summary>
        /// Price of the product.
        /// </summary>
        Decimal? Price { get; }

        String ImagePath { get; }
        String ProductDescription { get; }
        CurrencyType CurrencyType { get; }
        PaymentFrequencyType PaymentFrequencyType { get; }
        int ProductPricingId { get; }
    }
}
