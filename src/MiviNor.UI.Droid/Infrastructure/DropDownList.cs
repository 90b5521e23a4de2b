/*
 * A Spinner subclass that opens its list through a DropDownHelper instead of the built-in popup.
 * It reports opening and closing as events, and exposes an invalid flag as a custom drawable state
 * for styling. Ctor, called by the public constructors, reads the flag from XML and creates the
 * helper once. The helper's closed and item-selected events flow back into the Spinner's adapter
 * and selection.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Database;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MiviNor.AndroidViews;
using Color = Android.Graphics.Color;

namespace MiviNor.UI.Droid.Infrastructure
{
    [Register("mivinor.ui.droid.infrastructure.DropDownList")]
    public class DropDownList : Spinner
    {
        /// <summary>
        /// Created in Ctor, which every constructor except the JNI handle one calls.
        /// </summary>
        private DropDownHelper _dropDownHelper;
        /// <summary>
        /// Set while PerformClick runs. A nested click during Drop then returns at once instead of
        /// opening a second list.
        /// </summary>
        private bool _suppressClick;
        private bool _isInvalid;

        protected DropDownList(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public DropDownList(Context context) : base(context)
        {
            Ctor(context);
        }

        public DropDownList(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Ctor(context, attrs);
        }

        public DropDownList(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Ctor(context, attrs);
        }

        public DropDownList(Context context, IAttributeSet attrs, int defStyle, SpinnerMode mode)
            : base(context, attrs, defStyle, mode)
        {
            Ctor(context, attrs);
        }

        public DropDownList(Context context, SpinnerMode mode)
            : base(context, mode)
        {
            Ctor(context);
        }

        private void Ctor(Context context, IAttributeSet attrs = null)
        {
            if (attrs != null)
            {
                TypedArray a = context.ObtainStyledAttributes(attrs, Resource.Styleable.DropDownList);

                // Index 0 is the first attribute of the DropDownList styleable; it defaults to not
                // invalid.
                _isInvalid = a.GetBoolean(0, false);

                a.Recycle();
            }

            // The null check keeps the helper, and its two handlers, from being attached more than
            // once.
            if (_dropDownHelper == null)
            {
                _dropDownHelper = new DropDownHelper();
                _dropDownHelper.DropDownClosed += HelperDropDownClosed;
                _dropDownHelper.SimpleItemSelected += HelperSimpleItemSelected;
            }
        }

        /// <summary>
        /// The one extra state merged in when IsInvalid is true. It fills the single slot reserved
        /// in OnCreateDrawableState.
        /// </summary>
        static readonly int[] StateInvalid = { Resource.Attribute.statefull_invalid };

        protected override int[] OnCreateDrawableState(int extraSpace)
        {
            // Let the framework take care of the basic functionality
            int[] drawableState = base.OnCreateDrawableState(extraSpace + 1); //ALWAYS +1 only ONCE even if more additions

            // Apply error state accordingly
            if (IsInvalid)
            {
                MergeDrawableStates(drawableState, StateInvalid);
            }

            return drawableState;
        }

        public bool IsInvalid
        {
            get
            {
                return this._isInvalid;
            }
            set
            {
                this._isInvalid = value;
                // RefreshDrawableState runs OnCreateDrawableState again, so the background picks
                // up the new invalid state immediately.
                this.RefreshDrawableState();
            }
        }

        public bool FocusEditboxFirst
        {
            get
            {
                return this._dropDownHelper.FocusEditboxFirst;
            }
            set
            {
                this._dropDownHelper.FocusEditboxFirst = value;
            }
        }
      
        public IDropDownAdapter DropDownAdapter
        {
            get
            {
                return this._dropDownHelper?.Adapter;
            }
            set
            {
                this._dropDownHelper.Adapter = value;
                // The helper keeps the adapter for its own list. The Spinner itself gets only the
                // combined view adapter built from it.
                this.Adapter = value.GetCombinedViewAdapter();
            }
        }

        public event EventHandler DropDownOpened;
        public event EventHandler DropDownClosed;

        protected virtual void OnDropDownOpened()
        {
            this.DropDownOpened?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnDropDownClosed()
        {
            this.DropDownClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Always returns true and never opens the Spinner's own popup. OnDropDownOpened fires
        /// after Drop returns, and the guard is then cleared.
        /// </summary>
        public override bool PerformClick()
        {
            if (this._suppressClick)
            {
                return true;
            }

            this._suppressClick = true;

            this._dropDownHelper.Drop(this);
            this.OnDropDownOpened();
            this._suppressClick = false;

            return true;
        }

        public void CloseDropDown()
        {
            this._dropDownHelper.Hide();
        }

        public void HelperDropDownClosed(object sender, EventArgs e)
        {
            // Refreshing the adapter redraws the Spinner's displayed item after the helper's list
            // closes. Listeners are then told through DropDownClosed.
            if (this.Adapter is BaseAdapter adapter)
            {
                adapter.NotifyDataSetChanged();
            }

            this.OnDropDownClosed();
        }

        private void HelperSimpleItemSelected(object sender, ItemSelectedEventArgs e)
        {
            // A pick in the helper's list becomes a normal Spinner selection at the same position.
            this.SetSelection(e.Position);
        }
    }
}
