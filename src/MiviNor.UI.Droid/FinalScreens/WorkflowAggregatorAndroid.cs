/*
 * Turns the shared workflow's screen, popup, loading, e-mail, URL and restart requests into
 * Android fragments, dialogs and intents. Full-screen content goes through
 * UpdateContentWithNavBar, which swaps the main fragment container and adds the bottom task bar
 * the first time. Popups go through ShowPopup as support DialogFragments on whatever activity is
 * current. Loading indicators share one ProgressDialog slot behind a lock, so back-to-back tasks
 * can reuse a dialog instead of flashing a new one, and an optional message-box guard can hold
 * loading back until open message boxes finish. Calls that need MainActivity wait on
 * MainActivityShownTask or ActivitySwitcher, which this class awaits but never completes itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Support.V4.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using MiviNor.CommonMobile;
using static MiviNor.CommonMobile.EventAggregator;
using MiviNor.CommonMobile.Events;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using static MiviNor.CommonMobile.Logger;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.About;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.BrandChoosing;
using MiviNor.CommonMobile.Presenters.CustomTools;
using MiviNor.CommonMobile.Presenters.ECommerce;
using MiviNor.CommonMobile.Presenters.FeedsAndSpeeds;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.Machines;
using MiviNor.CommonMobile.Presenters.MyShop;
using MiviNor.CommonMobile.Presenters.MyTools;
using MiviNor.CommonMobile.Presenters.MyWorkholdings;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.QuickSearch;
using MiviNor.CommonMobile.Presenters.StartScreen;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using static MiviNor.CommonMobile.Presenters.ToolAdvisor.FeaturePagePresenter;
using static MiviNor.CommonMobile.Presenters.ToolAdvisor.FeatureSequencePagePresenter;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.CommonMobile.Presenters.TreeView.RankResults;
using MiviNor.CommonMobile.Presenters.User;
using static MiviNor.CommonMobile.Presenters.User.InventorySystemPresenter;
using static MiviNor.CommonMobile.Presenters.User.PurchasingAccountsPresenter;
using static MiviNor.CommonMobile.Presenters.User.UserSettingsPresenter;
using static MiviNor.CommonMobile.Presenters.User.WorkgroupPresenter;
using MiviNor.CommonMobile.Presenters.UserLogin;
using MiviNor.UI.Droid.FinalScreens.AssemblyView;
using MiviNor.UI.Droid.FinalScreens.CustomTools;
using MiviNor.UI.Droid.FinalScreens.ECommerce;
using MiviNor.UI.Droid.FinalScreens.ErrorScreen;
using MiviNor.UI.Droid.FinalScreens.FeedsAndSpeeds;
using MiviNor.UI.Droid.FinalScreens.Inventory;
using MiviNor.UI.Droid.FinalScreens.Jobs;
using MiviNor.UI.Droid.FinalScreens.Jobs.Materials;
using MiviNor.UI.Droid.FinalScreens.Machines;
using MiviNor.UI.Droid.FinalScreens.MessagingCenter;
using MiviNor.UI.Droid.FinalScreens.MyTools;
using MiviNor.UI.Droid.FinalScreens.ProductView;
using MiviNor.UI.Droid.FinalScreens.QuickSearch;
using MiviNor.UI.Droid.FinalScreens.Splash;
using MiviNor.UI.Droid.FinalScreens.StartScreen;
using MiviNor.UI.Droid.FinalScreens.TreeView;
using MiviNor.UI.Droid.FinalScreens.ToolAdvisor;
using MiviNor.UI.Droid.FinalScreens.UserAgreement;
using MiviNor.UI.Droid.FinalScreens.UserPreferences;
using MiviNor.UI.Droid.Infrastructure;
using static MiviNor.UI.Droid.Infrastructure.TabbedFragment;

using Object = Java.Lang.Object;
using Thread = Java.Lang.Thread;
using System.ComponentModel;
using MiviNor.UI.Droid.FragmentModels;

namespace MiviNor.UI.Droid.FinalScreens
{
    /// <summary>
    /// Hands the IoC container to the base class and hooks navigation-bar events as soon as it is
    /// constructed, so the hook lasts as long as the instance.
    /// </summary>
    public class WorkflowAggregatorAndroid : WorkflowAggregatorBase
    {
        /// <summary>
        /// Set by ShowStartScreen just before it launches MainActivity; ShowStartScreen then awaits
        /// this source's Task, so it stays suspended until that source is given a result.
        /// </summary>
        public TaskCompletionSource<Activity> ActivitySwitcher;
        /// <summary>
        /// The fragment most recently placed in the main container by UpdateContentWithNavBar, or
        /// null before the first such swap. ShowNotificationScreen uses null to choose a dialog
        /// over a full screen. The assembly-view checks read it to reach the live viewer.
        /// </summary>
        public Infrastructure.FragmentBase CurrentFragment { get; set; }

        /// <summary>
        /// StartLoading and ShowSignInPopup chain onto this task when MainActivity is not up yet;
        /// nothing in this class completes it.
        /// </summary>
        public TaskCompletionSource<bool> MainActivityShownTask =
            new TaskCompletionSource<bool>();

        /// <summary>
        /// Counts content swaps so an explicit garbage collection runs on every fifth one, after
        /// which it starts again at zero.
        /// </summary>
        private int _updateScreenCounter;
        /// <summary>
        /// A progress dialog whose task has finished but which is kept on screen briefly so the
        /// next loading call can take it over. It is only read or written under
        /// _reusableDialogLock.
        /// </summary>
        private ProgressDialog _reusableProgressDialog;
        /// <summary>
        /// The finished task that parked _reusableProgressDialog; LingerAndHideDialog compares both
        /// fields to decide whether its own dialog is still the parked one.
        /// </summary>
        private Task _reusableProgressDialogTask;
        /// <summary>
        /// The single active guard, or null when message-box tasks are not being tracked;
        /// MessageBoxGuardImpl sets and clears it.
        /// </summary>
        private MessageBoxGuardImpl _messageBoxGuard;
        private readonly object _reusableDialogLock = new object();

        public WorkflowAggregatorAndroid(TinyIoC.IIocContainer container) : base(container)
        {
            SubscribeToEvents();
        }

        public override void ShowAddOrderItemFreeform(Client.Infrastructure.View_Models.Order.AddFreeformItemViewModel addOrderItemFreeform)
        {
            // The fragment takes a Task of its model, so a ready model is wrapped in an already
            // completed task; screens such as the shopping cart instead get a task that may still
            // be running.
            ShowPopup(new ECommerce.AddFreeformItemFragment(
                Task.FromResult(addOrderItemFreeform)));
        }


        /// <summary>
        /// Declared async void, so the caller cannot await it and nothing it throws reaches the
        /// caller. The permission check runs first; if it is refused, only a toast appears and no
        /// task manager opens.
        /// </summary>
        public override async void ShowTaskManager(Client.Infrastructure.View_Models.Tasks.TaskManagerViewModel taskManager)
        {
            if (!await PermissionManager.AssertWritePermission(MainApplication.Instance.Activity))
            {
                Toast.MakeText(MainApplication.Instance.Activity, Common.ClientLocalizableResources.Resource.DownloadError, ToastLength.Long).Show(); 
                return; 
            }
            
            ShowPopup(new TaskManager.TaskManagerFragment(taskManager));
        }


        public override void ShowListFreeFormConnections(MiviNor.MobilePresenters.Presenters.AssemblyView.ListFreeFormConnectionsMobileViewModel viewModel)
        {
            ShowPopup(new AssemblyView.ListFreeFormConnectionsFragment(viewModel));
        }


        /// <summary>
        /// Same permission check as ShowTaskManager, but the result is returned so the caller can
        /// decide what to do; the toast is shown only on refusal.
        /// </summary>
        public override async Task<bool> RequestFileWritePermission()
        {
            var canWrite = await PermissionManager.AssertWritePermission(MainApplication.Instance.Activity);
            if (!canWrite)
        {
                Toast.MakeText(MainApplication.Instance.Activity, Common.ClientLocalizableResources.Resource.DownloadError, ToastLength.Long).Show();
            }
            return canWrite;
        }

        protected override void ShowCustomToolAssembliesPopupMessage(CustomToolAssembliesMobileViewModel customToolAssembliesMobileViewModel)
        {
            ShowPopup(new SpreadsheetResultsDialog(Task.FromResult(customToolAssembliesMobileViewModel)));
        }

        public override void ShowResultDisplay(Client.Infrastructure.View_Models.Message.ResultDisplayViewModel viewModel)
        {
            ShowPopup(new ResultDisplayFragment(viewModel));
        }

        /// <summary>
        /// Picks the host from the current activity: inline on the splash screen, as a popup over
        /// MainActivity, or, with neither activity present, accepted straight away through
        /// viewModel.Ok() without showing anything.
        /// </summary>
        public override void ShowDisclaimer(UserAgreementViewModel viewModel)
        {
            var splashActivity = MainApplication.Instance.Activity as SplashActivity;
            var mainActivity = MainApplication.Instance.Activity as MainActivity;
            if (splashActivity != null)
            {
                splashActivity.ShowFragment(viewModel);
            }
            else if (mainActivity != null)
            {
                ShowPopup(new LicenseFragment(viewModel));
            }
            else
            {
                viewModel.Ok();
            }
        }

        public override void ShowBrandChoosingScreen(CatalogSearchListMobileViewModel viewModel)
        {
            // The base handling runs before the screen is chosen, so it happens whether the list
            // appears on the splash screen or as a popup.
            base.ShowBrandChoosingScreen(viewModel);
            var splashActivity = MainApplication.Instance.Activity as SplashActivity;
            if (splashActivity != null)
            {
                splashActivity.ShowFragment(viewModel);
            }
            else
            {
                // Outside the splash screen the list is a popup tagged with the Launch caller.
                ShowPopup(
                    new BrandChoosingFragment(viewModel)
                    {
                        Caller = BrandChoiceCaller.Launch
                    });
            }
        }

        public override void OpenDownloadedFile(string file)
        {
            // Uses MainActivity.Instance rather than the current activity, so these two calls
            // depend on MainActivity existing.
            ApplicationHelper.OpenDownloadedFile(MainActivity.Instance, file);
        }

        public override void ShareDownloadedFile(string file)
        {
            ApplicationHelper.ShareDownloadedFile(MainActivity.Instance, file);
        }

        public override void ShowEditMachine(CommonMobile.Presenters.Machines.EditMachineViewModel editMachineViewModel)
        {
            // Machine editing replaces the main content instead of opening as a popup.
            UpdateContentWithNavBar(() => new MachineEditFragment(Task.FromResult(editMachineViewModel)));
        }

        protected override void ShowSelectSoldToShipToAccount(SelectSoldToShipToAccountMobileViewModel viewModel)
        {
            ShowPopup(new SelectSoldToShipToAccountFragment(viewModel));
        }

        public override void ShowRequestCustomToolDialog(MobilePresenters.Presenters.CustomTools.RequestCustomToolMobileViewModel requestCustomToolViewModel)
        {
            ShowPopup(new RequestCustomToolsFragment(Task.FromResult(requestCustomToolViewModel)));
        }

        public override void ShowCustomToolsWebUi(Client.Infrastructure.View_Models.Search.CustomToolsViewModel customToolsViewModel)
        {
            // This fragment is shown through its own Show method with MainActivity as host, so it
            // skips ShowPopup's null-activity check and SafelyAccessUi.
            var fragment = new CustomTools.CustomToolsFragment(
                MainActivity.Instance,
                Task.FromResult(customToolsViewModel));
            fragment.Show();
        }

        protected override void ShowMyToolDetails(Client.Infrastructure.Assemblies.ToolAssemblyDetailViewModel myToolDetailViewModel)
        {
            ShowPopup(new MyToolDetailFragment(Task.FromResult(myToolDetailViewModel)));
        }

        protected override void ShowExportJobPopup(MobilePresenters.Presenters.Jobs.ExportContainerMobileViewModel containerMobileViewModel)
        {
            ShowPopup(new ExportDialogFragment(Task.FromResult(containerMobileViewModel)));
        }

        protected override void ShowAddToolToDialog(CommonMobile.Presenters.MyTools.IAddToolToMobileViewModel addToolToViewModel)
        {
            ShowPopup(new AddToolToFragment(Task.FromResult(addToolToViewModel)));
        }

        /// <summary>
        /// Besides hiding the splash fragment, this widens the thread pool and HTTP connection
        /// limit once at startup.
        /// </summary>
        public override void ShowSplashScreen()
        {
            // Adjust the amount of threads for higher concurrency and start task quicker
            ThreadPool.GetMaxThreads(out var wt, out var ct);
            // Math.Max means limits are only ever raised, never lowered. For example, a reported
            // worker maximum of 200 becomes 400, while a larger one stays as it is. Minimums
            // become at least 6 worker and 4 I/O threads.
            ThreadPool.GetMinThreads(out var wtMin, out var ctMin);
            Log.Debug($"Max threads: {wt} {ct}");
            Log.Debug($"Min threads: {wtMin} {ctMin}");
            ThreadPool.SetMaxThreads(Math.Max(400, wt), Math.Max(100, ct));
            ThreadPool.SetMinThreads(Math.Max(6, wtMin), Math.Max(4, ctMin));
            // Read back after setting so the log shows the limits the runtime actually holds, not
            // just the requested ones.
            ThreadPool.GetMaxThreads(out wt, out ct);
            ThreadPool.GetMinThreads(out wtMin, out ctMin);
            Log.Debug($"Max threads set to: {wt} {ct}");
            Log.Debug($"Min threads set to: {wtMin} {ctMin}");

            // Allows up to 16 concurrent connections per endpoint for connections managed through
            // ServicePointManager.
            System.Net.ServicePointManager.DefaultConnectionLimit = 16;
            Log.Debug($"ServicePointManager.DefaultConnectionLimit set to: {System.Net.ServicePointManager.DefaultConnectionLimit}");

            // Hiding only works while the splash activity is current; otherwise the call is just
            // logged.
            var splashActivity = MainApplication.Instance.Activity as SplashActivity;
            if (splashActivity != null)
            {
                splashActivity.HideFragment();
            }
            else
            {
                Log.Debug("* WorkflowAggregatorAndroid ShowSplashScreen: Did not find SplashActivity!");
            }
        }

        public override void ShowFeaturePageScreen(CommonMobile.Presenters.ToolAdvisor.FeaturePagePresenter.Model model)
        {
            UpdateContentWithNavBar(() => new FeaturePageFragment(model));
        }

        public override void ShowSequencePageScreen(CommonMobile.Presenters.ToolAdvisor.FeatureSequencePagePresenter.Model model)
        {
            UpdateContentWithNavBar(() => new MachiningSequenceFragment(model));
        }

        /// <summary>
        /// The dialog is dismissed once LoginOpenedTask completes in any state, since ContinueWith
        /// without options runs on success, fault or cancel. The same task is returned so the
        /// caller resumes at that moment.
        /// </summary>
        protected override Task<bool> ShowPaymentAccountSignInPopup(MobilePresenters.Presenters.ECommerce.PaymentAccountSignInPresenter.Model model)
        {
            var dialog = new PaymentAccountDialog(model);
            ShowPopup(dialog);
            model.LoginOpenedTask
                .ContinueWith(task => { dialog.Dismiss(); });

            return model.LoginOpenedTask;
        }

        protected override void ShowSelectPurchasingAccount(Client.Infrastructure.View_Models.Order.SelectPurchasingAccountTypeViewModel viewModel)
        {
            // Shown and then left alone; the dialog and its view model are responsible for closing
            // it.
            var dialog = new SelectPurchasingAccountDialog(viewModel);
            ShowPopup(dialog);
        }

        protected override void ShowNoOrderShoppingCart(NoOrderShoppingCartMobileViewModel viewModel)
        {
            UpdateContentWithNavBar(() => new NoOrderShoppingCartFragment(viewModel));
        }

        public override void ShowSelectAccountType(Client.Infrastructure.View_Models.Order.AccountTypeViewModel accountTypeViewModel)
        {
            ShowPopup(new AccountTypeFragment(accountTypeViewModel));
        }

        public override void ShowRequestQuoteWithoutSoltetor(RequestQuoteWithoutSoltetorMobileViewModel viewModel)
        {
            UpdateContentWithNavBar(() => new RequestQuoteFromDistributorFragment(viewModel));
        }

        public override void ShowProceedToCheckout(ProceedToCheckoutMobileViewModel viewModel)
        {
            UpdateContentWithNavBar(() => new ProceedToCheckoutFragment(viewModel));
        }

        protected override void ShowUserNotifications(MobilePresenters.Presenters.User.MessagingCenter.UserMessagingCenterPresenter.Model model)
        {
            var dialog = new MessagingCenterDialog(model);
            ShowPopup(dialog);
        }

        /// <summary>
        /// The dialog is built on the calling thread but shown on the UI thread; its Result task is
        /// returned at once so the caller can await the user's answer from any thread.
        /// </summary>
        public override Task<ProxyAuthenticationResult> RequireProxyAuthentication(string message)
        {
            var dialog = new MiviNor.UI.Droid.FinalScreens.UserPreferences.ProxyAuthenticationDialog(message);
            InvokeOnUiThread(() => { dialog.Show(); });
            return dialog.Result;
        }
        
        /// <summary>
        /// Completes the source with true when OK is pressed and with false when the dialog closes
        /// any other way.
        /// </summary>
        protected override void ShowIncompleteAssemblyView(TaskCompletionSource<bool?> taskCompletionSource)
        {
            var inflater = LayoutInflater.From(MainApplication.Instance.Activity);
            // Built with LayoutInflater and AlertDialog on the current activity, not through
            // ShowPopup, so it is not a DialogFragment.
            var view = inflater.Inflate(Resource.Layout.AssemblyView_IncompleteWartApp, null);
            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = Common.ClientLocalizableResources.Resource.AssemblyIncomplete;
            var builder = new AlertDialog.Builder(MainApplication.Instance.Activity);
            builder
                .SetView(view)
                .SetTitle(Common.ClientLocalizableResources.Resource.Warning)
                .SetPositiveButton(Common.ClientLocalizableResources.Resource.OK, (o, arg) => taskCompletionSource.SetResult(true));

            var dialog = builder.Create();

            dialog.DismissEvent += (s, e) =>
            {
                // Pressing OK also dismisses the dialog, so DismissEvent fires after
                // SetResult(true). Without this check a second SetResult would throw
                // InvalidOperationException.
                if (!taskCompletionSource.Task.IsCompleted)
                    taskCompletionSource.SetResult(false);
            };
            dialog.Show();
        }

        protected override void ShowOrderDetailsPopupScreen(MobilePresenters.Presenters.ECommerce.ShoppingCartPresenter.Model model)
        {
            ShowPopup(new ShoppingCartFragment(Task.FromResult(model), isPopup: true));
        }

        public override void ShowSessionExpiredPopup(TaskCompletionSource<bool> taskCompletion)
        {
            // With no application instance there is no activity to host a dialog, so the request
            // is answered false at once.
            if (MainApplication.Instance == null)
            {
                taskCompletion.SetResult(false);
                return;
            }
            var builder = new AlertDialog.Builder(MainApplication.Instance.Activity);
            builder.SetMessage(Common.ClientLocalizableResources.Resource.PressContinueToRelogin)
                .SetTitle(Common.ClientLocalizableResources.Resource.SessionExpiredOrEnded)
                .SetPositiveButton(Common.ClientLocalizableResources.Resource.Continue, (o, arg) => taskCompletion.SetResult(true));

            var dialog = builder.Create();

            // As in ShowIncompleteAssemblyView, Continue sets true and also dismisses; the check
            // stops the dismiss handler from setting a second result, so any other close yields
            // false.
            dialog.DismissEvent += (s, e) =>
            {
                if (!taskCompletion.Task.IsCompleted)
                    taskCompletion.SetResult(false);
            };
            dialog.Show();
        }

        protected override void ShowShoppingCart(Task<MobilePresenters.Presenters.ECommerce.ShoppingCartPresenter.Model> model, string loadingShoppingCart)
        {
            // The fragment gets the still-loading model task and is responsible for waiting on it.
            UpdateContentWithNavBar(() => new ShoppingCartFragment(model));
        }

        public override void ShowTreeScreen(TreeViewUIModel model)
        {
            UpdateContentWithNavBar(() => new TreeViewFragment(model));
        }

        /// <summary>
        /// Silently does nothing when there is no current activity. The fragment has already been
        /// built by the caller even then.
        /// </summary>
        private void ShowPopup(Android.Support.V4.App.DialogFragment dialogFragment)
        {
            var activity = MainApplication.Instance.Activity;
            // The show call passes a null tag, so the fragment manager cannot look up these popups
            // by tag.
            activity?.SafelyAccessUi(
                () => dialogFragment.Show(activity.SupportFragmentManager, null));
        }

        /// <summary>
        /// Makes a new main screen. It hides the keyboard, hides the assembly viewer, builds the
        /// fragment on the calling thread, then on the UI side sets enablement, swaps the
        /// container, adds the task bar if it is missing, commits, and records CurrentFragment.
        /// </summary>
        private void UpdateContentWithNavBar<T>(Func<T> createFragment) where T : Infrastructure.FragmentBase
        {
            // Runs before the UI dispatch and goes through MainActivity.Instance, so MainActivity
            // must exist when this is called.
            var inputManager = (InputMethodManager) MainActivity.Instance.GetSystemService(Context.InputMethodService);
            inputManager.HideSoftInputFromWindow(
                ((Activity) MainActivity.Instance).FindViewById(Android.Resource.Id.Content).WindowToken, 0);

            // The outgoing assembly viewer's frame is hidden before the swap so it does not stay
            // visible over the new content.
            if (CurrentFragment is AssemblyViewFragment currentAssembly)
                currentAssembly.ViewerFrameVisible = false;

            // The factory runs here, on the caller's thread, not inside the UI callback.
            var fragment = createFragment();

            MainActivity.Instance.SafelyAccessUi(() =>
            {
                // A missing user counts as a guest, so the UI stays disabled until a signed-in
                // user is present and no startup error has been shown.
                if (_startupExceptionShown || (User?.IsGuest ?? true))
                    MainActivity.Instance.DisableEverything();
                else
                    MainActivity.Instance.EnableEverything();

                using (var fragmentTransaction = MainActivity.Instance.SupportFragmentManager.BeginTransaction())
                {
                    fragmentTransaction.Replace(Resource.Id.FragmentContainer, fragment);
                    // Don't replace the bottom TaskBar on information updates
                    if (MainActivity.Instance.SupportFragmentManager.FindFragmentById(Resource.Id.TaskBarFragment) == null)
                    {
                        // The task panel model is resolved from the container when the task bar is
                        // first added.
                        var taskBarFragment = new MiviNor.UI.Droid.FinalScreens.ApplicationFrame.TaskBarFragment(_container.Resolve<TaskPanelViewModel>());

                        fragmentTransaction.Replace(Resource.Id.TaskBarFragment, taskBarFragment);
                    }

                    // Make the transition immediate so we have more control on what the screen
                    // will contain
                    fragmentTransaction.SetTransition(Android.Support.V4.App.FragmentTransaction.TransitNone);

                    fragmentTransaction.Commit();
                }

                // Recorded only when the UI callback runs, after the commit call.
                CurrentFragment = fragment;
                _updateScreenCounter++;
                // For example, swaps one to four only increment the counter; the fifth reaches 5,
                // resets it to 0 and forces a full collection.
                if (_updateScreenCounter >= 5)
                {
                    _updateScreenCounter = 0;

                    Log.Info("Executing explicit GC.Collect.");
                    GC.Collect();
                }
            });
        }

        public override void ShowProductViewScreen(Task<ProductViewModel> model)
        {
            UpdateContentWithNavBar(() => new ProductViewFragment(model));
        }

        public override void ShowProductViewPopupScreen(Task<ProductViewModel> model)
        {
            // The same fragment type serves as a full screen in ShowProductViewScreen and as a
            // popup here.
            ShowPopup(new ProductViewFragment(model));
        }

        public override void ShowAssemblyViewScreen(Task<CommonMobile.Presenters.AssemblyView.AssemblyViewPresenterModel> model)
        {
            UpdateContentWithNavBar(() => new AssemblyViewFragment(model));
        }

        public override void ShowNotificationScreen(NotificationScreenViewModel notificationViewModel)
        {
            // A non-null CurrentFragment means a main screen is already in place, so the
            // notification replaces it.
            if (CurrentFragment != null)
            {
                UpdateContentWithNavBar(() => new NotificationFragment(notificationViewModel));
                return;
            }

            // No context so render it as a dialog box
            ShowPopup(new NotificationFragment(notificationViewModel));
        }

        public override void ShowStartupException(Client.Infrastructure.ViewModels.NotificationViewModel notificationViewModel)
        {
            // Logs the message before the base class handles the startup error.
            Log.Debug($"ERROR: StartupException {notificationViewModel.Message}");
            base.ShowStartupException(notificationViewModel);
        }
        
        protected override void ShowAvailabilityPopup(CommonMobile.Presenters.ProductView.Availability.AvailabilityPresenter.Model model)
        {
            ShowPopup(new AvailabilityDialog(model));
        }

        /// <summary>
        /// Called when a loading task finishes. Instead of closing the dialog at once, it parks it
        /// for 150 ms. If ShowLoadingOnMainThread for another task runs in that window, it takes
        /// the parked dialog and the user sees one continuous indicator. Example: task A finishes
        /// at 0 ms and parks its dialog; task B starts at 50 ms and takes it; at 150 ms A's check
        /// fails and only a log line is written.
        /// </summary>
        private void LingerAndHideDialog(ProgressDialog dialog, Task task)
        {
            InvokeOnUiThread(async () =>
            {
                // The lock is taken twice and released around the delay, because an await cannot
                // sit inside a lock block.
                lock (_reusableDialogLock)
                {
                    // Impossible I guess, but we never know
                    if (_reusableProgressDialog != null && _reusableProgressDialog != dialog)
                    {
                        Log.Debug($"  WorkflowAggregator LingerAndHideDialog: Found {(_reusableProgressDialog.IsShowing ? "shown" : "hidden")} dialog from task {_reusableProgressDialogTask?.Id.ToString() ?? "null"}, dismissing");

                        // If by accident a dialog is here, hide it so it doesn't hang around
                        try
                        {
                            // Dismiss failures are swallowed because the dialog's window may
                            // already be gone.
                            _reusableProgressDialog.Dismiss();
                        }
                        catch (Exception)
                        {
                            // ignored
                        }
                    }

                    Log.Debug($"  WorkflowAggregator LingerAndHideDialog: Setting lingering dialog for task {task.Id}");
                    // Parks this dialog and its task, making them available to the next
                    // ShowLoadingOnMainThread.
                    _reusableProgressDialog = dialog;
                    _reusableProgressDialogTask = task;
                }

                // Wait a little while to see if the next progress indicator comes along quickly
                await Task.Delay(150);

                lock (_reusableDialogLock)
                {
                    // If the reusableProgressDialog hasn't been consumed by someone else, get rid of it now because we
                    // must have reached our show time
                    if (_reusableProgressDialog == dialog && _reusableProgressDialogTask == task)
                    {
                        Log.Debug($"\\ WorkflowAggregator LingerAndHideDialog + delay: Found lingering dialog for task {task.Id}, hiding");
                        try
                        {
                            dialog.Dismiss();
                        }
                        catch (Exception)
                        {
                            // ignored
                        }

                        // Clears the slot so no later call reuses a dismissed dialog.
                        _reusableProgressDialog = null;
                        _reusableProgressDialogTask = null;
                    }
                    else
                    {
                        Log.Debug($"\\ WorkflowAggregator LingerAndHideDialog + delay: Dialog was overtaken from {task.Id} by task {_reusableProgressDialogTask?.Id.ToString() ?? "(null)"}");
                    }
                }
            });
        }

        /// <summary>
        /// A list of message-box tasks that registers itself on the parent when created and
        /// unregisters on Dispose, meant for a using block. Only one can exist at a time: creating
        /// a second before disposing the first throws InvalidOperationException. While it is
        /// registered and not empty, StartLoading waits for its tasks.
        /// </summary>
        private class MessageBoxGuardImpl : List<Task>, IDisposable
        {
            private readonly WorkflowAggregatorAndroid _parent;
            public MessageBoxGuardImpl(WorkflowAggregatorAndroid parent)
            {
                _parent = parent;
                if (_parent._messageBoxGuard != null)
                {
                    throw new InvalidOperationException("Cannot create two MessageBox Guards.");
                }
                _parent._messageBoxGuard = this;
            }

            public void Dispose()
            {
                // Only the parent's reference is cleared; the list itself is not emptied.
                _parent._messageBoxGuard = null;
            }
        }

        /// <summary>
        /// Returns the new guard as IDisposable so the caller can only end it, not reach its task
        /// list.
        /// </summary>
        public IDisposable MessageBoxGuard()
        {
            return new MessageBoxGuardImpl(this);
        }
        
        public void AddMessageBoxTask(Task msgBoxTask)
        {
            // Without an active guard the task is not recorded and later loading is not held back
            // for it.
            _messageBoxGuard?.Add(msgBoxTask);
        }

        /// <summary>
        /// Always returns the given task unchanged so the caller can await it. If MainActivity is
        /// missing, the whole call is replayed once MainActivityShownTask completes. If a guard
        /// holds message boxes, the dialog waits for them. Otherwise the dialog is shown on the UI
        /// thread straight away.
        /// </summary>
        public override Task StartLoading(Task task, string loadingText = null)
        {
            if (MainActivity.Instance == null)
            {
                // The replay's returned task is ignored; the original task is returned at once,
                // before any dialog exists.
                TaskHelper.ContinueWithSynchronously(MainActivityShownTask.Task, t => StartLoading(task, loadingText));
                return task;
            }

            if (_messageBoxGuard != null && _messageBoxGuard.Count > 0)
            {
                // Need to wait for something here, should happen rarely.

                Log.Debug($"/ WorkflowAggregator StartLoading: Task {task.Id} ({loadingText}) is waiting for {_messageBoxGuard.Count} messageboxes");
                (_messageBoxGuard.Count == 1 ?
                    _messageBoxGuard[0] :
                    Task.WhenAll(_messageBoxGuard))
                    .ContinueWith(t =>
                    {
                        // ReSharper disable once AccessToModifiedClosure
                        if (!task.IsCompleted)
                        {
                            // If the loading task finished while the boxes were open, no dialog is
                            // shown at all.
                            InvokeOnUiThread(() =>
                            {
                                ShowLoadingOnMainThread(task, loadingText);
                            });
                        }
                    });
            }
            else
            {
                Log.Debug($"/ WorkflowAggregator StartLoading: Start for {task.Id} ({loadingText})");
                InvokeOnUiThread(() =>
                {
                    ShowLoadingOnMainThread(task, loadingText);
                });
            }

            return task;
        }

        /// <summary>
        /// Must run on the UI thread. It either takes over a parked dialog that is still showing or
        /// creates a new one. It then sets the message, shows the dialog and arranges the linger
        /// step for when the task finishes.
        /// </summary>
        private void ShowLoadingOnMainThread(Task task, string loadingText = null)
        {
            ProgressDialog dialog;
            lock (_reusableDialogLock)
            {
                // A parked dialog that is no longer showing is not reused; its own linger timer
                // clears the slot.
                if (_reusableProgressDialog != null && _reusableProgressDialog.IsShowing)
                {
                    Log.Debug($"  WorkflowAggregator StartLoading: Found {(_reusableProgressDialog.IsShowing ? "shown" : "hidden")} dialog from task {_reusableProgressDialogTask.Id}");
                    dialog = _reusableProgressDialog;
                    // Only the dialog field is cleared here, which is what makes the parking
                    // task's later equality check fail.
                    _reusableProgressDialog = null;
                }
                else
                {
                    Log.Debug($"  WorkflowAggregator StartLoading: Creating dialog");
                    // New dialogs cannot be cancelled by back press or outside touch, and are
                    // indeterminate because no progress value is reported.
                    dialog = new ProgressDialog(MainApplication.Instance.Activity);
                    dialog.SetCancelable(false);
                    dialog.SetCanceledOnTouchOutside(false);
                    dialog.Indeterminate = true;
                    dialog.Window.Attributes.WindowAnimations = Resource.Style.CustomProgressDialogAnimation;
                }
            }


            // Set on every call, so a reused dialog switches to the new task's text; a null text
            // falls back to the generic loading message.
            dialog.SetMessage(loadingText ?? Common.ClientLocalizableResources.Resource.LoadingData);

            Log.Debug("  WorkflowAggregator StartLoading: Showing dialog");
            dialog.Show();
            
            // Runs whether the task succeeds, faults or is cancelled; the continuation's parameter
            // is the finished task itself.
            task.ContinueWith(_ => LingerAndHideDialog(dialog, _));
        }

        protected override void ShowLoading(Task task)
        {
            // Goes through StartLoading so guard and MainActivity waits apply, always with the
            // default message.
            StartLoading(task, null);
        }

        public override void ShowJobListScreen(Task<IListJobsModelBase> model, string loadingMessage = null)
        {
            UpdateContentWithNavBar(() => new JobListViewFragment(model, loadingMessage));
        }

        protected override void ShowMachinesListScreen(MachinesListPresenter.Model model)
        {
            UpdateContentWithNavBar(() => new MachinesListFragment(Task.FromResult(model)));
        }

        protected override void ShowMyTools(MyToolsMobileViewModel model)
        {
            // The explicit generic argument upcasts the model to ToolLibraryMobileViewModel, the
            // type the fragment accepts.
            UpdateContentWithNavBar(() => new MyToolsFragment(Task.FromResult<ToolLibraryMobileViewModel>(model)));
        }

        protected override void ShowMyWorkholdings(MyWorkholdingMobileViewModel mobileViewModel) 
        {
            // Workholdings reuse the tools fragment, fed through the same
            // ToolLibraryMobileViewModel base type.
            UpdateContentWithNavBar(() => new FinalScreens.MyTools.MyToolsFragment(Task.FromResult<ToolLibraryMobileViewModel>(mobileViewModel)));
        }
        
        protected override void ShowFindCustomer(MobilePresenters.Presenters.ECommerce.FindCustomerMobileViewModel findCustomerMobileViewModel)
        {
            ShowPopup(new FindCustomerFragment(findCustomerMobileViewModel));
        }

        public override void ShowJobSendToPopup(ISendToModel model)
        {
            // The cast means any ISendToModel not derived from SendToModelBase throws
            // InvalidCastException here.
            ShowPopup(new SendJobToDialog((SendToModelBase)model));
        }

        public override void ShowForgotPasswordPopupScreen(ResetPasswordMobileViewModel model)
        {
            ShowPopup(new ForgotPasswordDialog(model));
        }

        protected override void ShowSignInPopup(SignInMobileViewModel model)
        {
            // Deferred until MainActivity is shown; the continuation may run off the UI thread,
            // but ShowPopup hands the show call to SafelyAccessUi.
            _ = MainActivityShownTask.Task.ContinueWith(x => ShowPopup(new SignInDialog(model)));
        }

        protected override void ShowChangePasswordPopup(ChangePasswordMobileViewModel mobileViewModel)
        {
            ShowPopup(new ChangePasswordDialog(mobileViewModel));
        }

        protected override void ShowRegisterPopup(CreateAccountMobileViewModel mobileViewModel)
        {
            ShowPopup(new SignUpDialog(mobileViewModel));
        }

        /// <summary>
        /// Runs the action inline on the main looper; from any other thread it is posted through
        /// the current activity, which must then exist.
        /// </summary>
        public override void InvokeOnUiThread(Action action)
        {
            if (Looper.MyLooper() != Looper.MainLooper)
            {
                MainApplication.Instance.Activity.RunOnUiThread(action);
            }
            else
            {
                action();
            }
        }

        public override void ShowQuickSearch(QuickSearchMobileViewModel model)
        {
            UpdateContentWithNavBar(() => new QuickSearchFragment(Task.FromResult(model)));
        }

        /// <summary>
        /// If MainActivity is not yet created, it is launched from the current activity, which is
        /// then finished. The method waits for ActivitySwitcher before the base start-screen logic
        /// runs, so that logic finds MainActivity in place.
        /// </summary>
        public override async Task ShowStartScreen(bool refreshNotifications = true)
        {
            if (MainActivity.Instance == null)
            {
                Log.Debug("* WorkflowAggregatorAndroid ShowStartScreen: MainActivity instance is null, waiting");
                var activity = MainApplication.Instance.Activity;

                ActivitySwitcher = new TaskCompletionSource<Activity>();
                activity.StartActivity(typeof(MainActivity));
                activity.Finish();

                await ActivitySwitcher.Task;
            }

            await base.ShowStartScreen(refreshNotifications);
        }

        protected override void ShowRankingPropertiesScreen(RankingPropertiesMobileViewModel mobileViewModel)
        {
            UpdateContentWithNavBar(() => new RankingPropertiesFragment(mobileViewModel));
        }

        public override void ShowToolItemsByRankScreen(ToolItemsByRankMobileViewModel mobileViewModel)
        {
            UpdateContentWithNavBar(() => new ToolItemsByRankFragment(mobileViewModel));
        }

        public override void ShowAdapterAdvisorResults(MobilePresenters.Presenters.ToolAdvisor.AdapterAdvisorResultsMobileViewModel mobileViewModel)
        {
            UpdateContentWithNavBar(() => new AdapterAdvisorResultsFragment(mobileViewModel, null, true));
        }

        public override void ShowStartScreen(Task<StartScreenPresenter.Model> model)
        {
            // This overload only shows the start-screen fragment with a possibly unfinished model
            // task; the async overload above does the activity switch.
            UpdateContentWithNavBar(() => new StartScreenFragment(model));
        }

        protected override void ShowAboutPopup(AboutDialogPresenter.Model model)
        {
            ShowPopup(new ApplicationFrame.AboutDialogFragment(Task.FromResult(model)));
        }
        
        protected override void ShowFeedsAndSpeedsForGrooving(Task<GroovingFeedsAndSpeedsPresenter.Model> groovingViewModel)
        {
            ShowPopup(new GroovingAndCutoffFeedsAndSpeedsFragment(groovingViewModel));
        }

        protected override void ShowFeedsAndSpeedsForTurning(Task<TurningFeedsAndSpeedsPresenter.Model> turingFeedViewModel)
        {
            ShowPopup(new TurningFeedsAndSpeedsFragment(turingFeedViewModel));
        }

        protected override void ShowFeedsAndSpeedsForRotatingBoring(Task<RotatingBoringFeedsAndSpeedsPresenter.Model> rotatingBoringFeedViewModel)
        {
            ShowPopup(new RotatingBoringFeedsAndSpeedsFragment(rotatingBoringFeedViewModel));
        }

        protected override void ShowFeedsAndSpeedsForIndexableDrills(Task<IndexableDrillsFeedsAndSpeedsPresenter.Model> indexableDrillFeedViewModel)
        {
            ShowPopup(new Droid.FinalScreens.FeedsAndSpeeds.IndexableDrillsFeedsAndSpeedsFragment(indexableDrillFeedViewModel));
        }

        protected override void ShowFeedsAndSpeedsForModularDrills(Task<ModularDrillsFeedsAndSpeedsPresenter.Model> modularDrillFeedViewModel)
        {
            ShowPopup(new ModualarDrillsFeedsAndSpeedsFragment(modularDrillFeedViewModel));
        }

        protected override void ShowFeedsAndSpeedsForSolidDrills(Task<SolidDrillsFeedsAndSpeedsPresenter.Model> solidDrillFeedViewModel)
        {
            ShowPopup(new SolidDrillsFeedsAndSpeedsFragment(solidDrillFeedViewModel));
        }

        protected override void ShowFeedsAndSpeedsForIndexableMill(Task<IndexableMillFeedsAndSpeedsPresenter.Model> indexableFeedViewModel)
        {
            ShowPopup(new Droid.FinalScreens.FeedsAndSpeeds.IndexableMillsFeedsAndSpeedsFragment(indexableFeedViewModel));
        }

        protected override void ShowFeedsAndSpeedsForSolidEndMill(Task<SolidEndMillsFeedsAndSpeedsPresenter.Model> solidEndFeedViewModel)
        {
            ShowPopup(new SolidEndMillsFeedsAndSpeedsFragment(solidEndFeedViewModel));
        }

        protected override void ShowFeedsAndSpeedsForTaps(Task<TapFeedsAndSpeedsPresenter.Model> model)
        {
            ShowPopup(new TapsFeedsAndSpeedsFragment(model));
        }

        protected override void ShowFeedsAndSpeedsForThreadMills(Task<ThreadMillsFeedsAndSpeedsPresenter.Model> threadMillsModel)
        {
            ShowPopup(new ThreadMillsFeedsAndSpeedsFragment(threadMillsModel));
        }

        protected override void ShowFeedsAndSpeedsForReamer(Task<ReamerFeedsAndSpeedsPresenter.Model> model)
        {
            ShowPopup(new ReamerFeedsAndSpeedsFragment(model));
        }

        protected override void ShowFeedsAndSpeedsForIndexableThreadMills(Task<IndexableThreadMillFeedsAndSpeedsPresenter.Model> model)
        {
            ShowPopup(new Droid.FinalScreens.FeedsAndSpeeds.IndexableThreadMillsFeedsAndSpeedsFragment(model));
        }

        protected override void ShowFeedsAndSpeedsForThreading(Task<ThreadingFeedsAndSpeedsPresenter.Model> viewModel)
        {
            ShowPopup(new ThreadingFeedsAndSpeedsFragment(viewModel));
        }

        protected override void ShowFeedsAndSpeedsForGeneric(Task<GenericFeedsAndSpeedsPresenter.Model> viewModel)
        {
            ShowPopup(new GenericFeedsAndSpeedsFragment(viewModel));
        }

        public void ShowLicensePopup()
        {
            // The bool argument cannot bind to the UserAgreementViewModel override in this class,
            // so another ShowDisclaimer overload handles this call.
            ShowDisclaimer(false);
        }

        public override async Task ShowAdvancedMaterialDialogAsync(Client.Infrastructure.ViewModels.Workpieces.WorkpieceMaterialOptionsViewModel model)
        {
            var fragment = new MaterialSelectionFragment(model);
            ShowPopup(fragment);
            // The caller resumes only once the material selection fragment produces its result.
            await fragment.Result;
        }

        public override void ShowEditProjectionLengthPopup(MobilePresenters.Presenters.AssemblyView.EditProjectionLengthMobileViewModel editToolItemPropertyViewModel)
        {
            // When the assembly view is on screen, the editor is built with that fragment as an
            // extra argument; otherwise it gets only the activity.
            if (CurrentFragment is AssemblyViewFragment assemblyViewFragment)
                new EditProjectionLengthNonDialog(assemblyViewFragment, MainActivity.Instance, Task.FromResult(editToolItemPropertyViewModel)).Show();
            else
                new EditProjectionLengthNonDialog(MainActivity.Instance,Task.FromResult(editToolItemPropertyViewModel)).Show();
        }

        public override void SendEmail(string address, string topic, string text)
        {
            // ACTION_SENDTO with a bare mailto: URI limits the chooser to e-mail apps.
            var email = new Intent(Intent.ActionSendto);
            email.SetData(Android.Net.Uri.Parse("mailto:"));
            if (!string.IsNullOrEmpty(address))
            {
                // The recipient goes in as a one-element string array, the form the extra takes.
                // Empty address, subject or text leave their extra unset.
                email.PutExtra(Intent.ExtraEmail, new[] { address });
            }

            if (!string.IsNullOrEmpty(topic))
            {
                email.PutExtra(Intent.ExtraSubject, topic);
            }

            if (!string.IsNullOrEmpty(text))
            {
                email.PutExtra(Intent.ExtraText, text);
            }
            // Starting the chooser can throw, for instance when no handling app is found; any
            // exception just shows a failure toast.
            email.AddFlags(ActivityFlags.NewTask);
            try
            {
                MainApplication.Instance.Activity.StartActivity(Intent.CreateChooser(email, null));
            }
            catch (Exception)
            {
                Toast.MakeText(MainApplication.Instance.Activity, 
                    Common.ClientLocalizableResources.Resource.FailedToSendEmail, ToastLength.Long).Show();
            }
        }

        public override Task ShowSendEmailDialog(SendEmailModel model)
        {
            // Completes as soon as the chooser is launched, not when the mail is sent.
            SendEmail(model.Recepient, model.Subject, model.Text);
            return TaskHelper.CompletedTask;
        }
        
        protected override void ShowTabbedScreen(TabbedViewModelBase tabbedViewModel)
        {
            // Picks the child fragment factories from the tab model's concrete type, in tab order.
            // For any other type, children stays null and is passed on as null.
            List<IChildMap> children = null;
            if (tabbedViewModel is MyShopMobileViewModel _) {

                children =  new List<IChildMap>
                {
                    new ChildMap<MachinesListPresenter.Model>(t => new MachinesListFragment(t)),
                    new ChildMap<ToolLibraryMobileViewModel>(t => new MyToolsFragment(t)),
                    new ChildMap<MobilePresenters.Presenters.Inventory.MyInventoryMobileViewModel>(t => new MyInventoryFragment(t)),
                };
            }
            else if (tabbedViewModel is JobDetailsMobileViewModel _)
            {
                children =  new List<IChildMap>
                {
                    new ChildMap<EditJobTabPresenter.Model>(t => new JobEditInformationDetailsFragment(t)),
                    new ChildMap<CommonMobile.Presenters.Jobs.ToolAssembliesForJob.AssemblySummaryMobileViewModel>(t => new JobToolAssembliesFragment(t)),
                    new ChildMap<MobilePresenters.Presenters.Jobs.FeaturesForJobPresenter.Model>(t => new JobFeaturesFragment(t)),
                };
            }
            else if (tabbedViewModel is CartManagementMobileViewModel _)
            {
                children = new List<IChildMap>
                {
                    new ChildMap<OrderCollectionMobileViewModel>(t => new FinalScreens.ECommerce.OrdersCollectionFragment(t)),
                };
            }
            else if (tabbedViewModel is UserPreferencesMobileViewModel _)
            {
                children = new List<IChildMap>
                {
                    new ChildMap<UserAccountAndSecurityViewModel>(t => new FinalScreens.UserPreferences.UserPreferencesDetailsFragment(t)),
                    new ChildMap<InventorySystemPresenter.Model>(t => new FinalScreens.UserPreferences.UserPreferencesInventoriesFragment(t)),
                    new ChildMap<WorkgroupPresenter.Model>(t => new FinalScreens.UserPreferences.UserPreferencesWorkgroupFragment(t)),
                    new ChildMap<PurchasingAccountsPresenter.Model>(t => new FinalScreens.UserPreferences.UserPreferencesPurchasingAccountsFragment(t)),
                    new ChildMap<UserContactListMobileViewModel>(t => new FinalScreens.UserPreferences.UserPreferencesContactsFragment(t)),
                };
            }

            // The final flag is true only for the shop overview.
            UpdateContentWithNavBar(() => new TabbedFragment(Task.FromResult(tabbedViewModel), children, tabbedViewModel is MyShopMobileViewModel));
        }

        public override void ShowChangeEmailAddressPopup(Client.Infrastructure.ViewModels.ChangeEmailAddressViewModel viewModel)
        {
            ShowPopup(new ChangeEmailDialog(viewModel));
        }

        public override void ShowToolBossInventoriesPopup(Client.Infrastructure.View_Models.User.ToolBossInventoriesViewModel viewModel)
        {
            ShowPopup(new ToolBossInventoriesFragment(Task.FromResult(viewModel)));
        }

        public override void ShowInviteContactInWorkgroup(Client.Infrastructure.ViewModels.InviteUserInWorkGroupViewModel inviteUserInWorkGroupViewModel)
        {
            ShowPopup(new InviteUserToWorkgroupDialog(inviteUserInWorkGroupViewModel));
        }

        public override void OpenUrl(string url)
        {
            // Any failure, including no app able to view the URI, goes to the resolved error
            // handler and then to the trace handler if one is set.
            try
            {
                var uri = Android.Net.Uri.Parse(url);
                var intent = new Intent(Intent.ActionView, uri);
                MainActivity.Instance.StartActivity(intent);
            }
            catch (Exception ex)
            {
                Container.Resolve<IErrorHandler>().ShowException(MainActivity.Instance, ex);
                Bootstrapper.WriteTraceHandler?.Invoke(ex);
            }
        }

        public override Task DownloadImageToCache(string url)
        {
            return TaskHelper.CompletedTask;
        }

        public override void AppRestart()
        {
            // Restarts 1500 ms after the current activity closes.
            TaskHelper.InvokeOnUIThread(() => {
                InvokeAppRestart(1500);
            });
        }

        /// <summary>
        /// Schedules the splash activity through AlarmManager, then finishes the current activity
        /// and ends the process. The alarm relaunches the app after the delay. Example: a delay of
        /// 1500 sets the alarm 1.5 s past the current wall-clock time.
        /// </summary>
        public static void InvokeAppRestart(int delay)
        {
            var mainActivity = new Intent(MainApplication.Instance.Activity, typeof(MiviNor.UI.Droid.FinalScreens.Splash.SplashActivity));

            mainActivity.AddFlags(ActivityFlags.ClearTop);
            mainActivity.AddFlags(ActivityFlags.SingleTop);
            // ClearTask together with ClearTop and SingleTop makes the relaunch start a fresh task
            // with the splash screen at its root.
            mainActivity.AddFlags(ActivityFlags.ClearTask);
            
            // CancelCurrent replaces any pending intent for the same request, so repeated restarts
            // leave only the latest scheduled.
            PendingIntent pendingIntent = PendingIntent.GetActivity(MainApplication.Instance.BaseContext, 0, mainActivity, PendingIntentFlags.CancelCurrent);
            AlarmManager alarmManager = (AlarmManager)MainApplication.Instance.BaseContext.GetSystemService(Context.AlarmService);
            // The RTC alarm type uses wall-clock time and does not wake a sleeping device.
            alarmManager.Set(AlarmType.Rtc, Java.Lang.JavaSystem.CurrentTimeMillis() + delay, pendingIntent);

            MainApplication.Instance.Activity.Finish();
            // Exits the whole process; anything after this call does not run.
            Java.Lang.JavaSystem.Exit(0);
        }

        private void SubscribeToEvents()
        {
            // Subscribed once, in the constructor, so every navigation bar update published on the
            // hub reaches MainActivity.
            Hub.Subscribe<UpdateNavigationBarEvent>(UpdateNavigationFragment);
        }

        private void UpdateNavigationFragment(UpdateNavigationBarEvent obj)
        {
            // Null events are ignored; otherwise MainActivity.Instance must exist to receive the
            // content.
            if (obj != null)
            {
                MainActivity.Instance.SetNavigation(obj.Content);
            }
        }

        public override void ShowPopupWithTextfield(
            MiviNor._Partials.IPopupWithTextfieldAndErrorModel addUserContactViewModel)
        {
            // A generic single-field input dialog driven by the given model.
            ShowPopup(new InputDialog(addUserContactViewModel));
        }

        public override void ShowSendToResultMessages(Client.Infrastructure.View_Models.ISendToResultMessages dalViewModel)
        {
            ShowPopup(new SendToResultFragment(dalViewModel));
        }
        
        protected override void ShowHierarchicalResultDisplay(MobilePresenters.Presenters.Infrastructure.HierarchicalResultDisplayMobileViewModel mobileViewModel)
        {
            ShowPopup(new HierarchicalResultDisplayFragment(mobileViewModel));
        }

        public override void ShowReportProblemViewModel(Client.Infrastructure.View_Models.Workbench.ReportProblemViewModel reportProblemViewModel)
        {
            ShowPopup(new ReportProblemFragment(reportProblemViewModel));
        }

        protected override void ShowTextboxDialog(MobilePresenters.Presenters.Jobs.TextboxDialogMobileViewModel obj)
        {
            ShowPopup(new TextboxDialogFragment(obj));
        }

        public override void OpenInAppBrowser(Client.Infrastructure.View_Models.Generic.WebBrowserViewModel webBrowserViewModel)
        {
            // The in-app browser is a popup over the current screen, not a full-screen
            // replacement.
            ShowPopup(new WebBrowserFragment(webBrowserViewModel));
        }
    }
}
