/*
 * A property group that contains other groups, so groups can nest to any depth. The list is typed
 * by interface and rebuilt through KnownType entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
	[DataContract (Namespace = "MiviNor.DataContracts.MachiningFeature")]
	[KnownType(typeof(MachiningFeaturePropertyGroup))]
	public class MachiningFeaturePropertyGroupOfGroups : MachiningFeaturePropertyGroup, IMachiningFeaturePropertyGroupOfGroups
	{
		[DataMember]
		public List<IMachiningFeaturePropertyGroup> FeaturePropertyGroups 
		    { get; set; }
	}
}
