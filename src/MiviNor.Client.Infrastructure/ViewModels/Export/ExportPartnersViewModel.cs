/*
 * Shows the export destinations for a job as three lists of partner items built from
 * CurrentExportSettings: recently used, coming soon, and every partner that is not coming soon
 * followed by a request-new-software entry. InitializeView rebuilds the lists and sets their
 * visibility flags. Choosing an item calls OnExportCommandExecute with its settings id. For custom
 * settings that method raises PageChangeEvent. For all other settings it turns the settings into
 * ExportOptions through the three option-reading helpers, stores them on CurrentExportModel and
 * starts the export.
 */
namespace MiviNor.Client.Infrastructure.ViewModels.Export
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using Common.ClientLocalizableResources;
    using Common.Core;
    using DataContractsInterface.ExportJob;
    using Analytics;
    using MiviNor.Data.Export;
    using Microsoft.Practices.ObjectBuilder2;
    using Mobile.CommonPCL.Interfaces;
    using View_Models.Job;

    public class ExportPartnersViewModel : ExportBaseViewModel
    {
        public ObservableCollection<ReportPartnerItemViewModel> RecentPartnersList { get; set; }

        public ObservableCollection<ReportPartnerItemViewModel> CloudPartnersList { get; set; }

        /// <summary>
        /// Backs IsRecentPartnerListVisible; the setter raises a change notice on every assignment,
        /// even when the value is unchanged.
        /// </summary>
        private bool _isRecentPartnerListVisible;

        public bool IsRecentPartnerListVisible
        {
            get { return _isRecentPartnerListVisible; }
            set
            {
                _isRecentPartnerListVisible = value;
                RaisePropertyChanged("IsRecentPartnerListVisible");
            }
        }

        public ObservableCollection<ReportPartnerItemViewModel> ComingSoonPartnersList { get; set; }

        private bool _isComingSoonPartnerListVisible;

        public bool IsComingSoonPartnerListVisible
        {
            get { return _isComingSoonPartnerListVisible; }
            set
            { 
                _isComingSoonPartnerListVisible = value; 
                RaisePropertyChanged("IsComingSoonPartnerListVisible");
            }
        }

        public ExportPartnersViewModel(Interface.IContext context, System.Collections.Generic.Dictionary<long, IExportJobSettings> settingsCache, IExportModel currentExportModel) : base(context, settingsCache, currentExportModel)
        {
        }

        /// <summary>
        /// Replaces the three collections with new ones, so calling it again discards the earlier
        /// items rather than adding to them.
        /// </summary>
        public override void InitializeView()
        {
            CloudPartnersList = new ObservableCollection<ReportPartnerItemViewModel>();
            ComingSoonPartnersList = new ObservableCollection<ReportPartnerItemViewModel>();
            RecentPartnersList = new ObservableCollection<ReportPartnerItemViewModel>();
            // Must run after the collections are created, because it adds into them, and before
            // the visibility flags, which test whether any items were added.
            InitializePartnerCallbacks();
            IsRecentPartnerListVisible = RecentPartnersList.Any();
            IsComingSoonPartnerListVisible = ComingSoonPartnersList.Any();

            // The list properties are plain auto-properties with no notification, so the view only
            // sees the new collections through these explicit change notices.
            RaisePropertyChanged(() => CloudPartnersList);
            RaisePropertyChanged(() => RecentPartnersList);
            RaisePropertyChanged(() => ComingSoonPartnersList);
        }

        /// <summary>
        /// Returns a file type only when the option is selected and one of its FileTypes is also
        /// selected. For example, a selected GcodeSingle option with no selected file type yields
        /// FileType.NONE, as does an unselected or absent option. When several entries qualify, the
        /// first one wins.
        /// </summary>
        protected Enumerations.Enum.FileType GetSelectedFileType(IExportJobSettings settings, Enumerations.Shop.ExportJobOptionGroup optionGroup, Enumerations.Shop.ExportJobOption option)
        {
            var exportJobOption = settings.Options.FirstOrDefault(p => p.GroupType == optionGroup && p.OptionId == (int)option && p.IsSelected);
            if (exportJobOption == null) return Enumerations.Enum.FileType.NONE;
            var fileType = exportJobOption.FileTypes.FirstOrDefault(r => r.IsSelected);
            return fileType == null ? Enumerations.Enum.FileType.NONE : (Enumerations.Enum.FileType)fileType.FileType;
        }

        /// <summary>
        /// Unlike the file-type lookup, this matches the option whether or not it is selected and
        /// then reports its IsSelected, so an absent option gives false.
        /// </summary>
        protected bool GetIsSelectedFromExportSettings(IExportJobSettings settings, Enumerations.Shop.ExportJobOptionGroup optionGroup, Enumerations.Shop.ExportJobOption option)
        {
            var exportJobOption = settings.Options.FirstOrDefault(p => p.GroupType == optionGroup && p.OptionId == (int)option);
            return exportJobOption != null && exportJobOption.IsSelected;
        }

        /// <summary>
        /// Takes the first selected option of the given group and id whose EnumValues pass AnyOpt,
        /// then the first selected value in it. With no such option or no selected value it returns
        /// ExportJobOptionEnumValueDefinition.None.
        /// </summary>
        protected Enumerations.Shop.ExportJobOptionEnumValueDefinition GetPartnerExportPackageFormat(IExportJobSettings settings, Enumerations.Shop.ExportJobOptionGroup optionGroup, Enumerations.Shop.ExportJobOption option)
        {
            var selectedOption = settings
                .Options
                .FirstOrDefault(
                    op =>
                        op.GroupType == optionGroup && op.OptionId == (int)option && op.IsSelected &&
                        op.EnumValues.AnyOpt());
            var selectedValue = selectedOption != null ? selectedOption.EnumValues.FirstOrDefault(ev => ev.IsSelected) : null;
            return selectedValue == null ? Enumerations.Shop.ExportJobOptionEnumValueDefinition.None : selectedValue.Value;
        }

        /// <summary>
        /// Fills the three lists from CurrentExportSettings and expects InitializeView to have
        /// created them first. Each item gets its SettingsId as id and OnExportCommandExecute as
        /// callback.
        /// </summary>
        protected void InitializePartnerCallbacks()
        {
            var config = ApplicationObjectsProvider.Instance.Get<Interface.IApplicationConfiguration>();
            // Recent partners are listed with the newest RecentUtc first.
            CurrentExportSettings.Where(p => p.IsRecent).OrderByDescending(p => p.RecentUtc).ForEach(r =>
            {
                RecentPartnersList.Add(new ReportPartnerItemViewModel(Context, r.SettingsId, OnExportCommandExecute,
                    null)
                {
                    ImageId = r.ImageId,
                    IsEnabled = true,
                    IsNew = r.IsNew,
                    IsCustom = r.IsCustom,
                    ExportSettingsName = r.Name
                });
            });

            // Coming-soon partners are sorted by ComingSoonUtc descending and are never flagged
            // new. They are enabled only when an application configuration is registered and its
            // EnableAllExportPartners is set.
            CurrentExportSettings.Where(p => p.IsComingSoon).OrderByDescending(p => p.ComingSoonUtc).ForEach(r =>
            {
                ComingSoonPartnersList.Add(new ReportPartnerItemViewModel(Context, r.SettingsId, OnExportCommandExecute,
                    null)
                {
                    ImageId = r.ImageId,
                    IsEnabled = (config != null && config.EnableAllExportPartners),
                    IsNew = false,
                    IsCustom = r.IsCustom,
                    ExportSettingsName = r.Name
                });
            });

            // Every partner that is not coming soon goes here in CurrentExportSettings order, so a
            // recent partner also appears in this list.
            CurrentExportSettings.Where(p => !p.IsComingSoon).ForEach(r =>
            {
                CloudPartnersList.Add(new ReportPartnerItemViewModel(Context, r.SettingsId, OnExportCommandExecute,
                    null)
                {
                    ImageId = r.ImageId,
                    IsEnabled = true,
                    IsNew = r.IsNew,
                    IsCustom = r.IsCustom,
                    ExportSettingsName = r.Name
                });
            });

            //Add requestion new software request at the last
            CloudPartnersList.Add(new ReportPartnerItemViewModel(Context, 0, OnRequestNewSoftware,
                    Resource.RequestNewSoftware)
            {
                ImageId = 0,
                IsEnabled = true,
                IsNew = false,
                IsCustom = false,
                ExportSettingsName = Resource.RequestNewSoftware
            });
        }

        /// <summary>
        /// Records the request-new-software analytics event, then opens an email to a fixed
        /// recipient through the registered IEmailSender. The localized body stores line breaks as
        /// the two characters backslash and n, so these are turned into real newlines first.
        /// </summary>
        public void OnRequestNewSoftware(object id)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(Enumerations.Mcd.AnalyticsActivityName.JobFinishingScreen, Enumerations.Mcd.AnalyticsActivityName.JobFinishWithRequestNewSoftware, null);
            var emailBody = Resource.RequestNewSoftwareEmailBody;
            var emailBodyConverted = emailBody.Replace("\\n", "\n");
            var emailSender =
                    ApplicationObjectsProvider.Instance.Get<IEmailSender>();
            emailSender.SendEmail("info@software-requests.example", Resource.NewSoftwareRequest, emailBodyConverted);
        }

        public void OnExportCommandExecute(object settingsId)
        {
            // An id with no matching settings is ignored.
            var settings = CurrentExportSettings.FirstOrDefault(p => p.SettingsId == (long) settingsId);
            if (settings == null) return;
            // Custom settings hand off to another page instead of exporting directly.
            if (settings.IsCustom)
            {
                PageChangeEvent(this);
            }
            else
            {
                // Reads each package, G-code, simulation and document choice from the settings.
                // Options that are missing or unselected fall back to NONE, None or false through
                // the helpers.
                var exportOptions = new ExportOptions(GetPartnerExportPackageFormat(settings, Enumerations.Shop.ExportJobOptionGroup.General, Enumerations.Shop.ExportJobOption.PackageFormat),
                    GetSelectedFileType(settings, Enumerations.Shop.ExportJobOptionGroup.Gcode, Enumerations.Shop.ExportJobOption.GcodeNonmachine),
                    GetIsSelectedFromExportSettings(settings, Enumerations.Shop.ExportJobOptionGroup.Gcode, Enumerations.Shop.ExportJobOption.SimulationJobNonmachine),
                    GetSelectedFileType(settings, Enumerations.Shop.ExportJobOptionGroup.Gcode, Enumerations.Shop.ExportJobOption.GcodeSingle),
                    GetIsSelectedFromExportSettings(settings, Enumerations.Shop.ExportJobOptionGroup.Gcode, Enumerations.Shop.ExportJobOption.SimulationJobSingle),
                    GetSelectedFileType(settings, Enumerations.Shop.ExportJobOptionGroup.Gcode, Enumerations.Shop.ExportJobOption.GcodeMultiple),
                    GetIsSelectedFromExportSettings(settings, Enumerations.Shop.ExportJobOptionGroup.Gcode, Enumerations.Shop.ExportJobOption.SimulationJobMultiple),
                    GetSelectedFileType(settings, Enumerations.Shop.ExportJobOptionGroup.Document, Enumerations.Shop.ExportJobOption.JobReport),
                    GetSelectedFileType(settings, Enumerations.Shop.ExportJobOptionGroup.Document, Enumerations.Shop.ExportJobOption.JobChart),
                    GetIsSelectedFromExportSettings(settings, Enumerations.Shop.ExportJobOptionGroup.Document, Enumerations.Shop.ExportJobOption.JobChartDocument),
                    GetIsSelectedFromExportSettings(settings, Enumerations.Shop.ExportJobOptionGroup.Document, Enumerations.Shop.ExportJobOption.ShopLayoutImage),
                    GetIsSelectedFromExportSettings(settings, Enumerations.Shop.ExportJobOptionGroup.Document, Enumerations.Shop.ExportJobOption.ToolImages),
                    settings.SettingsId,
                    settings);

                // Options are stored on the model before OnExport runs, so the export uses this
                // selection.
                CurrentExportModel.Options = exportOptions;
                OnExport();
            }
        }
    }
}
