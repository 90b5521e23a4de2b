/*
 * A tree node that carries a machining feature's information on top of the sequence count and
 * child nodes it inherits.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;


namespace MiviNor.DataContracts.MachiningFeature
{
    [DataContract(Namespace="MiviNor.DataContracts.MachiningFeature")]  
    [KnownType(typeof(MachiningFeature))]
    public class MachiningFeatureNode : MachiningFeatureNodeBase, IMachiningFeatureNode
    {
        [DataMember]
        public IMachiningFeature FeatureInformation { get; set; }
    }      
}
