/*
 * Declares calls to copy a template job to the current user, list template jobs under a node, and
 * fetch the industry solution tree conditionally.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface.IndustrySolution;
using MiviNor.Enumerations.Enum;
using System;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IIndustrySolutionServiceClient : IServiceClient
    {
        long CopyTemplateJobToCurrentUser(long jobId, IApplicationSettings applicationSettings, OnResult<long> cb = null);
        /// <summary>
        /// The ifModifiedSinceUtc value here is required but nullable. lastModifiedUtc comes back
        /// through an out parameter, and the callback type is OnCachableResult.
        /// </summary>
        IIndustrySolutionTree GetIndustrySolutionTreeIfNeeded(IApplicationSettings applicationSettings, Brand brand, DateTime? ifModifiedSinceUtc, out DateTime? lastModifiedUtc, OnCachableResult<IIndustrySolutionTree> onResult = null);
        List<MiviNor.DataContractsInterface.IJobInfo> ListTemplateJobs(long nodeId, IApplicationSettings applicationSettings, OnResult<List<MiviNor.DataContractsInterface.IJobInfo>> cb = null);
    }
}
