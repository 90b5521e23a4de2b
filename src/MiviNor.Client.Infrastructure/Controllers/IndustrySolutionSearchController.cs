/*
 * Controller for industry solution search. When built, it takes the controller activity from the
 * application context. It creates its view model only in Initialize, and afterwards either
 * announces that view model as the active one, clears its navigation history, or forwards a
 * template job to the activity's job actions. Initialize must run before
 * UpdateIndustrySolutionTree, otherwise null is passed on as the active view model.
 */
using System;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Interface;


namespace MiviNor.Client.Infrastructure.Controllers
{
    public class IndustrySolutionSearchController : ControllerBase
    {
        private readonly IApplicationContext _context;
        private MiviNor.Client.Infrastructure.View_Models.IndustrySolution.IndustrySolutionViewModel _industrySolutionViewModel;
        private readonly IActivity _activity;

        public IndustrySolutionSearchController(IApplicationContext context)
        {
            _context = context;
            _activity = _context.GetControllerActivity();
        }

        public override void Initialize(Action<Exception> exceptionHandler)
        {
            _industrySolutionViewModel = new MiviNor.Client.Infrastructure.View_Models.IndustrySolution.IndustrySolutionViewModel(_context);
        }

        public void UpdateIndustrySolutionTree()
        {
            NotifyActiveViewModelChanged(_industrySolutionViewModel);
        }

        public void ClearLastNavigationHistory()
        {
            // Without Initialize the view model is still null, so this check makes the call do
            // nothing instead of throwing.
            if (_industrySolutionViewModel != null)
                _industrySolutionViewModel.ClearLastNavigationHistory();
        }

        public void ShowTemplateJob(IJob job)
        {
            _activity.JobActions.ShowIndustrialSolutionTemplateJob(job);
        }
    }
}
