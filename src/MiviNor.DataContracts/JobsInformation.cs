/*
 * Returns job and folder infos together, plus the ids of jobs flagged as violating private-label
 * rules. KnownType lets the interface-typed lists carry JobInfo and FolderInfo.
 */
using MiviNor.DataContracts.FolderOrganization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FolderOrganization;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(JobInfo))]
    [KnownType(typeof(FolderInfo))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class JobsInformation : IJobsInformation
    {
        [DataMember]
        public List<IJobInfo> JobInfos { get; set; }

        [DataMember]
        public List<IFolderInfo> FolderInfos { get; set; }

        [DataMember]
        public List<long> PrivateLabelViolatingJobIds { get; set; }
    }
}
