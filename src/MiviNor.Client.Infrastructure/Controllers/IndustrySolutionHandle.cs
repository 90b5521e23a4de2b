/*
 * Drives navigation for an industry solution search. It owns its own navigation history, starts
 * that history at a root node fetched once per brand, and hooks two backward breadcrumb events.
 * When the user steps back from a job, the going-backward handler may veto the step or release the
 * user's current job, unlocking it in the background if it is shared. The moved-backward handler
 * then drops that job's page from the history.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.IndustrySolution;
using MiviNor.Interface.Provider;

namespace MiviNor.Client.Infrastructure.Controllers
{
    public class IndustrySolutionHandle : NavigationPointer, IIndustrySolutionHandle
    {
        /// <summary>
        /// Cached root node; it stays null until IndustrySolutionRootNode is first read.
        /// </summary>
        private IIndustrySolutionRootNodeSourceInfo _industrySolutionRootNode;
        private readonly IApplicationContext _context;
        private readonly Brand _brand;
        private readonly IIndustrySolutionDataProvider _industrySolutionDataProvider;

        public override bool IsRootPage => true;

        /// <summary>
        /// Fetches the root node from the provider for the handle's brand on first read and reuses
        /// it afterwards; a null result is not cached, so the next read fetches again.
        /// </summary>
        public IIndustrySolutionRootNodeSourceInfo IndustrySolutionRootNode => 
            _industrySolutionRootNode ?? (_industrySolutionRootNode = _industrySolutionDataProvider.GetIndustrySolutionRootNode(_brand));

        public IndustrySolutionHandle(IApplicationContext context, Brand brand = Brand.MiviNor)
        {
            CurrentNavigationHistory = new NavigationHistory();

            _context = context;
            _brand = brand;
            _industrySolutionDataProvider = _context.GetProvider<IIndustrySolutionDataProvider>();

            CurrentNavigationHistory.BreadCrumbGoingBackwardEvent += CurrentNavigationHistoryBreadCrumbGoingBackwardEvent;
            CurrentNavigationHistory.BreadCrumbMovedBackwardEvent += CurrentNavigationHistoryBreadCrumbMovedBackwardEvent;
        }

        private void CurrentNavigationHistoryBreadCrumbGoingBackwardEvent(object currentCursor, object newWouldBeCursor,
            CancelEventArgs args)
        {
            var controllerActivity = _context.GetControllerActivity();

            var selectedIndustrySolutionTemplateJob = currentCursor as IJob;
            // Stepping back from anything other than a job is always allowed.
            if (selectedIndustrySolutionTemplateJob == null)
            {
                args.Cancel = false;
                return;
            }

            // A job that fails the template-job check blocks the backward step, and the user's
            // current job is then left untouched.
            if (!controllerActivity.JobActions.CheckForIndustrialSolutionTemplateJob(selectedIndustrySolutionTemplateJob))
            {
                args.Cancel = true;
                return;
            }
            // The job is captured in a local before CurrentJob is cleared, so the background
            // unlock still sees its id after the user's field becomes null.
            var currentJob = _context.GetUser().CurrentJob;
            if (currentJob != null)
            {
                if (currentJob.Info.IsShared == true)
                {
                    Task.Factory.StartNew(
                        () => _context.GetProvider<IWorkgroupDataProvider>().UnLockJob(currentJob.Info.Id));
                }
                _context.GetUser().CurrentJob = null;
            }
        }

        private void CurrentNavigationHistoryBreadCrumbMovedBackwardEvent(object oldCursor, object currentCursor)
        {
            var selectedIndustrySolutionTemplateJob = oldCursor as IJob;
            if (selectedIndustrySolutionTemplateJob != null)
            {
                // Drops the page of the job that was just left from the history.
                CurrentNavigationHistory.RemovePage(selectedIndustrySolutionTemplateJob);
            }
        }

        public void StartIndustrySolutionSearch()
        {
            ResetPointer();
            // Reading IndustrySolutionRootNode here triggers the one-time provider fetch on the
            // first search.
            CurrentNavigationHistory.AddHistoryPage(IndustrySolutionRootNode, false);
        }
    }
}
