/*
 * Shows the shopping cart header: a fixed localized title plus one row for each cart action in the
 * ShoppingCartHeader model. The model is already at hand and is wrapped in a completed task for
 * the base class. When the model is delivered, the rows from a previous load are removed, the
 * model becomes the data context, and a row with a title and an icon is added for each item. A row
 * is clickable only when its item has an action.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Presenters.Jobs;
using MvvmCross.Binding.BindingContext;
using MiviNor.Enumerations.Constants;
using MiviNor.MobilePresenters.Presenters.ECommerce;
using MiviNor.UI.Droid.Infrastructure;

namespace MiviNor.UI.Droid.FinalScreens.ECommerce
{
    [Preserve(AllMembers = true)]
    internal class ShoppingCartTitleFragment : FragmentModelBase<ShoppingCartHeader>
    {
        /// <summary>
        /// Child 0 of this layout is kept across reloads, and the item rows are added after it.
        /// </summary>
        LinearLayout _mainLayout;

        public ShoppingCartTitleFragment(ShoppingCartHeader model) : base(Task.FromResult(model))
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The binding context is initialised with this inflater before the layout is inflated.
            InitBindingContext(inflater);
            return inflater.Inflate(Resource.Layout.shoppingCartTitle, container, false);
        }

        public override void OnInitialViewSetup()
        {
            FragmentView.FindViewById<TextView>(Resource.Id.headerTitleText).Text = MiviNor.Common.ClientLocalizableResources.Resource.ShoppingCart;
        }

        protected override void OnModelLoadedOnUiThread(ShoppingCartHeader model)
        {
            var inflater = LayoutInflater.FromContext(Activity);
            _mainLayout = FragmentView.FindViewById<LinearLayout>(Resource.Id.shoppingCartInnerLayout);
            // Every child after index 0 is removed, so a reload replaces the old rows instead of
            // adding to them.
            while (_mainLayout.ChildCount > 1)
            {
                _mainLayout.RemoveViewAt(1);
            }
            
            DataContext = model;

            // The binding set is applied only after all rows have been added.
            var bindingSet = this.CreateBindingSet<ShoppingCartTitleFragment, ShoppingCartPresenter.Model>();
            for (var i = 0; i < model.Items.Count; i++)
            {
                ButtonWithImageModel<ShoppingCartMode> item = model.Items[i];
                View row = inflater.Inflate(Resource.Layout.infolayout_with_icon, _mainLayout, false);
                row.FindViewById<TextView>(Resource.Id.headerTitleText).Text = item.Title;
                // The title of an item without an image is shown disabled.
                row.FindViewById(Resource.Id.headerTitleText).Enabled = !string.IsNullOrEmpty(item.Image);
                row.FindViewById<ImageViewEx>(Resource.Id.headerIconImage).SetUrlDrawable(item.Image);
                // Rows with an action call the item's Click when tapped; rows without one are made
                // non-clickable.
                if (item.Action != null)
                {
                    row.Click += (sender, args) => item.Click();
                }
                else
                {
                    row.Clickable = false;
                }
                _mainLayout.AddView(row);
            }
            bindingSet.Apply();
        }
    }
}
