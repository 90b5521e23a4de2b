/*
 * Binds quick-search result items to the rows of an Android list. The adapter keeps no list of its
 * own. Every read goes through a delegate supplied by the owner, so the rows follow whatever list
 * that delegate returns at that moment. GetView inflates a row once per view type and hides either
 * the product-only parts or the description. SetViewValue then fills texts and visibilities on
 * every bind. Rows alternate between two themed background selectors. The product row's button
 * reaches the item's command through the row position stored in its Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Presenters.QuickSearch;
using MiviNor.UI.Droid.Infrastructure;

namespace MiviNor.UI.Droid.FinalScreens.QuickSearch
{
    public class QuickSearchAdapter : BaseAdapter
    {
        /// <summary>
        /// Called on each access of Data, so Count and item lookups always reflect the list the
        /// owner holds at that moment.
        /// </summary>
        private readonly Func<IList<QuickSearchResultItem>> _getData;

        private LayoutInflater _layoutInflater;

        /// <summary>
        /// Themed selectors read once in the constructor. GetView gives each row a fresh drawable
        /// built from their constant state, so rows don't share one drawable instance and its
        /// state.
        /// </summary>
        private Drawable _oddSelector;
        private Drawable _evenSelector;

        private IList<QuickSearchResultItem> Data => _getData();

        /// <summary>
        /// Runtime constructor for wrapping an existing Java object. It leaves the delegate,
        /// inflater and selectors unset, so SetViewValue returns early on such an instance.
        /// </summary>
        protected QuickSearchAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer) { }

        public QuickSearchAdapter(Context context, Func<IList<QuickSearchResultItem>> getData)
        {
            _getData = getData;

            _layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // The attribute order in this array sets the indices below: 0 is the odd selector and
            // 1 the even one.
            var a = context.Theme.ObtainStyledAttributes(new[] { Resource.Attribute.oddBackgroundSelector, Resource.Attribute.evenBackgroundSelector });
            _oddSelector = a.GetDrawable(0);
            _evenSelector = a.GetDrawable(1);
        }

        /// <summary>
        /// Views are built only when convertView is null. ViewTypeCount is 2 and GetItemViewType
        /// separates product rows from common rows, so a recycled view already has the layout for
        /// the type of its position. The per-type setup below therefore runs only once per view.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // ReSharper disable once InvertIf
            if (convertView == null)
            {
                var itemView = (ViewGroup)_layoutInflater.Inflate(Resource.Layout.QuickSearchItem, parent, false);
                // A common row keeps only the description, while a product row hides the
                // description and shows the product fields and button.
                if (GetQuickSearchItemType(position) == QuickSearchItemType.Common)
                {
                    itemView.FindViewById(Resource.Id.quickSearchItemProductLayout).Visibility = ViewStates.Gone;
                    itemView.FindViewById(Resource.Id.quickSearchResultButton).Visibility = ViewStates.Gone;
                }
                else
                {
                    itemView.FindViewById<TextView>(Resource.Id.quickSearchItemDescriptionText).Visibility = ViewStates.Gone;
                    // ReSharper disable once PossibleNullReferenceException
                    if (Data[position] is QuickSearchResultProductItem item)
                    {
                        // These header texts come from the item at the position the view is first
                        // created for, and a recycled view keeps them.
                        itemView.FindViewById<TextView>(Resource.Id.quickSearchItemIsoCatalogNumberHeaderText).Text = item.QuickSearchResultProductViewModel.ISOCatalogNumberHeaderString;
                        itemView.FindViewById<TextView>(Resource.Id.quickSearchItemOrderNumberHeaderText).Text = item.QuickSearchResultProductViewModel.OrderNumberHeaderString;
                        itemView.FindViewById<TextView>(Resource.Id.quickSearchItemAnsiCatalogNumberHeaderText).Text = item.QuickSearchResultProductViewModel.ANSICatalogNumberHeaderString;
                    }
                    itemView.FindViewById<TextView>(Resource.Id.quickSearchItemGradeHeaderText).Text = Common.ClientLocalizableResources.Resource.Grade;
                    // The handler is attached once per inflated view. The item it acts on is
                    // decided at click time from the button's Tag, which every bind overwrites.
                    itemView.FindViewById<Button>(Resource.Id.quickSearchResultButton).Click += OnFindReplacementClick;
                    itemView.FindViewById<TextView>(Resource.Id.quickSearchItemCustomerPartNumberHeaderText).Text = Common.ClientLocalizableResources.Resource.CustomerPartNumber;
                }
                convertView = itemView;
            }
            // Even positions get the even selector and odd ones the odd selector: position 0 is
            // even and position 3 is odd.
            using (var bg = position % 2 == 0 ? _evenSelector.GetConstantState().NewDrawable() : _oddSelector.GetConstantState().NewDrawable())
            {
                convertView.Background = bg;
            }
            // ReSharper disable once InvertIf
            if (position < Data.Count)
            {
                // Content and Tag are set only while the position lies inside Data. Beyond it the
                // row gets only its background.
                SetViewValue(convertView, Data[position]);
                convertView.FindViewById(Resource.Id.quickSearchResultButton).Tag = position; // exposed position is dirty here
            }
            return convertView;
        }

        private void OnFindReplacementClick(object sender, EventArgs eventArgs)
        {
            // The Tag holds the row position set in GetView. The cast expects the item at that
            // position to be a product item, since the button is shown only on product rows.
            var position = (int)((Button)sender).Tag;
            // ReSharper disable once PossibleNullReferenceException
            ((QuickSearchResultProductItem)Data[position]).ButtonCommand.Execute(null);
        }

        /// <summary>
        /// Fills a row from one item, but only when the row's root id is quickSearchItem, and
        /// leaves any other view unchanged. Product items fill the catalog numbers, order number,
        /// part number, grade and button, while other items fill the description.
        /// </summary>
        public void SetViewValue(View view, QuickSearchResultItem item)
        {
            if (_layoutInflater == null) { return; }

            // ReSharper disable once SwitchStatementMissingSomeCases
            switch (view.Id)
            {
                case Resource.Id.quickSearchItem:
                {
                        var image = view.FindViewById<ImageViewEx>(Resource.Id.quickSearchItemImage);
                        image.SetUrlDrawable(item.Image);
                        image.Visibility = item.IsImageVisible ? ViewStates.Visible : ViewStates.Gone;

                        var title = view.FindViewById<TextView>(Resource.Id.quickSearchItemTitleText);
                        title.Text = item.Title;
                        // A null or empty title removes the title view from the layout.
                        title.Visibility = string.IsNullOrEmpty(item.Title) ? ViewStates.Gone : ViewStates.Visible;

                        if (!(item is QuickSearchResultProductItem productItem))
                        {
                            view.FindViewById<TextView>(Resource.Id.quickSearchItemDescriptionText).Text = item.Description;
                        }
                        else
                        {
                            var button = view.FindViewById<Button>(Resource.Id.quickSearchResultButton);
                            button.Visibility = productItem.IsButtonVisible ? ViewStates.Visible : ViewStates.Gone;
                            button.Text = productItem.ButtonTitle;

                            view.FindViewById<TextView>(Resource.Id.quickSearchItemCustomerPartNumberText).Text = productItem.CustomerPartNumber;

                            var isoCatalogNumberText = view.FindViewById<TextView>(Resource.Id.quickSearchItemIsoCatalogNumberText);
                            isoCatalogNumberText.Text = productItem.ISOCatalogNumber;
                            isoCatalogNumberText.Visibility = productItem.ISOCatalogVisible ? ViewStates.Visible : ViewStates.Gone;
                            var isoCatalogNumberHeaderText = view.FindViewById<TextView>(Resource.Id.quickSearchItemIsoCatalogNumberHeaderText);
                            // Each header follows its value's visibility, so a hidden ISO number
                            // also hides its header, and the ANSI pair below works the same way.
                            isoCatalogNumberHeaderText.Visibility = isoCatalogNumberText.Visibility;

                            view.FindViewById<TextView>(Resource.Id.quickSearchItemOrderNumberText).Text = productItem.OrderNumber;

                            var ansiCatalogNumberText = view.FindViewById<TextView>(Resource.Id.quickSearchItemAnsiCatalogNumberText);
                            ansiCatalogNumberText.Text = productItem.ANSICatalogNumber;
                            ansiCatalogNumberText.Visibility = productItem.ANSICatalogVisible ? ViewStates.Visible : ViewStates.Gone;
                            var ansiCatalogNumberHeaderText = view.FindViewById<TextView>(Resource.Id.quickSearchItemAnsiCatalogNumberHeaderText);
                            ansiCatalogNumberHeaderText.Visibility = ansiCatalogNumberText.Visibility;

                            var gradeText = view.FindViewById<TextView>(Resource.Id.quickSearchItemGradeText);
                            if (productItem.GradeVisible)
                            {
                                gradeText.Text = productItem.Grade;
                                gradeText.Visibility = ViewStates.Visible;

                                view.FindViewById<TextView>(Resource.Id.quickSearchItemGradeHeaderText).Visibility = ViewStates.Visible;
                            }
                            else
                            {
                                // Invisible, unlike the Gone used elsewhere, keeps the grade and
                                // its header taking up their space in the row.
                                gradeText.Visibility = ViewStates.Invisible;

                                view.FindViewById<TextView>(Resource.Id.quickSearchItemGradeHeaderText).Visibility = ViewStates.Invisible;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the position itself rather than the data item. The item has to be read from the
        /// owner's list.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Maps each position to 0 (Common) or 1 (Product), matching ViewTypeCount of 2 and the
        /// enum's order.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return (int)GetQuickSearchItemType(position);
        }

        /// <summary>
        /// Positions at or past Data.Count count as Common: with 3 items, position 5 is Common.
        /// Inside the range, only a QuickSearchResultProductItem counts as Product.
        /// </summary>
        private QuickSearchItemType GetQuickSearchItemType(int position)
        {
            if (position >= Data.Count)
            {
                return QuickSearchItemType.Common;
            }
            // ReSharper disable once InvertIf
            if (position < Data.Count && Data[position] is QuickSearchResultProductItem)
            {
                return QuickSearchItemType.Product;
            }
            return QuickSearchItemType.Common;
        }

        public enum QuickSearchItemType
        {
            Common,
            Product
        }

        public override int ViewTypeCount => 2;

        public override int Count => Data.Count;
    }
}
