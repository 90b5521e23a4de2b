/*
 * Describes a node's tool type under several naming systems: the node's own type and description,
 * NSM, DIN, GTC group and generic version, and the ISO type id, name, code, class hierarchy,
 * preferred name and BSU code, keyed by a tool-type map id.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class NodeMcTypeInfo : INodeMcTypeInfo
    {
        [DataMember]
        public string McTypeDescription { get; set; }

        [DataMember]
        public int ToolTypeMapId { get; set; }

        [DataMember]
        public string McToolType { get; set; }

        [DataMember]
        public string NsmToolType { get; set; }

        [DataMember]
        public string DinToolType { get; set; }

        [DataMember]
        public string GtcGroup { get; set; }

        /// <summary>
        /// IsoToolTypeId is an int, while every other ISO field is a string.
        /// </summary>
        [DataMember]
        public int IsoToolTypeId { get; set; }

        [DataMember]
        public string IsoToolTypeName { get; set; }

        [DataMember]
        public string IsoToolTypeCode { get; set; }

        [DataMember]
        public string IsoClassHierarchy { get; set; }

        [DataMember]
        public string IsoClassPreferredName { get; set; }

        [DataMember]
        public string IsoClassBsuCode { get; set; }

        [DataMember]
        public string GtcGenericVersion { get; set; }

    }
}
