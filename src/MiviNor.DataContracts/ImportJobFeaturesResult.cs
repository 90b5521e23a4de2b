/*
 * Reports an import: features that were replaced, the ids of newly added features, and a list of
 * FeatureErrorInfo entries for features that reported errors.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ImportJobFeaturesResult
    {
        [DataMember]
        public Dictionary<long, long> ReplacedJobFeatureIds { get; set; }     //{ oldJobFeatureId : newJobFeatureId }

        [DataMember]
        public List<long> NewJobFeatureIds { get; set; }

        [DataMember]
        public List<FeatureErrorInfo> ErrorInfos { get; set; }
    }
}
