/*
 * Declares the application-wide workflow hub for the mobile client. It joins tree navigation, URL
 * opening, DAL-required workflow and e-mail sending with access to the IoC container, application
 * context, user, session, settings and branding. It then adds one method for each screen, popup or
 * dialog it can open. Many screens have overloads that take either domain data (or nothing) or a
 * view model that is already built. Dialogs that produce an answer return it through a generic
 * Task.
 */
namespace MiviNor.CommonMobile.Interfaces
{
    using MiviNor.Client.Infrastructure.Activities;
    using MiviNor.Client.Infrastructure.Assemblies.ToolLibrary;
    using MiviNor.Client.Infrastructure.Data;
    using MiviNor.Client.Infrastructure.Managers;
    using MiviNor.Client.Infrastructure.View_Models;
    using MiviNor.Client.Infrastructure.View_Models.Core;
    using MiviNor.Client.Infrastructure.View_Models.Items;
    using MiviNor.Client.Infrastructure.View_Models.Machining;
    using MiviNor.Client.Infrastructure.View_Models.MyShop;
    using MiviNor.Client.Infrastructure.View_Models.Order;
    using MiviNor.Client.Infrastructure.View_Models.Search;
    using MiviNor.Client.Infrastructure.View_Models.Tasks;
    using MiviNor.Client.Infrastructure.ViewModels;
    using MiviNor.Client.Infrastructure.ViewModels.Job;
    using MiviNor.Client.Infrastructure.ViewModels.Machining;
    using MiviNor.Client.Infrastructure.ViewModels.Workpieces;
    using MiviNor.Client.ServicesInterface.Settings;
    using MiviNor.CommonMobile.Models;
    using MiviNor.CommonMobile.Presenters.BrandChoosing;
    using MiviNor.CommonMobile.Presenters.Jobs;
    using MiviNor.CommonMobile.Presenters.TreeView;
    using MiviNor.CommonMobile.Tasks;
    using MiviNor.Data;
    using MiviNor.DataContractsInterface.eCommerce;
    using MiviNor.Enumerations.Enum;
    using MiviNor.Interface;
    using MiviNor.Interface.ApplicationData;
    using MiviNor.Interface.eCommerce;
    using MiviNor.MobilePresenters;
    using MiviNor.MobilePresenters.Branding;
    using MiviNor.CommonMobile.Presenters.Machines;
    using System;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using MiviNor.CommonMobile.Presenters.ToolAdvisor;
    using MiviNor.CommonMobile.Presenters.User;
    using TinyIoC;
    using MiviNor.MobilePresenters.Presenters.AssemblyView;
    using MiviNor.MobilePresenters.Presenters.User.MessagingCenter;
    using MiviNor._Partials;
    using MiviNor._Stubs;
    using MiviNor.Mobile.CommonPCL;
    using MiviNor.Mobile.CommonPCL.Interfaces;
    using MiviNor.MobilePresenters.Presenters.CustomTools;

    /// <summary>
    /// Inherits four contracts, so an implementer must also provide tree navigation, URL opening,
    /// DAL-required workflow and e-mail sending, and code typed against this interface can call all
    /// of them.
    /// </summary>
    public interface IWorkflowAggregator : ITreeViewWorkflowManager, IUrlOpener, IDalRequiredWorkflowAggregator, IEmailSender
    {
        IIocContainer Container { get; }
        IApplicationContext ApplicationContext { get; }
        Activity Activity { get; }
        IUser User { get; }
        ISession Session { get; }
        /// <summary>
        /// Typed as IModel, so consumers reach only its NavigationBarModel unless they cast.
        /// </summary>
        IModel CurrentViewModel { get; }
        PresentationControllerMobile PresentationController { get; }

        /// <summary>
        /// Read-only here. The only way this contract offers to change it is
        /// SetActiveViewModelForDal, which accepts any INotifyPropertyChanged view model.
        /// </summary>
        INotifyPropertyChanged DalViewModel { get; }
        void SetActiveViewModelForDal(INotifyPropertyChanged viewModel);
        
        Task CloseCurrentViewModel();
        
        bool ShowLoadingsFromDal { get; set; }
        IApplicationSettings ApplicationSettings { get; }
        ApplicationConfiguration Configuration { get; }

        /// <summary>
        /// CurrentBranding can be assigned, while CurrentBrand has no setter in this contract.
        /// </summary>
        IBranding CurrentBranding { get; set; }
        Brand CurrentBrand { get; }
        ClientBranding DalBranding { get; }
        /// <summary>
        /// Takes an explicit Brand, so callers can ask for branding other than the current one.
        /// </summary>
        IBranding GetBrandingForBrand(Brand brand);
        /// <summary>
        /// Exposed as a TaskCompletionSource rather than a Task, so holders of the interface can
        /// both await its Task and complete it with a bool.
        /// </summary>
        TaskCompletionSource<bool> BrandLogosDownloadedTask { get; }

        IScreenArguments CurrentScreenArguments { get; set; }

        /// <summary>
        /// Start returns nothing, while Initialize returns a bool the caller can act on.
        /// </summary>
        void Start();
        bool Initialize();

        Task ShowTreeRootPage();
        Task ShowIndustrySolutions();

        Task ShowCustomToolSearch();

        /// <summary>
        /// Three overloads take an assembly still loading as Task&lt;IToolAssembly&gt;, a loaded
        /// IToolAssembly, or a prepared view model; only the view-model overload is synchronous.
        /// </summary>
        Task ShowAssemblyView(Task<IToolAssembly> toolAssembly);
        Task ShowAssemblyView(IToolAssembly toolAssembly);
        void ShowAssemblyView(ToolAssemblyPageViewModel viewModel);

        Task CreateToolAssemblyAndShow(CreateToolAssemblyTask.AddToJobModel node);

        void ShowRelatedProductView(TreeItemsLeafSourceInfo treeItemsLeafSourceInfo);

        void ShowNotification(object message);
        void ShowStartupException(NotificationViewModel notificationViewModel);
        void ShowNotificationScreen(NotificationScreenViewModel notificationViewModel);

        /// <summary>
        /// Wraps a caller's task with an optional loading text, which defaults to null. The generic
        /// overload returns Task&lt;T&gt;, so the caller can await the wrapped task's result
        /// through it.
        /// </summary>
        Task StartLoading(Task task, string loadingText = null);
        Task<T> StartLoading<T>(Task<T> task, string loadingText = null);
        void ShowUserPreferencesScreen();
        void ShowUserPreferencesScreen(UserManagementViewModel viewModel);
        Task ShowJobAddScreen();
        Task ShowJobEditScreen(IJob job, EditJobSubviewType editJobSubviewType);
        Task ShowJobListScreen();
        Task ShowJobListScreen(JobManagementViewModel dalViewModel);
        void CloseCurrentJob();
        void ShowJobSendToPopup(ISendToModel sendToModel);
        void ShowForgotPasswordPopup(ResetPasswordViewModel model);
        Task ShowSignInPopup();
        Task ShowSignInPopupAndRedirectToStartScreenIfSucceeded();
        Task ShowRegisterPopup();
        Task SignOut();
        /// <summary>
        /// Typed as a nested class of WorkflowAggregatorBase, which ties this contract to that base
        /// class.
        /// </summary>
        WorkflowAggregatorBase.EditItemInAssemblyModel EditedItemInAssemblyModel { get; }
        /// <summary>
        /// Takes a parameterless Action and returns void, so the caller cannot await or observe
        /// when the action has run.
        /// </summary>
        void InvokeOnUiThread(Action action);
        void ShowFeedsAndSpeeds(IToolAssembly toolAssembly);
        Task ShowMyWorkholdings();
        Task ShowQuickSearch();
        void ShowQuickSearch(QuickSearchViewModel dalViewModel);
        void BuildUp(object obj);
        void ShowRelatedTree(IToolAssembly toolAssembly, ItemsSourceInfo itemsSourceInfo);
        Task ShowReplacementTree(IToolAssembly toolAssembly, IReplacementItemSourceInfo replacementItem);
        void ShowRankingPropertiesScreen(ActivityViewModel dalViewModel);
        void ShowToolItemsByRankScreen(ToolItemsByRankViewModel dalViewModel);
        /// <summary>
        /// refreshNotifications defaults to true, so a caller must pass false explicitly to avoid
        /// that flag.
        /// </summary>
        Task ShowStartScreen(bool refreshNotifications = true);
        void ShowAboutPopup(AboutViewModel viewModel);
        void ShowAvailabilityPopup(ShowGlobalAvailabilityViewModel itemId);
        void ExpireSession();
        Task ShowToolAdvisorRoot();
        void ShowFeatureTree(IFeatureSourceInfo node);
        void ShowFeaturePage(IFeatureItemsLeafSourceInfo featureLeafNode);
        void ShowFeaturePage(MachiningFeaturePageViewModel featureLeafNode);
        void ShowFeaturePageScreen(FeaturePagePresenter.Model model);
        void ShowFeatureSequenceGroups(IMachiningFeatureStrategy featureStrategy);
        void ShowFeatureSequenceList(IMachiningSequenceGroup sequenceGroup);
        void ShowFeatureSequencePage(MachiningSequencePageViewModel viewModel);
        void ShowFeatureSequencePage(IMachiningFeatureSequence sequence);
        void ShowSequencePageScreen(FeatureSequencePagePresenter.Model model);
        Task ShowNoOrderShoppingCart(NoOrderShoppingCartViewModel dalViewModel);
        /// <summary>
        /// Returns a bool the caller awaits, unlike the plain sign-in popups, which return Task or
        /// void.
        /// </summary>
        Task<bool> ShowPaymentAccountSignInPopup(IOrder order);
        Task ShowProceedToCheckout(ProceedToCheckoutViewModel dalViewModel);
        Task ShowRequestQuoteWithoutSoltetor(RequestQuoteWithoutSoltetorViewModel dalViewModel);
        Task ShowShoppingCart(OrderDetailsViewModel dalViewModel);
        Task ShowShoppingCart(IOrder order);
        Task ShowReviewOrder(IOrder order);
        Task ShowConfirmOrder(IOrder order);
        Task ShowOrderDetails(OrderDetailsViewModel dalViewModel);
        Task ShowOrderManagement(OrdersManagementViewModel dalViewModel);
        Task ShowMyShop(MyShopDetailsViewModel dalViewModel);
        /// <summary>
        /// Awaiting yields an IRecipientInfo, so the chosen customer flows back to the caller.
        /// </summary>
        Task<IRecipientInfo> ShowFindCustomer(SoltetorSearchViewModel dalViewModel);
        /// <summary>
        /// A nullable bool gives three outcomes: true, false or null.
        /// </summary>
        Task<bool?> ShowIncompleteAssemblyView();

        /// <summary>
        /// The caller awaits a ProxyAuthenticationResult for the given message.
        /// </summary>
        Task<ProxyAuthenticationResult> RequireProxyAuthentication(string message);
        Task ShowDisclaimer(bool fromSplashScreen);
        Task ShowDisclaimer(DisclaimerViewModel viewModel);
        Task ShowMachines();
        void ShowEditMachine(EditMachineViewModel editMachineViewModel);
        Task ShowMyTools();
        void ShowMyTools(MyToolsLibraryViewModel viewModel);
        void ShowMyWorkholdings(MyWorkholdingsViewModel viewModel);
        Task ShowAdvancedMaterialDialogAsync(WorkpieceMaterialOptionsViewModel model);
        /// <summary>
        /// The Task overload takes a BrandChoiceCaller naming where the request came from and
        /// returns the chosen Brand. The view-model overload returns void and reports nothing.
        /// </summary>
        Task<Brand> ShowBrandChoosingScreen(BrandChoiceCaller from);
        void ShowBrandChoosingScreen(CatalogSearchListMobileViewModel viewModel);
        void ShowEditProjectionLengthPopup(EditProjectionLengthMobileViewModel model);
        Task ShowSendEmailDialog(SendEmailModel model);
        void ShowInviteContactInWorkgroup(InviteUserInWorkGroupViewModel inviteUserInWorkGroupViewModel);
        void ShowUserNotifications();
        UserMessagingCenterPresenter.Model MessagingCenterViewModel { get; set; }
        void ShowTreeScreen(TreeViewUIModel model);
        /// <summary>
        /// Takes the job list as a still-running task plus a message, the same pending-task shape
        /// that StartLoading uses.
        /// </summary>
        void ShowJobListScreen(Task<IListJobsModelBase> model, string loadingMessage);
        void ShowCustomToolsWebUi(CustomToolsViewModel customToolsViewModel);
        void ShowRequestCustomToolDialog(RequestCustomToolMobileViewModel requestCustomToolViewModel);
        void ShowRegisterPopup(CreateAccountViewModel viewModel);
        void ShowChangePasswordPopup(ChangePasswordViewModel viewModel);
        void ShowSignInPopup(SignInViewModel viewModel);
        void ShowJobEditScreen(JobDetailsViewModel viewModel);
        void ShowFeatureTree(MachiningFeatureNodeListViewModel viewModel);

        void AppRestart();
        void ShowSendToResultMessages(ISendToResultMessages dalViewModel);
        void ShowAdapterAdvisorResults(AdapterAdvisorResultsViewModel dalViewModel);
        void ShowPopupWithTextfield(IPopupWithTextfieldAndErrorModel model);
        void ShowAddOrderItemFreeform(AddFreeformItemViewModel addOrderItemFreeform);
        void ShowTaskManager(TaskManagerViewModel taskManager);

        void ShowListFreeFormConnections(ListFreeFormConnectionsMobileViewModel viewModel);

        /// <summary>
        /// Returns Task&lt;bool&gt;, so callers can wait for the permission outcome before writing.
        /// </summary>
        Task<bool> RequestFileWritePermission();
    }
}
