/*
 * Provides view and application-action classes whose members mostly do nothing or return fixed
 * values, plus a file-dialog service that builds paths instead of prompting. MainWindowView
 * returns a fresh element as its activities host, and ApplicationActions keeps only the last wait
 * message passed to it. FileSaveAsDialogService joins a default name and extension onto a given or
 * configured directory. It also returns an upload image path set earlier through a static setter,
 * so that path is shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiviNor.Client.Infrastructure.Activities;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace MiviNor.CommonMobile.ToolSelectorInfrastructureDesktop
{
    /// <summary>
    /// Holds only the data context, which a view model assigns when it is built around this view.
    /// </summary>
    public class MachiningOperationView : Client.Infrastructure.View_Interfaces.Machining.IMachiningOperationView
    {
        public object DataContext { get; set; }
    }
    /// <summary>
    /// Show, Close, Minimize and Enable do nothing, and no member of this class raises Closing.
    /// </summary>
    public class MainWindowView : Client.Infrastructure.View.IMainWindowView
    {
        public object DataContext { get; set; }

        public event CancelEventHandler Closing;

        public void Show()
        {
        }

        public void Close()
        {
        }

        public void Minimize()
        {
        }
        public void Enable() { }
        public FrameworkElement GetActivitiesHost()
        {
            // Each call creates a new, empty element, so two calls never return the same host
            // instance.
            return new FrameworkElement();
        }
    }
    public class ApplicationActions : IApplicationActions
    {
        public ApplicationActions()
        {
        }
        public void ShowWait() { }
        /// <summary>
        /// Only this overload writes WaitMessage; ShowWait() and HideWait() leave it as it was, so
        /// it holds the last text passed here.
        /// </summary>
        public void ShowWait(string waitMessage) {
            WaitMessage = waitMessage;
        }
        public void HideWait() { }

        public void ChangeActivityAreaViewModel(INotifyPropertyChanged viewModel, bool doNotHandleLeave = false)
        {
        }

        public void ChangeActivityAreaViewModel(INotifyPropertyChanged viewModel, object param, bool doNotHandleLeave = false)
        {
        }

        public void StartModalMode(bool showWait, string waitMessage)
        {
        }

        public void ChangeActivityAreaViewModel(INotifyPropertyChanged viewModel)
        {
        }

        public void StartModalMode()
        {
        }

        public void EndModalMode()
        {
        }

        public void UpdateActivityHeaderText(string headerText = null)
        {
        }

        public void CollapseSidePanel()
        {
        }

        public void ExpandSidePanel()
        {
        }

        public void UpdateSidePanel()
        {
        }

        public void UpdateSidePanelData()
        {
        }

        public void UpdateActivitiesAreaData()
        {
        }

        public void ResetActivityHeaderViewModel(bool doNotHandleLeave = false)
        {
        }

        public void ResetActivityHeaderViewModel()
        {
        }

        public void ShowVersionInfo()
        {
        }

        public bool CanShowSidePanel()
        {
            // Always false, while IsSidePanelExpanded always reports true.
            return false;
        }

        public void RefreshSidePanelVisibility()
        {
        }

        /// <summary>
        /// No member of this class raises these three events.
        /// </summary>
        public event EventHandler ActivityEnded;
        public event EventHandler SidePanelExpanded;
        public event EventHandler SidePanelCollapsed;

        public void StartActivity(string waitMessage)
        {
        }

        public void StartActivity(string waitMessage, FrameworkElement hostingView)
        {
        }

        public void EndActivity()
        {
        }


        public void SetAssemblyPageBusyIndicatorMode(bool usesOwn)
        {
        }

        public bool IsSidePanelExpanded()
        {
            return true;
        }

        public void ShowAboutMessage()
        {
        }

        public void ShowTechnicalInformationViewNonModal(string url)
        {
        }

        public void ShowConfigureTools()
        {
        }

        public void SetShoppingCartMode(Enumerations.Constants.ShoppingCartMode mode)
        {
        }

        public void ResetShoppingCartMode(Enumerations.Constants.ShoppingCartMode mode)
        {
        }

        public void NegateShoppingCartMode(Enumerations.Constants.ShoppingCartMode mode)
        {
        }

        public void RefreshNavigationHistory()
        {
        }

        public void SetNavigationVisibility(bool visibile)
        {
        }

        public void SetNumberOfInProgressTasks(int numberOfTasks)
        {
        }

        public void SetNumberOfCompleteTasks(int numberOfTasks)
        {
        }

        public void UpdateFaultyTasksWarningVisibility(bool show)
        {
        }

        public void ShowDownloadButtonHelp(string helpString)
        {
        }

        public void AddToClipBoard<T>(T data) where T : class
        {
        }

        public T GetFromClipBoard<T>() where T : class
        {
            // T is constrained to a class, so this yields null for every T; nothing passed to
            // AddToClipBoard is kept.
            return default(T);
        }

        public void SerializeApplicationState(string fileName)
        {
        }

        public void UpdateNotificationIcon(int numberOfUnreadMessages)
        {
        }

        public void CheckNotificationMessagesForUser()
        {
        }

        public void SetUserButtonEnabled(bool enableButton)
        {
        }

        public bool CheckIfVersionCompatibleAndInstallNewVersion(string messageToShow, string versionToCompare)
        {
            // Always false: no version comparison or install takes place.
            return false;
        }

        public void AppRestart()
        {
        }

        public void SetupImpersonateUser()
        {
        }

        public void ShowTechnicalInformation()
        {
        }

        public bool IgnoreUserSetSidePanelExpandedState { get; set; }
        public bool CanSwitchBrand { get; set; }
        public string WaitMessage { get; set; }
    }

}

namespace MiviNor._Stubs
{
    /// <summary>
    /// Starting and ending an activity both do nothing.
    /// </summary>
    public class ActivityService : Client.Infrastructure.Services.IActivityService
    {
        public void StartActivity(string waitMessage, FrameworkElement hostingView) { }
        public void EndActivity() { }
    }
    /// <summary>
    /// Resolves save, folder and upload image paths without showing any prompt.
    /// </summary>
    public class FileSaveAsDialogService : Client.Infrastructure.Services.IFileSaveAsDialogService
    {
        /// <summary>
        /// Read only by GetFolderPath, to find the user cache directory.
        /// </summary>
        private readonly Interface.ILocalFilePathHandler _filePathHandler;

        public FileSaveAsDialogService(Interface.ILocalFilePathHandler filePathHandler)
        {
            _filePathHandler = filePathHandler;
        }

        public string GetFilePath(string defaultName, IEnumerable<string> extensions, string initialDirectory = null)
        {
            // An empty extension list gives an empty extension rather than null.
            var ext = extensions.FirstOrDefault() ?? "";
            // The extension is appended only when the name does not already contain it, in any
            // case. For example, "Part-7" with "STP" becomes "Part-7.stp", but "stpart" is kept as
            // is. An empty extension matches at index 0, so the name is left unchanged.
            var name = defaultName.IndexOf(ext, StringComparison.InvariantCultureIgnoreCase) > -1 ? defaultName : defaultName + "." + ext.ToLower();

            // A null initialDirectory falls back to the configured model download path; any other
            // value, including an empty one, is used as given.
            return Path.Combine(initialDirectory ?? Client.Infrastructure.AppSettings.AppLocalSettingsHandler.Default.GetDownloadModelFilePath(), name);
        }

        public string GetFilePath(string defaultName, string filter, string initialDirectory = null)
        {
            // The extension is the second '|'-separated field with leading and trailing '*' and
            // '.' removed. For example, "STEP files|*.stp" gives "stp", and a bare "*.stp" also
            // gives "stp".
            var ext = filter.Contains("|") ? filter.Split('|')[1].Trim('*', '.') : filter.Trim('*', '.');
            // A null initialDirectory combines with an empty string, which leaves only the file
            // name.
            return Path.Combine(initialDirectory ?? "", defaultName + "." + ext.ToLower());
        }

        public string GetFolderPath(string dialogTitle, string initDir = null)
        {
            // The result is initDir under the user cache path; a null initDir returns the cache
            // path itself.
            return Path.Combine(_filePathHandler.GetUserCachePath(true), initDir ?? "");
        }

        /// <summary>
        /// Static, so one path is shared by all instances and stays until the next
        /// SetUploadImageFilePath call.
        /// </summary>
        private static string _uploadImageFilePath;

        public string GetUploadImageFilePath(string title)
        {
            // Returns the last path that was set, or null if none was set.
            return _uploadImageFilePath;
        }

        public static void SetUploadImageFilePath(string path)
        {
            _uploadImageFilePath = path;
        }
    }
}
