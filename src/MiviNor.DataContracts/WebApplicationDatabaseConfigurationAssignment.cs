/*
 * Describes how a web application reaches one database: id, override name, type, publisher,
 * machine, instance and port, staging and version-suffix flags, a preference level with a fallback
 * flag, and last modified and pulled times. CompareTo orders by database id, then preference
 * level, which lets WebApplicationDatabaseConfiguration take one database's range from its
 * SortedSet.
 */
using MiviNor.Enumerations.Config;
using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    // ReSharper disable once InconsistentNaming
    public class WebApplicationDatabaseConfigurationAssignment : IComparable<WebApplicationDatabaseConfigurationAssignment>
    {
        [DataMember]
        public DatabaseId DatabaseId { get; set; }

        [DataMember]
        public string DatabaseOverrideName { get; set; }

        [DataMember]
        public DatabaseType DatabaseType { get; set; }

        [DataMember]
        public PublisherId PublisherId { get; set; }

        [DataMember]
        public bool RequiresVersionSuffix { get; set; }

        [DataMember]
        public bool IsStaging { get; set; }

        [DataMember]
        public short PreferenceLevel { get; set; }

        [DataMember]
        public bool CanUseOtherPreferenceLevels { get; set; }

        [DataMember]
        public string MachineName { get; set; }

        [DataMember]
        public string InstanceName { get; set; }

        [DataMember]
        public int? Port { get; set; }

        [DataMember]
        public DateTime? LastModifiedPst { get; set; }

        [DataMember]
        public DateTime? LastPulledPst { get; set; }

        /// <summary>
        /// All other fields are ignored, so two assignments with the same database id and
        /// preference level compare equal, and a SortedSet keeps only the first one added. A null
        /// other throws.
        /// </summary>
        public int CompareTo(WebApplicationDatabaseConfigurationAssignment other)
        {
            var result = DatabaseId.CompareTo(other.DatabaseId);
            return result != 0 ? result : PreferenceLevel.CompareTo(other.PreferenceLevel);
        }
    }
}
