/*
 * Describes a tree node that protobuf-net can serialize, holding several name strings on top of
 * the base ID. Feature and tool-product nodes serialize as subtypes through include tags 33 and
 * 34.
 */
using MiviNor.DataContractsInterface;
using ProtoBuf;
using System;

namespace MiviNor.Client.Serializable.Api
{
    [ProtoContract]
    [ProtoInclude(33, typeof(ClientFeatureTreeNode))]
    [ProtoInclude(34, typeof(ClientToolProductTreeNode))]
    public class ClientTreeNode : ItemBase
    {
        [ProtoMember(1)]
        public string NodeNameUnique { get; set; }
        [ProtoMember(2)]
        public string NodeName { get; set; }
        [ProtoMember(3)]
        public string ExtendedNodeName { get; set; }
        [ProtoMember(4)]
        public string NodeNameEnglish { get; set; }
        [ProtoMember(5)]
        public string SecondaryNodeName { get; set; }

        /// <summary>
        /// Parameterless constructor for the serializer to use: ID starts at 0 and every name
        /// starts as null until deserialization fills them.
        /// </summary>
        public ClientTreeNode() : base(0)
        {
        }

        protected ClientTreeNode(long nodeId) : base(nodeId)
        {
        }
    }
}
