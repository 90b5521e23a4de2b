#region

using System;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Constants;

#endregion

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Description of one file stored in a publisher's file database; it is immutable after
    /// construction.
    /// </summary>
    [DataContract(Namespace = Ns.MiviNorDataContracts)]
    public class DocumentInformation : IDocumentInformation
    {
        #region Construction and Destruction

        /// <summary>
        /// No argument is checked; null path or hash strings are stored as given.
        /// </summary>
        public DocumentInformation(PublisherId publisherId,
            FileDatabaseType fileDatabaseType,
            int documentId,
            string virtualPath,
            string md5,
            long size,
            DateTime createdUtc,
            DateTime modifiedUtc)
        {
            PublisherId = publisherId;
            FileDatabaseType = fileDatabaseType;
            DocumentId = documentId;
            VirtualPath = virtualPath;
            Md5 = md5;
            Size = size;
            CreatedUtc = createdUtc;
            ModifiedUtc = modifiedUtc;
        }
        #endregion

        #region Properties

        /// <summary>
        ///     The id of the publisher whose file database has the file
        /// </summary>
        [DataMember]
        public PublisherId PublisherId { get; private set; }

        /// <summary>
        ///     The type of database the file resides in
        /// </summary>
        [DataMember]
        public FileDatabaseType FileDatabaseType { get; private set; }

        /// <summary>
        ///     The id of the file in the database
        /// </summary>
        [DataMember]
        public int DocumentId { get; private set; }

        /// <summary>
        ///     The virtual path of the file in the database, e.g., "c/Program Files/Common Files/..."
        /// </summary>
        [DataMember]
        public string VirtualPath { get; private set; }

        /// <summary>
        ///     The hashcode based on the bytes of the file of the file
        /// </summary>
        [DataMember]
        public string Md5 { get; private set; }

        /// <summary>
        ///     The number of bytes of the file
        /// </summary>
        [DataMember]
        public long Size { get; private set; }

        /// <summary>
        ///     Date and time when the file was first created the database
        /// </summary>
        [DataMember]
        public DateTime CreatedUtc { get; private set; }

        /// <summary>
        ///     Date and time when the file was last modified in the database
        /// </summary>
        [DataMember]
        public DateTime ModifiedUtc { get; private set; }


        #endregion
        [DataMember] public string CreatedBy { get; set; }
        [DataMember] public string ModifiedBy { get; set; }
    }
}
