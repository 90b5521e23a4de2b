/*
 * Declares the contracts through which client code reaches application-wide actions. IActivity is
 * a bag of read-write properties, one per area of the application, so a caller that resolves a
 * single IActivity can reach every action group from it. TaskManagerViewModel, for example,
 * resolves it from an IContext and uses only TaskManagerActions. IApplicationActions gathers
 * shell-level operations: the wait indicator, swapping the activity area view model, the side
 * panel, shopping cart mode, the clipboard and notification counters. IAssemblyActions and
 * IControllerView cover the assembly page and navigation history.
 */
using System;
using System.ComponentModel;
using System.Windows;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.Activities
{
    /// <summary>
    /// Every member has a setter, so an implementation can be put together by assigning each action
    /// group separately. Nothing in the contract says any of them is non-null.
    /// </summary>
    public interface IActivity
    {
        IApplicationActions ApplicationActions { get; set; }
        IMessageActions MessageActions { get; set; }
        ITitleActions TitleActions { get; set; } 
        IControllerView ControllerView { get; set; }
        IAssemblyActions AssemblyActions { get; set; }
        ISearchActions SearchActions { get; set; }
        ITaskMenuBar TaskMenuBar { get; set; }
        IJobActions JobActions { get; set; }
        IMyShopActions MyShopActions { get; set; }
        IUiState UiState { get; set; }
        IUserAccountActions UserAccountActions { get; set; }
        IWelcomeActions WelcomeActions { get; set; }        
        IUserManagementActions UserManagementActions { get; set; }
        IOrderActions OrderActions { get; set; }     
        IInventorySystemActions InventorySystemActions { get; set; }  
        IMachineActions MachineActions { get; set; }
        IWorkGroupActions WorkGroupActions { get; set; }         
        IUserNotificationMessageActions UserNotificationMessageActions { get; set; }
        /// <summary>
        /// TaskManagerViewModel uses this group to list tasks, cancel a task and remove a task.
        /// </summary>
        ITaskManagerActions TaskManagerActions { get; set; }      
    }

    /// <summary>
    /// Shell-level operations that the activity area, side panel and status indicators depend on.
    /// </summary>
    public interface IApplicationActions
    {
        /// <summary>
        /// The ShowWait overloads are the counterpart of HideWait below. One takes a message to
        /// display and the other does not.
        /// </summary>
        void ShowWait();
        void ShowWait(string waitMessage);
        void HideWait();
        /// <summary>
        /// Both overloads take the new view model as INotifyPropertyChanged and default
        /// doNotHandleLeave to false. The second also carries a parameter object for the incoming
        /// view model.
        /// </summary>
        void ChangeActivityAreaViewModel(INotifyPropertyChanged viewModel, bool doNotHandleLeave = false);
        void ChangeActivityAreaViewModel(INotifyPropertyChanged viewModel, object param, bool doNotHandleLeave = false);
        /// <summary>
        /// Paired with EndModalMode. The showWait and waitMessage arguments mirror the ShowWait
        /// overloads.
        /// </summary>
        void StartModalMode(bool showWait, string waitMessage);
        void EndModalMode();
        void UpdateActivityHeaderText(string headerText = null);
        void CollapseSidePanel();
        void ExpandSidePanel();
        void UpdateSidePanel();
        void UpdateActivitiesAreaData();
        void ResetActivityHeaderViewModel();
        void ShowVersionInfo();        
        bool CanShowSidePanel();
        void RefreshSidePanelVisibility();
        /// <summary>
        /// StartActivity is paired with EndActivity, and the ActivityEnded event is declared
        /// alongside them. One overload also accepts the FrameworkElement that hosts the activity.
        /// </summary>
        void StartActivity(string waitMessage);
        void StartActivity(string waitMessage, FrameworkElement hostingView);
        void EndActivity();     
        event EventHandler ActivityEnded;
        event EventHandler SidePanelExpanded;
        event EventHandler SidePanelCollapsed;
        bool IsSidePanelExpanded();     
        void ShowAboutMessage(); 
        void ShowTechnicalInformation();
        void ShowTechnicalInformationViewNonModal(string url);
        void ShowConfigureTools();       
        /// <summary>
        /// Set, Reset and Negate each take a single ShoppingCartMode value to apply to the current
        /// cart mode.
        /// </summary>
        void SetShoppingCartMode(ShoppingCartMode mode);
        void ResetShoppingCartMode(ShoppingCartMode mode);
        void NegateShoppingCartMode(ShoppingCartMode mode);
        void RefreshNavigationHistory();
        bool IgnoreUserSetSidePanelExpandedState { get; set; }        
        void SetNavigationVisibility(bool visibile);
        /// <summary>
        /// The in-progress count, the complete count and the faulty-task warning are passed in
        /// separately rather than derived by the shell.
        /// </summary>
        void SetNumberOfInProgressTasks(int numberOfTasks);
        void SetNumberOfCompleteTasks(int numberOfTasks);
        void UpdateFaultyTasksWarningVisibility(bool show);
        void ShowDownloadButtonHelp(string helpString);
        bool CanSwitchBrand { get; set; }
        /// <summary>
        /// The class constraint limits both clipboard methods to reference types. GetFromClipBoard
        /// is looked up by the type argument alone.
        /// </summary>
        void AddToClipBoard<T>(T data) where T : class;
        T GetFromClipBoard<T>() where T : class;
        void SerializeApplicationState(string fileName);
        void UpdateNotificationIcon(int numberOfUnreadMessages);
        void CheckNotificationMessagesForUser();   
        void SetUserButtonEnabled(bool enableButton);  
        bool CheckIfVersionCompatibleAndInstallNewVersion(string messageToShow, string versionToCompare);
        void AppRestart();
        void SetupImpersonateUser();

    }

    /// <summary>
    /// Operations for the tool assembly page, including a pending-assembly flag that callers can
    /// check before leaving the page.
    /// </summary>
    public interface IAssemblyActions
    {
        void StoreCurrentAssemblyAndRedirect();
        bool IsAssemblyPendingToAddToJob { get; set; }
        bool CanUserLeaveAsssemblyPageWithoutAddingAssemblyToJob();
        void ShowWorkgroupResultError(ICollaborationServiceResult result);
        void StartPickingRelatedItemsByBrand(IRelatedItemsGroup relatedItemsGroup, Brand currentBrand);
        void StartPickingFreeFormItemByBrand(IFreeFormRelatedItemsGroup freeFormRelatedItemsGroup, Brand currentBrand);
        void EditToolAssemblyManually(IToolAssembly assemblyToEdit);
    }
    
    /// <summary>
    /// Receives navigation history updates and handles breadcrumb back navigation.
    /// </summary>
    public interface IControllerView
    {
        void UpdateNavigation(IHistory<IHistoryPage> history);
        void BreadcrumbGoBackToPreviousPage(bool removeCurrentPage);
    }
   
}
