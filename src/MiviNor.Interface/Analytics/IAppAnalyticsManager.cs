/*
 * Analytics entry point keyed by AnalyticsActivityName values instead of strings. Initialize
 * receives the IAnalyticsParameters bundle. Unlike IAppAnalytics, the page name override and the
 * dimension map are optional here and default to null.
 */
namespace MiviNor.Interface.Analytics
{
    using System.Collections.Generic;
    using Enumerations.Mcd;

    public interface IAppAnalyticsManager
    {
        void TrackPageView(AnalyticsActivityName pageActivityName, string pageNameOverride = null, Dictionary<AnalyticsActivityCustomDimension, string> customDimensionsToValues = null);
        /// <summary>
        /// An event is named by its own activity name plus the page activity it occurred on.
        /// </summary>
        void TrackEvent(AnalyticsActivityName eventActivityname, AnalyticsActivityName pageActivityName, string pageNameOverride = null, Dictionary<AnalyticsActivityCustomDimension, string> customDimensionsToValues = null);
        void ForceEndSession(AnalyticsActivityName pageActivityName, Dictionary<AnalyticsActivityCustomDimension, string> customDimensionsToValues = null);
        void Initialize(IAnalyticsParameters parameters);
    }
}
