/*
 * A horizontal compound control made of an EditText and a borderless button, both of which open a
 * drop-down list of item strings. SetItemsSource supplies the items, a string accessor and two
 * callbacks. After that, every text change is compared with the item strings and reported either
 * as an item selection or as free text. Picking from the list writes the string into the edit box,
 * so picks reach the callbacks through that same text-change path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;
using Android.Views;
using EventArgs = System.EventArgs;

namespace MiviNor.UI.Droid.Infrastructure
{
    [Register("mivinor.ui.droid.infrastructure.Combobox")]
    public class Combobox : LinearLayout
    {
        private EditText _text;
        private Button _button;
        private DropDownHelper _dropDownHelper;
        private bool _valueSelected;
        private IList _items;
        private List<string> _itemStrings;
        private Action<object> _onItemSelected;
        private Action<string> _onTextChanged;
        /// <summary>
        /// The item last reported, kept so the same item is not reported twice in a row.
        /// </summary>
        private object _lastSelectedItem;

        protected Combobox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Combobox(Context context) : base(context)
        {
            CreateChildControls(context);
        }

        public Combobox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            CreateChildControls(context);
        }

        public Combobox(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            CreateChildControls(context);
        }

        private void CreateChildControls(Context context)
        {
            _dropDownHelper = new DropDownHelper();
            _dropDownHelper.SimpleItemSelected += HelperOnSimpleItemSelected;
            _dropDownHelper.DropDownClosed += HelperOnDropDownClosed;
            _dropDownHelper.Focusable = false;
            _dropDownHelper.FocusEditboxFirst = true;
            _dropDownHelper.LargeEditBox = true;

            Clickable = true;
            Orientation = Orientation.Horizontal;
            LayoutParameters= new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            // GetDrawable indices follow this array's order: 0 is the button style and 1 is the
            // edit view style.
            var styledAttributes = context.Theme.ObtainStyledAttributes(new[] { Resource.Attribute.dropDownButtonStyle, Resource.Attribute.dropDownEditviewStyle });
            Background = styledAttributes.GetDrawable(0);
            SetPadding(ViewHelper.DpToPx(4), ViewHelper.DpToPx(2), 0, ViewHelper.DpToPx(2));
            _text = new EditText(context);
            _text.Background = styledAttributes.GetDrawable(1);
            var textPadding = ViewHelper.DpToPx(3);
            _text.SetPadding(textPadding, textPadding, textPadding, textPadding);
            _text.SetSingleLine();
            _text.InputType = InputTypes.TextFlagAutoComplete|InputTypes.ClassText;
            _text.SetRawInputType(InputTypes.TextVariationPassword);
            _text.TextChanged += OnTextChanged;
            _text.FocusChange +=OnFocusChange;
            // A width of 10 with weight 1 lets the edit box take all the space the button leaves.
            AddView(_text, new LayoutParams(10, LayoutParams.WrapContent, 1) { Gravity = GravityFlags.CenterVertical });
            _button = new Button(context);
            _button.Background = null;
            _button.Click += DropdownButtonClick;
            AddView(_button, new LayoutParams(ViewHelper.DpToPx(19), LayoutParams.MatchParent));
        }

        private void OnFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // Gaining focus in the edit box opens the list too, not only the button.
            if (e.HasFocus) OpenDropdown();
        }

        private void DropdownButtonClick(object sender, EventArgs e)
        {
            OpenDropdown();
        }

        /// <summary>
        /// The adapter's filter is seeded with the current text before dropping, and
        /// HelperOnDropDownClosed reads it back.
        /// </summary>
        private void OpenDropdown()
        {
            ((DropDownListSimpleAdapter) _dropDownHelper.Adapter).FilterString = _text.Text;
            _dropDownHelper.Drop(this);
	        OnDropDownOpened();
            // Clearing the flag after opening means a close without a pick restores the text from
            // the filter.
            _valueSelected = false;
        }

		public event EventHandler DropDownOpened;

	    protected virtual void OnDropDownOpened()
	    {
		    DropDownOpened?.Invoke(this, EventArgs.Empty);
	    }

	    private void HelperOnSimpleItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            _text.Text = _itemStrings[e.Position];
            _valueSelected = true;
        }

        private void HelperOnDropDownClosed(object sender, EventArgs eventArgs)
        {
            // Setting the flag again stops a second close event from overwriting the text.
            if (!_valueSelected) _text.Text = ((DropDownListSimpleAdapter) _dropDownHelper.Adapter).FilterString;
            _valueSelected = true;
        }
        
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var text = _text.Text;
            // A whole-text match with an item string, as List.IndexOf compares, reports that item;
            // with duplicate strings the first one wins. For items "Oslo" and "Bergen", the text
            // "Oslo" reports the Oslo item and "Osl" reports free text. Before SetItemsSource,
            // every change is free text.
            if (text != null && _items != null)
            {
                var idx = _itemStrings.IndexOf(text);
                if (idx >= 0)
                {
                    RaiseItemSelected(_items[idx]);
                    return;
                }
            }
            RaiseTextChanged(text);
        }

        public void SetItemsSource<T>(IList<T> items, Func<T, string> accessorFunc, Action<T> onItemSelected, Action<string> onTextChanged)
        {
            // This cast needs items to implement non-generic IList as well, as List<T> and arrays
            // do; otherwise it throws.
            _items = (IList) items;
            _onItemSelected = o => onItemSelected((T) o);
            _onTextChanged = onTextChanged;
            _itemStrings = items.Select(accessorFunc).ToList();
            _dropDownHelper.Adapter = new DropDownListSimpleAdapter(_itemStrings) { ShowsEditbox = true };
        }

        private void RaiseItemSelected(object item)
        {
            // _lastSelectedItem changes only after the callback has run, so a callback that throws
            // lets the same item be reported again.
            if (item == _lastSelectedItem || _onItemSelected == null) return;
            _onItemSelected(item);
            _lastSelectedItem = item;
        }

        private void RaiseTextChanged(string text)
        {
            _onTextChanged?.Invoke(text);
            // Free text resets this memory, so typing an item string again reports that item
            // again.
            _lastSelectedItem = null;
        }

        public string Text
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }
    }
}
