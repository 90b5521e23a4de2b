/*
 * Asks for a job's features to be replaced, listing the new features and the feature ids to
 * delete.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface IReplaceJobFeaturesRequest
    {
        IEnumerable<IJobFeatureInfo> NewFeatures { get; }
        IEnumerable<long> FeaturesToDelete { get; }
        long JobId { get; }
    }
}
