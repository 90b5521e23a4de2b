/*
 * View model for an inventory located by an installation folder path. The path can be typed or
 * picked through a folder dialog, and any change to it resets the connection state to not
 * connected. Validation is not done here: the validate command just calls the base class's
 * ValidateAccess callback, and it stays enabled only while a non-blank path is set and not yet
 * connected. IsModified tells whether the path or inventory name differs from the stored inventory
 * info.
 */
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Interface;
using System.Windows;

namespace MiviNor.Client.Infrastructure.ViewModels.User
{
    public class MatrixInventoryViewModel : InventoryViewModelBase
    {
        private readonly string _origPath;
        private bool _isBusy;
        private SimpleCommand _validateAccessCommand;

        public override SimpleCommand ValidateAccessCommand
        {
            // Created once on first read; CanValidateAccess decides when it is enabled.
            get { return _validateAccessCommand ?? (_validateAccessCommand = new SimpleCommand(OnValidateAction, CanValidateAccess)); }
        }

        public string InstallationPath
        {
            get
            {
                return _installationPath;
            }

            set
            {
                // Runs only when SetProperty reports a real change. The previous connection result
                // no longer applies to the new path, so status is reset and the command's
                // CanExecute is re-queried, which enables Validate again.
                if (SetProperty(ref _installationPath, value, () => this.InstallationPath))
                {
                    IsConnected = false;
                    ValidationStatus = Resource.NotConnected;
                    ValidateAccessCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Copied from the inventory info at construction and not compared by IsModified.
        /// </summary>
        public string ExePath { get; set; }

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }

            private set
            {
                if (SetProperty(ref _isBusy, value, () => IsBusy))
                {
                    // IsNotBusy is derived from IsBusy, so it needs its own notification.
                    RaisePropertyChanged(() => IsNotBusy);
                }
            }
        }

        public override bool IsModified
        {
            get
            {
                // A view model built without inventory info never reports changes.
                if (_inventoryInfo == null)
                {
                    return false;
                }

                // Note: we are not comparing whether installation path and exe path are same, reason being, check should be user friendly. 
                // eg: we should not enable SaveChages button if change in network install and original network install are different, 
                // like one with networkname and other with networkip...., it should just check validation if the network is accessible or not 
                // - similarl to infillbc option ("x:/InfillBC/").
                if (string.CompareOrdinal(InstallationPath, _inventoryInfo.InstallPath) != 0 || 
                    string.CompareOrdinal(this.InventoryName, _inventoryInfo.InventoryName) != 0)
                {
                    // Ordinal comparison is case-sensitive, so editing "C:\Matrix" to "c:\Matrix"
                    // counts as a modification.
                    return true;
                }

                return false;
            }
        }
        public bool IsNotBusy
        {
            get { return !IsBusy; }
        }

        public SimpleCommand BrowseCommand
        {
            // Created once; enabled only while not busy.
            get { return _browseCommand ?? (_browseCommand = new SimpleCommand(OnBrowse, CanBrowse)); }
        }

        private string _installationPath;
        private SimpleCommand _browseCommand;

        public MatrixInventoryViewModel(IInventoryInfo inventoryInfo, IContext context)
            : base(inventoryInfo, context)
        {
            if (inventoryInfo != null)
            {
                // Assigning through the property runs the setter, so a non-null path also marks
                // the inventory as not connected.
                InstallationPath = _origPath = inventoryInfo.InstallPath;
                ExePath = inventoryInfo.ExePath;
            }

            // Evaluated after the path assignment, because that assignment may have set
            // IsConnected to false.
            ValidationStatus = IsConnected ? Resource.Connected : Resource.NotConnected;
        }

        private bool CanValidateAccess(object parameter)
        {
            return !string.IsNullOrWhiteSpace(InstallationPath) && !IsConnected;
        }

        private bool CanBrowse(object obj)
        {
            return IsNotBusy;
        }

        private void OnBrowse(object obj)
        {
            // The dialog service is resolved from the context on each browse.
            var folderBrowserService = _context.GetExportedService<IFileSaveAsDialogService>();
            string path = folderBrowserService.GetFolderPath(Resource.SelectMatrixInstallPath, InstallationPath);
            // A cancelled or blank selection leaves the path, and so the connection state,
            // unchanged.
            if (!path.IsNullOrEmptyOrWhiteSpace())
            {
                InstallationPath = path;
            }
        }

        private void OnValidateAction(object obj)
        {
            // Does nothing if no ValidateAccess callback has been assigned.
            ValidateAccess?.Invoke();
        }
    }
}
