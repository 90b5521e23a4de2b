/*
 * Machining-feature property whose value is picked from a settable list of materials, with the
 * picked entry exposed separately as SelectedMaterialInfo.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.Interface
{
    public interface IMachiningFeatureMaterialProperty : IMachiningFeatureProperty
    {
        IList<IMaterialInfo> Values { get; set; }

        IMaterialInfo SelectedMaterialInfo { get; set; }

        bool IsForRankingProperties { get; } 
    }
}
