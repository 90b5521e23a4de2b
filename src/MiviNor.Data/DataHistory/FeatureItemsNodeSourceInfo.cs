using System;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface;
namespace MiviNor.Data.DataHistory
{
    /// <summary>
    /// Intermediate entry in the feature browsing history; the parameterless constructor leaves the
    /// node null, which the members below handle.
    /// </summary>
    public class FeatureItemsNodeSourceInfo : IFeatureItemsNodeSourceInfo
    {
        #region properties

        private readonly IMachiningFeatureNode _featureNode;

        public virtual bool IsRootPage => false;

        /// <summary>
        /// The setter discards its value so the node fixed by the constructor cannot change; the
        /// root subclass overrides this with a real property.
        /// </summary>
        public virtual IMachiningFeatureNode FeatureNode
        {
            get { return _featureNode; } set { }
        }

        public bool IsDisabled => _featureNode == null || _featureNode.FeatureInformation == null
                                  || !_featureNode.FeatureInformation.IsActive;

        /// <summary>
        /// Returns 0 when no node or feature information is present.
        /// </summary>
        public int ImageId
        {
            get
            {
                if (_featureNode?.FeatureInformation != null)
                {
                    return _featureNode.FeatureInformation.FeatureImageId;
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
        /// FeatureInformation.
        /// </summary>
        public string Name => _featureNode != null ? _featureNode.FeatureInformation.FeatureClass : string.Empty;
        public string NameEnglish => _featureNode != null ? _featureNode.FeatureInformation.FeatureClassEnglish : string.Empty; 

        /// <summary>
        /// Never set here, so it stays false.
        /// </summary>
        public bool IsTerminalNode { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
