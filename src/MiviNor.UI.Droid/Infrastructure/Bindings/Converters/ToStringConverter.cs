/*
 * Formats a bound value into view text with a fixed composite format string, or with one read from
 * a delegate on each conversion; the parameterless constructor uses "{0}".
 */
using System;
using MvvmCross.Binding;

namespace MiviNor.UI.Droid.Infrastructure.Bindings.Converters
{
    public class ToStringConverter : IBindingConverter
    {
        private readonly string _format;
        private Func<string> _formatAccessor;

        public ToStringConverter(): this("{0}"){}

        public ToStringConverter(string format)
        {
            _format = format;
        }

        public ToStringConverter(Func<string> formatAccessor)
        {
            _formatAccessor = formatAccessor;
        }

        public object ToViewValue(object view, object sourceValue)
        {
            // A fixed format wins and the delegate is read only when none was given; "Value: {0}"
            // with 5 gives "Value: 5".
            return string.Format(_format ?? _formatAccessor(), sourceValue);
        }

        public object ToModelValue(object view, object viewValue)
        {
            throw new NotImplementedException();
        }
    }
}
