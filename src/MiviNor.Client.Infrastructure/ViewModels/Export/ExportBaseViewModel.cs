namespace MiviNor.Client.Infrastructure.ViewModels.Export
{
    using System;
    using System.Collections.Generic;
    using DataContractsInterface.ExportJob;
    using Interface;
    using Managers;
    using MiviNor.Data.Export;

    /// <summary>
    /// A page of the export dialog. The shell sets OnExport and PageChangeEvent before the page is
    /// shown; CurrentExportSettings reads the shell's settings cache as it is at that moment.
    /// </summary>
    public abstract class ExportBaseViewModel : NotifyObject
    {
        private readonly Dictionary<long, IExportJobSettings> _settingsCache;

        protected ExportBaseViewModel(IContext context, Dictionary<long, IExportJobSettings> settingsCache, IExportModel currentExportModel)
        {
            Context = context;
            _settingsCache = settingsCache;
            CurrentExportModel = currentExportModel;
        }

        protected IContext Context { get; }

        public IEnumerable<IExportJobSettings> CurrentExportSettings => _settingsCache.Values;

        public IExportModel CurrentExportModel { get; }

        /// <summary>Runs the export with CurrentExportModel.Options.</summary>
        public Action OnExport { get; set; }

        /// <summary>Asks the shell to leave this page.</summary>
        public Action<ExportBaseViewModel> PageChangeEvent { get; set; }

        public abstract void InitializeView();
    }
}
