/*
 * Adds nothing to IMachiningFeatureProperty beyond a distinct string-property type.
 */
namespace MiviNor.DataContractsInterface.MachiningFeature
{
    public interface IMachiningFeatureStringProperty : IMachiningFeatureProperty
    {
    }
}
