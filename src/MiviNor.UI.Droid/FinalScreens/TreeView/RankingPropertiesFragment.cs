/*
 * Shows ranking properties for a RankingPropertiesMobileViewModel supplied at construction. After
 * the layout is inflated through the MvvmCross binding context and the model has loaded, it builds
 * the bottom menu, a FeatureGroupsController for the feature groups, and a binding set. The
 * binding set pushes model values into views and into write-only properties that rebuild the
 * filters sidebar, the notification frame and the hint panel whenever their bound value changes.
 * The sidebar's open state shifts the bottom menu, and an optional top panel drives a two-state
 * view switch. View references are looked up lazily and cached until OnDestroyView clears them.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Presenters.TreeView.RankResults;
using static MiviNor.CommonMobile.Presenters.ToolAdvisor.FeaturePagePresenter;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.CommonMobile.Presenters.Filters;
using Math = System.Math;
using Exception = System.Exception;
using Object = Java.Lang.Object;
using MiviNor.Common;
using MiviNor.CommonMobile.Presenters.TreeView;
using FindView = MiviNor.Enumerations.Constants.FindView;
using MvvmCross.Binding.BindingContext;

namespace MiviNor.UI.Droid.FinalScreens.TreeView
{
    internal class RankingPropertiesFragment : FragmentModelBaseTaskbar<RankingPropertiesMobileViewModel>
    {
        /// <summary>
        /// Returned by MenuHelper.CreateMenu and disposed when the view is destroyed.
        /// </summary>
        private IDisposable _menuHelper;
        private FeatureGroupsController _featureGroupsController;

        /// <summary>
        /// Used by the Android runtime to wrap an existing Java instance; it sets nothing up
        /// itself.
        /// </summary>
        public RankingPropertiesFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)

        {
        }

        /// <summary>
        /// The model is already known, so it reaches the base class as a completed task.
        /// </summary>
        public RankingPropertiesFragment(RankingPropertiesMobileViewModel model) : base(Task.FromResult(model), (ModelBase)null, true)
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The binding context has to exist first because the next line inflates through
            // AndroidBindingContext.
            InitBindingContext(inflater);
            return this.AndroidBindingContext.BindingInflate(Resource.Layout.finalscreens_tree_view_properties, container, false);
        }

        public override void OnInitialViewSetup()
        {
            // The sidebar starts hidden and BindingFilters later decides whether to show it;
            // OnDestroyViewSpecific removes the OpenChanged handler.
            Sidebar.Visibility = ViewStates.Gone;
            Sidebar.HasShadow = true;
            Sidebar.OpenChanged += SidebarOpenChanged;
        }

        private void SidebarOpenChanged(object sender, System.EventArgs e)
        {
            // The menu moves left by the sidebar's slideout distance only while the sidebar is
            // open and no notifications are shown; otherwise the offset is zero and it sits flush
            // right.
            var marginOffset = Sidebar.IsOpen && !DataContext.ShowNotifications ? Sidebar.SlideoutDistance : 0;
            var parent = (View)MenuLayout.Parent;
            // Layout repositions the menu at once, and the RightMargin update gives the next
            // layout pass the same position.
            MenuLayout.Layout(parent.Width - MenuLayout.Width - marginOffset, MenuLayout.Top,
                parent.Width - marginOffset, MenuLayout.Bottom);
            ((ViewGroup.MarginLayoutParams)MenuLayout.LayoutParameters).RightMargin = marginOffset;
        }

        protected override void OnModelLoadedOnUiThread(RankingPropertiesMobileViewModel model)
        {
            _menuHelper = MenuHelper.CreateMenu(MenuLayout, model.BottomMenu, true);

            _featureGroupsController = new FeatureGroupsController(FeatureGroupContainer, LayoutInflater.From(Activity));
            // DataContext is set before the binding set is created, so the bindings resolve
            // against this model.
            DataContext = model;

            var set = this.CreateBindingSet<RankingPropertiesFragment, RankingPropertiesMobileViewModel>();
            // Each For/To pair copies a model property into the target whenever it changes; the
            // Binding* properties further down receive their values this way, and nothing is bound
            // until Apply runs.
            set.Bind(_featureGroupsController).For(v => v.Groups).To(m => m.Groups);
            set.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);
            set.Bind().For(v => v.BindingNotification).To(m => m.Notification);
            set.Bind(NotificationFrame).For("Visible").To(m => m.ShowNotifications);
            set.Bind(LoadingMessage).To(m => m.LoadingMessage);
            set.Bind(UnitsSwitch).For(v => v.Units).To(m => m.Unit);
            set.Bind().For(v => v.BindingFilters).To(m => m.Filters);
            set.Bind().For(v => v.BindingActiveProperty).To(m => m.ActivePropertyInformation);
            set.Apply();

            //Top panel
            var smartSearchModel = model.TopPanel;
            // Without a top panel, ViewSwitch keeps the visibility from the layout. With one, the
            // switch is shown with its right side checked when the current view is SilverValue,
            // and each toggle writes SilverValue or Detail back to the panel model.
            if (smartSearchModel != null)
            {
                ViewSwitch.Visibility = ViewStates.Visible;
                ViewSwitch.LeftText = MiviNor.Common.ClientLocalizableResources.Resource.TilesView;
                ViewSwitch.RightText = MiviNor.Common.ClientLocalizableResources.Resource.HelpMeDecide;
                ViewSwitch.RightChecked = smartSearchModel.CurrentView == FindView.SilverValue;
                ViewSwitch.RightCheckedChanged += (s, e) =>
                {
                    smartSearchModel.CurrentView = ViewSwitch.RightChecked ? FindView.SilverValue : FindView.Detail;
                };
            }
        }

        /// <summary>
        /// Write-only binding target: the getter returns null and the setter reacts to each new
        /// filters value.
        /// </summary>
        public FiltersIntegration BindingFilters
        {
            get => null;
            set
            {
                var layoutParams = (ViewGroup.MarginLayoutParams)MainLayout.LayoutParameters;
                // With filters available, the sidebar gets its model and is shown, and the main
                // layout's right margin becomes the left margin plus 40dp (a 20px left margin with
                // 40dp at 80px gives 100px); otherwise both margins are made equal.
                if (value != null && value.FiltersAvailable)
                {
                    Sidebar.Model = DataContext.SidePanelMobileViewModel;
                    Sidebar.Visibility = ViewStates.Visible;
                    layoutParams.RightMargin = layoutParams.LeftMargin + ViewHelper.DpToPx(40);
                }
                else
                {
                    Sidebar.Visibility = ViewStates.Gone;
                    layoutParams.RightMargin = layoutParams.LeftMargin;
                }
            }
        }

        public NotificationScreenViewModel BindingNotification
        {
            get => null;
            set
            {
                // The frame is cleared first so successive notifications never stack, and a null
                // value leaves it empty.
                NotificationFrame.RemoveAllViews();

                if (value != null)
                {
                    ApplicationHelper.CreateNotificationMessageView(value.NotificationViewModel, LayoutInflater.From(Activity), NotificationFrame, true);
                }
            }
        }

        public PropertyInformationBlock BindingActiveProperty
        {
            get => null;
            set
            {
                // The hint panel is visible exactly when an active property is set.
                HintLayout.Visibility = value != null ? ViewStates.Visible : ViewStates.Gone;
                if (value != null)
                {
                    // The hint is pushed down by the height of the first feature group view when
                    // one exists; before that view is laid out its height is still zero.
                    if (FeatureGroupContainer.ChildCount > 0)
                    {
                        ((ViewGroup.MarginLayoutParams)HintLayout.LayoutParameters).TopMargin = FeatureGroupContainer.GetChildAt(0).Height;
                    }

                    HintTitle.Text = value.Title;
                    // The image view is hidden for a null or empty image URL, and the image is
                    // only loaded when the view is shown.
                    HintImage.Visibility = String.IsNullOrEmpty(value.Image) ? ViewStates.Gone : ViewStates.Visible;

                    if (HintImage.Visibility == ViewStates.Visible)
                    {
                        ImageHelper.SetUrlDrawable(HintImage, value.Image, null, false, true);
                    }

                    // Tall devices use HintDescriptionLarge and hide HintDescription, other
                    // devices the reverse; in both cases an empty description hides the view in
                    // use.
                    if (ViewHelper.IsDeviceTall)
                    {
                        HintDescriptionLarge.Visibility = String.IsNullOrEmpty(value.Description) ? ViewStates.Gone : ViewStates.Visible;
                        HintDescriptionLarge.Text = value.Description;

                        HintDescription.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        HintDescription.Visibility = String.IsNullOrEmpty(value.Description) ? ViewStates.Gone : ViewStates.Visible;
                        HintDescription.Text = value.Description;

                        HintDescriptionLarge.Visibility = ViewStates.Gone;
                    }
                }
            }
        }

        protected override void OnLoadingTaskStateChanged(bool isRunning, bool justStopped)
        {
            ProgressBar.Visibility = isRunning ? ViewStates.Visible : ViewStates.Gone;
        }

        private void OnDestroyViewSpecific()
        {
            _menuHelper?.Dispose();
            // Reads the cached _sidebar field rather than Sidebar, so no lookup happens when the
            // sidebar was never fetched.
            if (_sidebar != null)
            {
                _sidebar.OpenChanged -= SidebarOpenChanged;
            }
        }

        #region Designer

        /// <summary>
        /// Each property finds its view by id on first access and caches it in the paired field;
        /// OnDestroyView clears the fields so a recreated view is looked up afresh.
        /// </summary>
        public Android.Widget.LinearLayout MainLayout { get { return _mainLayout ?? (_mainLayout = this.FindViewById<Android.Widget.LinearLayout>(Resource.Id.mainLayout)); } } private Android.Widget.LinearLayout _mainLayout;
        public MiviNor.UI.Droid.Infrastructure.Switch ViewSwitch { get { return _viewSwitch ?? (_viewSwitch = this.FindViewById<MiviNor.UI.Droid.Infrastructure.Switch>(Resource.Id.switchLayoutSliding)); } } private MiviNor.UI.Droid.Infrastructure.Switch _viewSwitch;
        public MiviNor.UI.Droid.Infrastructure.UnitSwitch UnitsSwitch { get { return _unitsSwitch ?? (_unitsSwitch = this.FindViewById<MiviNor.UI.Droid.Infrastructure.UnitSwitch>(Resource.Id.unitsSwitch)); } } private MiviNor.UI.Droid.Infrastructure.UnitSwitch _unitsSwitch;
        public Android.Widget.LinearLayout FeatureGroupContainer { get { return _featureGroupContainer ?? (_featureGroupContainer = this.FindViewById<Android.Widget.LinearLayout>(Resource.Id.featureGroupContainer)); } } private Android.Widget.LinearLayout _featureGroupContainer;
        public Android.Widget.LinearLayout HintLayout { get { return _hintLayout ?? (_hintLayout = this.FindViewById<Android.Widget.LinearLayout>(Resource.Id.hintLayout)); } } private Android.Widget.LinearLayout _hintLayout;
        public Android.Widget.TextView HintTitle { get { return _hintTitle ?? (_hintTitle = this.FindViewById<Android.Widget.TextView>(Resource.Id.hintTitle)); } } private Android.Widget.TextView _hintTitle;
        public MiviNor.UI.Droid.Infrastructure.ImageViewEx HintImage { get { return _hintImage ?? (_hintImage = this.FindViewById<MiviNor.UI.Droid.Infrastructure.ImageViewEx>(Resource.Id.hintImage)); } } private MiviNor.UI.Droid.Infrastructure.ImageViewEx _hintImage;
        public Android.Widget.TextView HintDescriptionLarge { get { return _hintDescriptionLarge ?? (_hintDescriptionLarge = this.FindViewById<Android.Widget.TextView>(Resource.Id.hintDescriptionLarge)); } } private Android.Widget.TextView _hintDescriptionLarge;
        public Android.Widget.TextView HintDescription { get { return _hintDescription ?? (_hintDescription = this.FindViewById<Android.Widget.TextView>(Resource.Id.hintDescription)); } } private Android.Widget.TextView _hintDescription;
        public Android.Widget.FrameLayout NotificationFrame { get { return _notificationFrame ?? (_notificationFrame = this.FindViewById<Android.Widget.FrameLayout>(Resource.Id.notificationFrame)); } } private Android.Widget.FrameLayout _notificationFrame;
        public Android.Widget.LinearLayout MenuLayout { get { return _menuLayout ?? (_menuLayout = this.FindViewById<Android.Widget.LinearLayout>(Resource.Id.menuLayout)); } } private Android.Widget.LinearLayout _menuLayout;
        public MiviNor.UI.Droid.Infrastructure.SidebarLayout Sidebar { get { return _sidebar ?? (_sidebar = this.FindViewById<MiviNor.UI.Droid.Infrastructure.SidebarLayout>(Resource.Id.hotspotSidebarLayout)); } } private MiviNor.UI.Droid.Infrastructure.SidebarLayout _sidebar;
        public Android.Widget.FrameLayout ProgressBar { get { return _progressBar ?? (_progressBar = this.FindViewById<Android.Widget.FrameLayout>(Resource.Id.progressBar)); } } private Android.Widget.FrameLayout _progressBar;
        public Android.Widget.TextView LoadingMessage { get { return _loadingMessage ?? (_loadingMessage = this.FindViewById<Android.Widget.TextView>(Resource.Id.loadingMessage)); } } private Android.Widget.TextView _loadingMessage;

        public override void OnDestroyView()
        {
            // Runs before the fields are nulled, because it needs _sidebar to unsubscribe
            // SidebarOpenChanged.
            OnDestroyViewSpecific();
            _mainLayout = null;
            _viewSwitch = null;
            _unitsSwitch = null;
            _featureGroupContainer = null;
            _hintLayout = null;
            _hintTitle = null;
            _hintImage = null;
            _hintDescriptionLarge = null;
            _hintDescription = null;
            _notificationFrame = null;
            _menuLayout = null;
            _sidebar = null;
            _progressBar = null;
            _loadingMessage = null;
            base.OnDestroyView();
        }

        #endregion
    }
}
