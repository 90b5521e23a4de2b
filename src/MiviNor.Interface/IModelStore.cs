using MiviNor.Enumerations.Enum;

namespace MiviNor.Interface
{
    /// <summary>
    /// Provides file paths for assembly models and loads the models.
    /// </summary>
    public interface IModelStore
    {
        #region Properties
        /// <summary>
        /// The name of the Currently Loaded Model.
        /// </summary>
        string CurrentFilename { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Resolves the local path for the given model file name.
        /// </summary>
        string GetAssemblyFilePath(string filename);

        /// <summary>
        /// Gets the model.
        /// </summary>
        /// <remarks>
        /// Returns the model file path.
        /// </remarks>
        /// <param name="toolAssembly">The tool assembly.</param>
        /// <param name="filename">The filename.</param>
        /// <param name="complexity">The complexity.</param>
        /// <param name="supportsSelectedItemsView">if set to <c>true</c> [supports selected items view].</param>
        /// <param name="zipped">Indicator if requesting a zip file.</param>
        void GetModel(IToolAssembly toolAssembly, string filename, ModelComplexity?  complexity, bool supportsSelectedItemsView, bool zipped = true);
        #endregion Methods
    }

}
