/*
 * Picks a visibility state by whether the model value is null; converting back throws
 * NotSupportedException, so this suits one-way bindings only.
 */
using Android.Views;
using System;

namespace MiviNor.UI.Droid.Infrastructure.Bindings.Converters
{
    public class NullableToVisibilityConverter : IBindingConverter
    {
        readonly ViewStates _trueState;
        readonly ViewStates _falseState;

        /// <summary>
        /// Defaults to Visible for a present value and Gone for null.
        /// </summary>
        public NullableToVisibilityConverter()
            : this(ViewStates.Visible, ViewStates.Gone)
        {
        }

        public NullableToVisibilityConverter(ViewStates falseState)
            : this(ViewStates.Visible, falseState)
        {
        }

        public NullableToVisibilityConverter(ViewStates trueState, ViewStates falseState)
        {
            _trueState = trueState;
            _falseState = falseState;
        }

        public object ToViewValue(object view, object sourceValue)
        {
            // Any non-null value counts as present, including false, 0 or an empty string.
            return ((sourceValue  != null) ? _trueState : _falseState);
        }

        public object ToModelValue(object view, object viewValue)
        {
            throw new NotSupportedException();
        }
    }
}
