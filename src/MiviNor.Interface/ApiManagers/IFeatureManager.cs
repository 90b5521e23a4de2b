/*
 * Works on the features attached to a job: reading, adding, updating, deleting, reordering,
 * copying, and linking tool assemblies to a job feature. Batch variants take lists and return
 * per-item delete results or lists of new ids.
 */
namespace MiviNor.Interface.ApiManagers
{
    using System.Collections.Generic;
    using DataContractsInterface;

    public interface IFeatureManager
    {
        IFeatureCollection GetJobsFeatures(IJob job);
        long AddFeatureToJob(IJobFeatureInfoExt feature, IJob job);
        bool UpdateJobFeature(IJobFeatureInfoExt feature);
        bool DeleteJobFeature(IFeature feature, bool isDeleteToolAssemblies);
        List<IDeleteOperationResult> DeleteJobFeatures(
            List<IFeature> featuresToDelete, bool isDeleteToolAssemblies);
        /// <summary>
        /// The tool assembly ids are passed in order, so list position matters. operationIds is
        /// optional and defaults to null.
        /// </summary>
        bool LinkToolAssembliesToJobFeature(IList<long> toolAssemblyIdsInOrder, long jobFeatureId, IList<long> operationIds = null);
        /// <summary>
        /// The job feature ids are likewise read in their list order.
        /// </summary>
        bool ReorderJobFeatures(IList<long> jobFeatureIdsInOrder);
        long CopyJobFeature(long featureId, long jobId);
        List<long> CopyJobFeatures(List<long> featureIds, long jobId);
    }
}
