/*
 * Carries the inputs for asking which export warnings apply: the query context, flags for Gtm and
 * Lwm models, and optionally a job id, a list of tool assembly ids or a single tool assembly id.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.ExportJob
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ExportJobWarningsRequest
    {
        /// <summary>
        /// Ids left out arrive as 0 and the list as null, so a receiver sees those values when a
        /// caller did not set them. Nothing can change after construction because every setter is
        /// private.
        /// </summary>
        public ExportJobWarningsRequest(QueryContextFields queryContext, bool gtmModelsRequested, bool lwmModelsRequested, long jobId = 0, List<long> toolAssemblyIds = null, long toolAssemblyId = 0)
        {
            JobId = jobId;
            ToolAssemblyIds = toolAssemblyIds;
            ToolAssemblyId = toolAssemblyId;
            QueryContext = queryContext;
            GtmModelsRequested = gtmModelsRequested;
            LwmModelsRequested = lwmModelsRequested;
        }

        [DataMember]
        public long JobId { get; private set; }

        [DataMember]
        public List<long> ToolAssemblyIds { get; private set; }

        [DataMember]
        public long ToolAssemblyId { get; private set; }

        [DataMember]
        public bool GtmModelsRequested { get; private set; }

        [DataMember]
        public bool LwmModelsRequested { get; private set; }

        [DataMember]
        public QueryContextFields QueryContext { get; private set; }
    }
}
