/*
 * Pairs a list of jobs with a list of folder infos, storing both lists by reference as given,
 * nulls included.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class JobsInformationExtended : IJobsInformationExtended
    {
        public List<IJob> JobInfos { get; }
        public List<IFolderInfo> FolderInfos { get; }

        public JobsInformationExtended(List<IJob> jobInfos, List<IFolderInfo> folderInfos)
        {
            JobInfos = jobInfos;
            FolderInfos = folderInfos;
        }
    }
}
