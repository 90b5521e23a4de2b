/*
 * Links a tool assembly id to a feature id, keeping the feature parameters and values as raw
 * strings along with a modification timestamp, all serialized.
 */
using System;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ToolAssemblyFeatureInfo : IToolAssemblyFeatureInfo
    {
        [DataMember]
        public long ToolAssemblyId { get; set; }

        [DataMember]
        public int FeatureId { get; set; }

        [DataMember]
        public string FeatureParameters { get; set; }

        [DataMember]
        public string FeatureValues { get; set; }

        [DataMember]
        public DateTime DateModified { get; set; }
    }
}
