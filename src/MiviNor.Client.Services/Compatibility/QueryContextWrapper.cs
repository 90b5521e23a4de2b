/*
 * Presents a QueryContext as IApplicationSettings: brand, language and units are read live from
 * the wrapped context, while the remaining settings are plain values kept on the wrapper.
 */
using MiviNor.Common.DrateDex;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using MiviNor.Client.ServicesInterface.Settings;

namespace MiviNor.Client.Services.Compatibility
{
    public class QueryContextWrapper : IApplicationSettings
    {
        /// <summary>
        /// Uses only the first brand of the context, so the context needs at least one.
        /// </summary>
        public Brand CurrentBrand { get { return CurrentQueryContext.Brands[0]; } }

        public LanguageId CurrentLanguage { get { return CurrentQueryContext.LanguageId; } }

        /// <summary>
        /// Assignments are ignored; the units always come from the context.
        /// </summary>
        public MiviNor.Enumerations.Constants.Units CurrentUnits { get { return CurrentQueryContext.Unit; } set { } }

        public QueryContext CurrentQueryContext { get; private set; }

        public QueryContextWrapper(QueryContext context)
        {
            CurrentQueryContext = context;
        }

        public string ToolAdvisorProviderIdCsv { get; set; }

        public Brand FeatureBrand { get; set; }

        public Brand RuleBrand { get; set; }

        public Brand RankingBrand { get; set; }


    }
}
