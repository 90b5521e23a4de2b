/*
 * Request to replace a job's features: new features to add, ids of features to delete, and the job
 * id. The constructor fixes all three through private setters.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(JobFeatureInfo))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public partial class ReplaceJobFeaturesRequest
    {
        public ReplaceJobFeaturesRequest(IEnumerable<JobFeatureInfo> newFeatures, IEnumerable<long> featuresToDelete, long jobId)
        {
            NewFeatures = newFeatures;
            FeaturesToDelete = featuresToDelete;
            JobId = jobId;
        }

        /// <summary>
        /// Typed by interface while the constructor takes JobFeatureInfo; the KnownType attribute
        /// lets those instances serialize.
        /// </summary>
        [DataMember]
        public IEnumerable<IJobFeatureInfo> NewFeatures { get; private set; }

        [DataMember]
        public IEnumerable<long> FeaturesToDelete { get; private set; }

        [DataMember]
        public long JobId { get; private set; }
    }
}
