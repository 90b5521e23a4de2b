/*
 * Wraps a single recipient info together with its description text, and unwraps it again by
 * returning Info.
 */
using MiviNor.MobilePresenters.Presenters.ECommerce;
using MvvmCross.Converters;
using MiviNor.DataContractsInterface.eCommerce;
using System;
using System.Globalization;

namespace MiviNor.MobilePresenters
{
    public class RecipientInfoWrapperConverter : MvxValueConverter<IRecipientInfo, WrapperWithText<IRecipientInfo>>
    {
        /// <summary>
        /// WrapperWithText compares only Info, so this new wrapper equals any wrapper of the same
        /// recipient already in a bound list.
        /// </summary>
        protected override WrapperWithText<IRecipientInfo> Convert(IRecipientInfo value, Type targetType, object parameter, CultureInfo culture)
        {
            return new WrapperWithText<IRecipientInfo>() { Info = value, Text = ShoppingCartHelper.GetDescription(value) };
        }

        protected override IRecipientInfo ConvertBack(WrapperWithText<IRecipientInfo> value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.Info;
        }

    }
}
