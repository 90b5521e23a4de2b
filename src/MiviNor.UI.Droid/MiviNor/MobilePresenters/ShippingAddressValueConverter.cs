/*
 * Converts a shipping address to its ShoppingCartHelper description for display, returning an
 * empty string when there is no address.
 */
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.MobilePresenters.Presenters.ECommerce;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace MiviNor.MobilePresenters
{
    public class ShippingAddressValueConverter : MvxValueConverter<IShippingAddress, string>
    {
        protected override string Convert(IShippingAddress value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }
            return ShoppingCartHelper.GetDescription(value);
        }
    }
}
