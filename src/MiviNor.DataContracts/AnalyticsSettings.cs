/*
 * Bundles analytics settings: a tracking id, the list of activities to track, and per-activity
 * lookups that give each activity's group, event action, event category and custom dimensions.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using McEnum = MiviNor.Enumerations.Enum;
using McdEnum = MiviNor.Enumerations.Mcd;
using Pub = MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class AnalyticsSettings : IAnalyticsSettings
    {
        [DataMember]
        public string TrackingId { get; set; }

        [DataMember]
        public IList<McdEnum.AnalyticsActivityName> ActivitiesToTrack { get; set; }

        /// <summary>
        /// Each of these maps is keyed by activity name, so one activity has at most one group,
        /// action or category. An activity missing from a map has no entry at all, so readers
        /// should look it up with TryGetValue rather than the indexer.
        /// </summary>
        [DataMember]
        public Dictionary<McdEnum.AnalyticsActivityName, McdEnum.AnalyticsActivityGroup> ActivitiyToGroupName { get; set; }

        [DataMember]
        public Dictionary<McdEnum.AnalyticsActivityName, McdEnum.AnalyticsActivityEventAction> EventActivitiyToEventAction { get; set; }

        [DataMember]
        public Dictionary<McdEnum.AnalyticsActivityName, McdEnum.AnalyticsActivityEventCategory> EventActivitiyToEventCategory { get; set; }

        [DataMember]
        public Dictionary<McdEnum.AnalyticsActivityName, List<McdEnum.AnalyticsActivityCustomDimension>> ActivitiesToCustomDimension { get; set; }
    }
}
