/*
 * Error description tied to the job feature it refers to.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IFeatureErrorInfo
    {
        string Description { get; }

        IJobFeatureInfo JobFeatureInfo { get; }
    }
}
