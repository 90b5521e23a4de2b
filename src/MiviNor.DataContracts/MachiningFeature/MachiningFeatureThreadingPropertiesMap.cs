/*
 * Groups threading entries under string keys, each key holding a list of thread sizes. The
 * KnownType entry lets the serializer rebuild the interface-typed list items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
    [DataContract(Namespace = "MiviNor.DataContracts.MachiningFeature")]
    [KnownType(typeof(MachiningFeatureThreadingProperties))]
    public class MachiningFeatureThreadingPropertiesMap : IMachiningFeatureThreadingPropertiesMap
    {
        [DataMember]
        public Dictionary<string, List<IMachiningFeatureThreadingProperties>> TheMap { get; set; }
    }
}
