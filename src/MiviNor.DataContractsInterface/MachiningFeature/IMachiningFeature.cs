using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface.MachiningFeature
{
    /// <summary>
    /// This interface specifies the functionality of a Machinining Feature that is a leaf node in the tree of Machining 
    /// Features (tree with MachiningFeatures as leaf nodes and MachiningFeatureSubClasses as intermediate tree nodes)
    /// </summary>
    public interface IMachiningFeature : IDatabaseObject
    {
        #region Public Instance Properties

        #region Properties related to Machining Feature 

        /// <summary>
        /// Container of feature, e.g. ‘Pocket’ is a container of features (‘blind pocket’ etc)
        /// </summary>
        string FeatureSuperClass { get; set; }

        /// <summary>
        /// The subordinate category within the container of features (‘Pocket’ could be ‘blind’, ‘through’ etc)
        /// </summary>
        string FeatureClass { get; set; }

        /// <summary>
        /// The subordinate category in English within the container of features (‘Pocket’ could be ‘RoundBottomed’, ‘SquareBottomed’ etc)
        /// </summary>
        string FeatureClassEnglish { get; set; }

        /// <summary>
        /// Description of feature
        /// </summary>
        string FeatureDescription { get; set; }

        /// <summary>
        /// Identifier for the image of the feature
        /// </summary>
        int FeatureImageId { get; set; }

        /// <summary>
        /// Identifier for the rule - different rules for same feature are applicable for different operations, in such cases
        /// there will be a copy of the feature but the rule will be different since the rule is applicable based on machine features
        /// or operation features
        /// </summary>
        int RuleId { get; set; }

        /// <summary>
        /// Type of machining feature (generic or material specific). Based on this the rule or recommendation engine used will be
        /// different. For material specific features two levels of rules of thumb will be applied first the general rule of thumb and then the
        /// material specific rule of thumb.
        /// 
        /// For generic rule of thumb – only the general rule of thumb will be applied
        /// </summary>
        FeatureType FeatureType { get; set; }
        #endregion

        #region Properties related to DatabaseObject and how it fits in with the Collab

        /// <summary>
        /// When the data is from an import this flags the row as active or not. Inactive is a way not to delete the feature.
        /// </summary>
        bool IsActive { get; set; }
        #endregion 

        #endregion
    }
}
