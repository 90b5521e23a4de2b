namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates functionality to access material information.
    /// </summary>
    public interface IMaterial
    {
        /// <summary>
        /// Gets extended materials information.
        /// </summary>
        IMaterialInfoExtended Info { get; }
    }
}
