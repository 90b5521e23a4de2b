/*
 * Snapshot of a server: per-database status keyed by its DatabaseId and source override pair,
 * loaded assembly versions and free-form key/value pairs.
 */
#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Constants;

#endregion

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = Ns.MiviNorDataContracts)]
    public class ServerStatus
    {
        /// <summary>
        /// Tuple keys compare by value, so one id and override pair maps to one entry.
        /// </summary>
        [DataMember]
        public Dictionary<Tuple<DatabaseId, DatabaseSourceOverride>, DatabaseStatus> DatabasesStatus { get; set; }

        [DataMember]
        public Dictionary<string, string> LoadedAssemblyVersions { get; set; }

        [DataMember]
        public Dictionary<string, string> KeyValuePairs { get; set; }
    }
}
