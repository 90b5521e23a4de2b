/*
 * Shows a spreadsheet view for a ToolItemsByRankMobileViewModel, with a progress overlay, a
 * loading message and an optional two-sided switch. Child views are found lazily on first use,
 * cached in fields, and cleared in OnDestroyView. Once the model is loaded on the UI thread, a
 * binding set connects the spreadsheet, loading task, message and exception notifications. If the
 * model has a TopPanel, the switch is shown and writes the chosen view back to it. Exception
 * values arrive through the BindingNotification setter and go to OnExceptionMessage.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Presenters.TreeView.RankResults;
using MiviNor.Enumerations.Constants;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using LocalizableResource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.UI.Droid.FinalScreens.TreeView
{
    internal class ToolItemsByRankFragment : FragmentModelBaseTaskbar<ToolItemsByRankMobileViewModel>
    {
        public ToolItemsByRankFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer) { }

        /// <summary>
        /// Wraps the model in an already completed task, so the base class receives a loaded model
        /// without waiting.
        /// </summary>
        public ToolItemsByRankFragment(ToolItemsByRankMobileViewModel model)
            : base(System.Threading.Tasks.Task.FromResult(model), null, true) { }

        private Infrastructure.Switch _viewSwitch;
        /// <summary>
        /// Looked up on first access and cached; OnDestroyView clears the field so a recreated view
        /// is looked up again.
        /// </summary>
        public Infrastructure.Switch ViewSwitch => _viewSwitch
            ?? (_viewSwitch = this.FindViewById<Infrastructure.Switch>(Resource.Id.viewSwitch));

        private FrameLayout _mainFrame;
        public FrameLayout MainFrame => _mainFrame 
            ?? (_mainFrame = this.FindViewById<FrameLayout>(Resource.Id.fragment_container));

        private SpreadSheetView _spreadSheetLayout;
        public SpreadSheetView SpreadSheetLayout => _spreadSheetLayout 
            ?? (_spreadSheetLayout = this.FindViewById<SpreadSheetView>(Resource.Id.spreadSheetLayout));

        private FrameLayout _progressBar;
        public FrameLayout ProgressBar => _progressBar 
            ?? (_progressBar = this.FindViewById<FrameLayout>(Resource.Id.rlClientSideLoading));

        private TextView _loadingMessage;
        public TextView LoadingMessage => _loadingMessage
            ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.loadingMessage));

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // The binding context must be initialised before BindingInflate can use it.
            this.InitBindingContext(inflater);
            return this.AndroidBindingContext.BindingInflate(Resource.Layout.LocationDetailPage, container, false);
        }

        public override void OnInitialViewSetup()
        {
        }

        protected override void OnModelLoadedOnUiThread(ToolItemsByRankMobileViewModel model)
        {
            DataContext = model;
            var set = this.CreateBindingSet<ToolItemsByRankFragment, ToolItemsByRankMobileViewModel>();

            set.Bind(SpreadSheetLayout).For(v => v.Model).To(m => m.SpreadSheet);
            // Calling Bind() with no target binds to the fragment itself, so LoadingTask changes
            // reach BindingLoadingTask in the base class.
            set.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);
            set.Bind(LoadingMessage).To(m => m.LoadingMessage);
            // Each non-null ExceptionMessage passes through the BindingNotification setter into
            // OnExceptionMessage.
            set.Bind().For(v => v.BindingNotification).To(m => m.ExceptionMessage);
            set.Apply();

            var smartSearchModel = model.TopPanel;
            // Without a TopPanel the switch keeps its layout visibility and gets no handler.
            if (smartSearchModel != null)
            {
                ViewSwitch.Visibility = ViewStates.Visible;
                ViewSwitch.LeftText = LocalizableResource.TilesView;
                ViewSwitch.RightText = LocalizableResource.HelpMeDecide;
                ViewSwitch.RightChecked = smartSearchModel.CurrentView == FindView.Visual3DView;
                // Right checked maps to Visual3DView and anything else to ClassicView, which
                // mirrors the initial state set on the line above.
                ViewSwitch.RightCheckedChanged += (s, e) => smartSearchModel.CurrentView = 
                    ViewSwitch.RightChecked ? FindView.Visual3DView : FindView.ClassicView;
            }
        }

        protected override ViewGroup GetExceptionContainer(object exceptionMessage)
        {
            // FragmentView is null before the view is created or after it is destroyed; null tells
            // the base there is no container.
            if (FragmentView == null)
                return null;
            return this.FragmentView.FindViewById<ViewGroup>(Resource.Id.fragment_container);
        }

        protected override void OnExceptionMessage(object exceptionMessage, out bool callOnModelLoadedOnUiThreadAfterwards)
        {
            base.OnExceptionMessage(exceptionMessage, out callOnModelLoadedOnUiThreadAfterwards);
            if (exceptionMessage is NotificationMessageViewModel)
            {
                // Notifications only set the out flag after the base call, and they leave the
                // progress overlay as it is.
                callOnModelLoadedOnUiThreadAfterwards = true;
                return;
            }
            
            // Any other exception value hides the loading overlay.
            ProgressBar.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// The getter always returns null, so the binding can only push values in. Null values are
        /// ignored, and the out flag is discarded.
        /// </summary>
        public object BindingNotification { get { return null; } set { if (value != null) { OnExceptionMessage(value, out _); }}}

        protected override void OnLoadingTaskStateChanged(bool isRunning, bool justStopped)
        {
            ProgressBar.Visibility = isRunning ? ViewStates.Visible : ViewStates.Gone;
        }

        private void OnDestroyViewSpecific()
        {
        }

        public override void OnDestroyView()
        {
            OnDestroyViewSpecific();

            // Dropping the cached views lets the lazy getters look them up again on the next view,
            // and stops the fragment from keeping destroyed views alive.
            _viewSwitch = null;
            _mainFrame = null;
            _spreadSheetLayout = null;
            _progressBar = null;
            _loadingMessage = null;

            base.OnDestroyView();
        }
    }
}
