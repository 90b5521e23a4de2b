/*
 * A property group whose content is a list of properties. Each entry can be any subclass named in
 * the KnownType entries of MachiningFeatureProperty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
	[DataContract (Namespace = "MiviNor.DataContracts.MachiningFeature")]
	[KnownType(typeof(MachiningFeatureProperty))]
	public class MachiningFeaturePropertyGroupOfProperties : MachiningFeaturePropertyGroup, IMachiningFeaturePropertyGroupOfProperties
	{
		[DataMember]
		public List<IMachiningFeatureProperty> FeatureProperties 
            { get; set; }
	}
}
