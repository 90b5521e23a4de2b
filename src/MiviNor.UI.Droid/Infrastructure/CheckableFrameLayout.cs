/*
 * A FrameLayout that implements ICheckable, so a row container can hold a checked flag and show it
 * as the checked drawable state. State-list backgrounds or drawables inside the row can then style
 * checked rows.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace MiviNor.UI.Droid.Infrastructure
{
    /// <summary>
    /// Registers a fixed Java class name, so layout XML can inflate this view by that name.
    /// </summary>
    [Register("mivinor.ui.droid.infrastructure.CheckableFrameLayout")]
    class CheckableFrameLayout : FrameLayout, ICheckable
    {
        private bool _checked;
        private readonly int[] _stateSelected = { Android.Resource.Attribute.StateChecked };

        /// <summary>
        /// The Xamarin runtime calls this when it wraps an existing Java instance, so it must stay
        /// even though no C# code calls it.
        /// </summary>
        protected CheckableFrameLayout
            (IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
        public CheckableFrameLayout(Context context)
            : base(context)
        {
        }

        public CheckableFrameLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public CheckableFrameLayout(Context context, IAttributeSet attrs, int defStyle)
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
                // Refreshing makes Android call OnCreateDrawableState again, so the new flag shows
                // at once.
                RefreshDrawableState();
            }
        }

        protected override int[] OnCreateDrawableState(int extraSpace)
        {
            // One slot more than requested is reserved, because MergeDrawableStates writes the
            // checked attribute into free slots of this array.
            int[] drawableState = base.OnCreateDrawableState(extraSpace + 1);
            if (Checked) MergeDrawableStates(drawableState, _stateSelected);
            return drawableState;
        }
    }
}
