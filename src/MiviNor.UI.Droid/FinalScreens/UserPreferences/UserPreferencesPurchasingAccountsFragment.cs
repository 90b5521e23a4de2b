/*
 * Shows the purchasing accounts list for a loaded PurchasingAccountsPresenter.Model.
 * OnInitialViewSetup puts up the progress overlay, hides the content and blocks the add button.
 * OnModelLoadedOnUiThread then builds the top menu, wires the add drop-down, attaches the list
 * adapter, binds the list, busy flag and wait message, and reveals the content. After that the
 * busy binding drives the overlay through BindingIsBusy, and OnDestroyView releases the menu and
 * the cached views so a rebuilt view looks them up again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.FinalScreens.UserPreferences.MvvmCross;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MiviNor.UI.Droid.FinalScreens.UserPreferences
{
    /// <summary>
    /// Purchasing accounts tab: the list of accounts, an "add" drop-down with the account types
    /// and, when reached from the shopping cart, the button back to it.
    /// </summary>
    internal class UserPreferencesPurchasingAccountsFragment : FragmentModelBase<PurchasingAccountsPresenter.Model>
    {
        /// <summary>
        /// Holds the disposable returned by MenuHelper.CreateMenu; it stays null until the model
        /// has loaded, which is why OnDestroyView disposes it with a null check.
        /// </summary>
        private IDisposable _menu;

        /// <summary>
        /// Used by the Xamarin runtime when it wraps an existing Java instance.
        /// </summary>
        public UserPreferencesPurchasingAccountsFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        { }

        /// <summary>
        /// The model arrives as a task; parentModel is optional and goes to the base class
        /// unchanged.
        /// </summary>
        public UserPreferencesPurchasingAccountsFragment(Task<PurchasingAccountsPresenter.Model> model, MiviNor.MobilePresenters.Models.UiModelsBase.ModelBase parentModel = null) :
            base(model, parentModel)
        { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            //call before inflation
            InitBindingContext(inflater);
            // With attachToRoot false, the container only supplies layout parameters and the view
            // is not added to it here.
            return AndroidBindingContext.BindingInflate(Resource.Layout.UserPreferences_PurchasingAccounts, container, false);
        }

        public override void OnInitialViewSetup()
        {
            Title.Text = Common.ClientLocalizableResources.Resource.PurchasingAccountCaption;
            LoadingMessage.Text = Common.ClientLocalizableResources.Resource.LoadingPurchasingAccounts;
            ProgressBar.Visibility = ViewStates.Visible;
            // The add button stays unclickable until the model has loaded, because its click
            // handler reads DataContext.ViewModel.
            AddLayout.Clickable = false;
            // Invisible rather than Gone keeps the content's space in the layout while it is
            // hidden.
            RootLayout.Visibility = ViewStates.Invisible;
        }

        protected override void OnModelLoadedOnUiThread(PurchasingAccountsPresenter.Model model)
        {
            _menu = MenuHelper.CreateMenu(MenuLayoutTop, new List<ButtonWithImageModel> { model.ReturnToShoppingCartButton }, true);

            // DataContext is set before the bindings below are created and before the add button
            // can be clicked, since both read from it.
            DataContext = model;

            // The "add" button opens a 200 dp wide drop-down with one item per account type.
            AddLayout.Click += (s, e) =>
            {
                // A new popup is built on every click, so its items come from the view model's
                // account types as they are at that moment.
                var subMenu = new ApplicationFrame.PopupTaskWindow(Activity);
                var width = ViewHelper.DpToPx(200);
                subMenu.Init(width, ViewGroup.LayoutParams.WrapContent,
                    DataContext.ViewModel.PurchasingAccountTypesItems.ShowMenuItems(Bootstrapper.Container.Resolve<IWorkflowAggregator>()), isTaskBar: false);
                subMenu.ShowAsDropDown(AddLayout);
            };
            // Enabled only now that the handler above is attached and DataContext is set.
            AddLayout.Clickable = true;

            // The adapter is set before ItemsSource is bound because MvxListView forwards
            // ItemsSource to its current adapter.
            ListView.Adapter = new PurchasingAccountsAdapter(Activity, AndroidBindingContext);
            var set = this.CreateBindingSet<UserPreferencesPurchasingAccountsFragment, PurchasingAccountsPresenter.Model>();
            set.Bind(ListView).For(v => v.ItemsSource).To(m => m.ViewModel.PurchasingAccounts);
            // Bind() with no target binds to the fragment itself, so IsBusy reaches BindingIsBusy.
            set.Bind().For(v => v.BindingIsBusy).To(m => m.ViewModel.IsBusy);
            // With no For clause, the TextView's Text is the binding target.
            set.Bind(LoadingMessage).To(m => m.ViewModel.WaitMessage);
            set.Apply();

            // The content appears only once its bindings are in place.
            RootLayout.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Bind-only property: the getter always returns false; the setter shows or hides the
        /// progress overlay.
        /// </summary>
        public bool BindingIsBusy
        {
            get { return false; }
            set { ProgressBar.Visibility = value ? ViewStates.Visible : ViewStates.Gone; }
        }

        #region Computed Fields

        private LinearLayout _rootLayout;
        public LinearLayout RootLayout
        {
            // Each view property looks its view up on first use and keeps it in the field until
            // OnDestroyView clears it.
            get { return _rootLayout ?? (_rootLayout = this.FindViewById<LinearLayout>(Resource.Id.RootLayout)); }
        }

        private LinearLayout _menuLayoutTop;
        public LinearLayout MenuLayoutTop
        {
            get { return _menuLayoutTop ?? (_menuLayoutTop = this.FindViewById<LinearLayout>(Resource.Id.UserPreferences_PurchasingAccounts_Menu_Top)); }
        }

        private LinearLayout _addLayout;
        public LinearLayout AddLayout
        {
            get { return _addLayout ?? (_addLayout = this.FindViewById<LinearLayout>(Resource.Id.UserPreferences_PurchasingAccounts_AddLayout)); }
        }

        private TextView _title;
        public TextView Title
        {
            get { return _title ?? (_title = this.FindViewById<TextView>(Resource.Id.Title)); }
        }

        private MvxListView _listView;
        public MvxListView ListView
        {
            get { return _listView ?? (_listView = this.FindViewById<MvxListView>(Resource.Id.UserPreferences_PurchasingAccounts_ListView)); }
        }

        private FrameLayout _progressBar;
        public FrameLayout ProgressBar
        {
            get { return _progressBar ?? (_progressBar = this.FindViewById<FrameLayout>(Resource.Id.ProgressBar_Root)); }
        }

        private TextView _loadingMessage;
        public TextView LoadingMessage
        {
            get { return _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.ProgressBar_LoadingMessage)); }
        }

        #endregion

        /// <summary>
        /// The menu is disposed first, then the cached views are cleared so a rebuilt view does not
        /// reuse stale ones.
        /// </summary>
        public override void OnDestroyView()
        {
            _menu?.Dispose();

            _rootLayout = null;
            _menuLayoutTop = null;
            _addLayout = null;
            _title = null;
            _listView = null;
            _progressBar = null;
            _loadingMessage = null;

            base.OnDestroyView();
        }
    }
}
