/*
 * A text-valued machining feature property; it adds nothing to the base, so its type alone marks
 * the kind.
 */
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;


namespace MiviNor.DataContracts.MachiningFeature
{
    public class MachiningFeatureStringProperty : MachiningFeatureProperty, IMachiningFeatureStringProperty
    {
    }
}
