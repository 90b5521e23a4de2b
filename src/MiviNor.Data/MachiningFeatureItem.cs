using MiviNor.DataContractsInterface.MachiningFeature;
using System;
using System.Collections.Generic;

namespace MiviNor.Data
{
    /// <summary>
    /// General MachiningFeatureItem in tree
    /// </summary>
    public class MachiningFeatureItem : IMachiningFeatureNode
    {
        #region IMachiningFeatureNodeBase

        /// <summary>
        /// Gets and sets the SequenceCount
        /// </summary>
        public int SequenceCount { get; set; }

        /// <summary>
        /// Sub-class nodes, groups or properties
        /// </summary>
        public List<IMachiningFeatureNodeBase> FeatureSubClassNodes { get; set; }

        #endregion

        #region IMachiningFeatureNode

        /// <summary>
        /// Feature information, only for UI Test
        /// </summary>
        public IMachiningFeature FeatureInformation { get; set; }

        #endregion

        /// <summary>
        /// Construction function
        /// </summary>
        /// <param name="node">Feature tree node item</param>
        public MachiningFeatureItem(IMachiningFeatureNode node)
        {
            // Exception handling
            if(null == node)
            {
                // A null node is rejected up front, before any member of it is read.
                throw new ArgumentNullException("node");
            }

            // FeatureInformation is taken as the same reference too, so both items point at one
            // feature object.
            this.FeatureInformation = node.FeatureInformation;
            // The list reference is shared, not copied: adding or removing children here also
            // changes the source node's list, and the reverse.
            this.FeatureSubClassNodes = node.FeatureSubClassNodes;
            this.SequenceCount = node.SequenceCount;
        }
    }
}
