/*
 * Lists the user's contacts in a grid, with a top menu built from the model. OnCreateView inflates
 * the contacts layout through the binding context. When the model loads, the menu is created,
 * ContactsSource is bound to BindingContacts (which sets a new adapter), and the loading message
 * and loading task are bound. From then on, progress visibility follows OnLoadingTaskStateChanged.
 * OnDestroyView disposes the menu and clears the cached views.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MiviNor.UI.Droid.FinalScreens.UserPreferences
{
    internal class UserPreferencesContactsFragment : FragmentModelBase<UserContactListMobileViewModel>
    {
        private IDisposable _menu;

        public UserPreferencesContactsFragment(IntPtr javaReference, JniHandleOwnership transfer): base(javaReference, transfer)
        { }

        public UserPreferencesContactsFragment(Task<UserContactListMobileViewModel> model, MiviNor.MobilePresenters.Models.UiModelsBase.ModelBase parentModel = null) :
            base(model, parentModel)
        { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            //call before inflation
            InitBindingContext(inflater);
            // Inflates into the container without attaching it, since the fragment system adds the
            // returned view itself.
            return AndroidBindingContext.BindingInflate(Resource.Layout.UserPreferences_Contacts, container, false);
        }

        public override void OnInitialViewSetup()
        {
        }

        protected override void OnModelLoadedOnUiThread(UserContactListMobileViewModel model)
        {
            // The menu handle is kept so that OnDestroyViewSpecific can dispose it when the view
            // is destroyed.
            _menu = MenuHelper.CreateMenu(MenuLayoutTop, model.Menu, false);

            // DataContext is set before the binding set is created and applied, so the bindings
            // have a source.
            DataContext = model;

            var bindingSet = this.CreateBindingSet<UserPreferencesContactsFragment, UserContactListMobileViewModel>();
            bindingSet.Bind().For(v => v.BindingContacts).To(m => m.DalViewModel.ContactsSource);

            bindingSet.Bind(LoadingMessage).To(m => m.LoadingMessage);

            bindingSet.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);
            bindingSet.Apply();

            // Shows the content and hides the progress overlay once the bindings are applied;
            // after that, OnLoadingTaskStateChanged controls the overlay.
            RootLayout.Visibility = ViewStates.Visible;
            ProgressBar.Visibility = ViewStates.Gone;
        }

        protected override void OnLoadingTaskStateChanged(bool isRunning, bool justStopped)
        {
            // The overlay is visible while the loading task runs and removed from layout when it
            // stops; justStopped is not used.
            ProgressBar.Visibility = isRunning ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// The getter returns null because this is a binding target. Each assigned list gets a new
        /// adapter, so replacing ContactsSource rebuilds the grid; a null list gives an adapter
        /// with a count of 0.
        /// </summary>
        public IList<UserContactViewModel> BindingContacts
        {
            get { return null; }
            set
            {
                GridView.Adapter = new UserPreferencesContactsAdapter(value);
            }
        }

        private void OnDestroyViewSpecific()
        {
            // The null-conditional call covers a view destroyed before the model loaded, when no
            // menu was created.
            _menu?.Dispose();
        }
        #region Computed Fields


        #region RootLayout
        
        /// <summary>
        /// Each view getter runs FindViewById once and caches the result; a null result is not
        /// cached and is looked up again on the next access.
        /// </summary>
        private LinearLayout _rootLayout;
        public LinearLayout RootLayout
        {
            get { return _rootLayout ?? (_rootLayout = this.FindViewById<LinearLayout>(Resource.Id.RootLayout)); }
        }
        #endregion //RootLayout


        #region MenuLayoutTop

        private LinearLayout _menuLayoutTop;
        public LinearLayout MenuLayoutTop
        {
            get { return _menuLayoutTop ?? (_menuLayoutTop = this.FindViewById<LinearLayout>(Resource.Id.UserPreferences_Contacts_Menu_Top)); }
        }
        #endregion //MenuLayoutTop


        #region GridView

        private GridView _gridView;
        public GridView GridView
        {
            get { return _gridView ?? (_gridView = this.FindViewById<GridView>(Resource.Id.UserPreferences_Contacts_GridView)); }
        }
        #endregion //GridView


        #region ProgressBar

        private FrameLayout _progressBar;
        public FrameLayout ProgressBar
        {
            get { return _progressBar ?? (_progressBar = this.FindViewById<FrameLayout>(Resource.Id.ProgressBar_Root)); }
        }
        #endregion //ProgressBar

        #region LoadingMessage

        private TextView _loadingMessage;
        public TextView LoadingMessage
        {
            get { return _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.ProgressBar_LoadingMessage)); }
        }
        #endregion //LoadingMessage



        #endregion


        public override void OnDestroyView()
        {
            OnDestroyViewSpecific();

            //set all fields to null
            _rootLayout = null;
            _menuLayoutTop = null;
            _gridView = null;
            _progressBar = null;
            _loadingMessage = null;

            base.OnDestroyView();
        }
    }
}
