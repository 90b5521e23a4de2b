/*
 * Shows adapter advisor results as a spreadsheet under a menu, with a progress overlay while
 * loading and an area for exception notifications. View lookups are resolved lazily by id and
 * cleared in OnDestroyView. OnModelLoadedOnUiThread builds the menu and then binds the sheet
 * model, the loading message, the loading task and the exception message. Exception messages reach
 * OnExceptionMessage through the write-only BindingNotification property, and
 * GetExceptionContainer places them in NotificationLayout.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.ToolAdvisor;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;

namespace MiviNor.UI.Droid.FinalScreens.ToolAdvisor
{
    public class AdapterAdvisorResultsFragment : FragmentModelBaseTaskbar<AdapterAdvisorResultsMobileViewModel>
    {
        /// <summary>
        /// Each view field is filled on first access by its property's FindViewById lookup and
        /// reset to null in OnDestroyView, so a recreated view is looked up afresh.
        /// </summary>
        private FrameLayout _notificationLayout;
        private LinearLayout _menuLayout;
        private SpreadSheetView _spreadSheetLayout;
        private FrameLayout _progressBar;
        private TextView _loadingMessage;
        private IDisposable _menuHelper;

        public FrameLayout NotificationLayout
        {
            get { return _notificationLayout ?? (_notificationLayout = this.FindViewById<FrameLayout>(Resource.Id.notificationLayout)); }
        }

        public LinearLayout MenuLayout
        {
            get { return _menuLayout ?? (_menuLayout = this.FindViewById<LinearLayout>(Resource.Id.menuLayout)); }
        }

        public SpreadSheetView SpreadSheetLayout
        {
            get { return _spreadSheetLayout ?? (_spreadSheetLayout = this.FindViewById<SpreadSheetView>(Resource.Id.spreadSheetLayout)); }
        }

        public FrameLayout ProgressBar
        {
            get { return _progressBar ?? (_progressBar = this.FindViewById<FrameLayout>(Resource.Id.progressBar)); }
        }

        public TextView LoadingMessage
        {
            get { return _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.loadingMessage)); }
        }

        public override void OnDestroyView()
        {
            // Runs first so that the menu is disposed before the cached views are dropped and the
            // base class tears down the view.
            OnDestroyViewSpecific();

            _notificationLayout = null;
            _menuLayout = null;
            _spreadSheetLayout = null;
            _progressBar = null;
            _loadingMessage = null;

            base.OnDestroyView();
        }

        public AdapterAdvisorResultsFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// The model is already built, so it is wrapped in a completed task to fit the base
        /// constructor, which expects a task.
        /// </summary>
        public AdapterAdvisorResultsFragment(AdapterAdvisorResultsMobileViewModel model, ModelBase parentModel = null, bool raiseNewScreenEvent = true) : base(Task.FromResult(model), parentModel, raiseNewScreenEvent) { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Init binding
            InitBindingContext(inflater);

            // Inflates against container for layout parameters without attaching, since the
            // fragment manager attaches the returned view itself.
            return AndroidBindingContext.BindingInflate(Resource.Layout.adapter_advisor_results, container, false);
        }

        /// <summary>
        /// Nothing to prepare before the model arrives, because the views are filled by the
        /// bindings and the menu.
        /// </summary>
        public override void OnInitialViewSetup() { }

        protected override void OnModelLoadedOnUiThread(AdapterAdvisorResultsMobileViewModel model)
        {
            DataContext = model;

            _menuHelper = MenuHelper.CreateMenu(MenuLayout, DataContext.Menu, true);

            // Keep this under Menu to avoid problems with abstract models and overridings
            var bindingSet = this.CreateBindingSet<AdapterAdvisorResultsFragment, AdapterAdvisorResultsMobileViewModel>();

#pragma warning disable CS0618 // Type or member is obsolete
            bindingSet.Bind(SpreadSheetLayout).For(v => v.Model).To(m => m.SpreadSheet);
            // Bound without For, so the TextView's default binding target receives LoadingMessage.
            bindingSet.Bind(LoadingMessage).To(m => m.LoadingMessage);

            bindingSet.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);
            // ExceptionMessage feeds BindingNotification, whose setter forwards any non-null value
            // to OnExceptionMessage.
            bindingSet.Bind().For(v => v.BindingNotification).To(m => m.ExceptionMessage);
#pragma warning restore CS0618 // Type or member is obsolete

            bindingSet.Apply(); // Apply the bindings
        }

        protected override void OnLoadingTaskStateChanged(bool isRunning, bool justStopped)
        {
            // The overlay is visible only while the loading task runs; justStopped is not
            // consulted.
            ProgressBar.Visibility = isRunning ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Write-only target whose getter always returns null. A null value, such as a cleared
        /// message, is ignored, and the notFatal result is discarded.
        /// </summary>
        public object BindingNotification
        {
            get => null;
            set
            {
                if (value != null)
                    OnExceptionMessage(value, out var notFatal);
            }
        }

        protected override ViewGroup GetExceptionContainer(object exceptionMessage)
        {
            // Every exception message, whatever its content, is shown inside NotificationLayout.
            return NotificationLayout;
        }

        private void OnDestroyViewSpecific()
        {
            // Only the menu handle needs disposing here; OnDestroyView clears the cached views
            // itself.
            _menuHelper?.Dispose();
        }
    }
}
