/*
 * Property group whose children are feature properties, the leaves of the group tree.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.MachiningFeature
{
    public interface IMachiningFeaturePropertyGroupOfProperties : IMachiningFeaturePropertyGroup
    {
        List<IMachiningFeatureProperty> FeatureProperties { get; set; }
    }
}
