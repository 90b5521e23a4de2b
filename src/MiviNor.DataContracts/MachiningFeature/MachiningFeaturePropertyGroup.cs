/*
 * Base for groups of machining feature properties, carrying the group name and id and flags for
 * choice handling and anonymity. Through its two subclasses, a group either nests further groups
 * or holds properties.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
    [DataContract(Namespace="MiviNor.DataContracts.MachiningFeature")]
    [KnownType(typeof(MachiningFeaturePropertyGroupOfGroups))]
    [KnownType(typeof(MachiningFeaturePropertyGroupOfProperties))]
	public class MachiningFeaturePropertyGroup: IMachiningFeaturePropertyGroup
	{
		[DataMember]
		public string FeaturePropertyGroupName
		{ get; set; }

		[DataMember]
		public int FeaturePropertyGroupId
		{ get; set; }

		[DataMember]
		public bool HasChildGroupForChoices
		{ get; set; }

		[DataMember]
		public bool IsAChoice
		{ get; set; }

		[DataMember]
		public bool IsAnonymous
		{ get; set; }
	}
}
