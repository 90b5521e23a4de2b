/*
 * Jobs and folders listed together, with the ids of jobs flagged as private label violations.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.FolderOrganization;

namespace MiviNor.DataContractsInterface
{
    public interface IJobsInformation
    {
        List<IJobInfo> JobInfos { get; }
        List<IFolderInfo> FolderInfos { get; }
        List<long> PrivateLabelViolatingJobIds { get; set; }
    }
}
