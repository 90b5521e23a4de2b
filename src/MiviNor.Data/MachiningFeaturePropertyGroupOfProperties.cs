using MiviNor.DataContractsInterface.MachiningFeature;
using System.Collections.Generic;

namespace MiviNor.Data
{
    /// <summary>
    /// General feature property group information
    /// </summary>
    public class MachiningFeaturePropertyGroupOfProperties : IMachiningFeaturePropertyGroupOfProperties
    {
        #region IMachiningFeaturePropertyGroup

        /// <summary>
        /// Gets and sets the FeaturePropertyGroupName
        /// </summary>        
        public string FeaturePropertyGroupName { get; set; }

        /// <summary>
        /// Gets and sets the FeaturePropertyGroupId
        /// </summary>  
        public int FeaturePropertyGroupId { get; set; }

        /// <summary>
        /// Weather or not has group which is used for choices that is only used at client-side
        /// the value determines the property value for a specific group is value or just guid
        /// </summary>
        public bool HasChildGroupForChoices { get; set; }

        /// <summary>
        /// Determines the current group is a choice or not, only used at client-side
        /// </summary>
        public bool IsAChoice { get; set; }

        /// <summary>
        /// Determines the current group is anonymous or not.
        /// </summary>
        public bool IsAnonymous { get; set; }

        #endregion

        #region IMachiningFeaturePropertyGroupOfProperties

        /// <summary>
        /// Features properties
        /// </summary>
        public List<IMachiningFeatureProperty> FeatureProperties { get; set; }

        #endregion
    }
}
