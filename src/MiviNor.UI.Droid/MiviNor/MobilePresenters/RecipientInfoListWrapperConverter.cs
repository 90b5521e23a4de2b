/*
 * Turns a sequence of recipient infos into a list of WrapperWithText items, each with Text from
 * ShoppingCartHelper.GetDescription. It also turns such a list back into the wrapped infos.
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
    public class RecipientInfoListWrapperConverter : MvxValueConverter<IEnumerable<IRecipientInfo>, IList<WrapperWithText<IRecipientInfo>>>
    {
        protected override IList<WrapperWithText<IRecipientInfo>> Convert(IEnumerable<IRecipientInfo> value, Type targetType, object parameter, CultureInfo culture)
        {
            // ToList builds the wrappers once, so later changes to the source sequence are not
            // reflected in the bound list.
            return value.Select(recInfo => new WrapperWithText<IRecipientInfo>() {Info = recInfo, Text = ShoppingCartHelper.GetDescription(recInfo)}).ToList();
        }

        protected override IEnumerable<IRecipientInfo> ConvertBack(IList<WrapperWithText<IRecipientInfo>> value, Type targetType, object parameter, CultureInfo culture)
        {
            // The result is a lazy projection over the given list.
            return value.Select(wrapper => wrapper.Info);
        }

    }
}
