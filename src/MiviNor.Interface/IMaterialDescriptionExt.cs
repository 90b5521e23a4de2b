using MiviNor.DataContractsInterface;

namespace MiviNor.Interface
{
    /// <summary>
    /// Display wrapper around a material description record.
    /// </summary>
    public interface IMaterialDescriptionExt
    {
        /// <summary>
        /// Gets the information.
        /// </summary>
        IMaterialDescription Info { get;  }
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get;  }

        /// <summary>
        /// Gets the display material group.
        /// </summary>
        string DisplayMaterialGroup { get; }

        /// <summary>
        /// Gets or sets the material standard.
        /// </summary>
        /// <value>
        /// The material standard.
        /// </value>
        new string MaterialStandard { get; set; }
        /// <summary>
        /// Gets or sets the name of the material.
        /// </summary>
        /// <value>
        /// The name of the material.
        /// </value>
        new string MaterialName { get; set; }
    }
}
