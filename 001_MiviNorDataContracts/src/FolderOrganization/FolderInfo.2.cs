using System;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FolderOrganization;

namespace MiviNor.DataContracts.FolderOrganization
{
    /// <summary>
    /// Folder record whose hierarchy is expressed only through ParentFolderId. It carries no child
    /// list.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.FolderOrganization")]
    public class FolderInfo : IFolderInfo
    {
        [DataMember]
        public int FolderId { get; set; }
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// The value is a plain int, not nullable, so a root folder has to be marked by some id
        /// value rather than by null.
        /// </summary>
        [DataMember]
        public int ParentFolderId { get; set; }
        [DataMember]
        public bool IsCollapsed { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime DateCreated { get; set; }
        [DataMember]
        public string ModifiedBy { get; set; }
        [DataMember]
        public DateTime DateModified { get; set; }
    }
}
