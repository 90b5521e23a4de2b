using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    /// <summary>
    /// Ranking property groups and mandatory filters used to build a smart search query.
    /// </summary>
    public interface ISmartSearchData
    {
        // Ranking property data from DLS' meta manager
        IList<MachiningFeature.IMachiningFeaturePropertyGroup> RankingPropertyGroups { get; set; }

        // List of ranking properties mandated to be in query from search settings of current user.
        IList<int> MandatoryFilters { get; }
    }
}
