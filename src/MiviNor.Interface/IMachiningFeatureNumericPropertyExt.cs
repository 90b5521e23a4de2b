using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.Interface
{
    /// <summary>
    /// Numeric feature property extended with a unit label for display.
    /// </summary>
    public interface IMachiningFeatureNumericPropertyExt : IMachiningFeatureNumericProperty
    {
        /// <summary>
        /// Gets or sets the field units.
        /// </summary>
        /// <value>
        /// The field units.
        /// </value>
        string FieldUnits { get; set; }
    }
}
