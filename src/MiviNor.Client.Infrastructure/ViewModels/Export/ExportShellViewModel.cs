/*
 * Builds the two export pages over one shared export model and settings cache, and switches
 * between them. Each factory wraps either a job or a list of tool assemblies in its export model
 * and passes it to the private constructor. The constructor gives both pages the same export
 * callback and a page-change callback into this shell. InitializeView must run first: it calls the
 * settings loader and then shows the partner tiles. After that, any page that asks to leave is
 * swapped for the other page.
 */
namespace MiviNor.Client.Infrastructure.ViewModels.Export
{
    using System;
    using System.Collections.Generic;
    using DataContractsInterface.ExportJob;
    using Interface;
    using Managers;
    using MiviNor.Data.Export;

    /// <summary>
    /// Hosts the export pages: the partner tiles first, and the custom settings page when a custom
    /// partner is chosen (its Cancel goes back to the tiles).
    /// </summary>
    public class ExportShellViewModel : NotifyObject
    {
        private readonly Action _loadSettings;
        private ExportBaseViewModel _currentViewModel;

        private ExportShellViewModel(IContext context, IExportModel exportModel, Dictionary<long, IExportJobSettings> settingsCache, Action onExport, Action loadSettings)
        {
            CurrentExportSettings = exportModel;
            _loadSettings = loadSettings;
            PartnersViewModel = new ExportPartnersViewModel(context, settingsCache, exportModel);
            CustomSettingsViewModel = new ExportCustomSettingsViewModel(context, settingsCache, exportModel);
            // Both pages share the caller's onExport, so either page runs the same export. Their
            // PageChangeEvent leads back to OnPageChange here.
            foreach (var page in new ExportBaseViewModel[] { PartnersViewModel, CustomSettingsViewModel })
            {
                page.OnExport = onExport;
                page.PageChangeEvent = OnPageChange;
            }
        }

        public static ExportShellViewModel CreateJobShellViewModel(IContext context, IJob job, Dictionary<long, IExportJobSettings> settingsCache, Action onExport, Action loadSettings)
        {
            return new ExportShellViewModel(context, new ExportJobModel(job), settingsCache, onExport, loadSettings);
        }

        public static ExportShellViewModel CreateToolAssembliesShellViewModel(IContext context, IList<IToolAssembly> toolAssemblies, Dictionary<long, IExportJobSettings> settingsCache, Action onExport, Action loadSettings)
        {
            return new ExportShellViewModel(context, new ExportToolAssembliesModel(toolAssemblies), settingsCache, onExport, loadSettings);
        }

        public IExportModel CurrentExportSettings { get; }

        public ExportPartnersViewModel PartnersViewModel { get; }

        public ExportCustomSettingsViewModel CustomSettingsViewModel { get; }

        public ExportBaseViewModel CurrentViewModel
        {
            get { return _currentViewModel; }
            private set { SetProperty(ref _currentViewModel, value, () => CurrentViewModel); }
        }

        /// <summary>
        /// Loads the settings and shows the partner tiles.
        /// </summary>
        public void InitializeView()
        {
            // The loader runs before any page is initialized, so its work is done before the
            // partner tiles read the settings cache.
            _loadSettings();
            ShowPage(PartnersViewModel);
        }

        private void OnPageChange(ExportBaseViewModel sender)
        {
            // The switch is a toggle. A request from the partner tiles opens the custom settings
            // page, and a request from any other sender, such as the custom page's Cancel, returns
            // to the tiles.
            ShowPage(sender == PartnersViewModel ? (ExportBaseViewModel)CustomSettingsViewModel : PartnersViewModel);
        }

        private void ShowPage(ExportBaseViewModel page)
        {
            // The page is initialized before it is assigned, so the view bound to CurrentViewModel
            // receives a page whose data is already set up.
            page.InitializeView();
            CurrentViewModel = page;
        }
    }
}
