/*
 * Describes a module node: its id, name, English description, web app URL and last-modified time.
 * The DateTime's Kind is not checked here, so nothing enforces the UTC that the name implies.
 */
using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ModuleNodeData
    {
        [DataMember]
        public long NodeId { get; set; }

        [DataMember]
        public string NodeName { get; set; }

        [DataMember]
        public string NodeEnglishDescription { get; set; }

        [DataMember]
        public string NodeWebAppUrl { get; set; }

        [DataMember]
        public DateTime LastModifiedUtc { get; set; }
    }
}
