/*
 * Backs an Android drop-down list of items of type T. The values come from a task that is started
 * lazily, and the list supports text filtering and either single or multiple selection. Reading
 * Values or Count before the data exists starts the load and yields an empty list. The loaded list
 * is assigned on the UI thread, and after that FilterString can narrow it into a filtered list
 * that Values returns instead. Row and checkbox clicks write the selection through
 * SetItemSelected, and a separate one-row AggregateAdapter renders the collapsed control from the
 * current selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

using Android.Content;
using Android.Views;
using Android.Widget;

using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.ViewModels.Workpieces;

using MiviNor.Common.Core;

namespace MiviNor.UI.Droid.Infrastructure
{
    public abstract class DropDownListAdapterBase<T> : BaseAdapter, IDropDownAdapter, IDropDownListAdapterBase, View.IOnClickListener, CompoundButton.IOnCheckedChangeListener where T : class
    {
        public Dictionary<string, System.Windows.Input.ICommand> TopButtons { get; set; }

        /// <summary>
        /// Produces the full value list. Its task starts on the first Value access, which only Load
        /// makes.
        /// </summary>
        private Lazy<Task<List<T>>> _valuesLazyTask;

        /// <summary>
        /// Null means the values are not loaded yet. Values and Count treat that state as an empty
        /// list.
        /// </summary>
        private List<T> _allValues;

        /// <summary>
        /// Null means no filter is active, so Values falls back to the full list.
        /// </summary>
        private List<T> _filteredValues;

        /// <summary>
        /// Created by GetCombinedViewAdapter. The click handlers dereference it, so it must exist
        /// before rows can be clicked.
        /// </summary>
        protected AggregateAdapter CombinedAdapter;

        public List<T> InitialSelectedValues { get; set; }

        public virtual bool ShowsApplyButton => this.SupportsMultiselect;

        public bool ShowsEditbox { get; set; }

        public bool SupportsMultiselect { get; set; }

        /// <summary>
        /// Records which item each row checkbox currently shows; GetViewInternal updates it on
        /// every bind.
        /// </summary>
        protected WeakDictionary<CheckBox> CheckboxHolder = new WeakDictionary<CheckBox>();

        private string _filterString;

        /// <summary>
        /// Remembered from the last GetView call so that UpdateFilter can move the checked row
        /// after filtering.
        /// </summary>
        private AbsListView _parentListView;

        private Task _load;

        public bool StrictSearch { get; set; } = true;

        protected DropDownListAdapterBase()
        {
        }

        protected DropDownListAdapterBase(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        public Lazy<Task<List<T>>> ValuesLazyTask
        {
            get => this._valuesLazyTask;
            // Assigning a task that has not run or has not finished discards the current list, so
            // the next Values read calls Load. Assigning one that already completed keeps the
            // existing list.
            set
            {
                this._valuesLazyTask = value;
                if (value != null && (!value.IsValueCreated || !value.Value.IsCompleted))
                {
                    this.AllValues = null;
                }
            }
        }

        /// <summary>
        /// Ready when there is nothing to load, or when the load task has actually been started and
        /// ran to completion.
        /// </summary>
        public bool IsReady => this.ValuesLazyTask == null || this.ValuesLazyTask.IsValueCreated &&
                                                      this.ValuesLazyTask.Value.Status ==
                                                      TaskStatus.RanToCompletion;

        private Task Load()
        {
            // Load starts the task only once, because after the first Value access IsValueCreated
            // is true and later calls return the load that first call started.
            if (this._valuesLazyTask != null && !this._valuesLazyTask.IsValueCreated)
            {
                // The result is assigned through the dispatcher so AllValues changes on the UI
                // thread; a faulted or cancelled loading task leaves AllValues null.
                return this._load = this._valuesLazyTask.Value.ContinueWith(x => ApplicationObjectsProvider.Instance.Get<IDispatcherContext>().BeginInvoke(new Action(() => this.AllValues = x.Status == TaskStatus.RanToCompletion ? x.Result : null)));
            }
            else return this._load ?? TaskHelper.CompletedTask;
        }

        /// <summary>
        /// afterLoad is chained onto the task that Load returns and receives that task as its
        /// argument.
        /// </summary>
        public void LoadAndRun(Action<Task> afterLoad)
        {
            this.Load().ContinueWith(afterLoad);
        }

        protected List<T> Values
        {
            get
            {
                // While nothing is loaded, reading Values starts the load and hands out a
                // throwaway empty list, so Count stays 0 until the values arrive.
                if (this._allValues == null)
                {
                    this.Load();
                    return new List<T>();
                }

                return this._filteredValues ?? this._allValues;
            }
        }

        public virtual List<T> AllValues
        {
            get => this._allValues;
            set
            {
                this._allValues = value;
                // A new list drops any filtered subset; the current FilterString is not reapplied
                // here.
                this._filteredValues = null;
                // A non-empty list makes the lazy task unnecessary. An empty list keeps the task,
                // and the empty list is still returned by Values because it is not null.
                if (value != null && value.Count > 0)
                {
                    this.ValuesLazyTask = null;
                }
            }
        }

        public string FilterString
        {
            get => this._filterString;
            set
            {
                this._filterString = value;
                // Before the values are loaded, the filter string is only stored.
                if (this._allValues != null)
                {
                    this.UpdateFilter();
                }
            }
        }

        protected void UpdateFilter(bool notifyDataSetChanged = true)
        {
            // An empty filter keeps _filteredValues null, so Values returns the full list without
            // copying it.
            if (this.AllValuesPassFilter())
            {
                this._filteredValues = null;
            }
            else
            {
                // Rebuilds the subset in the original order. For example, if items 0, 3 and 7
                // pass, they become filtered positions 0, 1 and 2.
                this._filteredValues = new List<T>();
                var index = 0;
                foreach (var value in AllValues)
                {
                    if (this.ValuePassesFilter(value))
                    {
                        this._filteredValues.Add(value);
                    }

                    index++;
                }
            }

            // Positions shift after filtering, so in single-select mode the list's checked row is
            // recomputed from the selected value.
            if (_parentListView != null && !SupportsMultiselect)
            {
                var checkedPos = Values.FindIndex(GetItemSelected);
                if (checkedPos >= 0)
                {
                    _parentListView.SetItemChecked(checkedPos, true);
                }
                else
                {
                    // Checking row 0 and then unchecking it leaves no row checked when the
                    // selected value has been filtered out.
                    _parentListView.SetItemChecked(0, true);
                    _parentListView.SetItemChecked(0, false);
                }
            }

            // Passing false lets a caller change more state before refreshing the list once.
            if (notifyDataSetChanged)
            {
                this.NotifyDataSetChanged();
            }
        }

        protected virtual bool ValuePassesFilter(T value)
        {
            // Strict mode is a case-insensitive substring test, so "Steel" passes the filter "EE".
            // Otherwise the comparison uses IsSimilar.
            return String.IsNullOrEmpty(this.FilterString) ||
                   (StrictSearch
                       ? GetItemText(value).Contains(this.FilterString, StringComparison.CurrentCultureIgnoreCase)
                       : MaterialStandardsTabViewModel.IsSimilar(this.GetItemText(value),this.FilterString)
                   );
        }

        /// <summary>
        /// Subclasses that widen ValuePassesFilter can also override this to skip building a
        /// filtered copy.
        /// </summary>
        protected virtual bool AllValuesPassFilter() => string.IsNullOrEmpty(this.FilterString);

        protected abstract string GetItemText(T item);

        protected abstract string GetItemDisplayText(T item);

        protected abstract bool ItemHasImage(T item);

        protected abstract string GetItemImagePath(T item);

        public T SelectedValue { get; set; }

        /// <summary>
        /// The index refers to the currently filtered Values, so it is -1 when the filter hides the
        /// selection.
        /// </summary>
        public int SelectedIndex => this.Values.IndexOf(this.SelectedValue);

        public virtual IEnumerable<T> GetSelectedValues()
        {
            if (this.SupportsMultiselect)
            {
                // so that we can retrieve selected values from unfiltered list
                if (this.AllValues != null)
                {
                    foreach (var item in this.AllValues)
                    {
                        if (this.GetItemSelected(item))
                        {
                            yield return item;
                        }
                    }
                }
                else if (this.InitialSelectedValues != null)
                {
                    foreach (var v in this.InitialSelectedValues)
                    {
                        yield return v;
                    }
                }
                else if (this.SelectedValue != null)
                {
                    yield return this.SelectedValue;
                }
            }
            else if (this.SelectedValue != null)
            {
                yield return this.SelectedValue;
            }
            else if (InitialSelectedValues?.Count > 0)
            {
                yield return InitialSelectedValues[0];
            }
        }

        protected virtual bool GetItemSelected(T item)
        {
            // Multiselect adapters must keep their own per-item state, so the base refuses to
            // answer.
            if (this.SupportsMultiselect)
            {
                throw new InvalidProgramException("Override DropDownListAdapterBase.GetItemSelected for multiple selections.");
            }
            // T is a class, so this is a reference comparison; an equal but distinct instance is
            // not selected.
            return item == this.SelectedValue;
        }

        protected virtual void SetItemSelected(T item, bool value)
        {
            if (this.SupportsMultiselect)
            {
                throw new InvalidProgramException(
                    "Override DropDownListAdapterBase.SetItemSelected for multiple selections.");
            }
            // Deselecting any item clears SelectedValue, even if a different item was selected.
            this.SelectedValue = value ? item : default(T);
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Rows are read from Values directly, so no Java object is exposed per position.
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            _parentListView = parent as AbsListView;

            T data = null;
            // Positions past Values.Count, such as an extra row that a subclass adds to Count, are
            // bound with null data.
            if (position < Values.Count)
            {
                data = Values[position];
            }

            // In single-select mode the list's checked state is kept in step with SelectedValue as
            // rows scroll into view.
            if (data != null && (!SupportsMultiselect && GetItemSelected(data)))
            {
                (parent as AbsListView)?.SetItemChecked(position, true);
            }

            return GetViewInternal(data, convertView, parent);
        }

        protected virtual View GetViewInternal(T data, View convertView, ViewGroup parent)
        {
            // Listeners are attached only when a row is inflated; recycled rows keep them and only
            // get rebound.
            if (convertView == null)
            {
                convertView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.DropDownItemWithImage, parent, false);
                convertView.SetOnClickListener(this);
                convertView.FindViewById<CheckBox>(Android.Resource.Id.Checkbox).SetOnCheckedChangeListener(this);
            }

            var itemImage = convertView.FindViewById<ImageViewEx>(Android.Resource.Id.Icon);
            var itemCheckBox = convertView.FindViewById<CheckBox>(Android.Resource.Id.Checkbox);
            var itemText = convertView.FindViewById<TextView>(Android.Resource.Id.Text1);

            if (this.ItemHasImage(data))
            {
                itemImage.Visibility = ViewStates.Visible;
                ImageHelper.SetUrlDrawable(itemImage, this.GetItemImagePath(data));
            }
            else
            {
                itemImage.Visibility = ViewStates.Gone;
            }

            itemText.Text = GetItemDisplayText(data);
            itemCheckBox.Visibility = SupportsMultiselect ? ViewStates.Visible : ViewStates.Gone;
            // Lets the checkbox handler find the item of a recycled row.
            CheckboxHolder[itemCheckBox] = data;
            var checkedState = GetItemSelected(data);
            if (SupportsMultiselect)
            {
                // Assigning Checked fires OnCheckedChanged, which writes the same state back
                // through SetItemSelected. Comparing first skips that when the row already
                // matches.
                if (itemCheckBox.Checked != checkedState)
                {
                    itemCheckBox.Checked = checkedState;
                }
            }
            else if (checkedState)
            {
                ((AbsListView)parent).SetItemChecked(Values.IndexOf(data), true);
            }

            return convertView;
        }

        /// <summary>
        /// A one-row adapter for the collapsed control. Its only row is whatever GetCombinedView
        /// builds from the current selection.
        /// </summary>
        protected class AggregateAdapter : BaseAdapter
        {
            private readonly DropDownListAdapterBase<T> _parent;

            internal AggregateAdapter(DropDownListAdapterBase<T> parent)
            {
                this._parent = parent;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return null;
            }

            public override long GetItemId(int position)
            {
                return 0;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                return _parent.GetCombinedView(convertView, parent);
            }

            public override int Count => 1;
        }

        /// <summary>
        /// Reading Values can start the load, so the list's first Count query triggers it.
        /// </summary>
        public override int Count => Values.Count;

        public virtual void OnClick(View v)
        {
            // The clicked row's position in the list is used to index the current, possibly
            // filtered, Values.
            var position = ((ListView)v.Parent).GetPositionForView(v);
            if (SupportsMultiselect)
            {
                // In multiselect mode only the checkbox is toggled; its change listener then
                // updates the selection.
                v.FindViewById<CheckBox>(Android.Resource.Id.Checkbox).Checked = !GetItemSelected(Values[position]);
            }
            else
            {
                // A single-select click selects the row, refreshes the collapsed view and raises
                // SelectionMade with real arguments.
                this.SetItemSelected(this.Values[position], true);
                this.CombinedAdapter.NotifyDataSetChanged();
                OnSelectionMade(true);
            }
        }

        public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
        {
            var itemView = (View)buttonView.Parent;
            // A row that is not attached to a list yet has no parent, so no position can be
            // resolved. An example is a freshly inflated row whose Checked is set during binding.
            // In that case only the collapsed view is refreshed.
            if (itemView.Parent != null)
            {
                var position = ((ListView)itemView.Parent).GetPositionForView(itemView);
                this.SetItemSelected(this.Values[position], isChecked);
            }
            this.CombinedAdapter.NotifyDataSetChanged();
        }

        public virtual Size GetDesiredSize(ListView parent)
        {
            // Measures one template row with each item's text under an unconstrained spec and
            // keeps the widest result.
            var row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.DropDownItemWithImage, parent, false);
            var itemImage = row.FindViewById<ImageView>(Android.Resource.Id.Icon);
            var itemCheckBox = row.FindViewById<CheckBox>(Android.Resource.Id.Checkbox);
            var itemText = row.FindViewById<TextView>(Android.Resource.Id.Text1);
            var maxWidth = int.MinValue;
            var spec = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            // The image slot is reserved for every row if any item has an image, so widths match
            // what the rows will show.
            bool anyItemPricture = AllValues != null && AllValues.Any(ItemHasImage);
            itemCheckBox.Visibility = SupportsMultiselect ? ViewStates.Visible :   ViewStates.Gone;
            itemImage.Visibility = anyItemPricture ? ViewStates.Visible : ViewStates.Gone;
            if (AllValues != null)
            {
                foreach (var item in AllValues)
                {
                    itemText.Text = GetItemDisplayText(item);
                    row.Measure(spec, spec);
                    var width = row.MeasuredWidth;
                    if (maxWidth < width)
                    {
                        maxWidth = width;
                    }
                }
            }

            // Height covers n rows and n-1 dividers. For example, with rows 40 high, dividers 2
            // high and 5 values, (40+2)*5-2 = 208.
            var height = (row.MeasuredHeight + parent.DividerHeight) * this.Values.Count - parent.DividerHeight;

            return new Size(maxWidth, height);
        }

        public ISpinnerAdapter GetCombinedViewAdapter()
        {
            // Created once and reused, so the click handlers and the spinner share one instance.
            return this.CombinedAdapter ?? (this.CombinedAdapter = new AggregateAdapter(this));
        }

        public event EventHandler SelectionMade;

        /// <summary>
        /// A real pick passes EventArgs.Empty and other closes pass null, so handlers can tell them
        /// apart.
        /// </summary>
        protected virtual void OnSelectionMade(bool indeed)
        {
            SelectionMade?.Invoke(this, indeed ? EventArgs.Empty : null);
        }

        protected virtual View GetCombinedView(View convertView, ViewGroup parent)
        {
            // A recycled row is a LinearLayout holding a Text1 TextView, which is created below on
            // first use.
            var row = (LinearLayout)convertView;

            if (row == null)
            {
                row = new LinearLayout(parent.Context) { Orientation = Android.Widget.Orientation.Horizontal };
                row.SetGravity(GravityFlags.CenterVertical);
                row.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

                TextView itemText = new TextView(parent.Context)
                {
                    Id = Android.Resource.Id.Text1,
                    Ellipsize = global::Android.Text.TextUtils.TruncateAt.End,
                    Gravity = GravityFlags.CenterVertical
                };
                itemText.SetSingleLine(true);
                row.AddView(itemText, ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            }

            // Removes images left from the previous selection. Walking backwards keeps the
            // remaining indices valid while removing.
            for (int i = row.ChildCount - 1; i >= 0; i--)
            {
                if (row.GetChildAt(i) is ImageView)
                {
                    row.RemoveViewAt(i);
                }
            }

            // Before loading, the pick or the initial values are shown.
            var selectedValues = _allValues == null
                ? (SelectedValue != null ? new List<T>{SelectedValue} : InitialSelectedValues)
                : GetSelectedValues().ToList();

            // With no selection, nothing is added and the row is returned as it stands.
            if (selectedValues != null && selectedValues.Count > 0)
            {
                PopulateCombinedView(row, selectedValues);
            }

            return row;
        }

        protected virtual void PopulateCombinedView(LinearLayout view, List<T> selectedValues)
        {
            var itemWidth = ViewHelper.DpToPx(25);
            var itemText = view.FindViewById<TextView>(Android.Resource.Id.Text1);

            // Icons are shown only if every selected item has an image; otherwise the text is
            // used. For example, "A" and "B" become "A, B".
            if (selectedValues.All(ItemHasImage))
            {
                itemText.Visibility = ViewStates.Gone;
                foreach (var item in selectedValues)
                {
                    ImageViewEx image = new ImageViewEx(view.Context);
                    image.LayoutParameters = new ViewGroup.LayoutParams(itemWidth, itemWidth);
                    ImageHelper.SetUrlDrawable(image, GetItemImagePath(item));
                    image.SetPadding(0, 0, 5, 0);
                    view.AddView(image);
                }
            }
            else
            {
                itemText.Visibility = ViewStates.Visible;
                itemText.Text = String.Join(", ", selectedValues.Select(GetItemText));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Drops both the value list and any filtered subset.
            this.AllValues = null;
            base.Dispose(disposing);
        }
    }
}
