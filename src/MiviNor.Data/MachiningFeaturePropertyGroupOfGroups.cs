using MiviNor.DataContractsInterface.MachiningFeature;
using System.Collections.Generic;

namespace MiviNor.Data
{
    /// <summary>
    /// Feature property group and which has child-group information
    /// </summary>
    public class MachiningFeaturePropertyGroupOfGroups : IMachiningFeaturePropertyGroupOfGroups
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
        /// Weather or not has group which is used for choices, only used at client-side
        /// the value determines the property value for a specific group is value or just guid
        /// </summary>
        public bool HasChildGroupForChoices { get; set; }

        /// <summary>
        /// Determines the current group is a choice or not, only used at client-side
        /// </summary>
        public bool IsAChoice { get; set; }

        /// <summary>
        /// Determines the current group is anonymous or not, only used at client-side
        /// </summary>
        public bool IsAnonymous { get; set; }

        #endregion

        #region IMachiningFeaturePropertyGroupOfGroups

        /// <summary>
        /// child property groups within current group
        /// </summary>
        public List<IMachiningFeaturePropertyGroup> FeaturePropertyGroups { get; set; }

        #endregion
    }
}
