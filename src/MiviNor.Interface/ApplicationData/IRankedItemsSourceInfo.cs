using System.Collections.Generic;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface.ApplicationData
{
    /// <summary>
    /// Interface that represents the source information of tools.
    /// </summary>
    public interface IRankedItemsSourceInfo : IRankingPropertiesSourceInfo
    {
        /// <summary>
        /// Ranking values keyed by property name.
        /// </summary>
        Dictionary<string, string> RankingPropertiesValues { get; }

        /// <summary>
        /// like [{"key1": "value1"}, {"key2": "value2"}].
        /// </summary>
        Dictionary<string, string> MachineParameters { get; }
    }
}
