/*
 * Feature property whose valid enum values are found by the string value of the property named by
 * DependentPropertyId, with a searchable flag.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.MachiningFeature
{
    public interface IMachiningFeatureDependentEnumValueProperty : IMachiningFeatureProperty
    {
        #region Public Instance Properties

        int DependentPropertyId { get; }

        Dictionary<string, IMachiningValidEnumValue> DependentValueToEnumValues { get; }

        bool IsSearchable { get; }
        #endregion
    }
}
