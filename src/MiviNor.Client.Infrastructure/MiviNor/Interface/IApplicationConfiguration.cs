using System;
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using MiviNor.Client.ServicesInterface.ClientAppIdentity;
using MiviNor.Client.ServicesInterface.Settings;

namespace MiviNor.Interface
{
    public interface IApplicationConfiguration
    {
        event ClientPrivateLabelAppChangedHandler ClientPrivateLabelAppChangedEvent;


        bool AllowAlternateServerConnections { get; set; }

        /// <summary>
        /// Indicates if we should allow checkouts of 'Test' items during the E-Commerce processing.
        /// </summary>
        bool IsEcommerceTestMode { get; set; }

        /// <summary>
        /// Indicates the maximum number of checkout items we will allow during the E-Commerce processing regardles of role.
        /// </summary>
        int MaxAllowedECommerceItems { get; set; }

        List<Brand> BrandList { get; set; }

        bool UseStagingDatabase { get; set; }

        bool ShowExceptionWindow { get; set; }

        bool MeasurePerformance { get; set; }

        ServerType ConnectToServerType { get; set; }

        /// <summary>
        /// This flag has three states, so callers must handle null on its own rather than treating
        /// it as false.
        /// </summary>
        bool? OverrideServerSslFlagOpt { get; set; }

        List<Uri> OverrideServerUriBases { get; set; }

        bool ShowUIDumpButton { get; set; }

        /// <summary>
        /// This is read-only through this contract, unlike most settings here, so callers cannot
        /// change it via this interface.
        /// </summary>
        double ViewerTriangulationCoeff { get; }

        bool EnableAllAdvisorFeatures { get; set; }

        bool EnableAllIndustrySolutionNodes { get; set; }

        /// <summary>
        /// The contract sets no range on the retry count or the delay, so what zero or negative
        /// values mean is left to the implementation.
        /// </summary>
        int DefaultServerRequestRetryCount { get; set; }

        int DefaultSecondsBetweenServerRequestRetries { get; set; }

        /// <summary>
        /// When set, the later identifies parts within the master database that will be take precedence over those found within
        /// the in-application CSV database when filtering rule nodes. Users will still only have access based on the source listed
        /// in their addon/subscription for the part.
        /// </summary>
        DatabaseSourceOverride RuleDatabaseSourceOverride { get; set; }

        bool IsAdvisorTestMode { get; set; }

        bool EnableAllExportPartners { get; set; }


        bool IsCustomToolECommerceTestMode { get; set; }


		bool EnableAnalytics { get; set; }
		bool EnableAnalyticsTestMode { get; set; }

        bool EnableCustomToolForAllToolTypes { get; set; }

        string AnalyticsTestModeFilePath { get; set; }

        bool AnalyticsTestModeAllData { get; set; }

        bool EnableSendCopyTo { get; }

        bool IsMyToolsLibraryFeatureEnabled { get; }

        /// <summary>
        /// Controls if the application will enable the subscription check or not on startup when communicating with the server. This flag is
        /// important (and overrides the addon flags) if not 'null' ONLY within the context of the startup of the executable.
        /// </summary>
        bool? OverrideSubscriptionFlagOnServer { get; set; }



        /// <summary>
        /// Refers to the current language supported by the application.
        /// </summary>
        string Language { get; set; }
        IApplicationSettings CurrentSettings { get; set; }

        /// <summary>
        /// LanguageId, MultipleBrands and AppIdentity are read-only through this interface.
        /// </summary>
        LanguageId LanguageId { get; }
        bool MultipleBrands { get; }
        IClientAppIdentity AppIdentity { get; }

        /// <summary>
        /// This takes an IList, so callers may pass any list or array of brands, not only the List
        /// type BrandList uses.
        /// </summary>
        void RemoveUnloadedBrands(IList<Brand> loadedBrands);
    }
}
