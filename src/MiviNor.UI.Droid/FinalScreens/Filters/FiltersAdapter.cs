/*
 * Drives an Android expandable list of filter groups from a FilterSelectionViewModel. Each group
 * header shows the group name and an arrow, and each child row edits one filter. GetChildType
 * picks one of four layouts by the filter's view-model type, and GetChildView inflates that layout
 * once, wires event handlers to it, then rebinds values on every call, including for recycled
 * rows. The handlers use the WeakDictionary _tagHolder to find the filter bound to the sending
 * view, write the user's choice into it, and run AddOrUpdateFilterCommand, so a view must be
 * tagged in GetChildView before its handler can work. A small spinner adapter supplies the range
 * operators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using MiviNor.Client.Infrastructure.Converters;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using static MiviNor.CommonMobile.Logger;
using MiviNor.Enumerations;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Presenters.Filters;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.WPFControls.Converters;
using Convert = System.Convert;

namespace MiviNor.UI.Droid.FinalScreens.Filters
{
    /// <summary>
    /// Groups come from _model.Filters and children from each group's Items; positions are used
    /// directly as indexes into those lists.
    /// </summary>
    internal class FiltersAdapter : BaseExpandableListAdapter
    {
        /// <summary>
        /// Static, so every adapter instance shares it; GetChildView sets DataSourceObject and
        /// reads Source straight after, and those two steps must stay together.
        /// </summary>
        private static readonly AsyncImageConverterHelper ImageConverter = new AsyncImageConverterHelper();
        /// <summary>
        /// Turns a nullable decimal plus units into a selectable dropdown entry, and back again in
        /// the drop-down closed handlers.
        /// </summary>
        private static readonly SelectableObjectToDecimalConverter DecimalToSelectableConverter = new SelectableObjectToDecimalConverter();

        /// <summary>
        /// Runtime constructor for wrapping an existing Java object; it sets no model or fragment.
        /// </summary>
        public FiltersAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The model supplies every group and row; the fragment reference is only stored and later
        /// released in Dispose.
        /// </summary>
        public FiltersAdapter(
            Client.Infrastructure.ViewModels.FilterSelectionViewModel model,
            IAdvancedDialogProvider parentFragment)
        {
            this._model = model;
            this._parentFragment = parentFragment;
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            // Rows are built straight from the model in GetChildView, so no Java object is exposed
            // per child.
            return null;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            // The child position serves as the id, which is why HasStableIds reports false.
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            return this._model.Filters[groupPosition].Items.Count;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            // The filter is read before the convertView check because both the inflation branch
            // and the rebinding below depend on its type.
            FilterBaseViewModel filter = this._model.Filters[groupPosition].Items[childPosition];
            if (convertView == null)
            {
                // The layout index comes from GetChildType, and the list only hands back a
                // recycled convertView of the same child type, so a reused view already has the
                // matching controls and handlers.
                convertView = LayoutInflater.FromContext(parent.Context).Inflate(this._filterLayouts[this.GetChildType(groupPosition, childPosition)], null);
                if (filter is FilterSelectableStringValuesViewModel || filter is FilterSelectableDecimalValuesViewModel || filter is FilterWorkpieceMaterialViewModel)
                {
                    DropDownList combobox = convertView.FindViewById<DropDownList>(Resource.Id.filterSelections);
                    // Unsubscribing first keeps at most one subscription per handler on the
                    // control.
                    combobox.DropDownClosed -= this.OnComboboxDropDownClosed;
                    combobox.DropDownClosed += this.OnComboboxDropDownClosed;
                }
                else if (filter is FilterRangeViewModel)
                {
                    // A range row has two value dropdowns and one operator spinner, each with its
                    // own handler.
                    DropDownList numeric = convertView.FindViewById<DropDownList>(Resource.Id.filterNumericValue1);
                    numeric.DropDownClosed -= this.OnNumericDropDownClosed1;
                    numeric.DropDownClosed += this.OnNumericDropDownClosed1;

                    DropDownList numeric2 = convertView.FindViewById<DropDownList>(Resource.Id.filterNumericValue2);
                    numeric2.DropDownClosed -= this.OnNumericDropDownClosed2;
                    numeric2.DropDownClosed += this.OnNumericDropDownClosed2;

                    Spinner operatorSpinner = convertView.FindViewById<Spinner>(Resource.Id.filterNumericValue3);
                    operatorSpinner.ItemSelected -= this.OnNumericOperationChanged;
                    operatorSpinner.ItemSelected += this.OnNumericOperationChanged;
                }
                else if (filter is FilterDecimalViewModel)
                {
                    // Decimal edits commit on focus loss; the editor action handler triggers that
                    // by clearing focus.
                    EditText edit = convertView.FindViewById<EditText>(Resource.Id.filterEdit);
                    edit.FocusChange -= this.OnEditTextFocusChange;
                    edit.EditorAction -= this.EditTextOnEditorAction;

                    edit.FocusChange += this.OnEditTextFocusChange;
                    edit.EditorAction += this.EditTextOnEditorAction;
                }
                else
                {
                    // A filter type outside the handled families stops here, so a new filter view
                    // model needs a branch here, a case in GetChildType and a binding step below.
                    throw new InvalidProgramException("Unhandled Filter type in FiltersAdapter!");
                }
            }

            TextView filterItemText = convertView.FindViewById<TextView>(Resource.Id.filterName);
            LinearLayout filterIco = convertView.FindViewById<LinearLayout>(Resource.Id.ico);
            // ImageId is compared as a nullable, so null or zero falls to the text branch; an
            // image hides the name text.
            if (filter.ImageId > 0)
            {
                ImageConverter.DataSourceObject = filter.ImageId.Value;
                // Source is cast to Uri here, and the image view is looked up inside the ico
                // container.
                ImageHelper.SetUrlDrawable(filterIco.FindViewById<ImageViewEx>(Resource.Id.img), ((Uri)ImageConverter.Source).AbsoluteUri, usePlaceholderAtAll: true);
                filterIco.Visibility = ViewStates.Visible;
                filterItemText.Visibility = ViewStates.Gone;
            }
            else
            {
                filterItemText.Text = filter.Text;
                filterItemText.Visibility = ViewStates.Visible;
                // Only this branch allows the ico container to be absent from the layout.
                if (filterIco != null)
                {
                    filterIco.Visibility = ViewStates.Gone;
                }
            }

            var selectableItemFilter = filter as FilterSelectableStringValuesViewModel;
            var decSelectableFilter = filter as FilterSelectableDecimalValuesViewModel;
            var matFilter = filter as FilterWorkpieceMaterialViewModel;
            if (selectableItemFilter != null || decSelectableFilter != null || matFilter != null)
            {
                DropDownList cb = convertView.FindViewById<DropDownList>(Resource.Id.filterSelections);
                if (selectableItemFilter != null)
                {
                    // A new adapter is built on every bind so a recycled row never keeps the
                    // previous filter's values or selection.
                    cb.DropDownAdapter = new DropDownListFiltersAdapter<string> {
                        InitialSelectedValues = selectableItemFilter.SelectedSelectableValues,
                        SupportsMultiselect = selectableItemFilter.ShowCheckBoxTruly,
                        ValuesLazyTask = selectableItemFilter.GetLazyTask(),
                    };
                }
                else if (decSelectableFilter != null)
                {
                    cb.DropDownAdapter = new DropDownListFiltersAdapter<decimal> {
                        InitialSelectedValues = decSelectableFilter.SelectedSelectableValues,
                        SupportsMultiselect = decSelectableFilter.ShowCheckBoxTruly,
                        ValuesLazyTask = decSelectableFilter.GetLazyTask(),
                    };
                }
                else
                {
                    // The material filter is always multi-select, loads hierarchical values, and
                    // its advanced entry runs the filter's MoreClickedCommand.
                    cb.DropDownAdapter = new DropDownListMaterialFilterAdapter
                    {
                        InitialSelectedValues = matFilter.SelectedSelectableValues,
                        SupportsMultiselect = true,
                        ValuesLazyTask = matFilter.GetLazyTaskHierarchical(),
                        ShowAdvancedMaterial = true,
                        AdvancedAction = () =>
                        {
                            matFilter.MoreClickedCommand.Execute(null);
                        }
                    };
                }
                cb.IsInvalid = filter.HighlightBorder;
                // Lets OnComboboxDropDownClosed find this filter from the dropdown.
                _tagHolder[cb] = filter;
            }
            else if (filter is FilterDecimalViewModel decimalFilter)
            {
                EditText edit = convertView.FindViewById<EditText>(Resource.Id.filterEdit);
                // An empty value is shown as empty text rather than zero.
                edit.Text = decimalFilter.NumericValue.HasValue ? decimalFilter.NumericValue.ToString() : "";
                _tagHolder[edit] = decimalFilter;
            }

            // Range rows are bound separately from the chain above.
            var filterRangeViewModel = filter as FilterRangeViewModel;
            if (filterRangeViewModel != null)
            {
                Spinner operatorSpinner = convertView.FindViewById<Spinner>(Resource.Id.filterNumericValue3);
                IList<string> operators = filterRangeViewModel.Operators;
                ISpinnerAdapter dataAdapter = new FiltersOpSpinnerAdapter(operators);
                operatorSpinner.Adapter = dataAdapter;
                // The operator handler returns early when the spinner's item equals
                // SelectedOperator, so a selection event caused by this call changes nothing in
                // the model.
                operatorSpinner.SetSelection(operators.IndexOf(filterRangeViewModel.SelectedOperator));
                _tagHolder[operatorSpinner] = filterRangeViewModel;

                DropDownList num1 = convertView.FindViewById<DropDownList>(Resource.Id.filterNumericValue1);
                DropDownList num2 = convertView.FindViewById<DropDownList>(Resource.Id.filterNumericValue2);
                // Both value dropdowns start from the same lazy values task; the drop-down closed
                // handlers later refresh each other's task.
                var lazyTask = filterRangeViewModel.GetLazyTask();
                var num1Adapter = new DropDownListFiltersAdapter<decimal>
                {
                    ShowsEditbox = true,
                    ValuesLazyTask = lazyTask,
                    SelectedValue = (ISelectableObject<IObjectDisplayInfo<decimal>>)DecimalToSelectableConverter.Convert(filterRangeViewModel.NumericValue, null, filter.Units, null)
                };
                // The upper value is always single-select.
                var num2Adapter = new DropDownListFiltersAdapter<decimal>
                {
                    ShowsEditbox = true,
                    ValuesLazyTask = lazyTask,
                    SelectedValue = (ISelectableObject<IObjectDisplayInfo<decimal>>)DecimalToSelectableConverter.Convert(filterRangeViewModel.HighNumericValue, null, filter.Units, null),
                    SupportsMultiselect = false
                };
                num2.DropDownAdapter = num2Adapter;
                // Only the multi-select range filter shows the invalid border on the first value
                // and allows several values there while its operator is an equality (as the
                // operator handler sets it); other range filters allow one.
                if (filterRangeViewModel is FilterDecimalMultiSelectableViewModel)
                {
                    num1.IsInvalid = filter.HighlightBorder;
                    num1Adapter.SupportsMultiselect = filterRangeViewModel.ShowCheckBox;
                }
                else
                {
                    num1Adapter.SupportsMultiselect = false;
                }
                // Assigned only after the multi-select flag has been decided above.
                num1.DropDownAdapter = num1Adapter;
                _tagHolder[num1] = filterRangeViewModel;
                _tagHolder[num2] = filterRangeViewModel;

                // The upper value is shown only while the view model says so; the operator handler
                // updates this when the operator changes.
                num2.Visibility = filterRangeViewModel.HighNumericValueVisible ? ViewStates.Visible : ViewStates.Gone;
            }
            return convertView;
        }

        /// <summary>
        /// Soft-keyboard actions such as Done arrive with a null key event, while a hardware Enter
        /// arrives as key down and key up; acting on null or down alone clears focus once per
        /// press.
        /// </summary>
        private void EditTextOnEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.Event == null || e.Event.Action == KeyEventActions.Down)
            {
                ((EditText)sender).ClearFocus(); // this kills the ime keeping edit control active after editing with soft keyboard, and calls OnEditTextFocusChange
            }
        }

        /// <summary>
        /// Only losing focus commits; gaining focus is ignored.
        /// </summary>
        private void OnEditTextFocusChange(object sender, View.FocusChangeEventArgs focusChangeEventArgs)
        {
            if (!focusChangeEventArgs.HasFocus)
            {
                EditText edit = (EditText) sender;
                FilterDecimalViewModel filter = _tagHolder.GetTag<FilterDecimalViewModel>(edit);
                // Text that does not parse is left as typed and not committed. Parsed text is
                // rewritten in normal form, for example "05" becomes "5", and the command runs
                // only when the value actually changed.
                if (decimal.TryParse(edit.Text, out decimal result))
                {
                    edit.Text = result.ToString();
                    if (filter.NumericValue != result)
                    {
                        filter.NumericValue = result;
                        this._model.AddOrUpdateFilterCommand.Execute(filter);
                    }
                }
            }
        }

        /// <summary>
        /// Runs for every item selection, including ones not made by the user.
        /// </summary>
        private void OnNumericOperationChanged(object sender, AdapterView.ItemSelectedEventArgs itemSelectedEventArgs)
        {
            Spinner combo = (Spinner) sender;
            FilterRangeViewModel filter = _tagHolder.GetTag<FilterRangeViewModel>(combo);

            var operators = filter.Operators;
            // A repeat of the current operator returns before touching the model or the sibling
            // controls.
            if (filter.SelectedOperator == operators[combo.SelectedItemPosition])
                return;

            filter.SelectedOperator = operators[combo.SelectedItemPosition];
            _model.AddOrUpdateFilterCommand.Execute(filter);

            // The spinner and both value dropdowns share one parent, so the siblings are found
            // through it.
            var ll = (View)(ViewGroup)combo.Parent;
            DropDownListFiltersAdapter<decimal> num1Adapter = (DropDownListFiltersAdapter<decimal>) ll.FindViewById<DropDownList>(Resource.Id.filterNumericValue1).DropDownAdapter;
            // The lower dropdown's values are reloaded for the new operator after the model has
            // been updated.
            num1Adapter.ValuesLazyTask = filter.GetLazyTask();
            DropDownList high = ll.FindViewById<DropDownList>(Resource.Id.filterNumericValue2);
            high.Visibility = filter.HighNumericValueVisible ? ViewStates.Visible : ViewStates.Gone;
            // Changing the operator can switch the lower value between multi- and single-select;
            // when it becomes single-select, the first selected value is kept as the selection, or
            // null if there is none.
            if (filter is FilterDecimalMultiSelectableViewModel asMulti)
            {
                var show = asMulti.ShowCheckBox;
                if (num1Adapter.SupportsMultiselect != show)
                {
                    num1Adapter.SupportsMultiselect = show;
                    if (!show)
                    {
                        num1Adapter.SelectedValue = num1Adapter.GetSelectedValues().FirstOrDefault();
                    }
                    // Redraws the dropdown so the checkbox change becomes visible.
                    num1Adapter.NotifyDataSetChanged();
                }
            }
        }

        /// <summary>
        /// Passes the tagged filter to the command; no value is copied from the control here.
        /// </summary>
        private void OnComboboxDropDownClosed(object sender, EventArgs eventArgs)
        {
            DropDownList combobox = (DropDownList) sender;
            FilterBaseViewModel filter = _tagHolder.GetTag<FilterBaseViewModel>(combobox);
            this._model.AddOrUpdateFilterCommand.Execute(filter);
        }

        /// <summary>
        /// Stores the lower value, reloads the upper dropdown's values after NumericValue has been
        /// set, then commits. A null selected entry converts back to a null value.
        /// </summary>
        private void OnNumericDropDownClosed1(object sender, EventArgs eventArgs)
        {
            DropDownList combobox = (DropDownList) sender;
            var adapter = (DropDownListFiltersAdapter<decimal>) combobox.DropDownAdapter;
            FilterRangeViewModel filter = _tagHolder.GetTag<FilterRangeViewModel>(combobox);
            filter.NumericValue = (decimal?) DecimalToSelectableConverter.ConvertBack(adapter.SelectedValue, null, null, null);
            var ll = (View) (ViewGroup) combobox.Parent;
            DropDownListFiltersAdapter<decimal> num2Adapter = (DropDownListFiltersAdapter<decimal>) ll.FindViewById<DropDownList>(Resource.Id.filterNumericValue2).DropDownAdapter;
            num2Adapter.ValuesLazyTask = filter.GetLazyTask();
            this._model.AddOrUpdateFilterCommand.Execute(filter);
        }

        /// <summary>
        /// Mirror of the lower handler: stores the upper value, reloads the lower dropdown's values
        /// and commits.
        /// </summary>
        private void OnNumericDropDownClosed2(object sender, EventArgs eventArgs)
        {
            DropDownList combobox = (DropDownList) sender;
            var adapter = (DropDownListFiltersAdapter<decimal>) combobox.DropDownAdapter;
            FilterRangeViewModel filter = _tagHolder.GetTag<FilterRangeViewModel>(combobox);
            filter.HighNumericValue = (decimal?)DecimalToSelectableConverter.ConvertBack(adapter.SelectedValue, null, null, null);
            var ll = (View) (ViewGroup) combobox.Parent;
            DropDownListFiltersAdapter<decimal> num1Adapter = (DropDownListFiltersAdapter<decimal>) ll.FindViewById<DropDownList>(Resource.Id.filterNumericValue1).DropDownAdapter;
            num1Adapter.ValuesLazyTask = filter.GetLazyTask();
            this._model.AddOrUpdateFilterCommand.Execute(filter);
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        /// <summary>
        /// Header rows use one layout; the arrow image is turned 180 degrees while the group is
        /// expanded.
        /// </summary>
        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.Filter_Header_Layout, null);
            }

            convertView.FindViewById<TextView>(Resource.Id.textView1).Text = this._model.Filters[groupPosition].GroupName;
            convertView.FindViewById<ImageView>(Resource.Id.imageView1).Rotation = isExpanded ? 180 : 0;

            return convertView;
        }

        /// <summary>
        /// Keeps the model's IsExpanded in step with the list, so the model knows which groups the
        /// user has open.
        /// </summary>
        public override void OnGroupCollapsed(int groupPosition)
        {
            base.OnGroupCollapsed(groupPosition);
            this._model.Filters[groupPosition].IsExpanded = false;
        }

        public override void OnGroupExpanded(int groupPosition)
        {
            base.OnGroupExpanded(groupPosition);
            this._model.Filters[groupPosition].IsExpanded = true;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            // Interaction happens through the embedded controls, not by selecting whole rows.
            return false;
        }

        public override int GroupCount => this._model.Filters.Count;

        public override bool HasStableIds => false;

        /// <summary>
        /// Order matters: GetChildType returns indexes into this array, and ChildTypeCount is its
        /// length.
        /// </summary>
        private readonly int[] _filterLayouts = {
            Resource.Layout.Filter_Custom1_Layout,
            Resource.Layout.Filter_Custom_Layout,
            Resource.Layout.Filter_Custom_Combo_Layout,
            Resource.Layout.Filter_Edit_Layout,
        };

        public override int ChildTypeCount => _filterLayouts.Length;

        /// <summary>
        /// Later checks override earlier ones. For example, a
        /// FilterSelectableDecimalValuesViewModel ends with layout entry 2, and IndexOf turns that
        /// back into type 2. A filter matching none of the checks maps to type 0, but GetChildView
        /// throws for such filters.
        /// </summary>
        public override int GetChildType(int groupPosition, int childPosition)
        {
            var item = this._model.Filters[groupPosition].Items[childPosition];
            int id = _filterLayouts[0];
            if (item is FilterDecimalViewModel)
                id = _filterLayouts[3];
            if (item is FilterRangeViewModel)
                id = _filterLayouts[1];
            if (item is FilterSelectableStringValuesViewModel || item is FilterSelectableDecimalValuesViewModel || item is FilterWorkpieceMaterialViewModel)
                id = _filterLayouts[2];

            return Array.IndexOf(_filterLayouts, id);
        }

        private Client.Infrastructure.ViewModels.FilterSelectionViewModel _model;
        private IAdvancedDialogProvider _parentFragment;
        private bool _showingAdvancedMaterial;
        /// <summary>
        /// Maps each bound control to its current filter; it is overwritten on every rebind, so a
        /// recycled control always points at its latest row.
        /// </summary>
        private WeakDictionary<View> _tagHolder = new WeakDictionary<View>();

        /// <summary>
        /// After the base disposal, the tag map is disposed and the model and fragment references
        /// are dropped; handlers that look up tags need the map, so they can no longer find their
        /// filters after this.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Log.Debug(GetType().ToString() + ".Dispose");
            _tagHolder?.Dispose();
            _tagHolder = null;
            _model = null;
            _parentFragment = null;
        }
    }

    /// <summary>
    /// Shows the range operator strings in the operator spinner.
    /// </summary>
    internal class FiltersOpSpinnerAdapter : BaseAdapter
    {
        private readonly IList<string> _values;

        public FiltersOpSpinnerAdapter(IList<string> values)
        {
            _values = values;
        }

        public FiltersOpSpinnerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                // Both the closed view and the drop-down view use the platform's simple spinner
                // item layout.
                convertView = LayoutInflater.FromContext(parent.Context).Inflate(Android.Resource.Layout.SimpleSpinnerItem, parent, false);
            }
            var tv = convertView.FindViewById<TextView>(Android.Resource.Id.Text1);
            tv.Text = _values[position];

            return convertView;
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = LayoutInflater.FromContext(parent.Context).Inflate(Android.Resource.Layout.SimpleSpinnerItem, parent, false);
            }
            var tv = convertView.FindViewById<TextView>(Android.Resource.Id.Text1);
            // In the open list, the "R" operator is shown with the localized Range text, while the
            // closed spinner shows the raw string.
            tv.Text = (_values[position] == "R") ? MiviNor.Common.ClientLocalizableResources.Resource.Range : _values[position];

            return convertView;
        }

        /// <summary>
        /// Each call reads the count from the list passed to the constructor.
        /// </summary>
        public override int Count => _values.Count;
    }
}
