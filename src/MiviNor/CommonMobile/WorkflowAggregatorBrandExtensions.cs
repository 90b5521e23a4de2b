/*
 * Adds a shortcut on the workflow aggregator that opens the brand choosing screen with the main
 * screen recorded as the caller and returns that screen's task.
 */
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.BrandChoosing;
using System.Threading.Tasks;

namespace MiviNor.CommonMobile
{
    public static class WorkflowAggregatorBrandExtensions
    {
        #region Public Methods

        public static Task ShowBrandSwitchingFromStartScreenOrNavigationBar(this IWorkflowAggregator workflowAggregator)
        {
            return workflowAggregator.ShowBrandChoosingScreen(BrandChoiceCaller.MainScreen);
        }

        #endregion
    }
}
