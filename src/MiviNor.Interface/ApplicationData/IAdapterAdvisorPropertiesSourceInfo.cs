using System.Collections.Generic;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.Interface.ApplicationData
{
    /// <summary>
    /// Interface that represents the source information of tools.
    /// </summary>
    public interface IAdapterAdvisorPropertiesSourceInfo : IItemsSourceInfo
    {
        /// <summary>
        /// The underlying source this advisor view was built from.
        /// </summary>
        IItemsSourceInfo SourceInfo { get; }

        /// <summary>
        /// Settable so the property groups can be replaced after construction.
        /// </summary>
        IList<IMachiningFeaturePropertyGroupOfProperties> Groups { get; set; }
    }
}
