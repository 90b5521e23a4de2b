/*
 * Binds the hierarchical drop-down list for material entries. Each row shows an expander arrow for
 * groups, a material code label, an optional checkbox and text with an optional count. Rows are
 * cached through a view holder keyed by the row view. When ShowAdvancedMaterial is set, one extra
 * row after the values reads Advanced, and clicking it runs AdvancedAction. Clicks on group rows
 * and on their arrows toggle expansion instead of selecting. In single-select mode the collapsed
 * control reuses the selected row itself.
 */
using System;

using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;
using ISelectable = MiviNor.Interface.ISelectable;
using MiviNor.UI.Droid.FinalScreens.Materials;

using MiviNor.Common.Core;

namespace MiviNor.UI.Droid.Infrastructure
{
    /// <summary>
    /// Caches a row's child views so that FindViewById runs only once per inflated row.
    /// </summary>
    internal class DropDownListMaterialItemHolder
    {
        public ImageView Expander { get; set; }

        public CheckBox Checkbox { get; set; }

        public TextView MaterialView { get; set; }

        public TextView Text { get; set; }
    }

    internal abstract class DropDownListMaterialAdapterBase<T> : DropDownListHierarchicalAdapter<T>
        where T : class
    {
        /// <summary>
        /// Advanced Material Button
        /// </summary>
        public bool ShowAdvancedMaterial { get; set; }

        public Action AdvancedAction { get; set; }

        /// <summary>
        /// Maps each row view to its DropDownListMaterialItemHolder.
        /// </summary>
        protected WeakDictionary<View> ViewHolder = new WeakDictionary<View>();

        protected DropDownListMaterialAdapterBase()
        {
        }

        /// <summary>
        /// Set when the Advanced row is bound and cleared when its action runs, so one binding can
        /// trigger the action only once.
        /// </summary>
        private bool _advancedItemReady;

        protected abstract string GetItemMaterialCode(Interface.ISelectableObject<T> item);

        protected abstract string GetItemCount(Interface.ISelectableObject<T> item);

        protected override bool ItemHasImage(Interface.ISelectableObject<T> item)
        {
            return false;
        }

        protected override string GetItemImagePath(Interface.ISelectableObject<T> item)
        {
            return null;
        }

        protected override string GetItemDisplayText(Interface.ISelectableObject<T> item)
        {
          
            var count = GetItemCount(item);

            // For example, text "Group A" with count "12" gives "Group A  (12)", and an empty
            // count gives the text alone.
            return string.IsNullOrEmpty(count) ? GetItemText(item) : GetItemText(item)+"  (" + count + ")";
        }

        /// <summary>
        /// Can select root groups?
        /// </summary>
        public bool IsRootSelectable { get; set; }
 
        /// <summary>
        /// Null data marks the Advanced row, which the base GetView produces for positions past
        /// Values.Count.
        /// </summary>
        protected override View GetViewInternal(Interface.ISelectableObject<T> data, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = LayoutInflater.From(parent.Context)
                    .Inflate(Resource.Layout.DropDownItemWithMaterialImage, parent, false);
                convertView.SetOnClickListener(this);
                convertView.FindViewById<CheckBox>(Android.Resource.Id.Checkbox).SetOnCheckedChangeListener(this);
            }

            var itemHolder = ViewHolder.GetTag<DropDownListMaterialItemHolder>(convertView);
            if (itemHolder == null)
            {
                itemHolder = new DropDownListMaterialItemHolder();
                itemHolder.Expander = convertView.FindViewById<ImageView>(Android.Resource.Id.Icon);
                itemHolder.MaterialView = convertView.FindViewById<TextView>(Resource.Id.Material);
                itemHolder.Checkbox = convertView.FindViewById<CheckBox>(Android.Resource.Id.Checkbox);
                itemHolder.Text = convertView.FindViewById<TextView>(Android.Resource.Id.Text1);
                ViewHolder[convertView] = itemHolder;
            }

            if (data != null)
            {
                var isGroup = IsGroup(data);
                // The arrow is Gone when the list has no groups. Leaf rows keep it Invisible so
                // their text lines up with group rows.
                itemHolder.Expander.Visibility = this.HasGroups
                    ? (isGroup ? ViewStates.Visible : ViewStates.Invisible)
                    : ViewStates.Gone;

                if (isGroup)
                {
                    itemHolder.Expander.Rotation = this.GroupIsExpanded(data) ? 315 : 270; // стрелка около материала
                }

                var item = GetItemMaterialCode(data);
                // Rows without a material code collapse the label entirely.
                if (item == null)
                {
                    itemHolder.MaterialView.Visibility = ViewStates.Gone;
                    
                }
                else
                {
                    itemHolder.MaterialView.Visibility = ViewStates.Visible;
                    MaterialLabelProvider.DecorateLabel(itemHolder.MaterialView, item);
                }

                if (this.SupportsMultiselect)
                {
                    itemHolder.Checkbox.Visibility = ViewStates.Visible;
                    // Setting Checked fires the change listener, so it is only assigned when it
                    // differs from the item's state.
                    if (itemHolder.Checkbox.Checked != data.IsSelected)
                    {
                        itemHolder.Checkbox.Checked = data.IsSelected;
                    }

                    CheckboxHolder[itemHolder.Checkbox] = data;

                    var count = GetItemCount(data);
                    itemHolder.Text.Text = string.IsNullOrEmpty(count)
                        ? GetItemText(data)
                        : GetItemText(data) + "  (" + count + ")";
                }
                else
                {
                    itemHolder.Checkbox.Visibility = ViewStates.Gone;
                    itemHolder.Text.Text = GetItemText(data);
                }

                // Arrow clicks reach OnClick as an ImageView and toggle the group.
                itemHolder.Expander.SetOnClickListener(this);
            }
            else
            {
                itemHolder.Expander.Visibility = ViewStates.Gone;
                itemHolder.MaterialView.Visibility = ViewStates.Gone;
                itemHolder.Checkbox.Visibility = ViewStates.Gone;
                itemHolder.Text.Text = ClientLocalizableResources.Resource.Advanced;
                // Arms the Advanced action once this row has actually been shown.
                _advancedItemReady = true;
            }
    
            return convertView;
        }

        /// <summary>
        /// When set, only the first item is measured for width.
        /// </summary>
        public bool SkipMeasurement { get; set; }

        public override Size GetDesiredSize(ListView parent)
        {
            var row = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.DropDownItemWithMaterialImage, parent, false);
            var itemCheckBox = row.FindViewById<CheckBox>(Android.Resource.Id.Checkbox);
            var itemMaterial = row.FindViewById<TextView>(Resource.Id.Material);
            var itemText = row.FindViewById<TextView>(Android.Resource.Id.Text1);
            var icon = row.FindViewById<ImageView>(Android.Resource.Id.Icon);
            var maxWidth = int.MinValue;
            var spec = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            itemCheckBox.Visibility = SupportsMultiselect ? ViewStates.Visible : ViewStates.Gone;
            itemMaterial.Visibility = ViewStates.Visible;
            // A placeholder is decorated first so the label has its styled size before any real
            // code is measured.
            MaterialLabelProvider.DecorateLabel(itemMaterial, "-");
            if (AllValues != null)
            {
                foreach (var item in AllValues)
                {
                    // icon is present independently from image
                    icon.Visibility = this.HasGroups ? ViewStates.Visible : ViewStates.Gone;
                    var count = GetItemCount(item);
                    if (string.IsNullOrEmpty(count))
                    {
                        itemText.Text = GetItemText(item);
                    }
                    else
                    {
                        itemText.Text = GetItemText(item)+"  (" + count + ")";
                    }

                    itemMaterial.Text = GetItemMaterialCode(item);
                    itemMaterial.Visibility = itemMaterial.Text.IsNullOrEmpty() ? ViewStates.Gone :  ViewStates.Visible;
                    row.Measure(spec, spec);
                    var width = row.MeasuredWidth;
                    if (maxWidth < width)
                    {
                        maxWidth = width;
                    }

                    if (SkipMeasurement)
                    {
                        break;
                    }
                }
            }

            var height = (row.MeasuredHeight + parent.DividerHeight) * AllValues?.Count ?? 0 - parent.DividerHeight;


            // The Advanced row can widen the result, and it adds its own row and divider to the
            // height.
            if (this.ShowAdvancedMaterial)
            {
                itemText.Text = ClientLocalizableResources.Resource.Advanced;
                itemMaterial.Visibility = ViewStates.Gone;
                row.Measure(spec, spec);
                var width = row.MeasuredWidth;
                if (maxWidth < width)
                {
                    maxWidth = width;
                }
                height += row.MeasuredHeight + parent.DividerHeight;
            }

            return new Size(maxWidth, height);
        }

        /// <summary>
        /// Multiselect reuses the base label row. Single select renders the selected item's own row
        /// instead, without its arrow, clickable state or background.
        /// </summary>
        protected override View GetCombinedView(View convertView, ViewGroup parent)
        {
            if (SupportsMultiselect)
            {
                return base.GetCombinedView(convertView, parent);
            }

            if (SelectedValue != null)
            {
                var index = this.Values.IndexOf(SelectedValue);
                View selectedViewItem;
                if (index >= 0)
                {
                    // The selection is visible under the current filter, so the normal binding
                    // path is used.
                    selectedViewItem = this.GetView(index, convertView, parent);
                }
                else
                {
                    // The filter hides the selection, so the row is bound straight from the full
                    // list.
                    index = AllValues.IndexOf(SelectedValue);
                    selectedViewItem = GetViewInternal(AllValues[index], convertView, parent);
                }

                ViewHolder.GetTag<DropDownListMaterialItemHolder>(selectedViewItem).Expander.Visibility =
                    ViewStates.Gone;
                selectedViewItem.Clickable = false; // не нужно
                selectedViewItem.SetBackgroundResource(0); // прозрачный
                return selectedViewItem;
            }
            else
            {
                // With nothing selected, an empty 42-pixel-high view keeps the control's height.
                return new View(parent.Context) {LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, 42)};
            }
        }

        protected override void PopulateCombinedView(LinearLayout view, List<Interface.ISelectableObject<T>> selectedValues)
        {
            //no text no icon on combinedview
            var itemText = view.FindViewById<TextView>(Android.Resource.Id.Text1);
            itemText.Visibility = ViewStates.Gone;
            if (SupportsMultiselect)
            {
                // Adds one material label per selected item, after the base class has removed the
                // old images.
                foreach (var item in selectedValues)
                {
                    view.AddView(MaterialLabelProvider.GetLabel(GetItemMaterialCode(item)));
                }
            }
            else
            {
                throw new InvalidProgramException(
                    "Attempt to PopulateCombinedView of single-selection material dropdown.");
            }
        }

        /// <summary>
        /// Reserves one extra position for the Advanced row.
        /// </summary>
        public override int Count => base.Count + (this.ShowAdvancedMaterial ? 1 : 0);

        public override void OnClick(View v)
        {
            // item expand arrow can be clicked only in Hierarchical adapter
            if (v is LinearLayout)
            {
                var position = ((ListView)v.Parent).GetPositionForView(v);
                var itemExpander = v.FindViewById<ImageView>(Android.Resource.Id.Icon);

                // When roots are not selectable, a visible arrow marks a group row, so the click
                // expands or collapses it. Leaf rows keep the arrow Invisible and fall through to
                // selection.
                if (!IsRootSelectable && itemExpander.Visibility == ViewStates.Visible)
                {
                    var item = Values[position];
                    this.ToggleExpanded(item);
                }
                else
                {
                    // Positions past the values belong to the Advanced row.
                    if (position >= Values.Count)
                    {
                        if (_advancedItemReady)
                        {
                            this.AdvancedAction();
                            _advancedItemReady = false; // защита от повторных срабатываний
                            // Raises SelectionMade with null arguments, so handlers see that no
                            // value was picked.
                            OnSelectionMade(false);
                        }
                    }
                    else
                    {
                        base.OnClick(v);
                    }
                }
            }

            if (v is ImageView)
            {
                // The arrow's parent is the row and the row's parent is the list, which resolves
                // the row's position.
                var position = ((ListView)((LinearLayout)v.Parent).Parent).GetPositionForView(v);
                // Guards against the Advanced row, which has no value behind it.
                if (position < Values.Count)
                {
                    var item = Values[position];
                    this.ToggleExpanded(item);
                }
            }
        }

    }
}
