/*
 * Carries one database's reported health across a data-contract boundary: which database and
 * source override it is, where it lives (machine, optional IP, instance, optional port, name), a
 * display name, whether it was online and any error text. ServerStatus keys its dictionary by the
 * DatabaseId and DatabaseSourceOverride pair held here.
 */
#region

using System;
using System.Runtime.Serialization;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Constants;

#endregion

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = Ns.MiviNorDataContracts)]
    public class DatabaseStatus
    {
        [DataMember]
        public DatabaseId DatabaseId { get; set; }

        [DataMember]
        public DatabaseSourceOverride DatabaseSourceOverride { get; set; }

        [DataMember]
        public string MachineName { get; set; }

        [DataMember]
        public string ServerIpOpt { get; set; }

        [DataMember]
        public string InstanceName { get; set; }

        /// <summary>
        /// Nullable, so an absent port is distinct from every numeric port value.
        /// </summary>
        [DataMember]
        public int? PortOrNull { get; set; }

        [DataMember]
        public string DatabaseName { get; set; }

        [DataMember]
        public string FullyQualifiedDatabaseFriendlyName { get; set; }

        [DataMember]
        public bool IsOnline { get; set; }

        [DataMember]
        public DateTime? ReportedUtc { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
