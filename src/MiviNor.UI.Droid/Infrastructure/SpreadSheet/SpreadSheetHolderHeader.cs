/*
 * Binds a spreadsheet column header cell to its model, and turns taps on the header, filter icon,
 * collapse icon and check box into changes on that model. BindCell picks a layout by the model's
 * runtime type: checkable headers only sync the check box, text headers set the title, alignment,
 * collapse icon and sort icon, and image headers show an image sized from the layout. Model
 * property changes arrive in ModelOnPropertyChanged, which repaints only the part that changed by
 * reusing BindSortingState and ChangeCollapseImageState. The container background is swapped only
 * when the fractional style flag flips, so repeated binds skip the theme lookup.
 */
using System.Windows;
using Android.Graphics.Drawables;
using Android.Widget;
using FFImageLoading.Util;
using MiviNor.Mobile.CommonPCL;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using Android.Views;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Helpers;
using Color = Android.Graphics.Color;
using System;
using System.ComponentModel;

namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
    internal class SpreadSheetHolderHeader : SpreadSheetHolder<SpreadSheetHeaderBase>
    {
        /// <summary>
        /// This is the runtime constructor for wrapping an existing Java peer. It looks up no views
        /// and wires no handlers.
        /// </summary>
        public SpreadSheetHolderHeader(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// This is the backing field for IsStyleFractional. A value of true means the fractional
        /// background is on the container.
        /// </summary>
        private bool _isStyleFractional;

        /// <summary>
        /// Looks up each child view once and hooks the click, long-click and check handlers. Only
        /// the filter icon, the collapse icon and the check box are null-checked before their
        /// handlers are attached.
        /// </summary>
        public SpreadSheetHolderHeader(View itemView, IRowEventsCallback parent) : base(itemView, parent)
        {
            ContainerView = ItemView.FindViewById(Resource.Id.HeaderLayout);
            ContainerView.Click += ContainerViewClick;
            ContainerView.LongClick += ContainerViewLongClick;
            InnerContainerView = ItemView.FindViewById(Resource.Id.InnerContainer);
            TextView = ItemView.FindViewById<TextView>(Resource.Id.HeaderText);
            FilterImage = ItemView.FindViewById<ImageViewEx>(Resource.Id.FilterImage);
            _isStyleFractional = true;
            IsStyleFractional = false;

            if (FilterImage != null)
            {
                FilterImage.Click += FilterImageClick;
            }

            SortImageView = ItemView.FindViewById<ImageView>(Resource.Id.SortImage);

            TooltipImageView = ItemView.FindViewById<ImageView>(Resource.Id.EllipsisImage);

            CollapseImageView = ItemView.FindViewById<ImageViewEx>(Resource.Id.CollapseImage);
            if (CollapseImageView != null)
            {
                CollapseImageView.Click += CollapseImageClick;
            }

            CheckBox = ItemView.FindViewById<CheckBox>(Resource.Id.HeaderCheck);
            if (CheckBox != null)
            {
                CheckBox.CheckedChange += CheckBoxCheckedChange;
            }

            // The handler reads Model on every event, so it always acts on whichever header is
            // currently bound.
            OnPropertyChangedEventHandler += ModelOnPropertyChanged;
            HeaderImage = ItemView.FindViewById<ImageViewEx>(Resource.Id.HeaderImage);
        }

        public TextView TextView { get; }

        public ImageViewEx FilterImage { get; }

        public CheckBox CheckBox { get; }

        public ImageViewEx CollapseImageView { get; }

        public ImageView SortImageView { get; }

        public ImageView TooltipImageView { get; }

        public View ContainerView { get; }

        public View InnerContainerView { get; }

        public ImageViewEx HeaderImage { get; }

        /// <summary>
        /// Checkable headers only set the check box and return early, so text, sorting, collapse,
        /// image and padding are left as a previous bind set them.
        /// </summary>
        protected override void BindCell(SpreadSheetHeaderBase cell)
        {
            // Each as-cast gives null for a cell of another type. The branches below test them in
            // the order checkable, text, image.
            SpreadSheetHeader header = cell as SpreadSheetHeader;
            CheckableSpreadSheetHeader checkableHeader = cell as CheckableSpreadSheetHeader;
            ImageSpreadSheetHeader imageSpreadSheetHeader = cell as ImageSpreadSheetHeader;

            // Setting this property swaps the container background only when the style actually
            // changes.
            IsStyleFractional = cell.Style == "FractionalPropHeaderCell";
            if (TooltipImageView != null)
            {
                TooltipImageView.Visibility = string.IsNullOrEmpty(cell.Tooltip) ? ViewStates.Gone : ViewStates.Visible;
            }

            if (FilterImage != null)
            {
                FilterImage.Visibility = cell.FilteringAvailable ? ViewStates.Visible : ViewStates.Gone;
            }

            if (checkableHeader != null)
            {
                // The check box is used without a null check, so the layout bound for checkable
                // headers needs the HeaderCheck view.
                CheckBox.Checked = checkableHeader.IsChecked;
                return;
            }

            if (header != null)
            {
                TextView.Visibility = ViewStates.Visible;
                TextView.Text = header.Title;
                // The header's Image URL is loaded into the filter icon, not into HeaderImage.
                ImageHelper.SetUrlDrawable(FilterImage, header.Image);
                // The header's alignment is always combined with vertical centring.
                TextView.Gravity = ViewHelper.ToGravity(header.TextAlignment, GravityFlags.CenterVertical);
                // Left-aligned text wraps its content; any other horizontal gravity fills the
                // width so the gravity can take effect.
                TextView.LayoutParameters.Width = ((int)TextView.Gravity & (int)GravityFlags.HorizontalGravityMask) == (int)GravityFlags.Left ? ViewGroup.LayoutParams.WrapContent : ViewGroup.LayoutParams.MatchParent;

                ChangeCollapseImageState(header);
                BindSortingState(header);
            }

            if (HeaderImage != null)
            {
                if (imageSpreadSheetHeader != null)
                {
                    // Image headers hide the collapse and sort icons that the text-header branch
                    // may just have shown.
                    CollapseImageView.Visibility = ViewStates.Gone;
                    SortImageView.Visibility = ViewStates.Gone;
                    HeaderImage.Visibility = ViewStates.Visible;
                    TextView.Visibility = string.IsNullOrWhiteSpace(imageSpreadSheetHeader.Title) ? ViewStates.Gone : ViewStates.Visible;
                    TextView.Text = imageSpreadSheetHeader.Title;
                    ImageHelper.SetUrlDrawable(HeaderImage, imageSpreadSheetHeader.ImagePath);
                    // Without a loaded image the width is set from the height, square when
                    // centred, otherwise 11/5 of it, e.g. height 50 gives width 110.
                    if (HeaderImage.Drawable == null || (HeaderImage.Drawable as FFImageLoading.Drawables.SelfDisposingBitmapDrawable)?.InCacheKey == "image_placeholder")
                    {
                        HeaderImage.LayoutParameters.Width = imageSpreadSheetHeader.HorizontalAlignment == HorizontalAlignment.Center ?
                            HeaderImage.LayoutParameters.Height : HeaderImage.LayoutParameters.Height * 11 / 5;
                    }
                    else
                    {
                        // Once a real image is loaded, its own width sets the size.
                        HeaderImage.LayoutParameters.Width = ViewGroup.LayoutParams.WrapContent;
                    }
                    // Text and image get the same gravity, so both line up on the chosen
                    // horizontal alignment.
                    var align = ViewHelper.ToGravity(imageSpreadSheetHeader.HorizontalAlignment, GravityFlags.CenterVertical);
                    ((LinearLayout.LayoutParams)TextView.LayoutParameters).Gravity = align;
                    ((LinearLayout.LayoutParams)HeaderImage.LayoutParameters).Gravity = align;
                }
                else
                {
                    // Clearing the URL keeps a reused holder from showing the previous header's
                    // image.
                    HeaderImage.ImageUrl = null;
                    HeaderImage.Visibility = ViewStates.Gone;
                }
            }

            // Bottom padding is dropped while the header image shows so the text sits right above
            // it.
            TextView.SetPadding(0, TextView.PaddingTop, 0, HeaderImage?.Visibility == ViewStates.Visible ? 0 : TextView.PaddingTop);
            // Side padding is two thirds of the top padding, e.g. 12 gives 8, and is left out on a
            // side that has the collapse or filter icon.
            var leftPadding = cell.CollapseAvailable ? 0 : (int)(TextView.PaddingTop / 1.5);
            var rightPadding = cell.FilteringAvailable ? 0 : (int)(TextView.PaddingTop / 1.5);
            // The inner container keeps no top or bottom padding; only its sides change.
            InnerContainerView.SetPadding(leftPadding, 0, rightPadding, 0);
        }

        /// <summary>
        /// Shows a plain text header with no model: the sort highlight is off and the optional
        /// icons are hidden. Side padding follows the same two-thirds rule as BindCell, and bottom
        /// padding is kept as it is.
        /// </summary>
        public void BindOnlyText(string header)
        {
            // Clearing Model makes the click handlers act as if there were no header model.
            Model = null;
            TextView.Text = header;
            int topBottomPadding = TextView.PaddingTop;
            TextView.SetPadding((int)(topBottomPadding / 1.5), topBottomPadding, (int)(topBottomPadding / 1.5), TextView.PaddingBottom);
            ContainerView.Activated = false;
            DisableAdditionalImageViews();
            TooltipImageView.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Activated follows whether the column is sorted, and Clickable follows whether it can be
        /// sorted.
        /// </summary>
        private void BindSortingState(SpreadSheetHeader filteringHeader)
        {
            ContainerView.Activated = filteringHeader.SortingVisible;
            ContainerView.Clickable = filteringHeader.SortingAvailable;

            // The sort icon also shows on sortable but unsorted columns so every sortable header
            // keeps the same width.
            var showSorting = filteringHeader.SortingVisible || filteringHeader.SortingAvailable;
            SortImageView.Visibility = showSorting ? ViewStates.Visible : ViewStates.Gone;

            if (!showSorting)
            {
                return;
            }

            // images for sortless and sorted header are different that results in wrong
            // measures. If nothing is sorted we show stub ColorDrawable instead.

            if (filteringHeader.SortingVisible)
            {
                SortImageView.SetImageResource(Resource.Drawable.expanderVertical_hq);
                SortImageView.SetPadding(0, 0, 0, 0);
                // Descending uses the image as drawn; ascending turns it upside down.
                SortImageView.Rotation = filteringHeader.HeaderSortingState == HeaderSortingState.ActiveDescending ? 0 : 180;
            }
            else
            {
                // The 4 dp top and bottom padding shrinks the grey stub vertically inside the
                // icon's bounds.
                int topBottomPadding = ViewHelper.DpToPx(4f);
                SortImageView.SetImageDrawable(new ColorDrawable(new Color(160, 160, 160)));
                SortImageView.SetPadding(0, topBottomPadding, 0, topBottomPadding);
            }
        }

        /// <summary>
        /// Unlike BindCell, this method makes no null checks, so all four icon views must exist in
        /// the layout.
        /// </summary>
        private void DisableAdditionalImageViews()
        {
            CollapseImageView.Visibility = ViewStates.Gone;
            FilterImage.Visibility = ViewStates.Gone;
            SortImageView.Visibility = ViewStates.Gone;
            TooltipImageView.Visibility = ViewStates.Gone;
        }

        private bool IsStyleFractional
        {
            get { return _isStyleFractional; }
            set
            {
                // Compared against the field, which the constructor seeds with true before setting
                // false, so the first set always loads a background.
                if (value != _isStyleFractional)
                {
                    _isStyleFractional = value;
                    // The fractional or normal background attribute is resolved from the item's
                    // context. The TypedArray is recycled after the drawable is taken.
                    var styledAttributes = ItemView.Context.ObtainStyledAttributes(new[]
                    {
                        value ? Resource.Attribute.spreadsheetHeaderBackgroundFractional : Resource.Attribute.spreadsheetHeaderBackground
                    });
                    var drawable = styledAttributes.GetDrawable(0);
                    ContainerView.Background = drawable;
                    styledAttributes.Recycle();
                }
            }
        }

        private void CheckBoxCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // The cast assumes the bound model is checkable, which holds for layouts that contain
            // the check box.
            var checkableHeader = (CheckableSpreadSheetHeader)Model;
            // Skips writing back a value that the model already has, so a change coming from
            // ModelOnPropertyChanged does not echo.
            if (checkableHeader.IsChecked != CheckBox.Checked)
            {
                checkableHeader.IsChecked = CheckBox.Checked;
            }
        }

        private void ContainerViewClick(object sender, EventArgs e)
        {
            var header = Model as SpreadSheetHeader;
            // Taps sort when the column allows it; otherwise, if a tooltip exists, a toast hints
            // to tap and hold instead.
            if (header != null && header.SortingAvailable)
            {
                header.ChangeSorting();
            }
            else
            {
                if (!string.IsNullOrEmpty(Model?.Tooltip))
                {
                    Toast.MakeText(ContainerView.Context, MiviNor.Common.ClientLocalizableResources.Resource.TapAndHoldToDisplayCellDescription, ToastLength.Short).Show();
                }
            }
        }

        private void ContainerViewLongClick(object sender, View.LongClickEventArgs e)
        {
            if (string.IsNullOrEmpty(Model?.Tooltip))
            {
                return;
            }

            // The returned task is passed to TaskHelper.AndDoNothing instead of being awaited, so
            // the long-click handler returns at once. The tooltip is anchored to the container
            // with top gravity and the value 3000.
            TaskHelper.AndDoNothing(TooltipHelper.ShowTooltip(
                Model.Tooltip,
                ContainerView,
                GravityFlags.Top,
                3000));
        }

        private void FilterImageClick(object sender, EventArgs e)
        {
            // The sender is the filter icon. Its context is cast to a support FragmentActivity to
            // reach the fragment manager, and the icon itself is passed into the filter fragment.
            var imageView = (View)sender;
            var context = (Android.Support.V4.App.FragmentActivity)imageView.Context;
            // The fragment gets the filter model built by the header and is shown under the tag
            // "Filter".
            new SpreadSheetFilterFragment(((SpreadSheetHeader)Model).ShowFiltersModel(), imageView)
                .Show(context.SupportFragmentManager, "Filter");
        }

        private void CollapseImageClick(object sender, EventArgs e)
        {
            // Collapse toggles only when the header allows it. If the model then raises a change
            // for HeaderCollapseState, ModelOnPropertyChanged updates the icon.
            var header = Model as SpreadSheetHeader;
            if (header != null && header.CollapseAvailable)
            {
                header.ChangeCollapseState();
            }
        }

        private void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Title is read from the base model type, so it works for any header. The other
            // branches cast Model and assume the matching subtype.
            if (e.PropertyName == "Title")
            {
                TextView.Text = Model.Title;
            }
            if (e.PropertyName == "Image")
            {
                var header = (SpreadSheetHeader)Model;
                // As in BindCell, the Image property updates the filter icon.
                ImageHelper.SetUrlDrawable(FilterImage, header.Image);
            }
            if (e.PropertyName == nameof(SpreadSheetHeader.HeaderSortingState))
            {
                BindSortingState((SpreadSheetHeader)Model);
            }
            if (e.PropertyName == nameof(SpreadSheetHeader.HeaderCollapseState))
            {
                ChangeCollapseImageState((SpreadSheetHeader)Model);
            }
            if (e.PropertyName == nameof(CheckableSpreadSheetHeader.IsChecked))
            {
                var model = (CheckableSpreadSheetHeader)Model;
                CheckBox.Checked = model.IsChecked;
            }
        }

        private void ChangeCollapseImageState(SpreadSheetHeader filteringHeader)
        {
            // Visibility and image are set independently, so a hidden icon still carries the right
            // collapsed or expanded image.
            var isVisible = filteringHeader.CollapseAvailable ? ViewStates.Visible : ViewStates.Gone;
            CollapseImageView.Visibility = isVisible;
            int imageResource = filteringHeader.HeaderCollapseState == HeaderCollapseState.Collapsed ? Resource.Drawable.collapsed_hq : Resource.Drawable.expanded_hq;
            CollapseImageView.SetImageResource(imageResource);
            // Tag holds 1 for collapsed and 0 otherwise, matching the image chosen above.
            CollapseImageView.Tag = filteringHeader.HeaderCollapseState == HeaderCollapseState.Collapsed ? 1 : 0;
        }
    }
}
