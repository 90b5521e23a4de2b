using MiviNor.DataContractsInterface;
using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// A feature applied to a tool assembly. Its parameters and values travel as raw strings.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    public class ToolAssemblyFeatureInfo : IToolAssemblyFeatureInfo
    {
        [DataMember]
        public long ToolAssemblyId { get; set; }
        [DataMember]
        public int FeatureId { get; set; }
        /// <summary>
        /// This code does no parsing of these strings.
        /// </summary>
        [DataMember]
        public string FeatureParameters { get; set; }
        [DataMember]
        public string FeatureValues { get; set; }
        [DataMember]
        public DateTime DateModified { get; set; }
    }
}
