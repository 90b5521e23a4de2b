/*
 * Property group whose children are themselves property groups, which gives the nested group tree.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.MachiningFeature
{
    public interface IMachiningFeaturePropertyGroupOfGroups : IMachiningFeaturePropertyGroup
    {
        List<IMachiningFeaturePropertyGroup> FeaturePropertyGroups { get; set; }
    }
}
