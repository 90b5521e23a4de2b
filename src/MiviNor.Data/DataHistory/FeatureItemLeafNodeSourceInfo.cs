/*
 * Wraps a machining feature node as a terminal entry of the feature items tree: name, English
 * name, description and image id are read live from the node's feature information, and the entry
 * counts as disabled when that information is missing or inactive. The constructor rejects a null
 * node or one without feature information, so the delegating getters can dereference it directly.
 */
using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface;

namespace MiviNor.Data.DataHistory
{
    public class FeatureItemLeafNodeSourceInfo : IFeatureItemsLeafSourceInfo
    {
        public bool IsRootPage => false;

        public bool IsDisabled => _feature == null || _feature.FeatureInformation == null
                                  || !_feature.FeatureInformation.IsActive;

        public IMachiningFeatureNode FeatureNode => _feature;

        #region Constructor
        private IMachiningFeatureNode _feature;

        public FeatureItemLeafNodeSourceInfo(IMachiningFeatureNode feature)
        {
            if (feature == null)
            {
                throw new ArgumentNullException(nameof(feature));
            }

            if (feature.FeatureInformation == null)
            {
                throw new InvalidOperationException("No feature information provided");
            }

            // Parameters starts as an empty dictionary, while Groups stays null until a caller
            // assigns it.
            Parameters = new Dictionary<string, string>();
            _feature = feature;
        }
        #endregion

        public object Clone()
        {
            throw new NotImplementedException();
        }

        #region Properties
        /// <summary>
        /// NodeId and ChildCount have private setters that nothing here assigns, so they stay 0.
        /// </summary>
        public long NodeId { get; private set; }
        public long ChildCount { get; private set; }

        public string Name => _feature.FeatureInformation.FeatureClass;

        public string NameEnglish => _feature.FeatureInformation.FeatureClassEnglish;
        public bool IsTerminalNode => true;
        public string Description => _feature.FeatureInformation.FeatureDescription;
        public IList<IMachiningFeaturePropertyGroupOfProperties> Groups { get; set; }
        public Dictionary<string, string> Parameters { get; set; }
        public long MachineId { get; set; }
        public long SpindleId { get; set; }
        public int ImageId => _feature.FeatureInformation.FeatureImageId;

        #endregion

        /// <summary>
        /// Gives the feature class, the same text as Name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
