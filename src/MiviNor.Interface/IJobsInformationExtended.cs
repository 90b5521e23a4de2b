using System.Collections.Generic;
using MiviNor.DataContractsInterface.FolderOrganization;

namespace MiviNor.Interface
{
    /// <summary>
    /// Aggregates all of the information about jobs belonging to the user in a single object.
    /// </summary>
    public interface IJobsInformationExtended
    {
        /// <summary>
        /// Holds full job objects despite the name, listed alongside the folder records that
        /// organise them.
        /// </summary>
        List<IJob> JobInfos { get; }
        List<IFolderInfo> FolderInfos { get; }
    }
}
