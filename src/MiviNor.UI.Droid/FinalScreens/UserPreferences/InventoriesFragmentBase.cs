/*
 * A shared base for fragments that show the inventories layout. OnCreateView inflates that layout
 * unless a dialog subclass has already built DialogView. OnInitialViewSetup fills in the title and
 * loading text, shows the progress overlay and keeps the root hidden until OnModelLoadedOnUiThread
 * makes it visible. Views are looked up lazily and cached in fields. OnDestroyView first calls the
 * subclass hook OnDestroyViewSpecific and then clears the caches. BindingIsBusy lets a subclass
 * bind a busy flag to the progress overlay.
 */
using System.Threading.Tasks;
using Android.Views;
using Android.Widget;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MiviNor.UI.Droid.FinalScreens.UserPreferences
{
    using Android.OS;

    using global::MvvmCross.Platforms.Android.Binding.BindingContext;

    #region InventoriesFragmentBase

    /// <summary>
    /// T must be a reference type; subclasses pass the task that yields their model.
    /// </summary>
    internal abstract class InventoriesFragmentBase<T> : FragmentModelBase<T> where T : class    //I need BindingIsBusy here
    {
        protected InventoriesFragmentBase(Task<T> model) :
            base(model)
        { }

        public override void OnInitialViewSetup()
        {
            // The title, loading text and visible progress overlay are set before the model
            // arrives, and the add area is made non-clickable.
            Title.Text = Common.ClientLocalizableResources.Resource.AddNewInventorySystem;
            LoadingMessage.Text = Common.ClientLocalizableResources.Resource.LoadingData;
            ProgressBar.Visibility = ViewStates.Visible;
            AddLayout.Clickable = false;

            // The root stays invisible until OnModelLoadedOnUiThread runs, so no empty content is
            // shown while loading.
            RootLayout.Visibility = ViewStates.Invisible;

            // Turning off clip-to-padding lets list rows scroll through the padding area instead
            // of being cut off at it.
            ListView.SetClipToPadding(false);
        }

        protected override void OnModelLoadedOnUiThread(T model)
        {
            RootLayout.Visibility = ViewStates.Visible;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            //another attempt to tackle blank screen after tablet wakes up
            if (DialogView != null)
                return null;

            //call before inflation
            InitBindingContext(inflater);
            // Inflates with no parent; the binding context prepared on the previous line is used
            // by BindingInflate.
            return AndroidBindingContext.BindingInflate(Resource.Layout.UserPreferences_Inventories, null);
        }

        /// <summary>
        /// The getter always returns false because this is a binding target. true shows the
        /// progress overlay and false removes it from layout (Gone).
        /// </summary>
        public bool BindingIsBusy
        {
            get { return false; }
            set
            {
                ProgressBar.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// A hook for subclasses. It runs first in OnDestroyView, so the cached views can still be
        /// used inside it.
        /// </summary>
        protected virtual void OnDestroyViewSpecific()
        { }
        #region Computed Fields



        #region RootLayout
        
        /// <summary>
        /// Each view getter runs FindViewById once and caches the result; a null result is not
        /// cached, so the lookup is tried again on the next access.
        /// </summary>
        private LinearLayout _rootLayout;
        public LinearLayout RootLayout
        {
            get { return _rootLayout ?? (_rootLayout = this.FindViewById<LinearLayout>(Resource.Id.RootLayout)); }
        }
        #endregion //RootLayout


        #region Description

        private TextView _description;
        public TextView Description
        {
            get { return _description ?? (_description = this.FindViewById<TextView>(Resource.Id.UserPreferences_Inventories_Description)); }
        }
        #endregion //Description


        #region Error

        private TextView _error;
        public TextView Error
        {
            get { return _error ?? (_error = this.FindViewById<TextView>(Resource.Id.UserPreferences_Inventories_Error)); }
        }
        #endregion //Error


        #region AddLayout

        private LinearLayout _addLayout;
        public LinearLayout AddLayout
        {
            get { return _addLayout ?? (_addLayout = this.FindViewById<LinearLayout>(Resource.Id.UserPreferences_Inventories_AddLayout)); }
        }
        #endregion //AddLayout


        #region Title

        private TextView _title;
        public TextView Title
        {
            get { return _title ?? (_title = this.FindViewById<TextView>(Resource.Id.Title)); }
        }
        #endregion //Title


        #region ListView

        private MvxListView _listView;
        public MvxListView ListView
        {
            get { return _listView ?? (_listView = this.FindViewById<MvxListView>(Resource.Id.UserPreferences_Inventories_ListView)); }
        }
        #endregion //ListView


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
            _description = null;
            _error = null;
            _addLayout = null;
            _title = null;
            _listView = null;
            _progressBar = null;
            _loadingMessage = null;

            base.OnDestroyView();
        }
    }
    #endregion //InventoriesFragmentBase
}
