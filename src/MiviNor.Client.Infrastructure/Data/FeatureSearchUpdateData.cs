/*
 * Holds one feature source info, set once in the constructor and exposed read-only through the
 * feature search update data interface.
 */
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Data
{
    public class FeatureSearchUpdateData : IFeatureSearchUpdateData
    {
        public IFeatureSourceInfo FeaturesSourceInfo { get; private set; }

        public FeatureSearchUpdateData(IFeatureSourceInfo featuresSourceInfo)
        {
            this.FeaturesSourceInfo = featuresSourceInfo;
        }
    }
}
