/*
 * Hosts the app's single main screen: a fixed header with logos, user menu, notifications and
 * task-manager buttons, plus the content and navigation-bar fragment slots. MvvmCross bindings
 * push values from the resolved UserMenuPresenter into write-only setter properties, which update
 * the views. Lifecycle callbacks feed the shared WorkflowAggregatorAndroid: OnCreate either
 * restarts a lost start screen or hands itself to a pending activity switcher, and OnPostResume
 * completes its shown-task. Back presses, keyboard geometry, tap handling and activity-result
 * callbacks are resolved here and passed on through events or stored handlers. OnPause,
 * OnPostResume and OnDestroy raise UILocked, UIUnlocked and UIDestroyed for listeners outside the
 * fragment lifecycle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using MiviNor.UI.Droid.FinalScreens.ApplicationFrame;
using MiviNor.UI.Droid.Infrastructure;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using FFImageLoading;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.CommonMobile;
using static MiviNor.CommonMobile.ServiceWrapper;
using Android.Support.V4.App;
using Android.Runtime;
using Android.OS;
using Java.Lang;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Enumerations.Constants;
using MiviNor.UI.Droid.FinalScreens;
using MiviNor.UI.Droid.FinalScreens.Splash;
using MvvmCross;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Binding.BindingContext;
using Java.Util;
using Android.Views.Autofill;
using Task = System.Threading.Tasks.Task;
using MvvmCross.Base;
using Debug = System.Diagnostics.Debug;
using static MiviNor.CommonMobile.Logger;
using Object = Java.Lang.Object;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.MobilePresenters.Presenters.ECommerce;
using MiviNor.UI.Droid.FinalScreens.AssemblyView;
using MiviNor.UI.Droid.FinalScreens.ECommerce;
using MiviNor.UI.Droid.FinalScreens.NavigationBar;
using MiviNor.UI.Droid.FinalScreens.StartScreen;
using static MiviNor.UI.Droid.Infrastructure.ViewHelper;
using Math = System.Math;
using JetBrains.Annotations;

namespace MiviNor.UI.Droid
{
    /// <summary>
    /// Locale, layout direction, screen layout and UI mode are declared as handled changes, so
    /// Android calls OnConfigurationChanged for them instead of recreating the activity; the locale
    /// case then restarts the process itself.
    /// </summary>
    [Activity(Name = "mivinor.ui.droid.MainActivity", 
        Theme = "@style/Theme.MiviNor.MiviNor",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize,
        ConfigurationChanges = Android.Content.PM.ConfigChanges.Locale
        | Android.Content.PM.ConfigChanges.LayoutDirection
        | Android.Content.PM.ConfigChanges.ScreenLayout
        | Android.Content.PM.ConfigChanges.UiMode
        )]
    public class MainActivity : BaseActivity, View.IOnClickListener, IFocusContainer, ViewTreeObserver.IOnGlobalLayoutListener, IMvxBindingContextOwner, INonFragmentLifecycleProvider
    {
        /// <summary>
        /// Last keyboard geometry raised, used by OnKeyboardStateChanged to drop repeated identical
        /// measurements; null until the first layout pass.
        /// </summary>
        private KeyboardStateEventArgs _lastKeyboardState;
        /// <summary>
        /// Logo shown when the brand combobox is hidden; it gets the same URL as _brandLogo in
        /// BindingLogo.
        /// </summary>
        private ImageViewEx _brandLogoFixed;
        private ImageViewEx _brandLogo;
        private ImageViewEx _brandButtonIcon;
        private ImageViewEx _brandCustomLogo;
        /// <summary>
        /// Frame whose visibility BindingCustomLogoVisible toggles, so the custom logo and its
        /// frame are hidden together.
        /// </summary>
        private ViewGroup _brandCustomLogoFrame;
        private ImageViewEx _brandSubLogo;
        private LinearLayout _rightPanel;
        private ViewGroup _navBarFrame;
        private View _notificationsView;
        /// <summary>
        /// Checked and cleared at the start of OnDestroy; while true, OnDestroy skips its teardown.
        /// </summary>
        private bool _isResumed;
        /// <summary>
        /// Counts unhandled back presses; the first one is swallowed, the second shows the start
        /// screen, and any handled press resets it to 0.
        /// </summary>
        private int _backPressesSuppressed;

        #region static Instance

        /// <summary>
        /// There can be only one. Supports reuse-on-show.
        /// </summary>
        public static MainActivity Instance { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MainActivity()
        {
            // Each new instance replaces the static reference, so Instance points at the most
            // recently constructed activity until OnPostResume sets it again.
            Instance = this;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="javaReference"></param>
        /// <param name="transfer"></param>
        protected MainActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            // Constructor used by the Xamarin runtime when wrapping an existing Java object; it
            // also updates Instance.
            Instance = this;
        }

        #endregion

        #region methods
        private MiviNor.UI.Droid.FinalScreens.WorkflowAggregatorAndroid WorkflowAggregator
        {
            // Resolved on first access and cached in _workflowAggregator, which OnDestroy also
            // reads directly.
            get
            {
                // we cannot resolve in the constructor - the container isn't assigned yet at that point! (Bootstrapper issue)
                if (_workflowAggregator == null)
                {
                    _workflowAggregator = Bootstrapper.Container.Resolve<WorkflowAggregatorAndroid>();
                }
                return _workflowAggregator;
            }
        }

        // Result handlers of the activities started by StartActivityForResultEx, by request code.
        private readonly Dictionary<int, Action<Result, Intent>> _handlers = 
            new Dictionary<int, Action<Result, Intent>>();

        protected override void OnCreate(Bundle bundle)
        {
            // Logs whether a saved-state bundle came in, which tells a cold start apart from a
            // system recreation.
            Log.Debug("* MainActivity OnCreate");
            Log.Debug("  Bundle is {0}", bundle ?? (object) "null");

            var recreation = false;
            // The support-library fragment key only exists when Android recreates this activity
            // with saved state, so its presence marks recreation.
            if (bundle != null && bundle.ContainsKey("android:support:fragments"))
            {
                recreation = true;
                Log.Warn("  Activity was recreated, purging saved state.");

                // Recreation without an app restart confuses some fragments - bounce to a clean/replayable start
                // please note that there are places which expect WorkflowAggregator to exist - even if it's in an UI-less state
                bundle.Remove("android:support:fragments");
                // Both entries are removed before base.OnCreate, so the base class restores
                // neither the saved fragments nor the view state, and the screen is rebuilt from
                // scratch.
                bundle.Remove("android:viewHierarchyState");
            }
            else
            {
                Log.Debug("  Clean slate.");
            }

            base.OnCreate(bundle);
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                // On API 26 and later the whole window tree is excluded from autofill.
                Window.DecorView.ImportantForAutofill = ImportantForAutofill.NoExcludeDescendants;
            }

            if (Bootstrapper.Container == null)
            {
                // Without a container nothing can be resolved below, so the activity registers
                // itself with the application and asks for an app restart instead of building the
                // UI.
                Log.Warn("  Bootstrapper.Container is null, restarting!");
                MainApplication.Instance.Activity = this;
                WorkflowAggregatorAndroid.InvokeAppRestart(100);
                return;
            }

            // Stored before any change arrives; OnConfigurationChanged compares the new locale
            // against it.
            _startupLocale = Resources.Configuration.Locale;

            SetContentView(Resource.Layout.MainActivityLayout);

            FindViewById(Resource.Id.main_userButton).SetOnClickListener(this);

            var userMenu = Bootstrapper.Container.Resolve<UserMenuPresenter>();
            // The binding context wraps the activity's inflater and uses the user menu presenter
            // as data source for every binding below.
            BindingContext = new MvxAndroidBindingContext(this, new MvxSimpleLayoutInflaterHolder(LayoutInflater));
            BindingContext.DataContext = userMenu;

            var bindingSet = this.CreateBindingSet<MainActivity, UserMenuPresenter>();

            _navBarFrame = FindViewById<ViewGroup>(Resource.Id.main_navigationBar);
            _brandCustomLogo = FindViewById<ImageViewEx>(Resource.Id.main_brandCustomLogo);
            _brandCustomLogoFrame = FindViewById<ViewGroup>(Resource.Id.main_brandCustomLogoFrame);
            _rightPanel = FindViewById<LinearLayout>(Resource.Id.main_rightPanel);
            _brandSubLogo = FindViewById<ImageViewEx>(Resource.Id.main_brandSubLogo);

            // BrandButton must be assigned before the bindings, because several of them target it
            // directly.
            BrandButton = FindViewById(Resource.Id.main_brandButton);
            BrandButton.Clickable = true;
            _brandLogoFixed = FindViewById<ImageViewEx>(Resource.Id.main_brandLogoFixed);
            // Both brand logos load with ForceDesktopDensity set; the button icon and custom logos
            // do not.
            _brandLogoFixed.ForceDesktopDensity = true;
            _brandLogo = FindViewById<ImageViewEx>(Resource.Id.main_brandLogo);
            _brandLogo.ForceDesktopDensity = true;
            _brandButtonIcon = FindViewById<ImageViewEx>(Resource.Id.main_brandButtonIcon);

            // The For(v => ...) targets are this activity's own Binding* properties, whose setters
            // update the views.
            bindingSet
                .Bind().For(v => v.BindingCustomLogoVisible).To(m => m.CustomLogoVisible);
            bindingSet
                .Bind().For(v => v.BindingCustomLogo).To(m => m.CustomLogo);
            bindingSet
                .Bind().For(v => v.BindingCustomLogoHeight).To(m => m.CustomLogoHeight);
            bindingSet
                .Bind().For(v => v.BindingSubLogo).To(m => m.SubLogo);
            bindingSet
                .Bind(_brandSubLogo).For("Visible").To(m => m.SubLogoVisible);
            bindingSet
                .Bind(BrandButton).For("Visible").To(m => m.BrandComboboxVisible);
            bindingSet
                .Bind(_brandLogoFixed).For("Visible").To(m => m.BrandLogoVisible);
            bindingSet
                .Bind().For(v => v.BindingBrandEnabled).To(m => m.BrandComboboxEnabled);
            bindingSet
                .Bind(BrandButton).For("Click").To(m => m.BrandButtonClickCommand);
            bindingSet
                .Bind().For(v => v.BindingLogo).To(m => m.Logo);
            bindingSet
                .Bind().For(v => v.BindingShoppingCartHeader).To(m => m.ShoppingCartHeader);

            // Notifications
            _notificationsView = FindViewById(Resource.Id.main_activityNotificationsImageButton);
            _notificationsView.SetOnClickListener(this);

            // The ellipse badge shows the notification count and is visible only when the header
            // view model says so.
            TextView ellipse = FindViewById<TextView>(Resource.Id.main_activityNotificationEllipse);
            bindingSet
                .Bind(ellipse).For("Visible").To(m => m.ActivityHeaderViewModel.IsNotificationEllipseVisible);
            bindingSet
                .Bind(ellipse).For(v => v.Text).To(m => m.ActivityHeaderViewModel.NumberOfNotifications);
            bindingSet
                .Bind(_notificationsView).For("Visible").To(m => m.ActivityHeaderViewModel.IsNotificationVisible);

            // TaskManager
            TextView inProgressTextView = FindViewById<TextView>(Resource.Id.main_inProgressCountTextView);
            TextView completeTextView = FindViewById<TextView>(Resource.Id.main_completedCountTextView);
            TextView faultyTextView = FindViewById<TextView>(Resource.Id.main_taskManagerWarning);

            bindingSet.Bind(inProgressTextView).For(v => v.Text).To(m => m.ActivityHeaderViewModel.NumberOfInProgressTasks);
            // Text and visibility come from the same count; the VisibleIfNotEmpty converter hides
            // the view when the count has no text.
            bindingSet.Bind(inProgressTextView).For(v => v.Visibility).To(m => m.ActivityHeaderViewModel.NumberOfInProgressTasks).WithConversion("VisibleIfNotEmpty");
            bindingSet.Bind(completeTextView).For(v => v.Text).To(m => m.ActivityHeaderViewModel.NumberOfCompleteTasks);
            bindingSet.Bind(completeTextView).For(v => v.Visibility).To(m => m.ActivityHeaderViewModel.NumberOfCompleteTasks).WithConversion("VisibleIfNotEmpty");
            bindingSet.Bind(faultyTextView).For("Visible").To(m => m.ActivityHeaderViewModel.FaultyTasksWarningVisibility);

            FindViewById(Resource.Id.main_taskManagerButton).SetOnClickListener(this);
            bindingSet
                .Bind().For(v => v.DownloadsHelp).To(m => m.ActivityHeaderViewModel.TaskManagerButtonHelp);

            // Nothing is bound until Apply runs, so each binding has to be declared above this
            // call.
            bindingSet.Apply();

            var waa = Bootstrapper.Container.Resolve<WorkflowAggregatorAndroid>();

            if (recreation)
            {
                Log.Debug("* MainActivity OnCreate: Retrying start screen.");
                // After a recreation the start screen is shown again, and if there is no session
                // or its status is Unknown, a reconnect runs on a background task behind the
                // logging-in loading message.
                waa.ShowStartScreen(true).AndDoNothing();
                if (waa.PresentationController.Session == null ||
                    waa.PresentationController.Session.Status == SessionStatus.Unknown)
                    waa.StartLoading(Task.Factory.StartNew(waa.ServiceWrapper.Reconnect), MiviNor.Common.ClientLocalizableResources.Resource.LoggingIn);
            }
            else
            {
                // On a normal start, if the content slot is empty and someone awaits an activity
                // switch, that task is completed with this activity so the aggregator can take
                // over.
                if ((SupportFragmentManager.FindFragmentById(Resource.Id.main_contentFragment) == null) && (waa.ActivitySwitcher != null))
                {
                    waa.ActivitySwitcher.TrySetResult(this);
                    Log.Debug("* MainActivity OnCreate: Passing control to WAA.ActivitySwitcher");
                }
            }
        }

        public string DownloadsHelp
        {
            // Binding target only; the getter always returns null and the setter does the work.
            get { return null; }
            set
            {
                // Null or empty help text shows nothing.
                if (string.IsNullOrEmpty(value))
                    return;

                var taskManagerButton = FindViewById(Resource.Id.main_taskManagerButton);
                // The tooltip is shown for 5000, anchored bottom-left on the task-manager button,
                // and not awaited.
                TooltipHelper.ShowTooltip(value, taskManagerButton, GravityFlags.Bottom | GravityFlags.Left, 5000).AndDoNothing();
            }
        }

        // at 3.4.1 we're experiencing ambient errors escaping the touch event dispatcher.
        public bool DispatchBaseTouchEvent(MotionEvent ev)
        {
            // Runs the base dispatch directly, so the tap handling in the override further down is
            // not involved; any exception is logged, passed to the trace handler, and reported as
            // an unhandled event (false).
            try
            {
                return base.DispatchTouchEvent(ev);
            }
            catch (System.Exception e)
            {
                Log.Debug("MainActivity caught an exception while dispatching a Touch event.");
                Bootstrapper.WriteTraceHandler?.Invoke(e);
                return false;
            }
        }

        #endregion

        #region helpers: application loading

        private WorkflowAggregatorAndroid _workflowAggregator = null;

        private bool _disabledEverything = false;

        /// <summary>
        /// Displays a full-screen translucent semitransparent veil, preventing user from clicking anything.
        /// </summary>
        public void DisableEverything()
        {
            // The shield view blocks touches to the content below it while the spinner is visible.
            FindViewById(Resource.Id.main_shieldView).Visibility = ViewStates.Visible;
            FindViewById(Resource.Id.main_LoadingSpinner).Visibility = ViewStates.Visible;
            // The flag makes EnableEverything do nothing unless DisableEverything ran first; calls
            // do not nest, so one Enable clears any number of Disables.
            _disabledEverything = true;
        }

        /// <summary>
        /// (see DisableEverything()).
        /// </summary>
        public void EnableEverything()
        {
            if (_disabledEverything)
            {
                FindViewById(Resource.Id.main_shieldView).Visibility = ViewStates.Gone;
                FindViewById(Resource.Id.main_LoadingSpinner).Visibility = ViewStates.Gone;
                _disabledEverything = false;
            }

        }

        #endregion

        #region methods_override: language-locale & resources fix
        /// <summary>
        /// This is a workaround to set "wrapped" activity instance - missing in MvvmCross.
        /// </summary>
        /// <param name="base"></param>
        protected override void AttachBaseContext(Context @base)
        {
            // Wrapping the base context through MvvmCross connects this activity to that context,
            // so layouts inflated through it get MvvmCross binding support.
            base.AttachBaseContext(MvxContextWrapper.Wrap(@base, this));
        }

        // locale prior to configuration change. See OnConfigurationChanged().
        private Locale _startupLocale;

        /// <summary>
        /// Restarts application if locale is changed.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            // Locales are compared by their string form, for example en_US against de_DE; any
            // other handled change falls through doing nothing beyond the base call.
            if (!newConfig.Locale.ToString().Equals(_startupLocale.ToString()))
            {
                var mStartActivity = new Intent(ApplicationContext, typeof(SplashActivity));
                int mPendingIntentId = 0;
                // Request code 0 and no flags; the pending intent relaunches the splash screen in
                // a new process.
                PendingIntent mPendingIntent = PendingIntent.GetActivity(ApplicationContext, mPendingIntentId, mStartActivity, 0);
                AlarmManager mgr = (AlarmManager)GetSystemService(AlarmService);
                // The alarm fires on wall-clock time 1000 ms from now, which leaves time for the
                // process to exit first.
                mgr.Set(AlarmType.Rtc, JavaSystem.CurrentTimeMillis() + 1000, mPendingIntent);

                // The process ends at once, so the new locale takes effect only through the
                // relaunch scheduled above.
                JavaSystem.Exit(0);
            }
        }
        #endregion

        #region mvvmcross bindings

        public ShoppingCartHeader BindingShoppingCartHeader
        {
            // Write-only binding target: a non-null header replaces the navigation bar with a
            // shopping-cart title fragment, while null leaves the current bar in place.
            get { return null; }
            set
            {
                if (value != null)
                {
                    var shoppingCart = new ShoppingCartTitleFragment(value);
                    SetNavigation(shoppingCart);
                }
            }
        }

        public void SetNavigation([NotNull] NavigationBarModel model)
        {
            // Null returns silently even though the parameter is marked NotNull.
            if (model == null)
                return;

            // An empty item list is treated as a programming error and throws instead of showing
            // an empty bar.
            if (model.Items.Count == 0)
                throw new System.InvalidProgramException("Zero-item navigation bar!");

            // The model is already available, so it is wrapped in a completed task to fit the
            // fragment's asynchronous ModelTask; OnBackPressed later reads that task's Result.
            var navbar = new NavigationBarFragment(Task.FromResult(model));
            SetNavigation(navbar);
        }

        private void SetNavigation(Android.Support.V4.App.Fragment fragment)
        {
            using (var transaction = SupportFragmentManager.BeginTransaction())
            {
                // Replace removes any bar already in the navigation slot, so only one bar fragment
                // is there at a time; no transition animation is used.
                transaction.Replace(Resource.Id.main_navigationBar, fragment);
                transaction.SetTransition((int)global::Android.App.FragmentTransit.None);
                transaction.Commit();
            }
        }

        #endregion

        #region methods_implementation: activity lifecycle

        protected override void OnResume()
        {
            Log.Debug("* MainActivity OnResume");
            // Lets FFImageLoading resume work paused in OnPause.
            ImageService.Instance.SetExitTasksEarly(false);
            base.OnResume();
            // The layout listener is added here and removed in OnPause, so keyboard measuring only
            // runs while the activity is resumed.
            FindViewById(Android.Resource.Id.Content).ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        protected override void OnPostResume()
        {
            // Resetting Instance here makes the resumed activity the current one, even if another
            // instance was constructed later.
            Instance = this;
            base.OnPostResume();
            // TrySetResult lets the shown-task complete on the first resume and ignores later
            // resumes.
            WorkflowAggregator.MainActivityShownTask.TrySetResult(true);
            OnUIUnlocked();
        }

        /// <summary>
        /// Logo
        /// </summary>
        public string BindingLogo
        {
            get { return null; }
            set
            {
                // Both logo views get the same URL; the visibility check right after the call
                // hides _brandLogo when it still has no drawable.
                _brandLogo.SetUrlDrawable(value);
                _brandLogoFixed.SetUrlDrawable(value);
                _brandLogo.Visibility = _brandLogo.Drawable == null ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        /// <summary>
        /// CustomLogo (when no Brand is selected)
        /// </summary>
        public bool BindingCustomLogoVisible
        {
            // The placeholder getters on these Binding* properties only satisfy the binding; the
            // values shown live in the views.
            get { return true; }
            set
            {
                _brandCustomLogoFrame.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public string BindingCustomLogo
        {
            get { return string.Empty; }
            set
            {
                _brandCustomLogo.SetUrlDrawable(value);
            }
        }

        public int BindingCustomLogoHeight
        {
            get { return 0; }
            set
            {
                // The height is capped at 48 dp before conversion to pixels; for example, 60
                // becomes 48 dp and 30 stays 30 dp.
                _brandCustomLogo.LayoutParameters.Height = ViewHelper.DpToPx(Math.Min(value, 48));
            }
        }


        /// <summary>
        /// Sublogo related
        /// </summary>
        public string BindingSubLogo
        {
            get { return string.Empty; }
            set
            {
                _brandSubLogo.SetUrlDrawable(value);
            }
        }

        public bool BindingBrandEnabled
        {
            // Unlike the other binding targets, this getter reads the live value back from the
            // presenter.
            get { return ((UserMenuPresenter)BindingContext.DataContext).BrandComboboxEnabled; }
            set
            {
                BrandButton.Enabled = value;
                // A disabled brand button keeps its icon visible but dimmed to 35% opacity.
                _brandButtonIcon.Alpha = value ? 1.0f : 0.35f;
            }
        }

        #endregion

        #region methods_implementation: View.IOnClickListener

        /// <summary>
        /// Implementation of View.IOnClickListener.
        /// </summary>
        /// <param name="v"></param>
        public void OnClick(View v)
        {
            // Dispatches on the id of the clicked view; this listener is registered on the user,
            // notifications and task-manager buttons in OnCreate.
            switch (v.Id)
            {
                case Resource.Id.main_userButton:
                    {
                        var presenter = Bootstrapper.Container.Resolve<UserMenuPresenter>();
                        // Menu items are fetched fresh from the presenter on each click, then
                        // adjusted for the current fragment before display.
                        var parameters = presenter.GetItems();
                        ShowPopupUserMenu(parameters, v);
                    }
                    break;

                case Resource.Id.main_activityNotificationsImageButton:
                    Bootstrapper.Container.Resolve<IWorkflowAggregator>().ShowUserNotifications();
                    break;
                case Resource.Id.main_taskManagerButton:
                {
                    ActivityHeaderViewModel activityViewModel =
                        Bootstrapper.Container.Resolve<UserMenuPresenter>().ActivityHeaderViewModel;
                    // The view model's command runs first, then the aggregator shows the task
                    // manager with the view model's TaskManagerViewModel.
                    activityViewModel.ShowTaskManagerCommand.Execute(null);
                    Bootstrapper.Container.Resolve<IWorkflowAggregator>().ShowTaskManager(activityViewModel.TaskManagerViewModel);
                    break;
                }
            }
        }

        #endregion

        #region keyboard support

        public async void OnGlobalLayout()
        {
            // The 300 ms delay measures after the layout change has settled; since the method is
            // async void, any exception after the await is not returned to a caller.
            await Task.Delay(300);
            var rootView = Window.DecorView;
            var visibleDisplayFrame = new global::Android.Graphics.Rect();
            var windowVisibleDisplayFrame = new global::Android.Graphics.Rect();
            // Keyboard height is the gap between the decor view's visible bottom and the window's
            // visible bottom; for example, 1920 minus 1100 gives 820 px.
            rootView.GetGlobalVisibleRect(visibleDisplayFrame);
            rootView.GetWindowVisibleDisplayFrame(windowVisibleDisplayFrame);
            var location = new int[2];
            rootView.GetLocationOnScreen(location);
            // The pan distance is the negated screen Y of the decor view, so a window pushed up to
            // Y = -200 reports 200.
            OnKeyboardStateChanged(
                visibleDisplayFrame.Bottom - windowVisibleDisplayFrame.Bottom,
                -location[1]
                );
        }

        #endregion

        #region BackHandler
        public override void OnBackPressed()
        {
            // delegate dialog back press handling
            if (FindViewById<NonFragmentDialogLayout>(Resource.Id.main_nonFragmentDialogContainer).HandleBackPress())
            {
                return;
            }

            // delegate navigation-bar-specific back press handling
            var navbarfrag = SupportFragmentManager.FindFragmentById(Resource.Id.main_navigationBar) as NavigationBarFragment;

            var waa = Bootstrapper.Container.Resolve<WorkflowAggregatorAndroid>();

            var shoppingCart = waa.CurrentFragment as ShoppingCartFragment;

            // AssemblyViewFragment implements IMvxBindingContextOwner - host their handling, dumbly bounce to home screen
            var assemblyView = waa.CurrentFragment as AssemblyViewFragment;
            //this is corerctly on start screen we don't want to show start screen and create a loop!
            if (waa.CurrentFragment is StartScreenFragment)
            {
                // On the start screen the task is sent to the background instead of showing the
                // start screen again.
                MoveTaskToBack(true);
            }

            // assemblyview fuks things up big times - this brings things to a sane state
            else if (
            (assemblyView != null) && 
            (assemblyView.ModelTask.Status == TaskStatus.RanToCompletion)
            )
            {
                // Once an assembly view's model has loaded, back always returns to the start
                // screen.
                waa.ShowStartScreen(true).AndDoNothing();
            }

            // fragment-driven navigation bar back press handling (wtf): workflow pages implement navigation bar BACK via a property of model
            else if (navbarfrag != null && 
                     navbarfrag.ModelTask.Status == TaskStatus.RanToCompletion) // Usually not a case, ModelTask is set before the global model bind completes, and the latter can last for an undetermined amount of time.
            {
                // A navigation bar whose model is loaded moves back only when the model shows
                // back/forward and back is active; otherwise it falls back to the start screen.
                if (navbarfrag.ModelTask.Result != null && navbarfrag.ModelTask.Result.ShowBackAndForward && navbarfrag.ModelTask.Result.IsBackActive)
                {
                    navbarfrag.ModelTask.Result.BackPressed();
                }
                else
                    waa.ShowStartScreen(true).AndDoNothing();
            }
            else if (shoppingCart != null && shoppingCart.ModelTask.Status == TaskStatus.RanToCompletion)
            {
                // A loaded shopping cart handles back as a click on its return-to-cart-manager
                // button.
                shoppingCart.ModelTask.Result.ReturnToCartMgrButton.Click();
            }
            // app-wide back press handling: if back is pressed and no interesting handlers responded, bounce once to home screen, consume all pressed afterwards causing app to close due to lack of handlers
            else if (_backPressesSuppressed >= 1)
            {
                waa.ShowStartScreen(true).AndDoNothing();
            }
            else
            {
                // The first press that no handler took is swallowed without resetting, so the next
                // such press reaches the start-screen branch above.
                _backPressesSuppressed++;
                return;
            }

            // Reached by every branch except the swallowed press, so the counter restarts after
            // any handled press.
            _backPressesSuppressed = 0;
        }
        #endregion

        #region keyboard
        /// <summary>
        /// Immutable snapshot of one keyboard measurement in pixels; ToString gives the short form
        /// used in the debug log.
        /// </summary>
        public class KeyboardStateEventArgs : System.EventArgs
        {
            public KeyboardStateEventArgs(int keyboardHeight, int activityPanDistance)
            {
                KeyboardHeight = keyboardHeight;
                ActivityPanDistance = activityPanDistance;
            }

            public int KeyboardHeight { get; private set; }

            public int ActivityPanDistance { get; private set; }

            public override string ToString()
            {
                return string.Format("[KH={0}, APD={1}]", KeyboardHeight, ActivityPanDistance);
            }
        }

        /// <summary>
        /// Raised from OnKeyboardStateChanged only when the measured geometry differs from the last
        /// one raised.
        /// </summary>
        public event EventHandler<KeyboardStateEventArgs> KeyboardStateChanged;
        #endregion

        protected override void OnPause()
        {
            Log.Debug("* MainActivity OnPause");
            // Tells FFImageLoading to stop pending work early while the activity is not in the
            // foreground.
            ImageService.Instance.SetExitTasksEarly(true);
            base.OnPause();
            FindViewById(Android.Resource.Id.Content).ViewTreeObserver.RemoveGlobalOnLayoutListener(this);
            // UILocked is raised after the base pause and after the layout listener is removed.
            OnUILocked();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // While _isResumed is true, OnDestroy only clears it and skips the fragment and
            // session teardown below.
            if (_isResumed)
            {
                _isResumed = false;
                return;
            }

            // Fix crash related to OnPause using the modern Android BeginTransaction's in this class
            var waa = Bootstrapper.Container.Resolve<WorkflowAggregatorAndroid>();
            // The current fragment is detached from the aggregator's tracking and CurrentFragment
            // is set to null, so no later code uses it.
            SupportFragmentManager
                .BeginTransaction()
                .Remove((Android.Support.V4.App.Fragment)waa.CurrentFragment);
            waa.CurrentFragment = null;

            // A configuration-change destroy only logs; any other destroy closes the presentation
            // controller as well.
            if (IsChangingConfigurations)
                Log.Debug("* MainActivity OnDestroy - changing configurations, restarting");
            else
            {
                Log.Debug("* MainActivity OnDestroy - seems serious, goodbye server!");
                //Server and App need to be closed in order to force android to restart the Activity
                //in case we don't it will not allow to restart until the App processes count reaches zero
                ((PresentationController)_workflowAggregator.PresentationController).Close(); 
            }
            // UIDestroyed is raised on every path that gets past the _isResumed check.
            OnUIDestroyed();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            // Permission results go only to PermissionManager, keyed by request code; the base
            // implementation is not called.
            PermissionManager.OnRequestPermissionResult(requestCode, grantResults);
        }

        private void ShowPopupUserMenu(List<TaskPanelSubmenuItem> items, View view)
        {
            // Items are adjusted in place before the popup is built.
            TransformUserMenuForCurrentFragment(items);
            PopupWindow = new PopupTaskWindow(this);
            // The popup is six button widths wide and shifted five widths left, so its right edge
            // lines up with the button's; for a 48 px button it is 288 px wide and moved 240 px
            // left.
            PopupWindow.Init(view.Width * 6, ViewGroup.LayoutParams.WrapContent, items, false);
            // The vertical offset of minus the button height lifts the drop-down so its top lines
            // up with the button's top.
            PopupWindow.ShowAsDropDown(view, view.Width * -5, -view.Height);
        }

        // It would be better to pass this session related info to Menu Presenter and do transformation there
        private void TransformUserMenuForCurrentFragment(IEnumerable<TaskPanelSubmenuItem> items)
        {
            // Any NullReferenceException while checking the cart is swallowed, and the menu is
            // shown without changes.
            try
            {
                ShoppingCartFragment fragment = Bootstrapper.Container.Resolve<WorkflowAggregatorAndroid>().CurrentFragment as ShoppingCartFragment;

                // While the cart's model or its order-details task is still running, the first
                // item whose title equals the localized LogOut text is disabled.
                if (fragment != null && (!fragment.ModelTask.IsCompleted || !fragment.ModelTask.Result.OrderDetails.ExecuteAsyncTask.IsCompleted))
                {
                    foreach (var taskPanelSubmenuItem in items)
                    {
                        if (taskPanelSubmenuItem.Title == MiviNor.Common.ClientLocalizableResources.Resource.LogOut)
                        {
                            taskPanelSubmenuItem.Disabled = true;
                            break;
                        }
                    }
                }
            }
            catch (NullReferenceException)
            {

            }
        }

        // User Menu Popup
        protected PopupTaskWindow PopupWindow { get; set; }

        // ReSharper disable InconsistentNaming
        private float _touchDownX = 0.0f;
        /// <summary>
        /// Screen position of the last Down event, compared with the Up position to tell a tap from
        /// a drag.
        /// </summary>
        private float _touchDownY = 0.0f;
        /// <summary>
        /// Holds a squared pixel distance, not a plain dp value, once TapTolerance has computed it.
        /// </summary>
        private float _tapTolerance; // dps

        private float TapTolerance
        {
            get
            {
                // delayed initialization
                if (_tapTolerance < 1.0f)
                {
                    // 7 dp is converted to pixels and squared so it compares directly with
                    // dx²+dy²; at density 2 this gives 14 px and a tolerance of 196.
                    var tt = ViewHelper.DpToPx(7); // average touch height, any PHYSICAL device has some tolerance to touch moves
                    _tapTolerance = tt * tt;
                }
                return _tapTolerance;
            }
        }

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // Only Down and Up are examined; every other action goes straight to base dispatch.
            if (ev.Action == MotionEventActions.Down)
            {
                _touchDownX = ev.GetX();
                _touchDownY = ev.GetY();
            }
            if (ev.Action == MotionEventActions.Up)
            {
                var dx = ev.GetX() - _touchDownX;
                var dy = ev.GetY() - _touchDownY;
                // An Up within the tolerance counts as a tap and goes through the focus-revoking
                // dispatch with the input method manager, which can take focus from the active
                // field; larger moves dispatch normally.
                if (dx * dx + dy * dy < TapTolerance) // reduced unwanted sensitivity
                    return this.DispatchTouchEventRevokingFocusIfNeeded((InputMethodManager)GetSystemService(InputMethodService), ev);
            }
            return base.DispatchTouchEvent(ev);
        }

        // ReSharper restore InconsistentNaming

        protected virtual void OnKeyboardStateChanged(int keyboardHeight, int activityPanDistance)
        {
            // The first measurement always passes; later ones are raised only if height or pan
            // distance changed.
            if (_lastKeyboardState != null &&
                (_lastKeyboardState.KeyboardHeight == keyboardHeight && _lastKeyboardState.ActivityPanDistance == activityPanDistance))
                return;
            Log.Debug("MainActivity.OnKeyboardStateChanged kH={0} aPD={1} lKS={2}", keyboardHeight, activityPanDistance, _lastKeyboardState == null ? "null" : _lastKeyboardState.ToString());
            _lastKeyboardState = new KeyboardStateEventArgs(keyboardHeight, activityPanDistance);
            // The handler is copied to a local before the null check, so a concurrent unsubscribe
            // cannot null it between check and call.
            var eh = KeyboardStateChanged;
            if (eh != null) eh(this, _lastKeyboardState);
        }

        /// <summary>
        /// Set in OnCreate and targeted by the Visible and Click bindings and by
        /// BindingBrandEnabled.
        /// </summary>
        public View BrandButton { get; set; }

        /// <summary>
        /// pseudo-public interface for IMvxBindingContextOwner
        /// stinky but required by MvvmCross framework
        /// </summary>
        /// <value>The binding context.</value>
        public IMvxBindingContext BindingContext { get; set; }


        #region StartActivityForResults

        public void StartActivityForResultEx(Intent intent, Action<Result, Intent> handler)
        {
            // The same lock guards the handler table against OnActivityResult while a new code is
            // chosen.
            lock (_handlers)
            {
                // The next request code is one above the largest pending code, or 1 when none is
                // pending; with codes 1 and 3 pending, the next is 4, and codes restart at 1 once
                // every result has come in.
                int rc = _handlers.Keys.Count == 0 ? 1 : _handlers.Keys.Max() + 1;
                _handlers.Add(rc, handler);
                StartActivityForResult(intent, rc);
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            lock (_handlers)
            {
                Action<Result, Intent> h;
                if (_handlers.TryGetValue(requestCode, out h))
                {
                    // The handler is removed before it runs, so each one runs at most once; it
                    // runs inside the lock, which is reentrant, so the same thread can start
                    // another activity from it.
                    _handlers.Remove(requestCode);
                    h(resultCode, data);
                }
                else
                    base.OnActivityResult(requestCode, resultCode, data);
            }
        }

        

        /// <summary>
        /// UILocked is raised from OnPause, UIUnlocked from OnPostResume, and UIDestroyed from
        /// OnDestroy.
        /// </summary>
        public event EventHandler UILocked;

        public event EventHandler UIUnlocked;

        public event EventHandler UIDestroyed;

        protected virtual void OnUILocked()
        {
            var eh = UILocked;
            eh?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnUIUnlocked()
        {
            var eh = UIUnlocked;
            eh?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnUIDestroyed()
        {
            var eh = UIDestroyed;
            eh?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region ENABLE SCREEN ROTATION IN MainActivity
        public bool IsUILocked
        {
            get
            {
                // Exposes the base class's StateLocked flag read-only.
                return StateLocked;
            }
        }
        #endregion
    }
}
