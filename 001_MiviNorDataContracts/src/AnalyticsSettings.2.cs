namespace MiviNor.DataContracts {
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using DataContractsInterface;
	using Enumerations.Lorrevex;

	/// <summary>
	/// Contract for analytics tracking settings; every dictionary is keyed by activity name and may
	/// be null when not sent.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	public class AnalyticsSettings : IAnalyticsSettings {
		[DataMember]
		public string TrackingId { get; set; }
 
		[DataMember]
		public IList<AnalyticsActivityName> ActivitiesToTrack { get; set; }
	
		[DataMember]
		public Dictionary<AnalyticsActivityName, AnalyticsActivityGroup> ActivitiyToGroupName { get; set; }
		
		[DataMember]
		public Dictionary<AnalyticsActivityName, AnalyticsActivityEventAction> EventActivitiyToEventAction { get; set; }
		
		[DataMember]
		public Dictionary<AnalyticsActivityName, AnalyticsActivityEventCategory> EventActivitiyToEventCategory { get; set; }

		/// <summary>
		/// One activity can map to several custom dimensions, so the value is a list rather than a
		/// single entry.
		/// </summary>
		[DataMember]
		public Dictionary<AnalyticsActivityName, List<AnalyticsActivityCustomDimension>> ActivitiesToCustomDimension { get; set; }
	}
}
