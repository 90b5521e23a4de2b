/*
 * Result of a feature mapping: the mapped FeatureTreeNode list, pairs of parameter name and value,
 * and a flag for whether a mapping is available.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class FeatureMappingData
    {
        [DataMember]
        public List<FeatureTreeNode> MappedFeatureNodes { get; set; }

        [DataMember]
        public Dictionary<string, string> FeatureParametersToValues { get; set; }

        [DataMember]
        public bool IsMappingAvailable { get; set; }
    }
}
