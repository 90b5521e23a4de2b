/*
 * Calls the remote industry-solution service to load a solution tree and manage template jobs.
 * Requests are built like the folder client's: the current query context plus the method's
 * parameters, sent through WebAccessor. Only the two tree methods catch exceptions and rethrow
 * them wrapped by MiviNorClient. One of them sends a cached conditional request so the caller can
 * skip an unchanged tree.
 */
using System;
using System.Net;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using System.Collections.Generic;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.DataContractsInterface.IndustrySolution;
using MiviNor.Common.DrateDex;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;

namespace MiviNor.Client.Services.Remote
{
    public class IndustrySolutionServiceClient : ServiceClient, IIndustrySolutionServiceClient
    {
        /// <summary>
        /// Fixes the service path to "/IndustrySolution.svc".
        /// </summary>
        public IndustrySolutionServiceClient(IMiviNorClient miviNorClient) :
            base(miviNorClient, "/IndustrySolution.svc") { }

        public IIndustrySolutionTree GetIndustrySolutionTree(IApplicationSettings applicationSettings, bool? ignoreCache = null, OnResult<IIndustrySolutionTree> onResult = null)
        {
            try
            {
                // The tree's root name is the current brand as a string. ignoreCache is passed
                // through even when null.
                var qsb = new QueryStringBuilder(applicationSettings.CurrentQueryContext).
                    AddRootName(applicationSettings.CurrentBrand.ToString()).AddIgnoreCache(ignoreCache);

                return WebAccessor.Get<IIndustrySolutionTree>(ServiceName, "GetIndustrySolutionTree", qsb.ToString(), cb: onResult);
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Lets a caller that holds a tree from ifModifiedSinceUtc ask for a new one only if the
        /// server has a newer one.
        /// </summary>
        public IIndustrySolutionTree GetIndustrySolutionTreeIfNeeded(IApplicationSettings applicationSettings, Brand brand, DateTime? ifModifiedSinceUtc, out DateTime? lastModifiedUtc,
            OnCachableResult<IIndustrySolutionTree> onResult = null)
        {
            try
            {
                // This context carries the caller's timestamp into the request and comes back
                // holding the response's status code and last-modified time.
                var cachedContext = new CachedHttpGetContext(ifModifiedSinceUtc);

                // The query context is rebuilt with a brand list holding only the given brand.
                // This lets a brand other than the current one be requested. The root name uses
                // that brand too, and ignoreCache is fixed to false.
                var qsb = new QueryStringBuilder(new Common.DrateDex.QueryContext(applicationSettings.CurrentQueryContext,
                    new ListThreadSafe<Brand>() {brand})).AddRootName(brand.ToString()).AddIgnoreCache(false);

                var serverResult = WebAccessor.GetCachable<IIndustrySolutionTree>(cachedContext, ServiceName, "GetIndustrySolutionTree",
                    qsb.ToString(), onResult: onResult);

                // The last-modified time is returned on both paths, so the caller can send it as
                // ifModifiedSinceUtc on its next call.
                lastModifiedUtc = cachedContext.LastModifiedUtc;
                // A NotModified status gives null, meaning the caller's copy is still current. Any
                // other status returns the tree from the server.
                return cachedContext.HttpStatusCode == HttpStatusCode.NotModified ? null : serverResult;
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// The template flag is tied to both the node and the job, and the server's boolean reply
        /// is returned.
        /// </summary>
        public bool SetJobAsTemplate(long jobId, long nodeId, IApplicationSettings applicationSettings,
            OnResult<bool> cb = null)
        {
            var qsb = new QueryStringBuilder(applicationSettings.CurrentQueryContext).
                AddNodeId(nodeId).AddJobId(jobId);

            return WebAccessor.Get<bool>(ServiceName, "SetJobAsTemplate", qsb.ToString(), cb: cb);
            
        }

        public bool RemoveJobAsTemplate(long jobId, long nodeId, IApplicationSettings applicationSettings,
            OnResult<bool> cb = null)
        {
            var qsb = new QueryStringBuilder(applicationSettings.CurrentQueryContext).
                AddNodeId(nodeId).AddJobId(jobId);

            return WebAccessor.Get<bool>(ServiceName, "RemoveJobAsTemplate", qsb.ToString(), cb: cb);
        }

        public List<MiviNor.DataContractsInterface.IJobInfo> ListTemplateJobs(long nodeId, IApplicationSettings applicationSettings,
            OnResult<List<MiviNor.DataContractsInterface.IJobInfo>> cb = null)
        {
            var qsb = new QueryStringBuilder(applicationSettings.CurrentQueryContext).
                AddNodeId(nodeId);

            return WebAccessor.Get<List<MiviNor.DataContractsInterface.IJobInfo>>(ServiceName, "ListTemplateJobs", qsb.ToString(), cb: cb);
        }

        /// <summary>
        /// Returns the long value from the server's reply.
        /// </summary>
        public long CopyTemplateJobToCurrentUser(long jobId, IApplicationSettings applicationSettings,
            OnResult<long> cb = null)
        {
            var qsb = new QueryStringBuilder(applicationSettings.CurrentQueryContext).
                AddJobId(jobId);

            return WebAccessor.Get<long>(ServiceName, "CopyTemplateJobToCurrentUser", qsb.ToString(), cb: cb);
        }
    }
}
