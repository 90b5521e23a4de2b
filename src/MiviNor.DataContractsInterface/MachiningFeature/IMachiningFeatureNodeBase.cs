using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.MachiningFeature
{
    /// <summary>
    /// Provides functionality that is common to all objects that represent either a leaf node in the tree of machining features or
    /// a intermediate tree node which represents a sub-class of a feature
    /// </summary>
    public interface IMachiningFeatureNodeBase
    {
        /// <summary>
        /// Order of this node among its siblings.
        /// </summary>
        int SequenceCount { get; set; }
        /// <summary>
        /// The class of the intermediate nodes and the class of leaf-nodes are from different hierarchies.   The class of all intermediate
        /// nodes is IMachiningFeatureSubClass.   This property however cannot be declared to be type IMachiningFeatureSubClass A circular
        /// dependency will get created thus preventing the use of XML as the serialization format of objects if it is to be declared as such.
        /// </summary>
        List<IMachiningFeatureNodeBase> FeatureSubClassNodes { get; set; }
    }
}
