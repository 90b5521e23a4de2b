/*
 * Hosts the mobile export pages for an export shell view model. Initialize stores the shell,
 * subscribes to its child's property changes, asks the child to load its view and then picks the
 * first page. Afterwards, each change of the child's CurrentViewModel is passed to the UI thread,
 * where ShowShellPage replaces CurrentMobileViewModel with a fresh custom-settings or
 * partner-tiles model. The pages call back through IExportHost, and ExportStarted sets the shell's
 * wait message and busy flag. Initialize must run before the other members, since they all read
 * DalViewModel.
 */
using System.ComponentModel;
using MiviNor.Client.Infrastructure.ViewModels.Assemblies.Export;
using MiviNor.Client.Infrastructure.ViewModels.Export;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Data.Export;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.MobilePresenters.Presenters.Jobs
{
    /// <summary>
    /// Mobile model of the export dialog: it follows the page the wrapped shell shows and offers
    /// the matching mobile model, the partner tiles or the custom settings.
    /// </summary>
    public class ExportContainerMobileViewModel : ModelBase, IExportHost
    {
        private readonly IWorkflowAggregator _workflowAggregator;
        private ModelBase _currentMobileViewModel;

        public ExportContainerMobileViewModel(IWorkflowAggregator workflowAggregator)
        {
            _workflowAggregator = workflowAggregator;
        }

        public ExportToolAssembliesContainerViewModel DalViewModel { get; private set; }

        public ModelBase CurrentMobileViewModel
        {
            get { return _currentMobileViewModel; }
            // The private setter raises change notification so the bound view swaps the page. Each
            // switch creates a new page model rather than reusing the old one.
            private set
            {
                _currentMobileViewModel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The wait text is chosen by the type of the current export settings: a job export gets
        /// the job message, anything else gets the tool assembly message.
        /// </summary>
        public string ExportWaitMessage => DalViewModel.ChildViewModel.CurrentExportSettings is ExportJobModel
            ? Resource.ExportingJobWaitMessage
            : Resource.ExportingToolAssemblyWaitMessage;

        /// <summary>
        /// Loads the export settings through the shell, which then shows the partner tiles.
        /// </summary>
        public void Initialize(ExportToolAssembliesContainerViewModel dalViewModel)
        {
            DalViewModel = dalViewModel;
            SubscribeToDalModelPropertyChanged(dalViewModel.ChildViewModel);
            dalViewModel.ChildViewModel.InitializeView();
            // Shows a page even when InitializeView leaves CurrentViewModel unchanged and so
            // raises no notification.
            ShowShellPage();
        }

        protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            base.DalPropertyChanged(sender, args);
            if (args.PropertyName == nameof(ExportShellViewModel.CurrentViewModel))
            {
                // The change may arrive off the UI thread, so the page switch is posted to it.
                _workflowAggregator.InvokeOnUiThread(ShowShellPage);
            }
        }

        private void ShowShellPage()
        {
            if (DalViewModel.ChildViewModel.CurrentViewModel is ExportCustomSettingsViewModel)
            {
                SwitchToExportCustom();
            }
            else
            {
                SwitchToExport();
            }
        }

        public void SwitchToExportCustom()
        {
            CurrentMobileViewModel = new ExportJobCustomMobileViewModel(DalViewModel.ChildViewModel.CustomSettingsViewModel, this);
        }

        public void SwitchToExport()
        {
            CurrentMobileViewModel = new ExportJobPartnersMobileViewModel(DalViewModel.ChildViewModel.PartnersViewModel, this);
        }

        public void ExportStarted()
        {
            DalViewModel.WaitMessage = ExportWaitMessage;
            DalViewModel.IsBusy = true;
        }
    }
}
