/*
 * Immutable snapshot of a user's preferences: units for base values and filters, chosen brands,
 * two ranking weights and the preferred export job settings id, all set once in the constructor.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Data
{
    public class UserPreferences : IUserPreferences
    {
        public  UserPreferences (Units baseUnit, Units filterUnit, IEnumerable<Brand> brands, double rankingWeightOfMaterialRemovalRate,
                                 double rankingWeightOfListPrice, long preferredExportJobSettingsId)
        {
            // Stores the enumerable as given, so a lazy sequence is enumerated again on each use.
            Brands                         = brands;
            BaseUnit                       = baseUnit;
            FilterUnit                     = filterUnit;
            RankingWeightOfMaterialRemovalRate = rankingWeightOfMaterialRemovalRate;
            RankingWeightOfListPrice           = rankingWeightOfListPrice;
            PreferredExportJobSettingsId = preferredExportJobSettingsId;
        }

        public Units BaseUnit { get; private set; }

        public Units FilterUnit { get; private set; }

        public IEnumerable<Brand> Brands { get; private set; }

        /// <summary>
        /// Weights are stored as passed, with no range check or normalization between them.
        /// </summary>
        public double RankingWeightOfMaterialRemovalRate { get; private set; }
        public double RankingWeightOfListPrice { get; private set; }
        public long PreferredExportJobSettingsId { get; private set; }
    }
}
