/*
 * Extends the adapter-advisor properties source info with ranking inputs: two string-to-string
 * value maps and a tool item.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface.ApplicationData
{
    /// <summary>
    /// Interface that represents the source information of tools.
    /// </summary>
    public interface IAdapterAdvisorRankedItemsSourceInfo : IAdapterAdvisorPropertiesSourceInfo
    {
        /// <summary>
        /// The properties are get-only, but the returned dictionaries can still be changed through
        /// their references.
        /// </summary>
        Dictionary<string, string> RankingPropertiesValues { get; }
        Dictionary<string, string> FeaturePropertiesValues { get; }
        IToolItem MsToolItem { get; }
    }
}
