/*
 * Analytics tracking configuration: a tracking id, the activities to track, and per-activity maps
 * to custom dimensions, a group, and an event action and category.
 */
using MiviNor.Enumerations.Mcd;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface IAnalyticsSettings
    {
        string TrackingId { get; }
        IList<AnalyticsActivityName> ActivitiesToTrack { get; }
        Dictionary<AnalyticsActivityName, List<AnalyticsActivityCustomDimension>> ActivitiesToCustomDimension { get; }
        Dictionary<AnalyticsActivityName, AnalyticsActivityGroup> ActivitiyToGroupName { get;  }
        /// <summary>
        /// Unlike the other maps, the two event maps are settable through this interface.
        /// </summary>
        Dictionary<AnalyticsActivityName, AnalyticsActivityEventAction> EventActivitiyToEventAction { get; set; }
        Dictionary<AnalyticsActivityName, AnalyticsActivityEventCategory> EventActivitiyToEventCategory { get; set; }
    }
}
