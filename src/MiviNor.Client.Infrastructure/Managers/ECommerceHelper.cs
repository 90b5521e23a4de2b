/*
 * E-commerce helpers for the client. Most methods forward straight to the IECommerceDataProvider
 * passed in, taking the order id from order.Info where an order is given, and add no logic of
 * their own. The rest format values: a shipping address as one line, an amount in the current
 * culture's currency layout followed by a caller-given currency text, and a login address chosen
 * per brand and test mode.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.PurchasingAccount;
using MiviNor.Interface.Provider;

namespace MiviNor.Client.Infrastructure.Managers
{
    public static class ECommerceHelper
    {
        #region Fields

        /// <summary>
        /// Standard currency format for the first argument; GetFormattedCurrency appends the
        /// currency text after it.
        /// </summary>
        private const string CustomFormat = "{0:c}";

        /// <summary>
        /// Copy of the current culture's NumberFormatInfo with the currency symbol removed. It is
        /// built on first use only, so later changes to CurrentCulture are not picked up.
        /// </summary>
        private static NumberFormatInfo __nfi;

        #endregion Fields

        #region Methods

        public static IList<ICustomerSearchField> GetCustomersSearchFieldsWithOptions(IECommerceDataProvider dataProvider,
            List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo)
        {
            return dataProvider.GetCustomersSearchFieldsWithOptions(brands, purchasingAccountInfo);
        }

        public static ICustomerSearchField GetCustomersSearchFieldState(IECommerceDataProvider dataProvider,
           string countryCode, List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo)
        {
            return dataProvider.GetCustomersSearchFieldsStateOptions(countryCode, brands, purchasingAccountInfo);
        }

        public static IList<IRecipientInfo> FindCustomers(IECommerceDataProvider dataProvider, IEnumerable<ICustomerSearchFieldValue> searchParameters,
            List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo)
        {
            return dataProvider.FindCustomers(searchParameters, brands, purchasingAccountInfo);
        }

        public static long AddItemToOrderUsingMaterialNumber(IECommerceDataProvider dataProvider, IOrder order, string materialNumber,
            Brand brand, string otherBrandDescription, int quantity)
        {
            return dataProvider.AddItemToOrderUsingMaterialNumber(materialNumber, order.Info.OrderId, brand,
                otherBrandDescription, quantity);
        }

        /// <summary>
        /// Joins seven fields with single spaces, id first. A null field formats as empty and
        /// leaves two spaces next to each other.
        /// </summary>
        public static string ToShippingAddressString(this IShippingAddress shippingAddress)
        {
            return string.Format("{0} {1} {2} {3} {4} {5} {6}", shippingAddress.ShippingAddressId, shippingAddress.Name,
                shippingAddress.HouseNo, shippingAddress.Street,
                shippingAddress.City, shippingAddress.State, shippingAddress.ZipCode);
        }

        public static bool SendQuoteRequestToDistributors(IOrder order, IECommerceDataProvider dataProvider, IPriceQuoteRequestInformation priceQuote)
        {
            return dataProvider.SendQuoteRequestToDistributors(order.Info.OrderId, priceQuote);
        }

        /// <summary>
        /// Zero gives an empty string. Any other amount uses the cached culture layout without its
        /// symbol, then a space and the currency text, so 1234.5 with "EUR" under en-US becomes
        /// "1,234.50 EUR".
        /// </summary>
        public static string GetFormattedCurrency(string currency, decimal number)
        {
            if (number == 0M)
            {
                return string.Empty;
            }
            if (__nfi == null)
            {
                CultureInfo culture = CultureInfo.CurrentCulture;
                NumberFormatInfo nfi = culture.NumberFormat;
                // Cloning gives a writable copy, so the culture's own format is never modified.
                nfi = (NumberFormatInfo)nfi.Clone();
                nfi.CurrencySymbol = "";
                __nfi = nfi;
            }

            return string.Format(__nfi, CustomFormat + " " + currency, number);
        }

        /// <summary>
        /// Returns a fixed live or test login address for the two brands listed. Every other brand
        /// gets an empty string.
        /// </summary>
        public static string GetBusinessAccountUrl(Brand brand, bool isTestMode)
        {
            switch (brand)
            {
                case Brand.Ixrivik:
                    {
                        if (!isTestMode)
                        {
                            return "https://shop.example/connect_ui/home/login?brand=KD";
                        }

                        return "https://test.shop.example/connect_ui/home/login?brand=KD";
                    }

                case Brand.DalnoVel:
                    {
                        if (!isTestMode)
                        {
                            return "https://shop.example/connect_ui/home/login?brand=WID";
                        }

                        return "https://test.shop.example/connect_ui/home/login?brand=WID";
                    }

                default:
                    {
                        return String.Empty;
                    }
            }
        }

        #endregion Methods
    }
}
