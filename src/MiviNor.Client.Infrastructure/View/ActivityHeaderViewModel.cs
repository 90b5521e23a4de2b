/*
 * Drives the application's header bar. It exposes bindable state for the header text, breadcrumbs,
 * shopping cart, notification and task counters, brand logos and the user menu, and turns each
 * button press into a call on the IActivity object it was given. Most values are read live from
 * the session that ApplicationObjectsProvider returns on each access, so they only refresh when a
 * caller runs CheckNotificationMessagesForUser, UpdateActivityHeaderText or UpdateCustomLogo, each
 * of which raises the matching change notifications. Breadcrumb navigation goes through whatever
 * history is assigned to ActiveNavigationHistory. With none assigned, the navigation methods do
 * nothing and the Can methods report false.
 */
namespace MiviNor.Client.Infrastructure.View
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;

    using MiviNor.Common.ClientLocalizableResources;
    using MiviNor.Client.ImageResources;
    using MiviNor.DataContracts;
    using MiviNor.Enumerations;
    using MiviNor.Client.Infrastructure.Managers;
    using MiviNor.Interface;
    using MiviNor.Common.Core;
    using MiviNor.Client.Infrastructure.Activities;
    using MiviNor.Client.Infrastructure.Controllers;
    using MiviNor.Client.Infrastructure.View;
    using MiviNor.Client.Infrastructure.ViewModels;
    using MiviNor.Client.Infrastructure.Commands;
    using MiviNor.Client.Infrastructure.View_Models.DataViewModels;
    using MiviNor.Client.Infrastructure.View_Models.Tasks;
    using MiviNor.Client.Infrastructure.View_Models.User;
    using MiviNor.DataContractsInterface.eCommerce;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Shop;

    /// <summary>
    /// Exported to MEF under its concrete type, so importers ask for ActivityHeaderViewModel
    /// itself, and the [ImportingConstructor] below receives the view, main window, activities and
    /// application context.
    /// </summary>
    [Export(typeof(ActivityHeaderViewModel))]
    public class ActivityHeaderViewModel : System.Waf.Applications.ViewModel<IActivityHeaderView>
    {
        /// <summary>
        /// Starts true, so the user dropdown is enabled until something sets ButtonUserEnabled to
        /// false.
        /// </summary>
        private bool _isButtonUserEnabled = true;
        private readonly MiviNor.Client.Infrastructure.Activities.IActivity _activities;
        
        private IHistory<IHistoryPage> _activeNavigationHistory;
        private bool _breadcrumbsVisible;
        private ShoppingCartMode _shoppingCartMode;
        private bool _isShoppingCartVisible;

        private int _numberOfInProgressTasks;
        private int _numberOfCompleteTasks;
        private int _numberOfNotifications;
        /// <summary>
        /// Static, so one value is shared by every instance of this class. The
        /// NumberOfNotifications setter compares against it to decide whether to raise its change
        /// events.
        /// </summary>
        private static int _previousNumberOfNotifications;
        
        private UserNotificationMessageCenterViewModel _popupViewModel;
        private TaskManagerViewModel _taskManagerViewModel;

        private bool _showPopUp;
        private bool _showTaskManager;

        private readonly IMainWindowView _mainWindowView;

        private ICommand _buttonCloseApplication;
        private ICommand _buttonMinimize;
        private ICommand _showManufacturerCommand;
        private ICommand _showShoppingCartCommand;
        private SimpleCommand _showTaskManagerCommand;
        private ICommand _showNotificationCenterCommand;

        private bool _headerTextVisible;
        private bool _buttonGoForwardVisible;
        private bool _buttonGoBackVisible;
        private string _headerText;
        private ImageSource _notificationIcon;
        private string _taskManagerButtonToolTip;
        private string _taskManagerButtonHelp;

        private bool _isEnabled;
        private bool _supportsBrandSelection;

        /// <summary>
        /// Fetched anew from ApplicationObjectsProvider on every read, so it can be null and each
        /// member below checks it at the point of use.
        /// </summary>
        private static ISession Session
        {
            get
            {
                return ApplicationObjectsProvider.Instance.Get<ISession>();
            }
        }

        /// <summary>
        /// Filled once in the constructor from ClientBranding.Instance.Brands.
        /// </summary>
        private List<ClientBrandingItem> SortedClientBrandingItemList { get; set; }

        [ImportingConstructor]
        public ActivityHeaderViewModel(IActivityHeaderView view, IMainWindowView mainWindowView, IActivity activities, IApplicationContext context)
            : base(view)
        {
            // Only the main window is null-checked here; the other dependencies are stored exactly
            // as they are passed in.
            if (mainWindowView == null)
                throw new ArgumentNullException("mainWindowView");

            _activities = activities;
          
            _mainWindowView = mainWindowView;
            // Makes this object the view's binding source, so every property below is reached by
            // the view through RaisePropertyChanged.
            view.DataContext = this;
            _context = context;

            // Starts with the no-notification icon and the DownloadProgress tooltip, which is the
            // same text CloseNotificationPopupOnEsc restores after the task manager has cleared
            // it.
            NotificationIcon = StaticImageResource.NoNotificationIcon;

            _taskManagerButtonToolTip = Resource.DownloadProgress;

            SortedClientBrandingItemList = ClientBranding.Instance.Brands;
        }

        /// <summary>
        /// Builds a new list on each read, so it reflects the current session but hands out new
        /// item objects and commands every time it is read.
        /// </summary>
        public List<MenuItemViewModel> UserMenuItems
        {
            get
            {
                return GetUserMenuItems();
            }
        }

        private List<MenuItemViewModel> GetUserMenuItems()
        {
            var menu = new List<MenuItemViewModel>();

            // With no session the menu is empty rather than null, so bindings still get a list.
            if (Session == null)
                return new List<MenuItemViewModel>();

            // A signed-in user gets My Account with their full name, then Impersonate if
            // CanImpersonate is set, then Logout Impersonated User if the session is impersonated,
            // and Logout last. For example, a user who can impersonate but is not impersonating
            // gets three items.
            if (!Session.Info.User.IsGuest)
            {
                menu.Add(new MenuItemViewModel
                {
                    UniqueId = "ActivityHeaderUserSettingsBtn",
                    Name = Resource.MyAccount + Environment.NewLine + $"({Session.Info.User.Info.FirstName} {Session.Info.User.Info.LastName})",
                    Image = StaticImageResource.UserSettings,
                    IsEnabled = true,
                    Visible = true,
                    SelectedCommand = new SimpleCommand(UserPreferencesExecute),
                });

                if (Session.Info.User.CanImpersonate)
                {
                    menu.Add(new MenuItemViewModel
                    {
                        UniqueId = "ActivityHeaderImpersonateBtn",
                        Name = $"Impersonate",
                        Image = StaticImageResource.UserSettings,
                        IsEnabled = true,
                        Visible = true,
                        SelectedCommand = new SimpleCommand(OnImpersonate),
                    });
                }

                if (Session.Info.IsSessionImpersonated)
                {
                    menu.Add(new MenuItemViewModel
                    {
                        UniqueId = "ActivityHeaderLogoutImpersonatedUser",
                        Name = "Logout Impersonated User",
                        Image = StaticImageResource.UserSettings,
                        IsEnabled = true,
                        Visible = true,
                        SelectedCommand = new SimpleCommand(OnLogoutImpersonatedUser),
                    });
                }

                menu.Add(
                    new MenuItemViewModel
                    {
                        UniqueId = "ActivityHeaderLogoutBtn",
                        Name = Resource.LogOut,
                        Image = StaticImageResource.UserLogOut,
                        IsEnabled = true,
                        Visible = true,
                        SelectedCommand = new SimpleCommand(SignOutSelected)
                    });
            }
            
            // A guest gets only the Login entry; because this is the negation of the check above,
            // exactly one of the two branches adds items.
            if (Session.Info.User.IsGuest)
            {
                menu.Add(
                    new MenuItemViewModel
                    {
                        UniqueId = "ActivityHeaderLoginBtn",
                        Name = Resource.Login,
                        Image = StaticImageResource.User,
                        IsEnabled = true,
                        Visible = true,
                        SelectedCommand = new SimpleCommand(param =>
                        {
                            _activities.UserAccountActions.SignIn(true, null, null);
                        })
                    });
            }

            return menu;
        }

        public void UserPreferencesExecute(object param)
        {
            // While an assembly is still pending to be added to a job, the user may only leave if
            // CanUserLeaveAsssemblyPageWithoutAddingAssemblyToJob returns true; otherwise the
            // request is dropped.
            if (_activities.AssemblyActions.IsAssemblyPendingToAddToJob && 
                    !_activities.AssemblyActions.CanUserLeaveAsssemblyPageWithoutAddingAssemblyToJob())
            {
                return;
            }

            // Reads the session directly and expects it to exist; only the user is null-checked
            // before editing starts.
            var session = ApplicationObjectsProvider.Instance.Get<ISession>();
            if (session.Info.User != null)
            {
                // Clears the task menu selection before the user starts editing their own details.
                _activities.TaskMenuBar.ClearMenuSelection();
                session.Info.User.StartEditing();
            }
        }

        public void SignOutSelected(object obj)
        {
            // Same pending-assembly guard as UserPreferencesExecute, so signing out cannot skip
            // the pending assembly check.
            if (_activities.AssemblyActions.IsAssemblyPendingToAddToJob && 
                    !_activities.AssemblyActions.CanUserLeaveAsssemblyPageWithoutAddingAssemblyToJob())
            {
                return;
            }

            _activities.UserAccountActions.SignOutAndReinitializeApp();
        }

        public ICommand ToggleViewCommand { get; set; }

        /// <summary>
        /// Forwards to whatever command has been assigned and does nothing while none is assigned.
        /// </summary>
        public void ToggleView()
        {
            if (ToggleViewCommand != null)
                ToggleViewCommand.Execute(null);
        }

        #region ActivityHeaderTitle

        /// <summary>
        /// Text to show in header bar - Only Valid if HeaderTextVisible is true.
        /// </summary>
        public string HeaderText 
        { 
            get { return _headerText; }
            private set
            {
                _headerText = value;
                RaisePropertyChanged("HeaderText");
            }
        }

        /// <summary>
        /// Should the header textbox be showing.
        /// </summary>
        public bool HeaderTextVisible 
        { 
            get { return _headerTextVisible; }
            set
            {
                _headerTextVisible = value;
                RaisePropertyChanged("HeaderTextVisible");
                // Also raises HeaderText, so bindings re-read the text whenever its visibility
                // flips.
                RaisePropertyChanged("HeaderText");
            }
        }

        #endregion

        /// <summary>
        /// Is the user header enabled?.
        /// </summary>
        public bool IsEnabled 
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                RaisePropertyChanged("IsEnabled");
            }
        }

        public ICommand ShowShoppingCartCommand
        {
            // Created once on first read; CanShowShoppingCart decides whether the command is
            // enabled.
            get { return _showShoppingCartCommand ?? (_showShoppingCartCommand = new SimpleCommand(OnShowShoppingCart, CanShowShoppingCart)); }
        }

        /// <summary>
        /// Is the Breadcrumb Go Back button enabled?
        /// </summary>
        public bool ButtonGoBackVisible
        {
            get { return _buttonGoBackVisible; }
            set
            {
                _buttonGoBackVisible = value;
                RaisePropertyChanged("ButtonGoBackVisible");
            }
        }

        /// <summary>
        /// The breadcrumb for the active navigation history.
        /// </summary>
        public IHistory<IHistoryPage> ActiveNavigationHistory
        {
            get
            {
                return _activeNavigationHistory;
            }
            
            set
            {
                _activeNavigationHistory = value;
                // Raises Breadcrumbs, because that list is derived from the history and is what
                // the view binds to.
                RaisePropertyChanged("Breadcrumbs");
            }
        }

        /// <summary>
        /// The actual breadcrumbs that will be shown.
        /// </summary>
        public IEnumerable Breadcrumbs
        {
            get
            {
                // Null when no history is assigned; otherwise it is the history's current
                // VisiblePages.
                return (_activeNavigationHistory == null) 
                    ? null
                    : _activeNavigationHistory.VisiblePages;
            }
        }

        /// <summary>
        /// Should the breadcrumbs be shown?
        /// </summary>
        public bool BreadcrumbsVisible
        {
            get
            {
                return _breadcrumbsVisible;
            }

            set
            {
                _breadcrumbsVisible = value;
                RaisePropertyChanged("BreadcrumbsVisible");
            }
        }

        public bool IsShoppingCartVisible
        {
            get { return _isShoppingCartVisible; }
            set
            {
                // Raises only when the value actually changes; the other setters below that
                // compare first follow the same rule.
                if (_isShoppingCartVisible != value)
                {
                    _isShoppingCartVisible = value;
                    RaisePropertyChanged("IsShoppingCartVisible");
                }
            }
        }

        /// <summary>
        /// Indicates what kind of cart the icon represents.
        /// </summary>
        public ShoppingCartMode ShoppingCartMode
        {
            get
            {
                return _shoppingCartMode;
            }

            set
            {
                if (_shoppingCartMode != value)
                {
                    _shoppingCartMode = value;
                    RaisePropertyChanged("ShoppingCartMode");
                }
            }
        }

        private bool _canSwitchBrand;
        private ICommand _escCloseCommand;
        private IApplicationContext _context;

        public bool CanSwitchBrand
        {
            get { return _canSwitchBrand; }
            set 
            {
                if (_canSwitchBrand != value)
                {
                    _canSwitchBrand = value;
                    RaisePropertyChanged("CanSwitchBrand");
                }
            }
        }

        public bool IsNotificationVisible
        {
            get
            {
                // True only for a signed-in, non-guest user; any missing session, info or user
                // gives false.
                if (Session == null || Session.Info == null || Session.Info.User == null || Session.Info.User.IsGuest)
                    return false;
                return true;
            }
        }

        public string NumberOfNotifications
        {
            get
            {
                // Display text: 0 gives an empty string, 1 to 99 give the digits, and anything
                // above 99 gives "99+". For example, 150 shows "99+".
                if (_numberOfNotifications == 0)
                    return "";
                if (_numberOfNotifications > 99)
                    return "99+";
                return _numberOfNotifications.ToString();
            }
            set
            {
                // The value arrives as a string and is converted with To<int> before it is
                // compared.
                _numberOfNotifications = value.To<int>();
                // Events fire only when the new count differs from the static last value. For
                // example, setting "3" twice raises once, and then sets the static field to 3.
                if (_numberOfNotifications != _previousNumberOfNotifications)
                {
                    RaisePropertyChanged("NotificationEllipseWidth");
                    RaisePropertyChanged("NumberOfNotifications");
                    RaisePropertyChanged("IsNotificationEllipseVisible");
                    _previousNumberOfNotifications = _numberOfNotifications;
                }
            }
        }

        public int NotificationEllipseWidth //When the text around a notification might need more width use this.
        {
            get
            {
                // Widens the badge when any one counter is above 10. For example, 11 in-progress
                // tasks with no notifications gives 20, while exactly 10 of each gives 17.
                if (_numberOfInProgressTasks > 10 || _numberOfCompleteTasks > 10 || _numberOfNotifications > 10)
                    return 20;
                return 17;
            }
        }

        public bool IsNotificationEllipseVisible
        {
            // Hidden at zero, so no empty badge is drawn.
            get { return _numberOfNotifications > 0; }
        }

        public ImageSource NotificationIcon
        {
            get { return _notificationIcon; }
            set
            {
                _notificationIcon = value;
                RaisePropertyChanged("NotificationIcon");
            }
        }

        /// <summary>
        /// Is the Breadcrumb Go Forward button enabled?
        /// </summary>
        public bool ButtonGoForwardVisible
        {
            get { return _buttonGoForwardVisible; }
            set
            {
                _buttonGoForwardVisible = value;
                RaisePropertyChanged("ButtonGoForwardVisible");
            }
        }

        /// <summary>
        /// Is the User Dropdown button enabled?
        /// </summary>
        public bool ButtonUserEnabled
        {
            get { return _isButtonUserEnabled; }
            set
            {
                _isButtonUserEnabled = value;
                RaisePropertyChanged("ButtonUserEnabled");
            }
        }

        public ICommand ButtonMinimize
        {
            get { return _buttonMinimize ?? (_buttonMinimize = new System.Waf.Applications.DelegateCommand(ButtonMinimizeExecuted)); }
        }

        public ICommand ShowNotificationCenterCommand
        {
            get { return _showNotificationCenterCommand ?? (_showNotificationCenterCommand = new SimpleCommand(OnShowNotificationCenter)); }
        }

        public ICommand ButtonCloseApplication
        {
            get { return _buttonCloseApplication ?? (_buttonCloseApplication = new System.Waf.Applications.DelegateCommand(ButtonCloseExecuted)); }
        }

        public bool IsLogoVisible
        {
            // The plain logo shows only when multiple brands are disabled and brand display is not
            // supported.
            get { return !ClientBranding.Instance.IsMultipleBrandsEnabled && !IsBrandDisplaySupported; }
        }

        public bool IsBrandDisplaySupported
        {
            get
            {
                var appConfiguration = ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>();

                // Apps where IsMcApp is false follow the multi-brand flag; IsMcApp apps follow
                // SupportsBrandSelection. For example, an IsMcApp app with SupportsBrandSelection
                // false gives false, so IsLogoVisible then depends only on the multi-brand flag.
                return ((!appConfiguration.AppIdentity.PrivateLabel.IsMcApp() && ClientBranding.Instance.IsMultipleBrandsEnabled)
                    || (appConfiguration.AppIdentity.PrivateLabel.IsMcApp() && SupportsBrandSelection));
            }
        }

        public bool SupportsBrandSelection
        {
            get
            {
                return _supportsBrandSelection;
            }
            set
            {
                _supportsBrandSelection = value;
                RaisePropertyChanged("SupportsBrandSelection");
                // Brand display, logo visibility and the custom logo all depend on this flag, so
                // they are all raised together and the logo is refreshed last.
                RaisePropertyChanged("IsBrandDisplaySupported");
                RaisePropertyChanged("IsLogoVisible");
                RaisePropertyChanged("IsSubLogoVisible");
                UpdateCustomLogo();
            }
        }

        public ImageSource CustomLogo
        {
            get
            {
                // Without active branding resources or a selected brand, there is no custom logo.
                if (ClientBranding.Instance.ActiveResouces == null || ClientBranding.Instance.SelectedBrand == null)
                    return null;
                // Returns the active brand's custom logo only for FENVETIX on the welcome page, or
                // for SELLANEX on the welcome, search list, artwork or assembly pages. Otherwise
                // it returns null. The result depends on the active view model, so bindings
                // refresh only when UpdateCustomLogo raises the change.
                return (ClientBranding.Instance.SelectedBrand.Brand == MiviNor.Enumerations.Enum.Brand.FENVETIX && PresentationController.ActiveViewModel is ViewModels.Welcome.WelcomePageViewModel)
                                    || (ClientBranding.Instance.SelectedBrand.Brand == MiviNor.Enumerations.Enum.Brand.SELLANEX
                                            && (PresentationController.ActiveViewModel is ViewModels.Welcome.WelcomePageViewModel
                                                || PresentationController.ActiveViewModel is ISearchListViewModel
                                                || PresentationController.ActiveViewModel is ToolItemArtworkPageViewModel
                                                || PresentationController.ActiveViewModel is ToolAssemblyPageViewModel)) 
                    ? ClientBranding.Instance.ActiveResouces.CustomLogo 
                    : null;
            }
        }

        public bool IsCustomLogoVisible
        {
            // Re-evaluates CustomLogo on each read, so it is only as current as the last
            // UpdateCustomLogo notification.
            get { return CustomLogo != null; }
        }

        public ICommand ShowManufacturerCommand
        {
            get { return _showManufacturerCommand ?? (_showManufacturerCommand = new SimpleCommand(ShowManufacturer)); }
        }

        public void CheckNotificationMessagesForUser()
        {
            // Refreshes the unread count first, then posts a second IsNotificationVisible
            // notification through _dispatcher.BeginInvoke instead of raising it inline.
            CheckNotificationMessagesForUser_();

            _dispatcher.BeginInvoke((Action)delegate() { RaisePropertyChanged("IsNotificationVisible"); });
        }

            public bool ShowPopup
        {
            get
            {
                return _showPopUp;
            }
            set
            {
                _showPopUp = value;
                RaisePropertyChanged("ShowPopup");
            }
        }

        public UserNotificationMessageCenterViewModel PopupViewModel
        {
            get { return _popupViewModel; }
            set
            {
                _popupViewModel = value;
                RaisePropertyChanged("PopupViewModel");
            }
        }

        #region ActivityHeaderBottomToolbarProperties

        /// <summary>
        /// TaskManager bottom tool bar properties.
        /// </summary>
        /// 
        public string NumberOfInProgressTasks
        {
            get
            {
                // Uses the same display rule as NumberOfNotifications: empty at 0, digits up to
                // 99, "99+" above 99.
                if (_numberOfInProgressTasks == 0)
                    return "";
                if (_numberOfInProgressTasks > 99)
                    return "99+"; //More than 99 tasks
                return _numberOfInProgressTasks.ToString();
            }
            set
            {
                int numberOfInProgressTasks = value.To<int>();
                // Raises NotificationEllipseWidth as well, because the badge width depends on this
                // count.
                if (_numberOfInProgressTasks != numberOfInProgressTasks)
                {
                    _numberOfInProgressTasks = numberOfInProgressTasks;
                    RaisePropertyChanged("NotificationEllipseWidth");
                    RaisePropertyChanged("NumberOfInProgressTasks");
                }
            }
        }

        public string NumberOfCompleteTasks
        {
            get
            {
                if (_numberOfCompleteTasks == 0)
                    return "";
                if (_numberOfCompleteTasks > 99)
                    return "99+"; //More than 99 tasks
                return _numberOfCompleteTasks.ToString();
            }
            set
            {
                int numberOfCompleteTasks = value.To<int>();
                // Raises NotificationEllipseWidth as well, because the badge width depends on this
                // count.
                if (_numberOfCompleteTasks != numberOfCompleteTasks)
                {
                    _numberOfCompleteTasks = numberOfCompleteTasks;
                    RaisePropertyChanged("NotificationEllipseWidth");
                    RaisePropertyChanged("NumberOfCompleteTasks");
                }
            }
        }

        public bool ShowTaskManager
        {
            get
            {
                return _showTaskManager;
            }
            set
            {
                if (_showTaskManager != value)
                {
                    _showTaskManager = value;
                    RaisePropertyChanged("ShowTaskManager");
                }
            }
        }

        public string TaskManagerButtonToolTip
        {
            get { return _taskManagerButtonToolTip; }
            set
            {
                if (_taskManagerButtonToolTip != value)
                {
                    _taskManagerButtonToolTip = value;
                    RaisePropertyChanged("TaskManagerButtonToolTip");
                }
            }
        }
        
        public string TaskManagerButtonHelp
        {
            get { return _taskManagerButtonHelp; }
            set
            {
                if (_taskManagerButtonHelp != value)
                {
                    _taskManagerButtonHelp = value;
                    RaisePropertyChanged("TaskManagerButtonHelp");
                }
            }
        }

        public TaskManagerViewModel TaskManagerViewModel
        {
            get { return _taskManagerViewModel; }
            set
            {
                _taskManagerViewModel = value;
                RaisePropertyChanged("TaskManagerViewModel");
            }
        }

        private bool _faultyTasksWarningVisibility;

        public bool FaultyTasksWarningVisibility
        {
            get { return _faultyTasksWarningVisibility; }
            set
            {
                if (_faultyTasksWarningVisibility != value)
                {
                    _faultyTasksWarningVisibility = value;
                    RaisePropertyChanged("NotificationEllipseWidth");
                    RaisePropertyChanged("FaultyTasksWarningVisibility");
                }
            }
        }
        #endregion
        public SimpleCommand ShowTaskManagerCommand
        {
            // Typed as SimpleCommand rather than ICommand, and created once on first read.
            get { return _showTaskManagerCommand ?? (_showTaskManagerCommand = new SimpleCommand(OnShowTaskManager)); }
        }

        public ICommand EscCloseCommand
        {
            get { return _escCloseCommand ?? (_escCloseCommand = new SimpleCommand(CloseNotificationPopupOnEsc)); }
        }

        /// <summary>
        /// Esc closes both the notification popup and the task manager, and restores the tooltip
        /// that OnShowTaskManager cleared.
        /// </summary>
        private void CloseNotificationPopupOnEsc(object obj)
        {
            ShowPopup = false;
            ShowTaskManager = false;
            TaskManagerButtonToolTip = Resource.DownloadProgress;
        }

        private void OnShowNotificationCenter(object obj)
        {
            // Asks for a new notification-center view model on each open and hands it
            // CloseNotificationPopupOnEsc as its close action.
            PopupViewModel = _activities.UserNotificationMessageActions.GetNotificationCenterViewModel(CloseNotificationPopupOnEsc);
            ShowPopup = true;
        }

        private void OnShowTaskManager(object obj)
        {
            // Asks for a new task manager view model on each open, clears the tooltip while the
            // panel is shown and hides the faulty-task warning.
            TaskManagerViewModel = _activities.TaskManagerActions.GetTaskManagerViewModel();
            ShowTaskManager = true;
            TaskManagerButtonToolTip = null;
            FaultyTasksWarningVisibility = false;
        }

        /// <summary>
        /// Shopping cart is only visible if the user session is valid and has an order with Cart status. Otherwise is hidden.
        /// </summary>
        /// <param name="obj">unused</param>
        /// <returns>true if shopping cart is visible</returns>
        private bool CanShowShoppingCart(object obj)
        {
            // Expects Session.Info to be present whenever the session exists; only the session and
            // the user are checked.
            if (Session == null || Session.Info.User == null)
                return false;

            var order = Session.Info.User.UserECommerce.CurrentOrder;
            // Enabled only when the user has a current order and that order's status is Cart.
            return order != null && order.Info.Status == OrderStatus.Cart;
        }

        private void OnImpersonate(object obj)
        {
            _activities.ApplicationActions.SetupImpersonateUser();
        }

        private void OnLogoutImpersonatedUser(object obj)
        {
            _activities.UserAccountActions.LogoutImpersonatedUser();
        }

        private void OnShowShoppingCart(object obj)
        {
            if (Session == null || Session.Info.User == null)
                return;

            // Passes the user's current order as it stands; the Cart status check lives only in
            // CanShowShoppingCart.
            _activities.OrderActions.ShowShoppingCartInInitStatus(Session.Info.User.UserECommerce.CurrentOrder);
        }

        public void ButtonCloseExecuted()
        {
            if (_mainWindowView != null)
            {
                _mainWindowView.Close();
            }
        }

        public void BreadcrumbItemSelect(object breadcrumbItem)
        {
            // Items that are not history pages are ignored. A source with exactly one child is
            // also ignored unless the brand replaces breadcrumbs on fast-forward. For example,
            // ChildCount 1 with ReplaceBreadcrumbOnFastForward false does nothing, while
            // ChildCount 2 seeks to that page.
            ISourceInfo castedBreadCrumbObject = breadcrumbItem as ISourceInfo;
            IHistoryPage castedBreadCrumbPage = breadcrumbItem as IHistoryPage;
            // Reads ClientBranding.Instance.SelectedBrand without a null check, so a brand must be
            // selected before a breadcrumb is clicked.
            if (castedBreadCrumbPage == null || (castedBreadCrumbObject != null && !ClientBranding.Instance.SelectedBrand.ReplaceBreadcrumbOnFastForward && castedBreadCrumbObject.ChildCount == 1))
                return;

            if (ActiveNavigationHistory != null)
            {
                ActiveNavigationHistory.SeekToPage(castedBreadCrumbPage);
            }
        }

        public void BreadcrumbGoBack()
        {
            if (ActiveNavigationHistory != null)
            {
                ActiveNavigationHistory.SeekToPreviousPage();
            }
        }

        public bool CanBreadcrumbGoBack()
        {
            if (ActiveNavigationHistory != null)
            {
                // FENVETIX uses its own rule. If the first visible page is a quick-search source,
                // it defers to CanFlipPrevious. Otherwise back is allowed in related-item
                // selection mode or with more than two visible pages, so two pages gives false
                // outside that mode. Every other brand uses CanFlipPrevious.
                switch (ClientBranding.Instance.SelectedBrand.Brand)
                {
                    case MiviNor.Enumerations.Enum.Brand.FENVETIX:
                        bool isRelatedItemSelectionModeOn = false;
                        // With no current assembly, related-item selection mode is treated as off.
                        IToolAssembly toolAssembly = _context.GetCurrentAssembly();
                        if (toolAssembly != null)
                            isRelatedItemSelectionModeOn = toolAssembly.IsInRelatedItemSelectionMode;
                        if (ActiveNavigationHistory.VisiblePages.AnyOpt() && ActiveNavigationHistory.VisiblePages.ElementAt(0) is IQuickSearchSourceInfo)
                            return ActiveNavigationHistory.CanFlipPrevious;
                        return isRelatedItemSelectionModeOn || ActiveNavigationHistory.VisiblePages.Count() > 2; 
                }

                return ActiveNavigationHistory.CanFlipPrevious;
            }

            return false;
        }

        public void BreadcrumbGoForward()
        {
            if (ActiveNavigationHistory != null)
            {
                ActiveNavigationHistory.SeekToNextPage();
            }
        }

        public bool CanBreadcrumbGoForward()
        {
            // Forward has no brand-specific rule and only follows the history's CanFlipNext.
            return (ActiveNavigationHistory != null) 
                ? ActiveNavigationHistory.CanFlipNext 
                : false;
        }

        public void ButtonMinimizeExecuted()
        {
            if (_mainWindowView != null)
            {
                _mainWindowView.Minimize();
            }
        }

        /// <summary>
        /// Update Header Text , logged in user name will be shown if there is no user provided header text.
        /// </summary>
        public void UpdateActivityHeaderText(string headerText = null)
        {
            // Null, empty or whitespace-only text falls back to the welcome text with the user's
            // name.
            if (!string.IsNullOrWhiteSpace(headerText))
            {
                HeaderText = headerText;
            }
            else
            {
                ShowUserNameInHeader();
            }
        }

        public void ShowUserNameInHeader()
        {
            string userName = string.Empty;
            // The name is added only for an active session with user info; otherwise the header
            // reads Resource.Welcome followed by a single space.
            if (Session?.Info?.User?.Info != null && Session.Status == SessionStatus.Active)
            {
                // Joins first and last name with one space, giving for example "First Last".
                userName = Session.Info.User.Info.FirstName + " " + Session.Info.User.Info.LastName;
            }
            HeaderText = Resource.Welcome + " " + userName;
        }

        public void CheckNotificationMessagesForUser_()
        {
            // Raised before the guard, so visibility updates even for guests or after logout; in
            // those cases the last count is left unchanged.
            RaisePropertyChanged("IsNotificationVisible");

            if (Session == null || Session.Info == null || Session.Info.User == null || Session.Info.User.IsGuest
                || Session.Status == SessionStatus.Logged_Out)
            {
                return;
            }

            // The unread count is turned into a string here, and the NumberOfNotifications setter
            // converts it back with To<int>.
            NumberOfNotifications = _activities.UserNotificationMessageActions.GetNumberOfUnreadMessagesForCurrentUser().ToString();
        }

        public void UpdateCustomLogo()
        {
            // CustomLogo, its visibility and its height all read brand state, so the three are
            // raised together.
            RaisePropertyChanged("CustomLogo");
            RaisePropertyChanged("IsCustomLogoVisible");
            RaisePropertyChanged("CustomLogoHeight");
        }

        public double CustomLogoHeight
        {
            get
            {
                double customLogoheight = 0;
                // Gives 0 when no brand is selected; otherwise it takes the selected brand's
                // branding resources and reads their height.
                if (ClientBranding.Instance != null && ClientBranding.Instance.SelectedBrand != null)
                {
                    customLogoheight = ClientBranding.Instance.GetBrandingResources(ClientBranding.Instance.SelectedBrand.Brand).CustomLogoHeight;
                }
                return customLogoheight;
            }
        }

        public void ShowManufacturer(object obj)
        {
            // If the active view model implements ICustomMultiBrandEnabledViewModel, it shows the
            // manufacturer options itself; otherwise the user account actions show them with
            // false.
            var vm = PresentationController.ActiveViewModel as ICustomMultiBrandEnabledViewModel;

            if (vm != null)
            {
                vm.ShowManufacturerOptions();
            }
            else
            {
                _activities.UserAccountActions.ShowManufacturerOptions(false);
            }
        }
    }
}
