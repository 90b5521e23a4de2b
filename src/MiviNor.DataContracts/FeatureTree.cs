/*
 * Describes a feature tree as a root node id, a set of superclass-to-class id pairs and a flat
 * collection of nodes, with KnownType entries so the interface-typed sequences deserialize as
 * FeatureTreeNode and ObjectIdPair.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContractsInterface;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(FeatureTreeNode))]
    [KnownType(typeof(ObjectIdPair))]
    public class FeatureTree : IFeatureTree
    {
        #region IFeatureTree members

        /// <summary>
        /// Static and not a DataMember, so it is never serialized; it returns the timestamp held on
        /// IFeatureTreeAttributes.
        /// </summary>
        public static DateTime LastFileSerializationFormatChangeUtc
        {
            get
            {
                return IFeatureTreeAttributes.LastFileSerializationFormatChangeUtc;
            }
        }

        [DataMember]
        public Int64 RootNodeId { get; set; }

        [DataMember]
        public IEnumerable<IObjectIdPair> SuperclassToClass { get; set; }

        [DataMember]
        public IEnumerable<IFeatureTreeNode> Nodes { get; set; }
        #endregion IFeatureTree members
    }
}
