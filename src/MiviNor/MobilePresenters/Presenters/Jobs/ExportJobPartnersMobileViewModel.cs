using MiviNor.Client.Infrastructure.View_Models.Job;
using MiviNor.Client.Infrastructure.ViewModels.Export;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.MobilePresenters.Presenters.Jobs
{
    /// <summary>
    /// Mobile model of the export partner tiles; choosing a tile runs that partner's command.
    /// </summary>
    public class ExportJobPartnersMobileViewModel : ModelBase, IEditJobSplitViewMainViewModel
    {
        private readonly IExportHost _exportHost;
        private ReportPartnerItemViewModel _selectedPartner;

        public ExportJobPartnersMobileViewModel(ExportPartnersViewModel dalViewModel, IExportHost exportHost)
        {
            DalViewModel = dalViewModel;
            _exportHost = exportHost;
        }

        public ExportPartnersViewModel DalViewModel { get; }

        /// <summary>
        /// A custom partner opens the custom settings page; any other partner starts the export.
        /// </summary>
        public ReportPartnerItemViewModel SelectedPartner
        {
            get { return _selectedPartner; }
            set
            {
                _selectedPartner = value;
                if (!value.IsCustom)
                {
                    _exportHost.ExportStarted();
                }
                value.Command.Execute(null);
            }
        }
    }
}
