/*
 * Settable copy of user preferences: the copy constructor takes each IUserPreferences value shown
 * here, and all but PreferredExportJobSettingsId can be changed afterwards.
 */
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using System.Collections.Generic;

namespace MiviNor.CommonMobile.WritableModels
{
    public class UserPreferencesWritable : IUserPreferences
    {
        #region Constructors

        public UserPreferencesWritable()
        {
        }

        public UserPreferencesWritable(IUserPreferences preferences)
        {
            this.BaseUnit = preferences.BaseUnit;
            this.FilterUnit = preferences.FilterUnit;
            // Brands takes the same enumerable reference as the source, so the sequence itself is
            // shared with it.
            this.Brands = preferences.Brands;
            this.RankingWeightOfMaterialRemovalRate = preferences.RankingWeightOfMaterialRemovalRate;
            this.RankingWeightOfListPrice = preferences.RankingWeightOfListPrice;
            this.PreferredExportJobSettingsId = preferences.PreferredExportJobSettingsId;
        }

        #endregion

        #region Properties

        public Units BaseUnit { get; set; }

        public Units FilterUnit { get; set; }

        public IEnumerable<Brand> Brands { get; set; }

        public double RankingWeightOfMaterialRemovalRate { get; set; }

        public double RankingWeightOfListPrice { get; set; }

        /// <summary>
        /// Private setter: only the copy constructor sets it, so a default-constructed instance
        /// keeps 0.
        /// </summary>
        public long PreferredExportJobSettingsId { get; private set; }

        #endregion
    }
}
