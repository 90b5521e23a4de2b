using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.Common.DrateDex;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Managers
{
    /// <summary>
    /// Implements the <see cref="IApplicationSettings"/>
    /// </summary>
    /// <seealso cref="IApplicationSettings" />
    public class ApplicationSettings : IApplicationSettings
    {
        /// <summary>
        /// The client branding
        /// </summary>
        private readonly ClientBranding _clientBranding;

        /// <summary>
        /// The application configuration
        /// </summary>
        private readonly IApplicationConfiguration _applicationConfiguration;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationSettings" /> class.
        /// </summary>
        /// <param name="clientBranding">The client branding.</param>
        /// <param name="applicationConfiguration">The application configuration.</param>
        public ApplicationSettings(ClientBranding clientBranding,
            IApplicationConfiguration applicationConfiguration)
        {
            // Both dependencies are read on every property access, so brand and language reflect
            // their current values rather than values captured at construction.
            this._clientBranding = clientBranding;
            this._applicationConfiguration = applicationConfiguration;
            // Units default to English until a caller sets them.
            this.CurrentUnits = Units.English;
        }

        /// <summary>
        /// Gets the current brand.
        /// </summary>
        /// <value>The current brand.</value>
        public Brand CurrentBrand => this._clientBranding.SelectedBrand?.Brand ?? Brand.None;

        /// <summary>
        /// Gets the current language.
        /// </summary>
        /// <value>The current language.</value>
        public LanguageId CurrentLanguage => this._applicationConfiguration.LanguageId;

        /// <summary>
        /// Gets or sets the current units.
        /// </summary>
        /// <value>The current units.</value>
        public Units CurrentUnits { get; set; }

        /// <summary>
        /// Gets the currently selected query context.
        /// </summary>
        /// <value>The current query context.</value>
        public QueryContext CurrentQueryContext
        {
            get
            {
                // A configured language name takes precedence; with an empty or null name the
                // language comes from the current thread culture instead.
                LanguageId cultureLanguageId = !string.IsNullOrEmpty(this._applicationConfiguration.Language)
                ? this._applicationConfiguration.LanguageId
                : CommonUtil.GetLanguageIdForCurrentCulture();

                // A new context is built on every get, with a one-brand list, so changes to the
                // settings show up on the next read.
                return new QueryContext(new ListThreadSafe<Brand> {this.CurrentBrand}, cultureLanguageId, this.CurrentUnits,
                    this._applicationConfiguration.UseStagingDatabase);
            }
        }


        /// <summary>
        /// Gets or sets the tool advisor provider identifier CSV.
        /// </summary>
        /// <value>The tool advisor provider identifier CSV.</value>
        public string ToolAdvisorProviderIdCsv { get; set; }

        /// <summary>
        /// Gets or sets the feature brand.
        /// </summary>
        /// <value>The feature brand.</value>
        public Brand FeatureBrand { get; set; }

        /// <summary>
        /// Gets or sets the rule brand.
        /// </summary>
        /// <value>The rule brand.</value>
        public Brand RuleBrand { get; set; }

        /// <summary>
        /// Gets or sets the ranking brand.
        /// </summary>
        /// <value>The ranking brand.</value>
        public Brand RankingBrand { get; set; }
    }
}
