/*
 * Shows a WorkgroupPresenter.Model as a menu bar over a member list. OnInitialViewSetup puts up
 * the progress overlay with the workgroup loading text and hides the content.
 * OnModelLoadedOnUiThread then builds the menu from model.Menu, attaches the member adapter and
 * row layout, binds the members, busy flag and wait message, and reveals the content.
 * OnDestroyView disposes the menu and drops the cached views.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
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
    /// Workgroup tab: the invite/leave menu on top and the list of members below.
    /// </summary>
    internal class UserPreferencesWorkgroupFragment : FragmentModelBase<WorkgroupPresenter.Model>
    {
        /// <summary>
        /// Null until the model loads; then holds the menu built from model.Menu.
        /// </summary>
        private IDisposable _menu;

        /// <summary>
        /// Runtime constructor for an existing Java instance.
        /// </summary>
        public UserPreferencesWorkgroupFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        { }

        /// <summary>
        /// Takes the model as a task; parentModel defaults to null and goes to the base class.
        /// </summary>
        public UserPreferencesWorkgroupFragment(Task<WorkgroupPresenter.Model> model, MiviNor.MobilePresenters.Models.UiModelsBase.ModelBase parentModel = null) :
            base(model, parentModel)
        { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            //call before inflation
            InitBindingContext(inflater);
            // With attachToRoot false, the view is inflated with the container's layout parameters
            // but not added to it.
            return AndroidBindingContext.BindingInflate(Resource.Layout.UserPreferences_Workgroup, container, false);
        }

        public override void OnInitialViewSetup()
        {
            LoadingMessage.Text = Common.ClientLocalizableResources.Resource.LoadingWorkGroup;
            ProgressBar.Visibility = ViewStates.Visible;
            // Stays hidden until OnModelLoadedOnUiThread shows it; Invisible still reserves its
            // space.
            RootLayout.Visibility = ViewStates.Invisible;
        }

        protected override void OnModelLoadedOnUiThread(WorkgroupPresenter.Model model)
        {
            // The menu handle is kept so it can be disposed when the view is destroyed.
            _menu = MenuHelper.CreateMenu(MenuLayoutTop, model.Menu, false);

            // Assigned before the binding set is created, since the bindings read from
            // DataContext.
            DataContext = model;

            // The view model has no command to remove a member, so rows get none.
            ListView.Adapter = new WorkgroupMembersAdapter(Activity, AndroidBindingContext, null);
            // MvxListView passes ItemTemplateId on to its current adapter, so this is set after
            // the adapter assignment so that it reaches the new adapter.
            ListView.ItemTemplateId = Resource.Layout.UserPreferences_Workgroup_Member;

            var set = this.CreateBindingSet<UserPreferencesWorkgroupFragment, WorkgroupPresenter.Model>();
            // Like ItemTemplateId, ItemsSource is forwarded to the adapter set above.
            set.Bind(ListView).For(v => v.ItemsSource).To(m => m.ViewModel.Members);
            // Bind() with no target binds to the fragment, feeding IsBusy into BindingIsBusy.
            set.Bind().For(v => v.BindingIsBusy).To(m => m.ViewModel.IsBusy);
            set.Bind(LoadingMessage).To(m => m.ViewModel.WaitMessage);
            set.Apply();

            // The content appears only once the bindings are applied.
            RootLayout.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Bind-only property: the getter always returns false; the setter shows or hides the
        /// progress overlay.
        /// </summary>
        public bool BindingIsBusy
        {
            get { return false; }
            // Gone, unlike Invisible, also frees the overlay's layout space.
            set { ProgressBar.Visibility = value ? ViewStates.Visible : ViewStates.Gone; }
        }

        #region Computed Fields

        private LinearLayout _rootLayout;
        public LinearLayout RootLayout
        {
            // Looked up lazily and cached until OnDestroyView resets it to null.
            get { return _rootLayout ?? (_rootLayout = this.FindViewById<LinearLayout>(Resource.Id.RootLayout)); }
        }

        private LinearLayout _menuLayoutTop;
        public LinearLayout MenuLayoutTop
        {
            get { return _menuLayoutTop ?? (_menuLayoutTop = this.FindViewById<LinearLayout>(Resource.Id.UserPreferences_Workgroup_Menu_Top)); }
        }

        private MvxListView _listView;
        public MvxListView ListView
        {
            get { return _listView ?? (_listView = this.FindViewById<MvxListView>(Resource.Id.UserPreferences_Workgroup_ListView)); }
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
            _listView = null;
            _progressBar = null;
            _loadingMessage = null;

            base.OnDestroyView();
        }
    }
}
