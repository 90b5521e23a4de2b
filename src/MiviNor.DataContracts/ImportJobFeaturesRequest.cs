/*
 * Asks to import a list of JobFeatureInfo items into one job under a query context. The setters
 * are private, so the constructor sets all three members when the request is built in code.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ImportJobFeaturesRequest
    {
        public ImportJobFeaturesRequest(long jobId, List<JobFeatureInfo> jobFeatureInfos,
            QueryContextFields queryContextFields)
        {
            this.JobId = jobId;
            this.JobFeatureInfos = jobFeatureInfos;
            this.QueryContextFields = queryContextFields;
        }

        [DataMember]
        public long JobId { get; private set; }

        [DataMember]
        public List<JobFeatureInfo> JobFeatureInfos { get; private set; }

        [DataMember]
        public QueryContextFields QueryContextFields { get; private set; }
    }
}
