/*
 * Adds a constructor that fills a request for one job from new features and the ids of features to
 * delete.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    public partial class ReplaceJobFeaturesRequest : IReplaceJobFeaturesRequest
    {
        /// <summary>
        /// Both sequences are stored as given without being enumerated, so lazy sequences run only
        /// when they are later read.
        /// </summary>
        public ReplaceJobFeaturesRequest(IEnumerable<IJobFeatureInfo> newFeatures
            , IEnumerable<long> featuresToDelete, long jobId)
        {
            NewFeatures = newFeatures;
            FeaturesToDelete = featuresToDelete;
            JobId = jobId;
        }
    }
}
