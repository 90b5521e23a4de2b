/*
 * Extends the adapter advisor properties source with the data for a ranked list of tool items: a
 * tool item, the feature property values and the ranking property values, both as string-to-string
 * dictionaries. All three are set once in the constructor and cannot be replaced afterwards.
 */
using System.Collections.Generic;
using MiviNor.Common;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations;
using Enum = MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Data
{
    public class AdapterAdvisorRankedItemsSourceInfo : AdapterAdvisorPropertiesSourceInfo, IAdapterAdvisorRankedItemsSourceInfo
    {
        #region Properties

        public Dictionary<string, string> RankingPropertiesValues { get; private set; }

        public Dictionary<string, string> FeaturePropertiesValues { get; private set; }

        public IToolItem MsToolItem { get; private set; }

        #endregion

        #region Ctors

        /// <summary>
        /// The two dictionaries are kept by reference, not copied, so later changes made by the
        /// caller show through these properties. Brand and name go to the base class unchanged.
        /// </summary>
        public AdapterAdvisorRankedItemsSourceInfo(IToolItem msToolItem, Dictionary<string, string> featurePropertiesValues,
                                                   Dictionary<string, string> rankingPropertiesValues, Enum.Brand brand, string name) : base(brand, name)
        {
            FeaturePropertiesValues = featurePropertiesValues;
            RankingPropertiesValues = rankingPropertiesValues;
            MsToolItem = msToolItem;
        }
        #endregion
        #region Overrides of Object
        /// <summary>
        /// Returns string representation of AdapterAdvisorRankedItemsSourceInfo
        /// </summary>
        /// <returns>AdapterAdvisorRankedItemsSourceInfo</returns>
        public override string ToString()
        {
            // The display text is a fixed localized string and does not depend on the stored tool
            // item or dictionaries.
            return ClientLocalizableResources.Resource.ToolItemsByRank;
        }
        #endregion
    }
}
