using MiviNor.Enumerations.Enum;

namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates core material information.
    /// </summary>
    /// <seealso cref="INavigationPointer" />
    public interface IMaterialInfo
    {
        /// <summary>
        /// Gets the material's group name.
        /// </summary>
        string GroupName { get; }
        /// <summary>
        /// Gets a textual description of the material.
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Gets the unique identifier of the material.
        /// </summary>
        int? Id { get; }
        /// <summary>
        /// Gets the material's standard.
        /// </summary>
        string Standard { get; }
        /// <summary>
        /// Gets the material's name.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Gets the brand.
        /// </summary>
        Brand? Brand { get; }
    }
}
