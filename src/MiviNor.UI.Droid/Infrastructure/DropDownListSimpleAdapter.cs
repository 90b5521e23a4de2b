/*
 * Drives a drop-down over a plain string list, tracking the selection as an index into whichever
 * list is shown: the filtered list when present, otherwise the full one. SelectedIndex translates
 * that index back to the full list. Row clicks set the index and raise SelectionMade; each index
 * change is mirrored into the last list view seen and refreshes the nested aggregate adapter,
 * which always shows the full list. Setting FilterString only tries to select an item equal to it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Android.Widget;
using View = Android.Views.View;
using System.Windows.Input;
using MiviNor.CommonMobile.Helpers;
using Android.Views;

namespace MiviNor.UI.Droid.Infrastructure
{
	internal class DropDownListSimpleAdapter : BaseAdapter, IDropDownAdapter, View.IOnClickListener
	{
		readonly IList<string> _items;
        List<string> _filteredItems;
        string _filterString;
		/// <summary>
		/// One row layout serves both adapters; GetView casts its root to TextView, while
		/// GetDesiredSize looks up the Text1 child.
		/// </summary>
		const int _itemLayout = Resource.Layout.DropDownListItemSimple;
        AggregateAdapter _combinedAdapter;
		/// <summary>
		/// Remembered from the most recent GetView call and used to mirror index changes into the
		/// visible list.
		/// </summary>
		AbsListView _parentList;

        /// <summary>
        /// Index into Items, not into the full list; -1 means nothing is selected, and the field
        /// starts at 0.
        /// </summary>
        int _selectedIndex;

        private IList<string> Items => _filteredItems == null ? _items : _filteredItems;

        /// <summary>
        /// The setter does no bounds check; it stores the index, pushes it to the list view and
        /// refreshes the combined adapter.
        /// </summary>
        int SelectedIndexInternal
        {
            get => _selectedIndex;
            set
            {
                _selectedIndex = value;
                if (_parentList != null)
                {
                    _parentList.SetSelection(value);
                    _parentList.SetItemChecked(value, true);
                }
                _combinedAdapter?.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// The getter maps the stored index to the full list. For example, with full ["a","b","c"],
        /// filtered ["b","c"] and stored 1, IndexOf("c") gives 2; an index past the shown list
        /// gives -1.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                if (_selectedIndex == -1)
                {
                    return -1;
                }

                if (_filteredItems == null && _selectedIndex < _items.Count)
                {
                    return _selectedIndex;
                }

                if (_filteredItems != null && _selectedIndex < _filteredItems.Count)
                {
                    return _items.IndexOf(_filteredItems[_selectedIndex]);
                }

                return -1;
            }

            set => SelectedIndexInternal = value;
        }

		/// <summary>
		/// Constructor the Android runtime uses when wrapping an existing Java instance.
		/// </summary>
		public DropDownListSimpleAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
            
		}

		public DropDownListSimpleAdapter(IList<string> items)
		{
            IList<string> valItems = items;
            // A null list becomes an empty one, so Count is 0.
            if (items == null)
                valItems = new List<string>();
			_items = valItems;
		}

        /// <summary>
        /// Uses exact, case-sensitive string equality against the shown list; the first match wins,
        /// and no match leaves the selection unchanged.
        /// </summary>
        public void TrySelectString(string str)
        {
            if (_filteredItems == null)
            {
                for (var i = 0; i < _items.Count; i++)
                {
                    if (_items[i] == str)
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
            }
            else
            {
                for (var i = 0; i < _filteredItems.Count; i++)
                {
                    if (_filteredItems[i] == str)
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
            }
        }

		public override Java.Lang.Object GetItem(int position)
		{
			return (Java.Lang.Object)Items[position];
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
            _parentList = parent as AbsListView;
            if (convertView == null)
                convertView = Android.Views.LayoutInflater.From(parent.Context).Inflate(_itemLayout, parent, false);
            ((TextView)convertView).Text = Items[position];
            // Rows in a spinner get no click listener, which also clears one left on a recycled
            // view; only list rows send clicks to OnClick.
            convertView.SetOnClickListener((parent is AbsSpinner) ? null : this);

            return convertView;
		}

		public override int Count => Items.Count;

		public Dictionary<string, ICommand> TopButtons { get; set; }

		public bool ShowsEditbox { get; set; }

        public bool IsReady => true;

        public string FilterString
        {
            get => _filterString;
            set
            {
                _filterString = value;
                UpdateFilters();
            }
        }

        void UpdateFilters()
        {
            TrySelectString(_filterString);
        }

		public void LoadAndRun(Action<Task> afterLoad)
		{
			// Nothing loads asynchronously, so the callback runs at once with an already completed
			// task.
			afterLoad(TaskHelper.CompletedTask);
		}

		/// <summary>
		/// Measures every full-list item in the row layout at unspecified width and keeps the
		/// widest. Height is rows times (row height plus divider) minus one divider; for example, 3
		/// rows of 40 with divider 2 give 3*42-2 = 124.
		/// </summary>
		public Size GetDesiredSize(Android.Widget.ListView parent)
		{
			View tempView = Android.Views.LayoutInflater.From(parent.Context).Inflate(_itemLayout, parent, false);
			int maxWidth = Int32.MinValue;

			int desiredWidth = Android.Views.View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
			var textView = tempView.FindViewById<TextView>(Android.Resource.Id.Text1);
			foreach (var item in _items)
			{
				textView.Text = item;
				tempView.Measure(desiredWidth, desiredWidth);
				if (maxWidth < tempView.MeasuredWidth)
				{
					maxWidth = tempView.MeasuredWidth;
				}
			}

			return new Size(maxWidth, (tempView.MeasuredHeight + parent.DividerHeight) * _items.Count - parent.DividerHeight);
		}

		public ISpinnerAdapter GetCombinedViewAdapter()
		{
			// Created on first request and reused afterwards.
			return _combinedAdapter ?? (_combinedAdapter = new AggregateAdapter(this));
		}

        public event EventHandler SelectionMade;

		protected virtual void OnSelectionMade()
		{
			SelectionMade?.Invoke(this, EventArgs.Empty);
		}

		public void OnClick(View v)
		{
			var parent = v.Parent as ListView;
			if (parent != null)
			{
				// The clicked row's position is stored as an index into the shown list before
				// listeners are told.
				int position = parent.GetPositionForView(v);
				SelectedIndexInternal = position;
				OnSelectionMade();
			}
		}

        /// <summary>
        /// Spinner-facing view that reads the parent's full list directly, ignoring any filter.
        /// </summary>
        class AggregateAdapter : BaseAdapter
        {
			private readonly DropDownListSimpleAdapter _parent;
			public AggregateAdapter(DropDownListSimpleAdapter parent)
            {
                _parent = parent;
            }

			public override Java.Lang.Object GetItem(int position)
			{
				return (Java.Lang.Object)_parent._items?[position];
			}

			public override long GetItemId(int position)
			{
				return position;
			}

			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				if (convertView == null)
					convertView = Android.Views.LayoutInflater.From(parent.Context).Inflate(_itemLayout, parent, false);
				((TextView)convertView).Text = _parent._items[position];
				return convertView;
			}

			/// <summary>
			/// A null list counts as zero rows.
			/// </summary>
			public override int Count => _parent._items?.Count ?? 0;
        }
    }
}
