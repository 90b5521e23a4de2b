using MiviNor.Enumerations.Constants;
using System.Collections.Generic;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContractsInterface.User
{
    /// <summary>
    /// This interface provides user preferences
    /// </summary>
    public interface IUserPreferences
    {
        /// <summary>
        /// base unit selected by user
        /// </summary>
        Units BaseUnit { get; }

        /// <summary>
        /// filter unit selected by user
        /// </summary>
        Units FilterUnit { get; }

        /// <summary>
        /// Brands selected by user
        /// </summary>
        IEnumerable<Brand> Brands { get; }

        /// <summary>
        /// Weight selected by user for MRR during ranking
        /// </summary>
        double RankingWeightOfMaterialRemovalRate { get; }

        /// <summary>
        /// Weight selected by user for listprice during ranking
        /// </summary>
        double RankingWeightOfListPrice { get; }

        /// <summary>
        /// Default export job setting selected by user
        /// </summary>
        long PreferredExportJobSettingsId { get; }
    }
}
