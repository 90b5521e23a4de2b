using MiviNor.Enumerations;

namespace MiviNor.Interface
{
    /// <summary>
    /// Tells which single brand an implementation supports.
    /// </summary>
    public interface IBrandSupportInfo
    {
        /// <summary>
        /// The brand supported
        /// </summary>
        Enumerations.Enum.Brand Brand { get; }
    }
}
