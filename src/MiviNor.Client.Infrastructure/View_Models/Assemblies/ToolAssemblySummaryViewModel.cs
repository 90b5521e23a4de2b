/*
 * Summary view model for tool assemblies. It fixes the base's library type to Tool and records an
 * analytics page view each time the page is entered, then hands over to the shared summary logic.
 */
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Assemblies { 
    public class ToolAssemblySummaryViewModel : AssemblySummaryViewModel {
        public ToolAssemblySummaryViewModel(
            IContext context, IActivity activity) :
            base(context, activity, ToolLibraryType.Tool, true) {
        }

        /// <summary>
        /// The page view is tracked first, so it is logged even if base.Enter throws.
        /// </summary>
        public override void Enter(object obj) {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(
                AnalyticsActivityName.ToolAssemblySummaryPageViewed);
            base.Enter(obj);
        }
    }
}
