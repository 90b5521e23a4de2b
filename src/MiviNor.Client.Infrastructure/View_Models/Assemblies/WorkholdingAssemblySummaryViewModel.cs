/*
 * Summary view model for workholding assemblies. It locks the base to the Workholding library type
 * and logs a page view on every entry before the shared AssemblySummaryViewModel logic runs.
 */
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Assemblies { 
    public class WorkholdingAssemblySummaryViewModel : AssemblySummaryViewModel {
        public WorkholdingAssemblySummaryViewModel(
            IContext context, IActivity activity) :
            base(context, activity, ToolLibraryType.Workholding, true) {
        }

        /// <summary>
        /// Tracking comes before base.Enter, so the view counts even when the base entry fails.
        /// </summary>
        public override void Enter(object obj) {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(
                AnalyticsActivityName.WorkholdingAssemblySummaryPageViewed);
            base.Enter(obj);
        }
    }
}
