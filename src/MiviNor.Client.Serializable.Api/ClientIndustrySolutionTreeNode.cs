using MiviNor.DataContractsInterface.IndustrySolution;
using System;

namespace MiviNor.Client.Serializable.Api
{
    /// <summary>
    /// Used to hold new values for the IndustrySolutionTreeNode.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class ClientIndustrySolutionTreeNode : ClientToolProductTreeNode
    {
        /// <summary>
        /// This type has no parameterless constructor. Protobuf-net must be able to create it some
        /// other way when deserializing.
        /// </summary>
        public ClientIndustrySolutionTreeNode(long nodeId) : base(nodeId)
        {
        }

        /// <summary>
        /// Stores the pertinent information that came from the IndustrySolutionTree db table.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public string Desciption { get; set; }

        /// <summary>
        /// An instance of the IIndustrySolutionTreeNode. Store the pertinent data in this instance, for it has the capability
        /// of producing the tertiary help node tooltip for each application as it is defined in the DB.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public IIndustrySolutionTreeNode IndustrySolutionTreeNode { get; set; }
    }
}
