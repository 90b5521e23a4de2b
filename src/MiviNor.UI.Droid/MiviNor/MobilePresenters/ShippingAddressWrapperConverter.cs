/*
 * Two converters for shipping addresses. The first wraps a single address with its description
 * text and unwraps it again. The second maps a sequence of addresses to a list of such wrappers
 * and maps that list back to the addresses.
 */
using MiviNor.MobilePresenters.Presenters.ECommerce;
using MvvmCross.Converters;
using MiviNor.DataContractsInterface.eCommerce;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace MiviNor.MobilePresenters
{
    public class ShippingAddressWrapperConverter : MvxValueConverter<IShippingAddress, WrapperWithText<IShippingAddress>>
    {
        /// <summary>
        /// WrapperWithText compares only Info, so the new wrapper equals any wrapper of the same
        /// address in a bound list.
        /// </summary>
        protected override WrapperWithText<IShippingAddress> Convert(IShippingAddress value, Type targetType, object parameter, CultureInfo culture)
        {
            return new WrapperWithText<IShippingAddress>() { Info = value, Text = ShoppingCartHelper.GetDescription(value) };
        }

        protected override IShippingAddress ConvertBack(WrapperWithText<IShippingAddress> value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.Info;
        }
    }

    public class ShippingAddressListWrapperConverter : MvxValueConverter<IEnumerable<IShippingAddress>, IList<WrapperWithText<IShippingAddress>>>
    {
        protected override IList<WrapperWithText<IShippingAddress>> Convert(IEnumerable<IShippingAddress> value, Type targetType, object parameter, CultureInfo culture)
        {
            // ToList builds the wrappers once; later changes to the source sequence are not
            // reflected.
            return value.Select(recInfo => new WrapperWithText<IShippingAddress>() { Info = recInfo, Text = ShoppingCartHelper.GetDescription(recInfo) }).ToList();
        }

        protected override IEnumerable<IShippingAddress> ConvertBack(IList<WrapperWithText<IShippingAddress>> value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns a lazy projection over the wrapper list.
            return value.Select(wrapper => wrapper.Info);
        }

    }
}
