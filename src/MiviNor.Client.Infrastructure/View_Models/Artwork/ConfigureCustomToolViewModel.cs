/*
 * Backs a command that files a custom tool request for a catalog leaf node. The constructor builds
 * one CatalogCustomToolRequest from the tool type, config mode, base tool ids, the leaf's NodeId
 * and the brand, and keeps it for the life of the view model. Each run of the command logs an
 * analytics event, sets a job on that same request and passes it with the brand to the activity's
 * order actions. Because the request object is reused, every run overwrites its Job before handing
 * it on.
 */
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface.Provider;
using System.Windows.Input;

namespace MiviNor.Client.Infrastructure.View_Models.Artwork
{
    public class ConfigureCustomToolViewModel : NotifyObject
    {
        #region Fields
        private ITreeItemsLeafSourceInfo _leafTreeNodeInfo;
        private ICommand _configureCustomToolCommand;
        private readonly IContext _context;
        private readonly IActivity _activity;

        private readonly Brand _brand;
        private readonly string _toolTip;
        private readonly ICatalogCustomToolRequest _customToolRequest;

        #endregion
        #region Properties

        public string ToolTip => _toolTip;
        /// <summary>
        /// Built on first read and cached, so bindings always get the same command instance.
        /// </summary>
        public ICommand ConfigureCustomToolCommand => _configureCustomToolCommand ??
               (_configureCustomToolCommand = new SimpleCommand(this.OnConfigureCustomTool));

        /// <summary>
        /// Always true, because nothing in this class turns the command off.
        /// </summary>
        public bool CanConfigureCustomTool => true;
        #endregion

        #region Constructors
        public ConfigureCustomToolViewModel(
            UserCustomToolType toolType,
            UserCustomToolConfigMode configMode,
            long baseToolObjectId,
            string baseToolOrderNumber,
            ITreeItemsLeafSourceInfo leafTreeNodeInfo,
            Brand brand)
        {
            _brand = brand;
            _toolTip = Resource.ConfigureCustomTool;
            // One context over the shared provider serves both the data provider lookup below and
            // the job checks done when the command runs.
            _context = new ApplicationContext(ApplicationObjectsProvider.Instance);
            _activity = ApplicationObjectsProvider.Instance.Get<IActivity>();
            _leafTreeNodeInfo = leafTreeNodeInfo;
            // leafTreeNodeInfo must be non-null here since its NodeId is read; the data provider
            // is fetched for Brand.Unknown while the request itself carries the passed brand.
            _customToolRequest = new CatalogCustomToolRequest(
                toolType: toolType,
                customToolConfigMode: configMode,
                baseToolObjectId: baseToolObjectId,
                baseToolOrderNumber: baseToolOrderNumber,
                leafParentNodeId: _leafTreeNodeInfo.NodeId,
                brand: brand,
                dataProvider: _context.GetProvider<ICustomSolutionDataProvider>(Brand.Unknown)
              );
        }
        #endregion
        #region Private methods
        private void OnConfigureCustomTool(object obj)
        {
            // Records the open event with the leaf's English name before any job handling, so the
            // event is logged even if creating the request later fails.
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(
                AnalyticsActivityName.CustomToolWorkbench,
                AnalyticsActivityName.Open,
                _leafTreeNodeInfo.NameEnglish);

            if (_context.IsCurrentJobTempOrNullOrInactive())
            {
                // Create new job, because current is temporary, missing or inactive
                var newJob = _context.GetUser().AddJob(new JobInfo(), true);
                // The fresh job is added to the user and attached to the request; otherwise the
                // request is bound to the current job.
                _customToolRequest.Job = newJob;
            }
            else
            {
                _customToolRequest.Job = _context.GetCurrentJob();
            }

            // Hands over the shared request with the Job set just above, so the Job must be
            // assigned before this call.
            _activity.OrderActions.CreateCustomToolRequest(_customToolRequest, _brand);
        }
        #endregion
    }
}
