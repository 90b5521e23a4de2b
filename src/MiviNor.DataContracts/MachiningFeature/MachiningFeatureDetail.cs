/*
 * A machining feature together with its property groups. The KnownType entry lets the serializer
 * rebuild the group list, whose items are typed only by interface.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
    [DataContract(Namespace = "MiviNor.DataContracts.MachiningFeature")]
    [KnownType(typeof(MachiningFeaturePropertyGroup))]
    public class MachiningFeatureDetail : MachiningFeature, IMachiningFeatureDetail
    {
        [DataMember]
        public List<IMachiningFeaturePropertyGroup> FeatureProperyGroups { get; set; }
    }
}
