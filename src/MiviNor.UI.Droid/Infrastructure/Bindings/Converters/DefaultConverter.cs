/*
 * Converts binding values between view and model types with Convert.ChangeType. EditTextConverter
 * builds on this for EditText: it formats model values as text and parses text back. It can also
 * clamp the parsed value into a range, and it shows an error on the field when parsing fails.
 */
using System;

namespace MiviNor.UI.Droid.Infrastructure.Bindings.Converters
{
    public class DefaultConverter<TTargetType, TSourceType> : IBindingConverter
    {
        public virtual object ToViewValue(object view, object sourceValue)
        {
            // ChangeType needs IConvertible values; for example, int 5 becomes "5" for a string
            // target.
            return Convert.ChangeType(sourceValue, typeof (TTargetType));
        }

        public virtual object ToModelValue(object view, object viewValue)
        {
            return Convert.ChangeType(viewValue, typeof (TSourceType));
        }
    }

    public class EditTextConverter<TSourceType> : DefaultConverter<string, TSourceType>
    {
        /// <summary>
        /// Prints up to four decimals and drops trailing zeros: 3.14159 becomes "3.1416" and 2.0
        /// becomes "2".
        /// </summary>
        private const string DefaultTextFormat = "{0:0.####}";

        readonly bool _useMinMax;
        readonly TSourceType _min;
        readonly TSourceType _max;
        readonly string _format;

        /// <summary>
        /// Clamping stays off here because _useMinMax keeps its default of false.
        /// </summary>
        public EditTextConverter(string format = DefaultTextFormat)
        {
            _format = format;
        }

        public EditTextConverter(TSourceType min, TSourceType max, string format = DefaultTextFormat, bool useMinMax = true)
        {
            _useMinMax = useMinMax;
            _min = min;
            _max = max;
            _format = format;
        }

        /// <summary>
        /// Clears any earlier error on the field before showing a fresh model value; the view must
        /// be an EditText.
        /// </summary>
        public override object ToViewValue(object view, object sourceValue)
        {
            ((global::Android.Widget.EditText)view).Error = null;
            return string.Format(_format, sourceValue);
        }

        public override object ToModelValue(object view, object viewValue)
        {
            try
            {
                var result = (TSourceType)base.ToModelValue(view, viewValue);
                // With min 0 and max 100, typing "150" gives 100 and rewrites the field text to
                // "100". Types without IComparable<TSourceType> skip clamping.
                if (_useMinMax && result is IComparable<TSourceType>)
                {
                    var comparableResult = (IComparable<TSourceType>)result;
                    if (comparableResult.CompareTo(_min) < 0)
                    {
                        result = _min;
                        ((global::Android.Widget.EditText)view).Text = (string)ToViewValue(view, result);
                    }
                    else if (comparableResult.CompareTo(_max) > 0)
                    {
                        result = _max;
                        ((global::Android.Widget.EditText)view).Text = (string)ToViewValue(view, result);
                    }
                }

                return result;
            }
            catch
            {
                ((global::Android.Widget.EditText)view).Error = string.Format(Common.ClientLocalizableResources.Resource.PropertyValueIsInvalid, viewValue.ToString());
                // Rethrowing lets Binding.UpdateModel catch the error, so the model keeps its
                // previous value while the field shows the error.
                throw;
            }
        }
    }
}
