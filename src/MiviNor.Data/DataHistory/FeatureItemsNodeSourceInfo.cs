/*
 * Describes a non-terminal entry of the feature items tree backed by a machining feature node,
 * reading its name, English name and image id from that node's feature information. The node is
 * kept in a readonly field that only the one-argument constructor sets; that constructor rejects a
 * null node or one without feature information, while the parameterless constructor leaves the
 * node null. FeatureNode is virtual with an empty setter, so assignments have no effect here and a
 * derived class can override it with a settable property.
 */
using System;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface;
namespace MiviNor.Data.DataHistory
{
    public class FeatureItemsNodeSourceInfo : IFeatureItemsNodeSourceInfo
    {
        #region properties

        private readonly IMachiningFeatureNode _featureNode;

        public virtual bool IsRootPage => false;

        public virtual IMachiningFeatureNode FeatureNode
        {
            get { return _featureNode; } set { }
        }

        public bool IsDisabled => FeatureNode == null || FeatureNode.FeatureInformation == null
                                  || !FeatureNode.FeatureInformation.IsActive;

        public int ImageId
        {
            get
            {
                // Returns 0 when there is no node or no feature information, as after the
                // parameterless constructor.
                if (FeatureNode?.FeatureInformation != null)
                {
                    return FeatureNode.FeatureInformation.FeatureImageId;
                }
                return 0;
            }
        }

        #endregion

        #region Constructor

        public FeatureItemsNodeSourceInfo()
        {
        }

        public FeatureItemsNodeSourceInfo(IMachiningFeatureNode featureNode)
        {
            if (featureNode == null)
            {
                throw new ArgumentNullException(nameof(featureNode));
            }

            if (featureNode.FeatureInformation == null)
            {
                throw new InvalidOperationException("No feature information provided with the feature node");
            }
            _featureNode = featureNode;
        }

        #endregion

        public object Clone()
        {
            throw new NotImplementedException();
        }

        public long NodeId { get; private set; }
        public long ChildCount { get; private set; }

        /// <summary>
        /// Only the node is checked for null; the constructor that sets it also guarantees
        /// FeatureInformation, and the tree root the root entry is given carries it too.
        /// </summary>
        public string Name => FeatureNode != null ? FeatureNode.FeatureInformation.FeatureClass : string.Empty;
        public string NameEnglish => FeatureNode != null ? FeatureNode.FeatureInformation.FeatureClassEnglish : string.Empty; 

        /// <summary>
        /// The private setter is not assigned here, so the value stays false and marks the entry as
        /// a branch.
        /// </summary>
        public bool IsTerminalNode { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
