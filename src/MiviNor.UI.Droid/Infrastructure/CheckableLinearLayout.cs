/*
 * Gives a LinearLayout the same checkable behaviour as the frame variant: a flag, set directly or
 * toggled, is surfaced as the checked drawable state so state-list drawables can style checked
 * rows.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Views;

namespace MiviNor.UI.Droid.Infrastructure
{
    [Register("mivinor.ui.droid.infrastructure.CheckableLinearLayout")]
    class CheckableLinearLayout : LinearLayout, ICheckable
    {
        private bool _checked;
        private readonly int[] _stateSelected = { Android.Resource.Attribute.StateChecked };

        /// <summary>
        /// The Xamarin runtime uses this constructor when it wraps an existing Java instance.
        /// </summary>
        protected CheckableLinearLayout
            (IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
        public CheckableLinearLayout(Context context)
            : base(context)
        {
        }

        public CheckableLinearLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public CheckableLinearLayout(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        public void Toggle()
        {
            Checked = !Checked;
        }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                _checked = value;
                // Without this call the drawable state stays stale until something else refreshes
                // it.
                RefreshDrawableState();
            }
        }

        protected override int[] OnCreateDrawableState(int extraSpace)
        {
            // Asking the base for extraSpace + 1 leaves room for the merged checked attribute.
            // When Checked is false that slot stays unused.
            int[] drawableState = base.OnCreateDrawableState(extraSpace + 1);
            if (Checked) MergeDrawableStates(drawableState, _stateSelected);
            return drawableState;
        }
    }
}
