namespace MiviNor.DataContractsInterface.MachiningFeature
{
    /// <summary>
    /// Interface to be implemented by objects that represent a leaf node in a tree of Machining Features (tree with Machining Features
    /// as leaf nodes and Sub-Classes of machining features as intermediate nodes).
    /// </summary>
    public interface IMachiningFeatureNode : IMachiningFeatureNodeBase
    {
        #region Public Instance Properties

        /// <summary>
        /// Machining feature that is a leaf in the tree containing features and sub-classes of features
        /// </summary>
        IMachiningFeature FeatureInformation { get; set; }
        #endregion
    }
}
