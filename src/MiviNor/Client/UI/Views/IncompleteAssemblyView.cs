/*
 * Passes the incomplete-assembly dialog request to the workflow aggregator and returns its task
 * unchanged. The caller awaits the dialog's nullable result itself, and nothing blocks here.
 */
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.View_Interfaces;
using MiviNor.CommonMobile.Interfaces;

namespace MiviNor.Client.UI.Views
{
    public class IncompleteAssemblyView : IIncompleteAssemblyView
    {
        private readonly IWorkflowAggregator _workflowAggregator;

        public IncompleteAssemblyView(IWorkflowAggregator workflowAggregator)
        {
            _workflowAggregator = workflowAggregator;
        }

        public Task<bool?> ShowDialog()
        {
            return _workflowAggregator.ShowIncompleteAssemblyView();
        }
    }
}
