/*
 * Describes one client build: a compatibility version string, a build version string, a download
 * Uri, and release and expiry dates. ClientVersionUpgradeAdviceV1 uses two of these.
 */
using MiviNor.DataContractsInterface;
using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ClientVersionStatusV1 : IClientVersionStatusV1
    {
        [DataMember]
        public string CompatibilityVersion { get; set; }

        [DataMember]
        public string BuildVersion { get; set; }

        [DataMember]
        public Uri DownloadLink { get; set; }

        /// <summary>
        /// Nullable, so either date may be absent.
        /// </summary>
        [DataMember]
        public DateTime? ReleaseDate { get; set; }

        [DataMember]
        public DateTime? ExpiresDate { get; set; }
    }
}
