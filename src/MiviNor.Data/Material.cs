namespace MiviNor.Data
{
    using MiviNor.Interface;

    /// <summary>
    /// All the information in a material database entry.
    /// </summary>
    public class Material : IMaterial
    {
        /// <summary>
        /// Gets the material info data.
        /// </summary>
        public IMaterialInfoExtended Info { get; private set; }

        /// <summary>
        /// Initializes a new instance of the Material class.
        /// </summary>
        /// <param name="materialInfoExtended">
        /// The MaterialInfo.
        /// </param>
        public Material(IMaterialInfoExtended materialInfoExtended)
        {
            // The info reference is stored as is; it may be null, in which case JobInfo's material
            // properties will throw when they read Info.
            Info = materialInfoExtended;
        }

        /// <summary>
        /// Initializes a new instance of the Material class.
        /// </summary>
        /// <param name="iMaterial">
        /// The IMaterial.
        /// </param>
        public Material(IMaterial iMaterial)
            : this(iMaterial.Info)
        {
        }
    }
}
