using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// KnownType lets the serializer resolve JobFeatureInfo behind the interface-typed NewFeatures
    /// sequence; other implementations would need their own KnownType entry.
    /// </summary>
    [DataContract(Namespace = Finals.Namespace), KnownType(typeof(JobFeatureInfo))]
    public class ReplaceJobFeaturesRequest : IReplaceJobFeaturesRequest
    {
        public ReplaceJobFeaturesRequest(IEnumerable<IJobFeatureInfo> newFeatures
            , IEnumerable<long> featuresToDelete, long jobId)
        {
            // Sequences are stored as given, not copied, so a lazy enumerable is only evaluated
            // when serialized.
            NewFeatures = newFeatures;
            FeaturesToDelete = featuresToDelete;
            JobId = jobId;
        }

        [DataMember]
        public IEnumerable<IJobFeatureInfo> NewFeatures { get; private set; }

        [DataMember]
        public IEnumerable<long> FeaturesToDelete { get; private set; }

        [DataMember]
        public long JobId { get; private set; }
    }
}
