/*
 * Describes one background task: id, title, message, type and status, creation and later
 * timestamps, and any export warnings or error text. It also records the produced file's name and
 * size, when it expires, and how often and when it was last downloaded.
 */
using System;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using MiviNor.DataContracts.ExportJob;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.ExportJob;
using McEnum = MiviNor.Enumerations.Enum;
using Pub = MiviNor.Enumerations.Pub;
using Usr = MiviNor.Enumerations.User;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(ExportJobWarnings))]
    public class TaskInformation : ITaskInformation
    {
        [DataMember]
        public int TaskId { get; set; }

        [DataMember]
        public string TaskTitle { get; set; }

        [DataMember]
        public string TaskMessage { get; set; }

        [DataMember]
        public Usr.McTaskType TaskType { get; set; }

        [DataMember]
        public Usr.McTaskStatus TaskStatus { get; set; }

        [DataMember]
        public DateTime CreatedUtc { get; set; }

        /// <summary>
        /// SubmittedUtc, CompletedUtc, ExpiresUtc and LastDownloadUtc are nullable, so each can be
        /// absent. CreatedUtc is not nullable and holds DateTime.MinValue if it is never set.
        /// </summary>
        [DataMember]
        public DateTime? SubmittedUtc { get; set; }

        [DataMember]
        public DateTime? CompletedUtc { get; set; }

        /// <summary>
        /// This member is typed as an interface, so the KnownType for ExportJobWarnings on the
        /// class lets the serializer write and read the concrete type.
        /// </summary>
        [DataMember]
        public IExportJobWarnings ExportJobWarnings { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public string Filename { get; set; }

        /// <summary>
        /// FileSize is a long, so sizes beyond the int range fit.
        /// </summary>
        [DataMember]
        public long FileSize { get; set; }

        [DataMember]
        public DateTime? ExpiresUtc { get; set; }

        [DataMember]
        public int DownloadCount { get; set; }

        [DataMember]
        public DateTime? LastDownloadUtc { get; set; }
    }
}
