/*
 * Exposes, read-only, the IFeatureSourceInfo that a feature search update carries.
 */
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Data
{
    public interface IFeatureSearchUpdateData
    {
        IFeatureSourceInfo FeaturesSourceInfo { get; }
    }
}
