/*
 * Adapts the shared CultureInfoToLanguageNativeNameTitleCase converter for MvvmCross bindings.
 * Each CultureInfo conversion is forwarded to one inner instance, and its result is cast to
 * string.
 */
using MiviNor.WPFControls.Converters;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace MiviNor.MobilePresenters
{
    internal class MvxCultureInfoToLanguageNativeNameTitleCase : MvxValueConverter<CultureInfo, string>
    {
        private readonly CultureInfoToLanguageNativeNameTitleCase _inner;

        public MvxCultureInfoToLanguageNativeNameTitleCase()
        {
            _inner = new CultureInfoToLanguageNativeNameTitleCase();
        }

        protected override string Convert(CultureInfo value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws if the inner converter returns a non-string value.
            return (string)_inner.Convert(value, targetType, parameter, culture);
        }
    }
}
