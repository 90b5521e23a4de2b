/*
 * Main-window view model that exposes the window's content regions (activities area, side panel,
 * activity header and left menu bar), the busy and modal overlays, the title caption and the
 * version strings to the view through property change notifications. The region setters also raise
 * notifications for the computed properties that depend on them: the data-transfer wrappers and
 * side panel visibility and expansion. Commands, side panel expand/collapse requests, closing and
 * enter/leave calls go to the IActivity service or to the SidePanelExpandedOrCollapsed delegate.
 * The constructor takes the dispatcher and activity services from the application context and
 * hooks the view's Closing event.
 */
using System;
using MiviNor.Client.Infrastructure.Helpers;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows.Input;
using System.Windows.Media;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Workbench;
using MiviNor.Client.Infrastructure.ViewModels.Welcome;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core.Performance;
using MiviNor.Enumerations;
using MiviNor.Interface;
using Constants = MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// Exported for composition; the container builds it through the ImportingConstructor, which
    /// supplies the context and the view.
    /// </summary>
    [Export]
    public class MainWindowViewModel : ViewModel<IMainWindowView>, ITitleActions, IViewEnterOrLeave
    {
        /// <summary>
        /// Public delegate field rather than an event; while it is null,
        /// OnExpandedCollapsedSidePanel does nothing. It receives true to expand and false to
        /// collapse.
        /// </summary>
        public Action<bool> SidePanelExpandedOrCollapsed;
         
        public SimpleCommand SidePanelExpandedCommand
        {
            get
            {
                // Each read of the property builds a new SimpleCommand whose handler ignores its
                // parameter and always passes true.
                return new SimpleCommand(param =>
                {
                    OnExpandedCollapsedSidePanel(true);
                });
            }
        }

        public SimpleCommand SidePanelCollapsedCommand
        {
            get
            {
                // Same pattern as the expand command, but it always passes false.
                return new SimpleCommand(param =>
                {
                    OnExpandedCollapsedSidePanel(false);
                });
            }
        }


        public SimpleCommand StartQuickSearchCommand
        {
            get
            {
                // Fires no local state change; it only forwards to the search actions through
                // OnQuickSearchShortcut.
                return new SimpleCommand(param =>
                {
                    OnQuickSearchShortcut();
                });
            }
        }

        /// <summary>
        /// Starts as the loading text; HideOverlay restores this value after a custom message has
        /// been shown.
        /// </summary>
        private string _waitMessage = Resource.LoadingData;
        public string WaitMessage
        {
            get { return _waitMessage; }
            set
            {
                if (_waitMessage != value)
                {
                    _waitMessage = value;
                    RaisePropertyChanged("WaitMessage");
                }
            }
        }

        // ModalWaitMessage
        private string _modalWaitMessage;
        public string ModalWaitMessage
        {
            get { return _modalWaitMessage; }
            set
            {
                if (_modalWaitMessage != value)
                {
                    _modalWaitMessage = value;
                    RaisePropertyChanged("ModalWaitMessage");
                }
            }
        }

        /// <summary>
        /// Only the ActivitiesArea setter in this class changes it, and only from false to true, so
        /// once the filter area appears this class never hides it again.
        /// </summary>
        public bool IsFilterAreaVisible { get; protected set; }

        private readonly IDispatcherContext _dispatcherContext;
        private readonly IActivity _activities;
        
        
        
        private readonly IApplicationContext _context;
        /// <summary>
        /// Both properties read the application configuration on every access; nothing is cached
        /// here.
        /// </summary>
        public ImageSource AppIcon => _context.GetApplicationConfiguration().AppIdentity.ApplicationIcon;
        public string ApplicationName => _context.GetApplicationConfiguration().AppIdentity.ApplicationName;

        private string _caption;

        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                RaisePropertyChanged("Caption");
            }
        }


        /// <summary>
        /// Returns null for the MiviNor server type, so no suffix is shown. Any other type gives
        /// its enum name in parentheses followed by " Server".
        /// </summary>
        public string ServerName => (Server == Enumerations.Constants.ServerType.
                                        MiviNor) ? null : $"({Server} Server)" ;

        public IJob Job
        {
            get { return _job; }
            set
            {
                _job = value;
                UpdateApplicationTitle();
            }
        }

        /// <summary>
        /// A null job clears the caption. An active job gives "- " plus its title, so a title "Plan
        /// A" gives "- Plan A". An inactive job leaves whatever caption was already set.
        /// </summary>
        public void UpdateApplicationTitle()
        {
            if (Job == null)
            {
                Caption = null;
            }
            else
            {
                if (Job.Info.IsActive == true)
                    Caption = $"- {Job.Info.Title}";
            }
        }

        public bool IsOptionsVisible { get; set; }

        private object _activityHeaderArea;

        private object _activitiesArea;

        private object _leftSideMenuBarArea;

        /// <summary>
        /// This setter has no equality check, so assigning the same object still logs and raises
        /// all notifications; raising MainWindowDataTransfer makes bindings read a fresh wrapper.
        /// </summary>
        public object ActivitiesArea
        {
            get { return _activitiesArea; }
            set
            {
                _activitiesArea = value;
                if (_activitiesArea != null)
                {
                    Logger.WriteLine(Logger.DebugEnum.View, _activitiesArea.ToString());
                }

                // The welcome page is the one content type that does not switch the filter area
                // on.
                if (!IsFilterAreaVisible && !(_activitiesArea is WelcomePageViewModel))
                {
                    IsFilterAreaVisible = true;
                    RaisePropertyChanged("IsFilterAreaVisible"); 
                }

                RaisePropertyChanged("ActivitiesArea");
                RaisePropertyChanged("MainWindowDataTransfer");
                // Side panel visibility depends on whether the new content implements
                // IRequiresSidePanel.
                UpdateSidePanelVisibility();
            }
        }

        /// <summary>
        /// A new wrapper object is created on every read, so bindings see a changed value each time
        /// the notification is raised.
        /// </summary>
        public object MainWindowDataTransfer => new MainWindowDataTransfer(_activitiesArea);

        public object LeftSideMenuBarArea
        {
            get { return _leftSideMenuBarArea; }
            set
            {
                // For object-typed values, == is reference equality, so only assigning the same
                // instance is skipped.
                if (_leftSideMenuBarArea == value) return;
                _leftSideMenuBarArea = value;

                if (_leftSideMenuBarArea != null)
                {
                    Logger.WriteLine(Logger.DebugEnum.View, _leftSideMenuBarArea.ToString());
                }

                RaisePropertyChanged("LeftSideMenuBarArea");
            }
        }

        private object _sidePanel;
        public object SidePanel
        {
            get { return _sidePanel; }
            set
            {
                if (_sidePanel != value)
                {
                    _sidePanel = value;
                    if (_sidePanel != null)
                    {
                        Logger.WriteLine(Logger.DebugEnum.View, _sidePanel.ToString());
                    }
                    
                    RaisePropertyChanged("SidePanel");
                    RaisePropertyChanged("SidePanelDataTransfer");
                    UpdateSidePanelVisibility();
                }
            }
        }

        /// <summary>
        /// Like MainWindowDataTransfer, every read wraps the current side panel in a new object;
        /// UpdateSidePanelData re-raises it.
        /// </summary>
        public object SidePanelDataTransfer => new SidePanelDataTransfer(_sidePanel);
        
        public object ActivityHeaderArea
        {
            get { return _activityHeaderArea; }
            set 
            {
                if (_activityHeaderArea == value) return; 
                _activityHeaderArea = value;
                RaisePropertyChanged("ActivityHeaderArea");
                UpdateSidePanelVisibility();
            }
        }

        private bool _isOverlayVisible;
        public bool IsOverlayVisible
        {
            get { return _isOverlayVisible; }
            set
            {
                // There is no equality check, so every assignment notifies; IsReadOnly is derived
                // from this value and is raised with it.
                _isOverlayVisible = value;
                RaisePropertyChanged("IsOverlayVisible");
                RaisePropertyChanged("IsReadOnly");

                // force the redraw
                if (_isOverlayVisible)
                {
                    // Pumping the dispatcher happens only when showing the overlay; hiding relies
                    // on the normal render pass.
                    _dispatcherContext.DoEvents();
                }
            }
        }

        /// <summary>
        /// True whenever the busy overlay is hidden.
        /// </summary>
        public bool IsReadOnly => !IsOverlayVisible;



        private bool _isModalOverlayVisible;
        public bool IsModalOverlayVisible
        {
            get { return _isModalOverlayVisible; }
            set
            {
                if (_isModalOverlayVisible != value)
                {
                    _isModalOverlayVisible = value;
                    RaisePropertyChanged("IsModalOverlayVisible");
                }
            }
        }

        private bool _isModalWaitVisible;
        public bool IsModalWaitVisible
        {
            get { return _isModalWaitVisible; }
            set
            {
                if (_isModalWaitVisible != value)
                {
                    _isModalWaitVisible = value;
                    RaisePropertyChanged("IsModalWaitVisible");
                }
            }
        }

        /// <summary>
        /// All three conditions must hold, so the panel is hidden while ApplicationActions is null
        /// even if the content asks for a side panel.
        /// </summary>
        public bool IsSidePanelVisible => (ActivitiesArea is IRequiresSidePanel 
                                           && _activities.ApplicationActions != null && 
                                           _activities.ApplicationActions.CanShowSidePanel());

        public void RefreshSidePanelVisibility()
        {
            RaisePropertyChanged("IsSidePanelVisible");
        }

        private bool _isSidePanelExpanded;
        /// <summary>
        /// Until the user sets a state, the default is expanded unless the side panel is a
        /// GraphicsViewModel. After the user collapses it, reads return false. If
        /// IgnoreUserSetSidePanelExpandedState is then set, the next read returns the default and
        /// clears the flag, so later reads return the user's false again.
        /// </summary>
        public bool IsSidePanelExpanded
        {
            get
            {
                if (_userSetSidePanelExpandedState && !_activities.ApplicationActions.IgnoreUserSetSidePanelExpandedState)
                {
                    return _isSidePanelExpanded;
                }
                else
                {
                    // This getter has a side effect: reading it resets the ignore flag, so the
                    // flag covers a single read.
                    _activities.ApplicationActions.IgnoreUserSetSidePanelExpandedState = false;
                    return !(SidePanel is GraphicsViewModel);
                }
            }
            set
            {
                // Assigning counts as a user choice even when the value is unchanged, which takes
                // the getter out of its default branch from then on.
                _userSetSidePanelExpandedState = true;
                if (_isSidePanelExpanded != value)
                {
                    _isSidePanelExpanded = value;
                    RaisePropertyChanged("IsSidePanelExpanded");
                }
            }
        }

        private bool _userSetSidePanelExpandedState;

        
        private ICommand _keyPressed;

        public ICommand KeyPressed
        {
            get { return _keyPressed; }
            set
            {
                if (_keyPressed == value) return;
                _keyPressed = value;
                RaisePropertyChanged("KeyPressed");
            }
        }

        private ICommand _closeCommand;

        public ICommand CloseCommand
        {
            get { return _closeCommand; }
            set
            {
                if (_closeCommand == value) return;
                _closeCommand = value;
                RaisePropertyChanged("CloseCommand");
            }
        }

        public string ClientVersion
        {
            get
            {
                // The two version properties share _versionInfoFetched, so whichever is read first
                // calls GetVersionInfo once for both.
                if (!_versionInfoFetched)
                {
                    VersionHelper.GetVersionInfo();
                    _versionInfoFetched = true;
                }

                return VersionHelper.ToolSelectorBuild;
            }
        }

        public string ServerVersion
        {
            get
            {
                if (!_versionInfoFetched)
                {
                    VersionHelper.GetVersionInfo();
                    _versionInfoFetched = true;
                }

                return VersionHelper.CloudServerBuild;
            }
        }

        public MiviNor.Enumerations.User.ClientAppPrivateLabel AppPrivateLabel
        {
            get
            {
                var appConfig = _context.GetApplicationConfiguration();
                return appConfig.AppIdentity.PrivateLabel;
            }
        }

        /// <summary>
        /// Read from configuration on each access; ServerName is built from this value.
        /// </summary>
        public Constants.ServerType Server
        {
            get
            {
                var appConfig = _context.GetApplicationConfiguration();
                return appConfig.ConnectToServerType;
            }
        }
        
        [ImportingConstructor]
        public MainWindowViewModel(IApplicationContext context, IMainWindowView view) : base(view)
        {
            _context = context;
            IsOptionsVisible = false;
            // ViewCore is the view passed to the base constructor; its Closing is re-raised
            // through ViewClosing.
            ViewCore.Closing += ViewClosing;
            _dispatcherContext = _context.Get<IDispatcherContext>();
            _activities = _context.Get<IActivity>();
        }

        public void OnExpandedCollapsedSidePanel(object param)
        {
            // The unboxing cast throws if the parameter is null or not a bool.
            var expandValue = (bool)param;
            if (SidePanelExpandedOrCollapsed != null)
            {
                SidePanelExpandedOrCollapsed(expandValue);                
            }
        }

        private bool _versionInfoFetched;

        public void Show()
        {
            // Show and Enable marshal to the dispatcher, while Close calls the view directly.
            _dispatcherContext.Invoke(() => ViewCore.Show());
        }

        public void Close()
        {
            ViewCore.Close();
        }

        public void Enable()
        {
            _dispatcherContext.Invoke(() => ViewCore.Enable());
        }

        public void StartModalMode(bool showWait, string message)
        {
            // The modal state is independent of IsOverlayVisible, so both overlays can be shown
            // together.
            IsModalWaitVisible = showWait;
            ModalWaitMessage = message;
            IsModalOverlayVisible = true;
        }

        public void EndModalMode()
        {
            // ModalWaitMessage is left at its last value; the next StartModalMode overwrites it.
            IsModalWaitVisible = false;
            IsModalOverlayVisible = false;
        }

        public void ShowOverlay()
        {
            IsOverlayVisible = true;
        }

        public void ShowOverlay(string waitMessage)
        {
            WaitMessage = waitMessage;
            IsOverlayVisible = true;
        }

        public void HideOverlay()
        {
            // The shared AppSerializerCounter instance is stopped before the overlay hides.
            // Resetting WaitMessage afterwards means a later parameterless ShowOverlay shows the
            // loading text, not the previous custom message.
            AppSerializerCounter.Instance.Stop();
            IsOverlayVisible = false;
            WaitMessage = Resource.LoadingData;
        }


        /// <summary>
        /// Raises both properties because the expansion getter's default depends on the current
        /// side panel.
        /// </summary>
        public void UpdateSidePanelVisibility()
        {
            RaisePropertyChanged("IsSidePanelVisible");
            RaisePropertyChanged("IsSidePanelExpanded");
        }

        public void UpdateSidePanelData()
        {
            RaisePropertyChanged("SidePanelDataTransfer");
        }

        public void UpdateActivitiesAreaData()
        {
            RaisePropertyChanged("MainWindowDataTransfer");
        }

        private void OnQuickSearchShortcut()
        {
            _activities.SearchActions.StartQuickSearch();
        }

        private void ViewClosing(object sender, CancelEventArgs e)
        {
            // User account actions are notified first; subscribers then receive the same
            // CancelEventArgs, so setting Cancel there can stop the view from closing.
            _activities.UserAccountActions.OnMainViewClosing();

            if (Closing != null)
                Closing(this, e);
        }

        public event CancelEventHandler Closing;

        public void Enter(object obj)
        {
            // Enter ignores its argument; together with Leave it allows brand switching only while
            // this view is active.
            _activities.ApplicationActions.CanSwitchBrand = true;
        }

        public void Leave()
        {
            _activities.ApplicationActions.CanSwitchBrand = false;
        }

        private IJob _job;

    }
}
