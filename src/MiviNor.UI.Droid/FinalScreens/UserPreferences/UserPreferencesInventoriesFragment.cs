/*
 * A fragment that lists the user's inventory systems. When the model loads, it sets the data
 * context and makes the add area open a popup of the model's submenu items. It then installs the
 * adapter and binds the list, busy flag and wait message before handing over to the base class. A
 * keyboard-state handler raises the list's bottom padding so items stay above the on-screen
 * keyboard.
 */
using Android.OS;
using Android.Views;
using MiviNor.Client.Infrastructure.ViewModels.User;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MiviNor.UI.Droid.FinalScreens.UserPreferences
{
    internal class UserPreferencesInventoriesFragment : InventoriesFragmentBase<InventorySystemPresenter.Model>
    {
        public UserPreferencesInventoriesFragment(Task<InventorySystemPresenter.Model> model) : base(model)
        {
        }

        /// <summary>
        /// async void because it is an event handler; after the 100 ms delay the fragment may be
        /// gone, hence the IsAlive check.
        /// </summary>
        private async void ActivityOnKeyboardStateChanged(object sender, MainActivity.KeyboardStateEventArgs e)
        {
            // Until the model has loaded, the layout the padding depends on is not set up, so the
            // event is ignored.
            if (ModelTask == null || !ModelTask.IsCompleted)
                return;

            await Task.Delay(100);

            if (!IsAlive())
                return;

            // Padding is the keyboard height minus the pan distance, the root's bottom padding and
            // a 10 dp margin, clamped at 0; keyboard 800 px, pan 300, root padding 0 and 10 dp =
            // 30 px gives 470, and a hidden keyboard (height 0) gives 0.
            var padding = Math.Max(0, e.KeyboardHeight - e.ActivityPanDistance - RootLayout.PaddingBottom - ViewHelper.DpToPx(10f));
            ListView.SetPadding(ListView.PaddingLeft, ListView.PaddingTop, ListView.PaddingRight, padding);
        }

        protected override void OnModelLoadedOnUiThread(InventorySystemPresenter.Model model)
        {
            DataContext = model;

            AddLayout.Click += (s, e) =>
            {
                // A new popup is built on each click, 200 dp wide with wrap-content height, and
                // shown below AddLayout.
                var subMenu = new ApplicationFrame.PopupTaskWindow(Activity);
                var width = ViewHelper.DpToPx(200);
                subMenu.Init(width, ViewGroup.LayoutParams.WrapContent, DataContext.SubmenuItems, isTaskBar: false);
                subMenu.ShowAsDropDown(AddLayout);
            };
            AddLayout.Clickable = true;
            // The adapter is installed before the ItemsSource binding is applied, so the bound
            // inventories reach this adapter.
            ListView.Adapter = new MvvmCross.InventorySystemsAdapter(Activity, AndroidBindingContext);
            var set = this.CreateBindingSet<UserPreferencesInventoriesFragment, InventorySystemPresenter.Model>();
            set.Bind(ListView).For(v => v.ItemsSource).To(m => m.DalViewModel.Inventories);
            set.Bind().For(v => v.BindingIsBusy).To(m => m.DalViewModel.IsBusy);
            set.Bind(LoadingMessage).To(m => m.DalViewModel.WaitMessage);
            set.Apply();

            // The base handler runs last, after the data context and bindings are in place.
            base.OnModelLoadedOnUiThread(model);
        }

        protected override void OnDestroyViewSpecific()
        {
        }
    }
}
