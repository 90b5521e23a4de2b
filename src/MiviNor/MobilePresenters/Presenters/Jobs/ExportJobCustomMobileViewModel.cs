/*
 * Wraps the custom export settings view model for the mobile page. Cancel is the wrapped command
 * itself, while Export is wrapped so the host shows its busy state first.
 */
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.ViewModels.Export;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.MobilePresenters.Presenters.Jobs
{
    /// <summary>
    /// Mobile model of the custom export settings page; Cancel goes back to the partner tiles.
    /// </summary>
    public class ExportJobCustomMobileViewModel : ModelBase, IEditJobSplitViewMainViewModel
    {
        private readonly IExportHost _exportHost;
        private ICommand _exportCommand;

        public ExportJobCustomMobileViewModel(ExportCustomSettingsViewModel viewModel, IExportHost exportHost)
        {
            ViewModel = viewModel;
            _exportHost = exportHost;
        }

        public ExportCustomSettingsViewModel ViewModel { get; }

        /// <summary>
        /// Created lazily and cached. The host is told before the wrapped command runs, so the wait
        /// message and busy flag are set before the export begins.
        /// </summary>
        public ICommand ExportCommand => _exportCommand ?? (_exportCommand = new SimpleCommand(p =>
        {
            _exportHost.ExportStarted();
            ViewModel.ExportCommand.Execute(p);
        }));

        public ICommand CancelCommand => ViewModel.CancelExportCommand;
    }
}
