#region

using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContracts.FolderOrganization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.Enumerations.Constants;

#endregion

namespace MiviNor.DataContracts
{
    /// <summary>
    /// The KnownTypes let the lists of interfaces be sent as JobInfo and FolderInfo.
    /// </summary>
    [DataContract(Namespace = Ns.MiviNorDataContracts)]
    [KnownType(typeof (JobInfo))]
    [KnownType(typeof (FolderInfo))]
    public class JobsInformation : IJobsInformation
    {
        #region Properties

        [DataMember]
        public List<IJobInfo> JobInfos { get; set; }
        [DataMember]
        public List<IFolderInfo> FolderInfos { get; set; }

        #endregion
    }
}
