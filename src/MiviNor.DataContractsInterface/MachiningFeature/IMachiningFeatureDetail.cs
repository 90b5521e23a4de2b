using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.MachiningFeature
{
    /// <summary>
    /// This interface is used as a DataContract that contains the detailed information for a Machining Feature
    /// </summary>
    public interface IMachiningFeatureDetail : IMachiningFeature
    {
        /// <summary>
        /// Property groups of the feature in display order.
        /// </summary>
        List<IMachiningFeaturePropertyGroup> FeatureProperyGroups { get; set; }
    }
}
