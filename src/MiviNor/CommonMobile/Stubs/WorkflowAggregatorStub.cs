/*
 * Takes the place of the aggregator's screen, popup and platform calls during tests. Most
 * overrides only store their argument in a public property, raise an event, or hand back a
 * completed task. Some dialogs are answered automatically: the disclaimer is accepted, proxy
 * sign-in is cancelled, the incomplete-assembly prompt is confirmed, and a brand is picked on the
 * brand choosing screen. Text popups, freeform items and sign-in are answered by values or
 * callbacks that a test sets before triggering them. Continuations on the shopping cart, tree and
 * product view tasks move CurrentViewModel forward. StartLoading, ShowLoading and StartUI record
 * LoadingTask, which ComplexWait and SetBrand then block on.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure;
using MiviNor.Client.Infrastructure.Assemblies;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Generic;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.View_Models.Search;
using MiviNor.Client.Infrastructure.View_Models.Tasks;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Client.Infrastructure.View_Models.Workbench;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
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
using MiviNor.CommonMobile.Presenters.ProductView.Availability;
using MiviNor.CommonMobile.Presenters.QuickSearch;
using MiviNor.CommonMobile.Presenters.StartScreen;
using MiviNor.CommonMobile.Presenters.ToolAdvisor;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.CommonMobile.Presenters.TreeView.RankResults;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.CommonMobile.Presenters.UserLogin;
using MiviNor.Data;
using MiviNor.Enumerations;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Branding;
using MiviNor.MobilePresenters.Presenters.AssemblyView;
using MiviNor.MobilePresenters.Presenters.CustomTools;
using MiviNor.MobilePresenters.Presenters.ECommerce;
using MiviNor.MobilePresenters.Presenters.Infrastructure;
using MiviNor.MobilePresenters.Presenters.Jobs;
using MiviNor.MobilePresenters.Presenters.ToolAdvisor;
using MiviNor.MobilePresenters.Presenters.User.MessagingCenter;
using TinyIoC;
using MiviNor._Partials;
using Brand = MiviNor.Enumerations.Enum.Brand;

namespace MiviNor.CommonMobile.Stubs
{
    /// <summary>
    /// Test double for the workflow aggregator: instead of presenting screens it stores each view
    /// model, task, link or file it is asked to show in a public property, so tests can inspect it
    /// or drive it further. A later call of the same kind overwrites the earlier value.
    /// </summary>
    public class WorkflowAggregatorStub : WorkflowAggregatorBase
    {
        #region constructor

        /// <summary>
        /// All construction is left to the base. Every property and field declared here starts at
        /// its default, apart from the initialized flags further down.
        /// </summary>
        public WorkflowAggregatorStub(IIocContainer container) : base(container)
        {
        }

        #endregion

        #region Stubbed UI things

        /// <summary>
        /// Each ShowShoppingCart call creates this source, and a continuation on the cart task
        /// completes it. The ShoppingCartModel getter exposes it, and that property's setter can
        /// set it back to null.
        /// </summary>
        private TaskCompletionSource<ShoppingCartPresenter.Model> _shoppingCartTcs;
        /// <summary>
        /// Backing field for MachinesListModel. The setter closes the value held here before
        /// storing a new one.
        /// </summary>
        private MachinesListPresenter.Model _machinesListModel;
        /// <summary>
        /// Backing field for TabbedScreen. It holds at most one open tabbed screen, and that screen
        /// is closed when it is replaced.
        /// </summary>
        private TabbedViewModelBase _tabbedScreen;


        #endregion Stubbed UI things

        #region Task CurrentBrand
        /// <summary>
        /// Stays null until the SetCurrentBrand override first runs, and each later brand change
        /// overwrites it. SetBrand waits on it only when it is not null.
        /// </summary>
        public Task SetCurrentBrandTask { get; set; }

        /// <summary>
        /// The base still applies the branding. This override only keeps a reference to the task it
        /// returns.
        /// </summary>
        protected override Task SetCurrentBrand(IBranding branding)
        {
            // The task is kept so SetBrand can block until the brand change has finished applying.
            SetCurrentBrandTask = base.SetCurrentBrand(branding);
            // The same task instance goes back to the caller, so the caller and SetBrand both wait
            // on one operation.
            return SetCurrentBrandTask;
        }
        #endregion

        #region CurrentViewModel

        /// <summary>
        /// Sets CurrentViewModel directly from outside, without going through any Show method. It
        /// is the counterpart of ResetCurrentViewModel, which sets it to null.
        /// </summary>
        public void SetCurrentViewModel(IModel model)
        {
            CurrentViewModel = model;
        }
        #endregion CurrentViewModel

        #region Job preview

        /// <summary>
        /// Returns null until a shopping cart has been shown. The setter only clears: assigning
        /// null drops the pending source, and any non-null value is ignored.
        /// </summary>
        public Task<ShoppingCartPresenter.Model> ShoppingCartModel
        {
            get { return _shoppingCartTcs?.Task; }
            set { if (value == null) _shoppingCartTcs = null; }
        }

        #endregion

        #region PopupWithTextFieldAndError

        /// <summary>
        /// Holds the last model passed to ShowPopupWithTextfield. It is stored before the handler
        /// runs, so it stays readable after the popup has been cancelled or confirmed.
        /// </summary>
        public IPopupWithTextfieldAndErrorModel PopupWithTextFieldAndError { get; set; }

        /// <summary>
        /// Example: a handler that returns "Part A" puts "Part A" into TextField and executes
        /// OkCommand. A handler that returns null executes CancelCommand instead. Either way the
        /// handler property is null afterwards.
        /// </summary>
        public Func<IPopupWithTextfieldAndErrorModel, string> PopupWithTextFieldAndErrorHandler { get; set; }

        #endregion PopupWithTextFieldAndError

        #region TextBoxDialog

        /// <summary>
        /// Only records the dialog. None of its commands is executed, so the dialog stays as it was
        /// passed in until a test acts on TextboxDialog.
        /// </summary>
        protected override void ShowTextboxDialog(TextboxDialogMobileViewModel obj)
        {
            TextboxDialog = obj;
        }

        public TextboxDialogMobileViewModel TextboxDialog { get; set; }

        #endregion TextboxDialog

        #region FreeFormConnection

        /// <summary>
        /// Records the list without opening or changing it.
        /// </summary>
        public override void ShowListFreeFormConnections(ListFreeFormConnectionsMobileViewModel viewModel)
        {
            ListFreeFormConnectionsMobileViewModel = viewModel;
        }

        /// <summary>
        /// Holds the last list passed to ShowListFreeFormConnections. A later call overwrites it.
        /// </summary>
        public ListFreeFormConnectionsMobileViewModel ListFreeFormConnectionsMobileViewModel { get; set; }
        #endregion

        #region RequestFileWritePermission

        /// <summary>
        /// Defaults to true, so permission is granted unless a test sets this to false before the
        /// request.
        /// </summary>
        public bool HasFileWritePermission { get; set; } = true;

        public override Task<bool> RequestFileWritePermission()
        {
            // The flag is read when the request is made and returned as an already completed task.
            // Changing the flag later does not affect results already handed out.
            return Task.FromResult(HasFileWritePermission);
        }

        #endregion

        #region ShowReportProblemViewModel

        /// <summary>
        /// Holds the last report-problem view model shown. Nothing is sent or displayed.
        /// </summary>
        public ReportProblemViewModel ReportProblemViewModel { get; set; }

        public override void ShowReportProblemViewModel(ReportProblemViewModel reportProblemViewModel)
        {
            ReportProblemViewModel = reportProblemViewModel;
        }

        #endregion ShowReportProblemViewModel

        #region Popup with textfield

        /// <summary>
        /// The model is recorded first so a test can inspect it even when no handler is set. With a
        /// handler, a null answer cancels the popup and any other string is put in the text field
        /// and confirmed.
        /// </summary>
        public override void ShowPopupWithTextfield(IPopupWithTextfieldAndErrorModel model)
        {
            PopupWithTextFieldAndError = model;
            if (PopupWithTextFieldAndErrorHandler != null)
            {
                // The handler runs synchronously on the calling thread. Its return value alone
                // decides which of the model's two commands is executed.
                var result = PopupWithTextFieldAndErrorHandler.Invoke(model);
                if (result == null)
                {
                    model.CancelCommand.Execute(null);
                }
                else
                {
                    model.TextField = result;
                    model.OkCommand.Execute(null);
                }
            }
            // The handler is cleared after each popup, even when none was set, so one scripted
            // answer is never reused for a later popup; a test must set it again before each popup
            // it wants answered.
            PopupWithTextFieldAndErrorHandler = null;
        }

        #endregion Popup with textfield

        #region AddOrderItemFreeform

        /// <summary>
        /// Set this before the freeform dialog is requested. Example: with "12345" set, the next
        /// dialog gets MaterialNumber "12345" and is confirmed, and this property becomes null, so
        /// a second dialog is only recorded.
        /// </summary>
        public string StubbedAdditionalItemValue { get; set; }

        public AddFreeformItemViewModel AddFreeformItemViewModel { get; set; }

        /// <summary>
        /// A non-empty StubbedAdditionalItemValue is consumed exactly once: it is copied into the
        /// material number, cleared, and then OK is executed. When it is null or empty the dialog
        /// is only recorded and stays open.
        /// </summary>
        public override void ShowAddOrderItemFreeform(AddFreeformItemViewModel addOrderItemFreeform)
        {
            // Recorded before any answer is applied, so the property also holds dialogs that stay
            // open.
            AddFreeformItemViewModel = addOrderItemFreeform;
            if (!string.IsNullOrEmpty(StubbedAdditionalItemValue))
            {
                AddFreeformItemViewModel.MaterialNumber = StubbedAdditionalItemValue;
                // Cleared before OkCommand runs. If the OK handling opens another freeform dialog
                // at once, that nested call sees null and does not reuse the value.
                StubbedAdditionalItemValue = null;
                AddFreeformItemViewModel.OkCommand.Execute(null);
            }
        }

        #endregion AddOrderItemFreeform

        #region TaskManager

        /// <summary>
        /// Holds the last task manager passed in. It is not shown or started here.
        /// </summary>
        public TaskManagerViewModel TaskManagerViewModel { get; set; }

        public override void ShowTaskManager(TaskManagerViewModel taskManager)
        {
            TaskManagerViewModel = taskManager;
        }

        #endregion TaskManager

        #region CustomToolAssembliesPopupMessage

        /// <summary>
        /// Holds the last custom tool assemblies popup model. No popup appears.
        /// </summary>
        public CustomToolAssembliesMobileViewModel CustomToolAssembliesMobileViewModel { get; set; }

        protected override void ShowCustomToolAssembliesPopupMessage(
            CustomToolAssembliesMobileViewModel customToolAssembliesMobileViewModel)
        {
            CustomToolAssembliesMobileViewModel = customToolAssembliesMobileViewModel;
        }

        #endregion CustomToolAssembliesPopupMessage

        #region HierarchicalResultDisplay

        /// <summary>
        /// Holds the hierarchical result display last requested. CurrentViewModel is not changed by
        /// it.
        /// </summary>
        public HierarchicalResultDisplayMobileViewModel HierarchicalResultDisplay { get; set; }

        protected override void ShowHierarchicalResultDisplay(HierarchicalResultDisplayMobileViewModel mobileViewModel)
        {
            HierarchicalResultDisplay = mobileViewModel;
        }

        #endregion HierarchicalResultDisplay

        #region ResultDisplay

        /// <summary>
        /// Holds the last result display view model. A later call overwrites it.
        /// </summary>
        public ResultDisplayViewModel ResultDisplayViewModel { get; set; }

        public override void ShowResultDisplay(ResultDisplayViewModel viewModel)
        {
            ResultDisplayViewModel = viewModel;
        }

        #endregion ResultDisplay

        #region OrderDetailsPopupScreen

        /// <summary>
        /// Filled only by ShowOrderDetailsPopupScreen. It is separate from ShoppingCartModel, which
        /// follows the main cart task.
        /// </summary>
        public ShoppingCartPresenter.Model ShoppingCartPopupModel { get; set; }
        /// <summary>
        /// A flag, not a view model. This class only ever sets it to true, in
        /// ShowIncompleteAssemblyView; a test must clear it through the setter to detect a later
        /// request.
        /// </summary>
        public bool IncompleteAssemblyViewModel { get; set; }

        #endregion OrderDetailsPopupScreen

        #region UserNotifications

        /// <summary>
        /// Left empty: notifications are neither shown nor recorded, and the base behaviour is not
        /// run.
        /// </summary>
        protected override void ShowUserNotifications(UserMessagingCenterPresenter.Model model)
        {
        }

        #endregion UserNotifications

        #region Tabbed screen

        /// <summary>
        /// Replacing the tabbed screen closes the previous one and blocks until that close
        /// completes, so only one tabbed screen is open at a time. Setting the same instance again
        /// is a no-op and does not close it.
        /// </summary>
        public TabbedViewModelBase TabbedScreen
        {
            get => _tabbedScreen;
            set
            {
                if (_tabbedScreen == value) return;
                // Close runs and is waited on before the field changes. If Close throws, Wait
                // rethrows the failure as an AggregateException and the old screen stays stored.
                // Setting null closes the current screen and leaves the field empty.
                _tabbedScreen?.Close().Wait();
                _tabbedScreen = value;
            }
        }

        /// <summary>
        /// The specific properties are filled in only for a matching type; a different type leaves
        /// the earlier JobEditModel, MachinesListModel or UserPreferencesModel values in place.
        /// </summary>
        protected override void ShowTabbedScreen(TabbedViewModelBase tabbedViewModel)
        {
            // Assigning through the property, not the field, is what closes any earlier tabbed
            // screen before this one is recorded.
            TabbedScreen = tabbedViewModel;

            if (tabbedViewModel is JobDetailsMobileViewModel)
            {
                JobEditModel = tabbedViewModel as JobDetailsMobileViewModel;
            }
            if (tabbedViewModel is MyShopMobileViewModel)
            {
                MyShopMobileViewModel viewModel = tabbedViewModel as MyShopMobileViewModel;
                // MachinesListModel is captured only when the shop's current tab is already the
                // machines list at the moment it is shown.
                if (viewModel.CurrentViewModel is MachinesListPresenter.Model)
                {
                    // Goes through the MachinesListModel setter, so an earlier machines list model
                    // is closed before this one is kept.
                    MachinesListModel = viewModel.CurrentViewModel as MachinesListPresenter.Model;
                }
            }
            else if (tabbedViewModel is UserPreferencesMobileViewModel)
            {
                UserPreferencesModel = tabbedViewModel as UserPreferencesMobileViewModel;
            }
        }

        #endregion TabbedScreen

        #region ChangeEmailAddressPopup

        /// <summary>
        /// Holds the last change-email popup model. No command on it is executed.
        /// </summary>
        public ChangeEmailAddressViewModel ChangeEmailAddressModel { get; set; }

        public override void ShowChangeEmailAddressPopup(ChangeEmailAddressViewModel viewModel)
        {
            ChangeEmailAddressModel = viewModel;
        }

        #endregion ChangeEmailAddressPopup

        #region RequireProxyAuthentication

        /// <summary>
        /// Proxy sign-in is always cancelled, so tests never see a credentials prompt.
        /// </summary>
        public override Task<ProxyAuthenticationResult> RequireProxyAuthentication(string message)
        {
            // The message is ignored. The cancel result comes back as an already completed task,
            // so the caller continues at once.
            return TaskHelper.FromResult(ProxyAuthenticationResult.Cancel());
        }

        #endregion RequireProxyAuthentication

        #region AddToolToDialog

        /// <summary>
        /// Holds the last add-tool dialog model. The dialog is neither confirmed nor cancelled.
        /// </summary>
        public IAddToolToMobileViewModel AddToolToMobileViewModel { get; set; }

        protected override void ShowAddToolToDialog(IAddToolToMobileViewModel addToolToViewModel)
        {
            AddToolToMobileViewModel = addToolToViewModel;
        }

        #endregion AddToolToDialog

        #region ToolAssemblyExportPopup

        /// <summary>
        /// Holds the last export popup container. No export takes place here.
        /// </summary>
        public ExportContainerMobileViewModel ExportViewModel { get; set; }

        protected override void ShowExportJobPopup(ExportContainerMobileViewModel containerMobileViewModel)
        {
            ExportViewModel = containerMobileViewModel;
        }

        #endregion ToolAssemblyExportPopup

        #region ShowMyToolDetails

        /// <summary>
        /// Holds the last tool assembly detail model passed in.
        /// </summary>
        public ToolAssemblyDetailViewModel MyToolsDetailsViewModel { get; set; }

        protected override void ShowMyToolDetails(ToolAssemblyDetailViewModel myToolDetailViewModel)
        {
            MyToolsDetailsViewModel = myToolDetailViewModel;
        }

        #endregion ShowMyToolDetails

        #region ShowMyTools

        /// <summary>
        /// Holds the last my-tools view model. CurrentViewModel is left as it was.
        /// </summary>
        public MyToolsMobileViewModel MyToolsViewModel { get; set; }

        protected override void ShowMyTools(MyToolsMobileViewModel model)
        {
            MyToolsViewModel = model;
        }

        #endregion ShowMyTools

        #region ShowMyWorkholdings

        /// <summary>
        /// Holds the last workholdings view model passed in.
        /// </summary>
        public MyWorkholdingMobileViewModel MyWorkholdingsViewModel { get; set; }

        protected override void ShowMyWorkholdings(MyWorkholdingMobileViewModel mobileViewModel)
        {
            MyWorkholdingsViewModel = mobileViewModel;
        }

        #endregion ShowMyWorkholdings

        #region CustomTools

        /// <summary>
        /// Holds the last sold-to/ship-to account selection model. No account is chosen.
        /// </summary>
        public SelectSoldToShipToAccountMobileViewModel SelectSoldToShipToAccountViewModel { get; set; }

        protected override void ShowSelectSoldToShipToAccount(SelectSoldToShipToAccountMobileViewModel viewModel)
        {
            SelectSoldToShipToAccountViewModel = viewModel;
        }

        /// <summary>
        /// Holds the last request-custom-tool dialog model.
        /// </summary>
        public RequestCustomToolMobileViewModel RequestCustomToolViewModel { get; set; }

        public override void ShowRequestCustomToolDialog(RequestCustomToolMobileViewModel requestCustomToolViewModel)
        {
            RequestCustomToolViewModel = requestCustomToolViewModel;
        }

        /// <summary>
        /// Holds the last custom tools web view model. No web content is loaded.
        /// </summary>
        public CustomToolsViewModel CustomToolsViewModel { get; set; }

        public override void ShowCustomToolsWebUi(CustomToolsViewModel customToolsViewModel)
        {
            CustomToolsViewModel = customToolsViewModel;
        }

        #endregion CustomTools

        #region AdvancedMaterialDialog

        /// <summary>
        /// Holds the last material options model passed to the async dialog method.
        /// </summary>
        public Client.Infrastructure.ViewModels.Workpieces.WorkpieceMaterialOptionsViewModel AdvancedMaterialViewModel { get; set; }

        public override Task ShowAdvancedMaterialDialogAsync(Client.Infrastructure.ViewModels.Workpieces.WorkpieceMaterialOptionsViewModel model)
        {
            AdvancedMaterialViewModel = model;
            // A completed task is returned without any choice made on the model, so an awaiting
            // caller continues as soon as the model is recorded.
            return Task.CompletedTask;
        }

        #endregion AdvancedMaterialDialog

        #region ToolBossInventoriesDialog

        /// <summary>
        /// Left empty: the inventories popup is neither shown nor recorded, so tests have no
        /// property to inspect for it.
        /// </summary>
        public override void ShowToolBossInventoriesPopup(ToolBossInventoriesViewModel viewModel)
        {
        }

        #endregion ToolBossInventoriesDialog

        #region EditMachine

        /// <summary>
        /// Holds the last edit-machine view model. No changes are saved.
        /// </summary>
        public EditMachineViewModel EditMachineModel { get; set; }

        public override void ShowEditMachine(EditMachineViewModel editMachineViewModel)
        {
            EditMachineModel = editMachineViewModel;
        }

        #endregion EditMachine

        #region ShowIncompleteAssemblyView

        /// <summary>
        /// The flag records that the view was requested, and the source is completed with true at
        /// once, so the caller proceeds as if the user confirmed. SetResult throws if the source
        /// has already been completed.
        /// </summary>
        protected override void ShowIncompleteAssemblyView(TaskCompletionSource<bool?> taskCompletionSource)
        {
            IncompleteAssemblyViewModel = true;
            taskCompletionSource.SetResult(true);
        }

        #endregion ShowIncompleteAssemblyView

        #region ShowOrderDetailsPopupScreen

        /// <summary>
        /// Records the order details model in ShoppingCartPopupModel. It does not touch the
        /// completion source behind ShoppingCartModel.
        /// </summary>
        protected override void ShowOrderDetailsPopupScreen(ShoppingCartPresenter.Model model)
        {
            ShoppingCartPopupModel = model;
        }

        #endregion ShowOrderDetailsPopupScreen

        #region SelectPurchasingAccount
        /// <summary>
        /// Filled by ShowSelectPurchasingAccount further down.
        /// </summary>
        public SelectPurchasingAccountTypeViewModel SelectPurchasingAccountViewModel { get; set; }

        #endregion

        #region ShowSelectPurchasingAccount

        protected override void ShowSelectPurchasingAccount(SelectPurchasingAccountTypeViewModel viewModel)
        {
            SelectPurchasingAccountViewModel = viewModel;
        }

        #endregion ShowSelectPurchasingAccount

        #region NoOrderShoppingCart

        /// <summary>
        /// Left empty: this cart variant is neither shown nor recorded.
        /// </summary>
        protected override void ShowNoOrderShoppingCart(NoOrderShoppingCartMobileViewModel viewModel)
        {
        }

        #endregion NoOrderShoppingCart

        #region ShowSelectAccountType

        /// <summary>
        /// Holds the last account type selection model passed in.
        /// </summary>
        public AccountTypeViewModel AccountTypeViewModel { get; set; }

        public override void ShowSelectAccountType(AccountTypeViewModel accountTypeViewModel)
        {
            AccountTypeViewModel = accountTypeViewModel;
        }

        #endregion ShowSelectAccountType

        #region RequestQuoteWithoutSoltetor

        /// <summary>
        /// Holds the last quote request view model passed to ShowRequestQuoteWithoutSoltetor.
        /// </summary>
        public RequestQuoteWithoutSoltetorMobileViewModel RequestQuoteWithoutSoltetor { get; set; }

        public override void ShowRequestQuoteWithoutSoltetor(RequestQuoteWithoutSoltetorMobileViewModel viewModel)
        {
            RequestQuoteWithoutSoltetor = viewModel;
        }

        #endregion RequestQuoteWithoutSoltetor

        #region ShowProceedToCheckout

        /// <summary>
        /// Holds the last proceed-to-checkout model. Checkout does not continue from here.
        /// </summary>
        public ProceedToCheckoutMobileViewModel ProceedToCheckoutMobileViewModel { get; set; }

        public override void ShowProceedToCheckout(ProceedToCheckoutMobileViewModel viewModel)
        {
            ProceedToCheckoutMobileViewModel = viewModel;
        }

        #endregion ShowProceedToCheckout

        #region MakeCurrentScreenViewModelEmpty

        public void ResetCurrentViewModel()
        {
            // Clears the current screen. A continuation still pending from ShowShoppingCart,
            // ShowTreeScreen or ShowProductViewScreen can set it again when its task completes.
            CurrentViewModel = null;
        }

        #endregion MakeCurrentScreenViewModelEmpty

        #region ShoppingCart

        /// <summary>
        /// A fresh completion source is made on every call, so ShoppingCartModel always reflects
        /// the most recent cart request, and a test holding the old task keeps waiting on the old
        /// one.
        /// </summary>
        protected override void ShowShoppingCart(Task<ShoppingCartPresenter.Model> model, string loadingShoppingCart)
        {
            _shoppingCartTcs = new TaskCompletionSource<ShoppingCartPresenter.Model>();

            // Both continuations read x.Result, so if the model task faults or is cancelled the
            // exception surfaces inside the continuation and the completion source never
            // completes; a test awaiting ShoppingCartModel then waits indefinitely.
            model.ContinueWithSynchronously(x => CurrentViewModel = x.Result);
            // The completion source is captured through the field when this runs, not when it is
            // scheduled. If ShowShoppingCart is called again before this model finishes, the newer
            // source receives this older result, and the second SetResult throws because a source
            // can complete only once.
            model.ContinueWithSynchronously(x => { _shoppingCartTcs.SetResult(x.Result); });
        }

        #endregion ShoppingCart

        #region ShowSessionExpiredPopup

        /// <summary>
        /// The handler receives the completion source and decides how to complete it. With no
        /// subscriber the source is left untouched, so whatever awaits it keeps waiting.
        /// </summary>
        public event Action<TaskCompletionSource<bool>> OnShowSessionExpiredPopup;

        public override void ShowSessionExpiredPopup(TaskCompletionSource<bool> taskCompletion)
        {
            OnShowSessionExpiredPopup?.Invoke(taskCompletion);
        }

        #endregion

        #region NotificationScreen

        /// <summary>
        /// Holds the last notification screen model. It is not dismissed.
        /// </summary>
        public NotificationScreenViewModel NotificationViewModel { get; set; }

        public override void ShowNotificationScreen(NotificationScreenViewModel notificationViewModel)
        {
            NotificationViewModel = notificationViewModel;
        }

        #endregion NotificationScreen

        #region DisclaimerPopup 

        /// <summary>
        /// Set by ShowDisclaimer just before the model's Ok is called.
        /// </summary>
        public UserAgreementViewModel DisclaimerViewModel { get; set; }

        public bool DisclaimerHitOkOnShow = true;
        #endregion 


        #region URL

        /// <summary>
        /// Written by both OpenUrl and SendEmail, so it holds whichever ran last.
        /// </summary>
        public string LastOpenedUrl { get; set; }

        #endregion 

        #region BrandChoosingScreen


        /// <summary>
        /// Set after the base brand choosing behaviour has run, to the same instance that was
        /// passed in.
        /// </summary>
        public CatalogSearchListMobileViewModel BrandChoosingViewModel2 { get; set; }
        /// <summary>
        /// Defaults to true. Set it to false before the brand choosing screen is shown to leave the
        /// selection to the test.
        /// </summary>
        public bool SetIxrivikBrandWhenBrandChoosingScreenIsCalled = true;

        /// <summary>
        /// The base behaviour runs before the screen is recorded. Unless the flag is turned off,
        /// the Ixrivik catalog is then selected automatically. First throws if that brand is in
        /// neither the catalogs nor the recent catalogs.
        /// </summary>
        public override void ShowBrandChoosingScreen(CatalogSearchListMobileViewModel viewModel)
        {
            // The base call runs first, so the catalog lookup below reads the view model in the
            // state the base leaves it.
            base.ShowBrandChoosingScreen(viewModel);
            BrandChoosingViewModel2 = viewModel;


            if (SetIxrivikBrandWhenBrandChoosingScreenIsCalled)
            {
                // Union removes an item present in both lists, so a catalog listed in both counts
                // only once.
                var ixrivik = viewModel.DalViewModel.Catalogs.Union(viewModel.DalViewModel.RecentCatalogs)
                    .OfType<BrandCatalogItemViewModel>().First(x => x.Brand == Brand.Ixrivik);
                viewModel.SelectedPartner = ixrivik;

            }
        }

        #endregion BrandChoosingScreen

        #region Initialize 

        /// <summary>
        /// The initialization task is replaced before base.Initialize runs, and it completes on a
        /// background thread about 100 ms later, so anything waiting on initialization sees a
        /// short, real delay rather than an already completed task.
        /// </summary>
        public override bool Initialize()
        {
            var tcs = new TaskCompletionSource<bool>();
            _initializationTask = tcs.Task;
            // The delayed completion is not awaited. The result of base.Initialize comes back
            // without waiting for it.
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(100);
                tcs.SetResult(true);
            });
            return base.Initialize();
        }

        #endregion Initialize

        #region ShowDisclaimer

        /// <summary>
        /// The disclaimer is accepted immediately. DisclaimerHitOkOnShow is not read here, so
        /// setting it to false does not stop the acceptance.
        /// </summary>
        public override void ShowDisclaimer(UserAgreementViewModel viewModel)
        {

            DisclaimerViewModel = viewModel;
            // Ok is called after recording, so DisclaimerViewModel refers to the model that has
            // already been accepted.
            viewModel.Ok();
        }

        #endregion ShowDisclaimer 

        #region ShowStartupException

        /// <summary>
        /// Left empty: startup exceptions are neither displayed nor recorded.
        /// </summary>
        public override void ShowStartupException(NotificationViewModel notificationViewModel)
        {

        }

        #endregion ShowStartupException 

        #region StartLoading 

        /// <summary>
        /// The task is returned unchanged with no busy indicator. LoadingTask is overwritten by
        /// every call, so only the most recent task is kept for ComplexWait.
        /// </summary>
        public override Task StartLoading(Task task, string loadingText = null)
        {
            LoadingTask = task;
            return task;
        }

        #endregion StartLoading

        #region UserPreferences 

        /// <summary>
        /// Set only by ShowTabbedScreen, when the tabbed view model is a
        /// UserPreferencesMobileViewModel.
        /// </summary>
        public UserPreferencesMobileViewModel UserPreferencesModel { get; set; }

        #endregion

        #region JobEditScreen 

        /// <summary>
        /// Raised through OnShowJobEditScreenCalled with the job passed to it. Handlers run
        /// synchronously.
        /// </summary>
        public event Action<IJob> ShowJobEditScreenCalled;
        /// <summary>
        /// Assigning a new model closes the previous one first, so a test sees only the latest
        /// machines list open. Assigning the same instance again also closes it before storing it.
        /// </summary>
        public MachinesListPresenter.Model MachinesListModel
        {
            get => _machinesListModel;
            set
            {
                _machinesListModel?.Close();
                _machinesListModel = value;
            }
        }

        /// <summary>
        /// When there are no subscribers the null-conditional call does nothing.
        /// </summary>
        protected virtual void OnShowJobEditScreenCalled(IJob obj)
        {
            ShowJobEditScreenCalled?.Invoke(obj);
        }

        /// <summary>
        /// Set only by ShowTabbedScreen, when the tabbed view model is a JobDetailsMobileViewModel.
        /// </summary>
        public JobDetailsMobileViewModel JobEditModel { get; set; }

        #endregion

        #region JobListScreen

        /// <summary>
        /// The task is stored without being awaited. Unlike the product view screen,
        /// CurrentViewModel is not updated when it completes.
        /// </summary>
        public Task<IListJobsModelBase> JobListModel { get; set; }

        #endregion

        #region ShowJobListScreen

        public override void ShowJobListScreen(Task<IListJobsModelBase> model, string loadingMessage)
        {
            // The loading message is ignored, and no loading state is recorded for ComplexWait.
            JobListModel = model;
        }

        #endregion

        #region ShowMachinesListScreen

        protected override void ShowMachinesListScreen(MachinesListPresenter.Model model)
        {
            // Goes through the property setter, so the previously stored machines list model is
            // closed first.
            MachinesListModel = model;
        }

        #endregion ShowMachinesListScreen

        #region CloseCurrentJob

        /// <summary>
        /// Raised by CloseCurrentJob before the base closes the job.
        /// </summary>
        public event Action CloseCurrentJobCalled;

        protected virtual void OnCloseCurrentJobCalled()
        {
            CloseCurrentJobCalled?.Invoke();
        }

        public override void CloseCurrentJob()
        {
            // The event fires before the base call, so handlers still see the job state from
            // before it is closed.
            OnCloseCurrentJobCalled();
            base.CloseCurrentJob();
        }

        #endregion CloseCurrentJob

        #region FindCustomer

        /// <summary>
        /// Set by ShowFindCustomer. No search is run.
        /// </summary>
        public FindCustomerMobileViewModel FindCustomerViewModel { get; set; }

        #endregion FindCustomer

        #region ShowFindCustomer

        protected override void ShowFindCustomer(FindCustomerMobileViewModel findCustomerMobileViewModel)
        {
            FindCustomerViewModel = findCustomerMobileViewModel;
        }

        #endregion ShowFindCustomer

        #region SendTo
        /// <summary>
        /// Set by ShowJobSendToPopup. Nothing is sent.
        /// </summary>
        public ISendToModel SendJobToModel { get; set; }

        #endregion

        #region ShowJobSendToPopup

        public override void ShowJobSendToPopup(ISendToModel sendToModel)
        {
            SendJobToModel = sendToModel;
        }

        #endregion

        #region OpenDownloadedFile

        /// <summary>
        /// Shared by OpenDownloadedFile and ShareDownloadedFile, so this property alone cannot tell
        /// which of the two was called.
        /// </summary>
        public string DownloadedFileToOpen { get; set; }
        
        public override void OpenDownloadedFile(string file)
        {
            DownloadedFileToOpen = file;
        }

        public override void ShareDownloadedFile(string file)
        {
            // Sharing is recorded the same way as opening. No share sheet or file access is
            // involved.
            DownloadedFileToOpen = file;
        }

        #endregion OpenDownloadedFile

        #region StartUI

        protected override Task StartUI()
        {
            // The base startup task becomes LoadingTask, so a ComplexWait after startup blocks
            // until the UI has started, unless a later loading call replaces it first.
            LoadingTask = base.StartUI();
            return LoadingTask;
        }

        #endregion StartUI

        #region ShowLoading

        /// <summary>
        /// Written by StartLoading, ShowLoading and StartUI. Each write replaces the last one, and
        /// ComplexWait and SetBrand read it.
        /// </summary>
        public Task LoadingTask { get; set; }
        
        protected override void ShowLoading(Task task)
        {
            // Records the task without showing any busy indicator or awaiting it.
            LoadingTask = task;
        }

        /// <summary>
        /// The action runs synchronously on the calling thread, so work meant for the UI thread
        /// finishes before this method returns.
        /// </summary>
        public override void InvokeOnUiThread(Action action)
        {
            // Any exception from the action reaches the caller directly, because nothing is queued
            // or marshalled.
            action.Invoke();
        }

        #endregion ShowLoading

        #region QuickSearch

        /// <summary>
        /// Holds the last quick search model. No query is run.
        /// </summary>
        public QuickSearchMobileViewModel QuickSearchViewModel { get; set; }

        public override void ShowQuickSearch(QuickSearchMobileViewModel model)
        {
            QuickSearchViewModel = model;
        }

        #endregion QuickSearch

        #region ShowRankingPropertiesScreen 

        /// <summary>
        /// Records the ranking properties view model in the property declared below.
        /// </summary>
        protected override void ShowRankingPropertiesScreen(RankingPropertiesMobileViewModel mobileViewModel)
        {
            RankingPropertiesViewModel = mobileViewModel;
        }

        public RankingPropertiesMobileViewModel RankingPropertiesViewModel { get; set; }

        #endregion ShowRankingPropertiesScreen

        #region ShowToolItemsByRankScreen 

        /// <summary>
        /// Records the tool-items-by-rank view model in the property declared below.
        /// </summary>
        public override void ShowToolItemsByRankScreen(ToolItemsByRankMobileViewModel mobileViewModel)
        {
            ToolItemsByRankViewModel = mobileViewModel;
        }

        public ToolItemsByRankMobileViewModel ToolItemsByRankViewModel { get; set; }

        #endregion ShowToolItemsByRankScreen

        #region StartScreen

        /// <summary>
        /// Holds the start screen task without awaiting it. CurrentViewModel does not follow it.
        /// </summary>
        public Task<StartScreenPresenter.Model> StartScreenModel { get; set; }

        /// <summary>
        /// Records the adapter advisor results in the property declared below.
        /// </summary>
        public override void ShowAdapterAdvisorResults(AdapterAdvisorResultsMobileViewModel mobileViewModel)
        {
            AdapterAdvisorResults = mobileViewModel;
        }

        public AdapterAdvisorResultsMobileViewModel AdapterAdvisorResults { get; set; }

        public override void ShowStartScreen(Task<StartScreenPresenter.Model> model)
        {
            StartScreenModel = model;
            // Logs the method name at info level each time the start screen is requested.
            Logger.Log.Info(nameof(ShowStartScreen));
        }

        #endregion StartScreen 

        #region ShowAboutPopup 

        /// <summary>
        /// Records the about dialog model. Nothing is displayed.
        /// </summary>
        protected override void ShowAboutPopup(AboutDialogPresenter.Model model)
        {
            AboutPopupModel = model;
        }

        public AboutDialogPresenter.Model AboutPopupModel { get; set; }

        #endregion ShowAboutPopup

        #region FeedsAndSpeedsGrooving

        /// <summary>
        /// Each feeds-and-speeds method from here on stores its unawaited task in the matching
        /// property. None of them changes CurrentViewModel, so a test awaits the stored task
        /// itself.
        /// </summary>
        protected override void ShowFeedsAndSpeedsForGrooving(Task<GroovingFeedsAndSpeedsPresenter.Model> groovingViewModel)
        {
            FeedsAndSpeedsGrooving = groovingViewModel;
        }

        public Task<GroovingFeedsAndSpeedsPresenter.Model> FeedsAndSpeedsGrooving { get; set; }

        #endregion FeedsAndSpeedsGrooving

        #region FeedsAndSpeedsTurning

        protected override void ShowFeedsAndSpeedsForTurning(Task<TurningFeedsAndSpeedsPresenter.Model> turningFeedViewModel)
        {
            FeedsAndSpeedsTurning = turningFeedViewModel;
        }

        public Task<TurningFeedsAndSpeedsPresenter.Model> FeedsAndSpeedsTurning { get; set; }

        #endregion FeedsAndSpeedsTurning

        #region FeedsAndSpeedsRotatingBoring

        protected override void ShowFeedsAndSpeedsForRotatingBoring(Task<RotatingBoringFeedsAndSpeedsPresenter.Model> rotatingBoringFeedViewModel)
        {
            FeedsAndSpeedsRotatingBoring = rotatingBoringFeedViewModel;
        }

        public Task<RotatingBoringFeedsAndSpeedsPresenter.Model> FeedsAndSpeedsRotatingBoring { get; set; }

        #endregion FeedsAndSpeedsRotatingBoring

        #region FeedsAndSpeedsIndexableDrill

        /// <summary>
        /// The properties from here to FeedsAndSpeedsGeneric are filled by the Show methods that
        /// follow them. Each one holds only the most recent task of its kind.
        /// </summary>
        public Task<IndexableDrillsFeedsAndSpeedsPresenter.Model> FeedsAndSpeedsIndexableDrill { get; set; }

        #endregion FeedsAndSpeedsIndexableDrill

        #region FeedsAndSpeedsModularDrill

        public Task<ModularDrillsFeedsAndSpeedsPresenter.Model> FeedsAndSpeedsModularDrill { get; set; }

        #endregion FeedsAndSpeedsModularDrill

        #region FeedsAndSpeedsSolidDrill

        public Task<SolidDrillsFeedsAndSpeedsPresenter.Model> FeedsAndSpeedsSolidDrill { get; set; }

        #endregion FeedsAndSpeedsSolidDrill

        #region FeedsAndSpeedsIndexableMill

        public Task<IndexableMillFeedsAndSpeedsPresenter.Model> FeedsAndSpeedsIndexableMill { get; set; }

        #endregion FeedsAndSpeedsIndexableMill

        #region FeedsAndSpeedsSolidEndMill

        public Task<SolidEndMillsFeedsAndSpeedsPresenter.Model> FeedsAndSpeedsSolidEndMill { get; set; }

        #endregion FeedsAndSpeedsSolidEndMill

        #region FeedsAndSpeedsTaps

        public Task<TapFeedsAndSpeedsPresenter.Model> FeedsAndSpeedsTaps { get; set; }

        #endregion FeedsAndSpeedsTaps

        #region FeedsAndSpeedsThreadMills

        public Task<ThreadMillsFeedsAndSpeedsPresenter.Model> FeedsAndSpeedsThreadMills { get; set; }

        #endregion FeedsAndSpeedsThreadMills

        #region FeedsAndSpeedsReamer

        public Task<ReamerFeedsAndSpeedsPresenter.Model> FeedsAndSpeedsReamer { get; set; }

        #endregion FeedsAndSpeedsReamer

        #region FeedsAndSpeedsThreading

        public Task<ThreadingFeedsAndSpeedsPresenter.Model> FeedsAndSpeedsThreading { get; set; }

        #endregion FeedsAndSpeedsThreading

        #region FeedsAndSpeedsIndexableThreadMills

        public Task<IndexableThreadMillFeedsAndSpeedsPresenter.Model> FeedsAndSpeedsIndexableThreadMills { get; set; }

        #endregion FeedsAndSpeedsIndexableThreadMills

        #region FeedsAndSpeedsGeneric

        public Task<GenericFeedsAndSpeedsPresenter.Model> FeedsAndSpeedsGeneric { get; set; }

        #endregion FeedsAndSpeedsGeneric

        #region ShowFeedsAndSpeedsForIndexableDrills

        /// <summary>
        /// Stores the indexable drill task for the test to await.
        /// </summary>
        protected override void ShowFeedsAndSpeedsForIndexableDrills(Task<IndexableDrillsFeedsAndSpeedsPresenter.Model> indexableDrillFeedViewModel)
        {
            FeedsAndSpeedsIndexableDrill = indexableDrillFeedViewModel;
        }

        #endregion ShowFeedsAndSpeedsForIndexableDrills

        #region ShowFeedsAndSpeedsForModularDrills

        protected override void ShowFeedsAndSpeedsForModularDrills(Task<ModularDrillsFeedsAndSpeedsPresenter.Model> modularDrillFeedViewModel)
        {
            FeedsAndSpeedsModularDrill = modularDrillFeedViewModel;
        }

        #endregion ShowFeedsAndSpeedsForModularDrills

        #region ShowFeedsAndSpeedsForSolidDrills

        /// <summary>
        /// Stores the solid drill task. Earlier tasks of this kind are dropped.
        /// </summary>
        protected override void ShowFeedsAndSpeedsForSolidDrills(Task<SolidDrillsFeedsAndSpeedsPresenter.Model> solidDrillFeedViewModel)
        {
            FeedsAndSpeedsSolidDrill = solidDrillFeedViewModel;
        }

        #endregion ShowFeedsAndSpeedsForSolidDrills

        #region ShowFeedsAndSpeedsForIndexableMill

        protected override void ShowFeedsAndSpeedsForIndexableMill(Task<IndexableMillFeedsAndSpeedsPresenter.Model> indexableFeedViewModel)
        {
            FeedsAndSpeedsIndexableMill = indexableFeedViewModel;
        }

        #endregion ShowFeedsAndSpeedsForIndexableMill

        #region ShowFeedsAndSpeedsForSolidEndMill

        protected override void ShowFeedsAndSpeedsForSolidEndMill(Task<SolidEndMillsFeedsAndSpeedsPresenter.Model> solidEndFeedViewModel)
        {
            FeedsAndSpeedsSolidEndMill = solidEndFeedViewModel;
        }

        #endregion ShowFeedsAndSpeedsForSolidEndMill

        #region ShowFeedsAndSpeedsForTaps

        /// <summary>
        /// Stores the taps task as given. No calculation is started here.
        /// </summary>
        protected override void ShowFeedsAndSpeedsForTaps(Task<TapFeedsAndSpeedsPresenter.Model> model)
        {
            FeedsAndSpeedsTaps = model;
        }

        #endregion ShowFeedsAndSpeedsForTaps

        #region ShowFeedsAndSpeedsForThreadMills

        protected override void ShowFeedsAndSpeedsForThreadMills(Task<ThreadMillsFeedsAndSpeedsPresenter.Model> threadMillsModel)
        {
            FeedsAndSpeedsThreadMills = threadMillsModel;
        }

        #endregion ShowFeedsAndSpeedsForThreadMills

        #region ShowFeedsAndSpeedsForReamer

        protected override void ShowFeedsAndSpeedsForReamer(Task<ReamerFeedsAndSpeedsPresenter.Model> model)
        {
            FeedsAndSpeedsReamer = model;
        }

        #endregion ShowFeedsAndSpeedsForReamer

        #region ShowFeedsAndSpeedsForIndexableThreadMills

        protected override void ShowFeedsAndSpeedsForIndexableThreadMills(Task<IndexableThreadMillFeedsAndSpeedsPresenter.Model> model)
        {
            FeedsAndSpeedsIndexableThreadMills = model;
        }

        #endregion ShowFeedsAndSpeedsForIndexableThreadMills

        #region ShowFeedsAndSpeedsForThreading

        protected override void ShowFeedsAndSpeedsForThreading(Task<ThreadingFeedsAndSpeedsPresenter.Model> viewModel)
        {
            FeedsAndSpeedsThreading = viewModel;
        }

        #endregion ShowFeedsAndSpeedsForThreading

        #region ShowFeedsAndSpeedsForGeneric

        /// <summary>
        /// Stores the generic feeds-and-speeds task, the fallback kind among these methods.
        /// </summary>
        protected override void ShowFeedsAndSpeedsForGeneric(Task<GenericFeedsAndSpeedsPresenter.Model> viewModel)
        {
            FeedsAndSpeedsGeneric = viewModel;
        }

        #endregion ShowFeedsAndSpeedsForGeneric

        #region ShowForgotPasswordPopupScreen 

        /// <summary>
        /// Holds the last reset-password model shown. No reset request is made.
        /// </summary>
        public ResetPasswordMobileViewModel ForgotPasswordModel { get; set; }

        public override void ShowForgotPasswordPopupScreen(ResetPasswordMobileViewModel model)
        {
            ForgotPasswordModel = model;
        }

        #endregion

        #region ShowSignInPopup

        /// <summary>
        /// Unlike PopupWithTextFieldAndErrorHandler, this callback is not cleared after use, so it
        /// runs for every sign-in popup until it is replaced or set to null.
        /// </summary>
        public Action<SignInMobileViewModel> SignInCallback { get; set; }

        public SignInMobileViewModel LogOnModel { get; set; }

        protected override void ShowSignInPopup(SignInMobileViewModel mobileViewModel)
        {
            LogOnModel = mobileViewModel;
            // The callback runs after LogOnModel is set, so it can rely on that property already
            // holding this model.
            SignInCallback?.Invoke(mobileViewModel);
        }

        #endregion ShowSignInPopup

        #region ShowChangePasswordPopup 

        /// <summary>
        /// Holds the last change-password model. No command on it runs.
        /// </summary>
        public ChangePasswordMobileViewModel ChangePasswordModel { get; set; }

        protected override void ShowChangePasswordPopup(ChangePasswordMobileViewModel mobileViewModel)
        {
            ChangePasswordModel = mobileViewModel;
        }
        #endregion 

        #region ShowRegisterPopup 

        /// <summary>
        /// Holds the last account creation model passed in.
        /// </summary>
        public CreateAccountMobileViewModel RegisterModel { get; set; }

        protected override void ShowRegisterPopup(CreateAccountMobileViewModel mobileViewModel)
        {
            RegisterModel = mobileViewModel;
        }

        #endregion

        #region ShowTree

        /// <summary>
        /// Raised only by the ShowTree overload that takes a node id. That overload does not call
        /// the base, so there is no navigation.
        /// </summary>
        public event Action<long> ShowTreeCalled;

        protected virtual void OnShowTreeCalled(long treeId)
        {
            ShowTreeCalled?.Invoke(treeId);
        }

        #endregion ShowTree

        #region ShowAvailabilityPopup

        /// <summary>
        /// Holds the last availability model. Nothing is fetched or shown.
        /// </summary>
        public AvailabilityPresenter.Model GlobalAvailabilityModel { get; set; }

        protected override void ShowAvailabilityPopup(AvailabilityPresenter.Model model)
        {
            GlobalAvailabilityModel = model;
        }

        #endregion ShowAvailabilityPopup

        #region ShowFeaturePageScreen 

        /// <summary>
        /// Holds the last feature page model passed in.
        /// </summary>
        public FeaturePagePresenter.Model FeaturePageModel { get; set; }

        public override void ShowFeaturePageScreen(FeaturePagePresenter.Model model)
        {
            FeaturePageModel = model;
        }

        #endregion

        #region ShowSequencePageScreen 

        /// <summary>
        /// Holds the last feature sequence page model passed in.
        /// </summary>
        public FeatureSequencePagePresenter.Model SequencePageScreen { get; set; }

        public override void ShowSequencePageScreen(FeatureSequencePagePresenter.Model model)
        {
            SequencePageScreen = model;
        }

        #endregion ShowSequencePageScreen

        #region PaymentAccountLoginPopup 

        /// <summary>
        /// Set before the login task is returned, so a test can reach the model while the caller is
        /// still waiting.
        /// </summary>
        public PaymentAccountSignInPresenter.Model PaymentAccountLoginModel { get; set; }
        
        /// <summary>
        /// The returned task is the model's own LoginOpenedTask, so the caller waits until the test
        /// completes that task.
        /// </summary>
        protected override Task<bool> ShowPaymentAccountSignInPopup(PaymentAccountSignInPresenter.Model model)
        {
            PaymentAccountLoginModel = model;
            return model.LoginOpenedTask;
        }

        #endregion PaymentAccountLoginPopup

        #region ShowTree 

        public override void ShowTree(long treeNodeId)
        {
            // Only raises ShowTreeCalled with the id. The base ShowTree for an id is replaced, not
            // called.
            OnShowTreeCalled(treeNodeId);
        }

        #endregion ShowTree

        #region ShowTreev2

        /// <summary>
        /// Raised by the async ShowTree overload before the base navigation runs.
        /// </summary>
        public event Action<TreeItemsNodeSourceInfo> ShowTreev2Called;

        protected virtual void OnShowTreev2Called(TreeItemsNodeSourceInfo obj)
        {
            ShowTreev2Called?.Invoke(obj);
        }

        /// <summary>
        /// Subscribers are notified before the base tree navigation runs, so a handler sees the
        /// request even if navigation later fails.
        /// </summary>
        public override async Task ShowTree(TreeItemsNodeSourceInfo treeItemsNodeSourceInfo, bool reset = false)
        {
            OnShowTreev2Called(treeItemsNodeSourceInfo);
            // Here the base navigation does run, unlike the id overload above. Its failures come
            // out through the returned task.
            await base.ShowTree(treeItemsNodeSourceInfo, reset);
        }

        #endregion ShowTreev2Called 

        #region ShowTreeScreen 

        /// <summary>
        /// Stored at once, before its calculated model has completed.
        /// </summary>
        public TreeViewUIModel ShowTreeModel { get; set; }

        public override void ShowTreeScreen(TreeViewUIModel model)
        {
            ShowTreeModel = model;
            // CurrentViewModel is updated only once the calculated model finishes; until then the
            // previous screen stays current.
            model.CalculatedModel.ContinueWithSynchronously(x => CurrentViewModel = x.Result);
            
        }

        #endregion ShowTreeScreen

        #region ShowProductViewScreen 

        public event Action<long> ShowProductViewCalled;

        protected virtual void OnShowProductViewCalled(long treeId)
        {
            ShowProductViewCalled?.Invoke(treeId);
        }

        public event Action<Task<IToolAssembly>> ShowAssemblyViewTaskCalled;

        protected virtual void OnShowAssemblyViewTaskCalled(Task<IToolAssembly> obj)
        {
            ShowAssemblyViewTaskCalled?.Invoke(obj);
        }

        /// <summary>
        /// Filled by the popup variant. It never changes CurrentViewModel.
        /// </summary>
        public Task<ProductViewModel> ProductViewScreenModelInPopup { get; set; }

        /// <summary>
        /// Filled by ShowProductViewScreen. When its task completes, its result also becomes
        /// CurrentViewModel.
        /// </summary>
        public Task<ProductViewModel> ProductViewScreenModel { get; set; }

        /// <summary>
        /// The continuation is attached before the task is stored, so if the task has already
        /// completed, CurrentViewModel is set before ProductViewScreenModel is.
        /// </summary>
        public override void ShowProductViewScreen(Task<ProductViewModel> model)
        {
            model.ContinueWithSynchronously(x => CurrentViewModel = x.Result);
            ProductViewScreenModel = model;
        }

        public override void ShowProductViewPopupScreen(Task<ProductViewModel> model)
        {
            // Only stores the popup task. The screen that was current before remains
            // CurrentViewModel.
            ProductViewScreenModelInPopup = model;
        }

        #endregion ShowProductViewScreen

        #region ShowAssemblyViewScreen

        /// <summary>
        /// Stored without a continuation, so CurrentViewModel does not follow the assembly view
        /// task.
        /// </summary>
        public Task<AssemblyViewPresenterModel> AssemblyViewModel { get; set; }

        public override void ShowAssemblyViewScreen(Task<AssemblyViewPresenterModel> model)
        {
            AssemblyViewModel = model;
        }

        #endregion ShowAssemblyViewScreen

        #region ShowSendEmailDialog

        public SendEmailModel SendEmailModel { get; set; }

        public override Task ShowSendEmailDialog(SendEmailModel model)
        {
            SendEmailModel = model;
            // Returns an already completed task, so an awaiting caller continues as soon as the
            // model is recorded.
            return TaskHelper.CompletedTask;
        }

        #endregion

        #region SendEmail

        /// <summary>
        /// Address, subject and body are joined without URL encoding, so tests compare the raw
        /// text.
        /// </summary>
        public override void SendEmail(string address, string topic, string text)
        {
            // Example: SendEmail("to", "Hi", "Body") stores "mailto:to?subject=Hi&body=Body".
            // Nothing is sent.
            LastOpenedUrl = "mailto:" + address + "?subject=" + topic + "&body=" + text;
        }

        #endregion
        
        #region OpenUrl

        public override void OpenUrl(string url)
        {
            // Records the address only. Nothing is opened.
            LastOpenedUrl = url;
        }

        #endregion

        #region MinimalBrowser

        public WebBrowserViewModel WebBrowserViewModel { get; set; }

        public override void OpenInAppBrowser(WebBrowserViewModel webBrowserViewModel)
        {
            // Records the in-app browser model. No page is loaded.
            WebBrowserViewModel = webBrowserViewModel;
        }

        #endregion

        #region ComplexWait

        /// <summary>
        /// Blocks until the most recently recorded loading task finishes. It returns at once when
        /// there is none, and rethrows the task's failure wrapped in an AggregateException.
        /// </summary>
        public void ComplexWait()
        {
            LoadingTask?.Wait();
        }

        #endregion

        #region DownloadUrl

        public override Task DownloadImageToCache(string url)
        {
            // Nothing is downloaded or cached. The completed task lets callers continue at once.
            return TaskHelper.CompletedTask;
        }

        #endregion

        #region AppRestart

        /// <summary>
        /// Left empty: no restart happens and the test process carries on.
        /// </summary>
        public override void AppRestart()
        {
        }

        #endregion

        #region SendToResultMessage

        /// <summary>
        /// Holds the last send-to result messages passed in.
        /// </summary>
        public ISendToResultMessages SendToResultMessages { get; set; }

        public override void ShowSendToResultMessages(ISendToResultMessages dalViewModel)
        {
            SendToResultMessages = dalViewModel;
        }

        #endregion SendToResultMessage
       
        #region SetBrand

        /// <summary>
        /// Brand switching is done synchronously for tests: the branding is assigned, then the
        /// brand change task and the current loading task are both awaited by blocking.
        /// </summary>
        public void SetBrand(Brand brand)
        {
            // After the assignment, the wait below uses whatever task the SetCurrentBrand override
            // last stored. When that override has never run, the null check skips the wait.
            CurrentBranding = GetBrandingForBrand(brand);
            SetCurrentBrandTask?.Wait();
            // Runs after the brand wait, so loading started during the brand change is also
            // finished before SetBrand returns.
            ComplexWait();
        }

        #endregion
    }
}
