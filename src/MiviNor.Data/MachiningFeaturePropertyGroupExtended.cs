using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.Data
{
    /// <summary>
    /// Feature property group information
    /// </summary>
    public class MachiningFeaturePropertyGroupExtended : IMachiningFeaturePropertyGroup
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
    }
}
