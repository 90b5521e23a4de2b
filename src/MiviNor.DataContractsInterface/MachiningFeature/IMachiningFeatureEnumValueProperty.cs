/*
 * Feature property limited to a valid enum value set, with a flag that allows selecting several
 * values.
 */
namespace MiviNor.DataContractsInterface.MachiningFeature
{
    public interface IMachiningFeatureEnumValueProperty : IMachiningFeatureProperty
    {
        #region Public Instance Properties

        IMachiningValidEnumValue ValidEnumValue { get; set; }

        bool SupportsMultiSelect { get; set; }
        #endregion 

    }
}
