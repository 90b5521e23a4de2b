/*
 * Maps a boolean model value to a view visibility state. ToModelValue throws
 * NotSupportedException, so this converter cannot back a binding that writes to the model.
 */
using Android.Views;
using System;

namespace MiviNor.UI.Droid.Infrastructure.Bindings.Converters
{
    public class BoolToVisibilityConverter : IBindingConverter
    {
        readonly ViewStates _trueState;
        readonly ViewStates _falseState;

        /// <summary>
        /// Defaults to Visible for true and Gone for false.
        /// </summary>
        public BoolToVisibilityConverter()
            : this(ViewStates.Visible, ViewStates.Gone)
        {
        }

        public BoolToVisibilityConverter(ViewStates falseState)
            : this(ViewStates.Visible, falseState)
        {
        }

        public BoolToVisibilityConverter(ViewStates trueState, ViewStates falseState)
        {
            _trueState = trueState;
            _falseState = falseState;
        }

        public object ToViewValue(object view, object sourceValue)
        {
            // A null or non-bool value makes the cast throw.
            return ((bool)sourceValue ? _trueState : _falseState);
        }

        public object ToModelValue(object view, object viewValue)
        {
            throw new NotSupportedException();
        }
    }
}
