namespace MiviNor.Data
{
    using MiviNor.Enumerations;
    using Enum = MiviNor.Enumerations.Enum;
    using MiviNor.Interface;

    /// <summary>
    /// All of the information about a single material in the database.
    /// </summary>
    public class MaterialInfo : IMaterialInfoExtended
    {
        /// <summary>
        /// Gets Material Group Name.
        /// </summary>
        public string GroupName { get; }

        /// <summary>
        /// Gets the material description.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Gets Material ID value.
        /// </summary>
        public int? Id { get; }

        /// <summary>
        /// Gets the material standard (ISO, ANSI, SAE, DIN...)
        /// </summary>
        public string Standard { get; }

        /// <summary>
        /// Gets the material name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets owning brand of this material product.
        /// </summary>
        public Enum.Brand? Brand { get; }

        /// <summary>
        /// Initializes a new instance of the MaterialInfo class.
        /// </summary>
        /// <param name="groupName">
        /// The group name.
        /// </param>
        /// <param name="description">
        /// The description.
        /// </param>
        /// <param name="id">
        /// The ID.
        /// </param>
        /// <param name="standard">
        /// The standard.
        /// </param>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="brand">
        /// The brand.
        /// </param>
        public MaterialInfo(
            string groupName,
            string description,
            int? id = null,
            string standard = null,
            string name = null,
            Enum.Brand? brand = null)
        {
            // Only Standard and Name are turned from null into empty strings; GroupName and
            // Description may stay null.
            GroupName = groupName;
            Description = description;
            Id = id;
            Standard = standard ?? string.Empty;
            Name = name ?? string.Empty;
            this.Brand = brand;
        }

        /// <summary>
        /// Turns the MaterialInfo into a printable string.
        /// </summary>
        /// <returns>
        /// The printable string value.
        /// </returns>
        public override string ToString()
        {
            // ToString can return null when the description was not supplied.
            return Description;
        }
    }
}
