/*
 * Base of the machining feature tree, where each node holds a sequence count and its own list of
 * child nodes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;


namespace MiviNor.DataContracts.MachiningFeature
{
    [DataContract(Namespace="MiviNor.DataContracts.MachiningFeature")]
    [KnownType(typeof(MachiningFeatureLeafNode))]
    [KnownType(typeof(MachiningFeatureNode))]       
    public class MachiningFeatureNodeBase : IMachiningFeatureNodeBase
    {
        [DataMember]
        public int SequenceCount { get; set; }

        /// <summary>
        /// Children are typed by interface, so the KnownType entries above let the serializer
        /// rebuild leaf and inner nodes.
        /// </summary>
        [DataMember]
        public List<IMachiningFeatureNodeBase> FeatureSubClassNodes { get; set; }
    }     
}
