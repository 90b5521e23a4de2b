/*
 * Low-level analytics sink that takes page names and page locations as plain strings. Each call
 * can carry a map of custom dimension values keyed by AnalyticsActivityCustomDimension.
 */
namespace MiviNor.Interface.Analytics
{
    using System.Collections.Generic;
    using Enumerations.Mcd;

    public interface IAppAnalytics
    {
        void TrackPageView(string pageName, string pageLocation, Dictionary<AnalyticsActivityCustomDimension, string> customDimensionsToValues);
        void TrackEvent(string eventAction, string evetnCategory, string eventLabel, string pageName, string pageLocation, Dictionary<AnalyticsActivityCustomDimension, string> customDimensionsToValues);
        /// <summary>
        /// Ending a session is a separate call. It takes the same page name, location and dimension
        /// map as a page view.
        /// </summary>
        void ForceEndSessionEvent(string pageName, string pageLocation, Dictionary<AnalyticsActivityCustomDimension, string> customDimensionsToValues);
    }
}
