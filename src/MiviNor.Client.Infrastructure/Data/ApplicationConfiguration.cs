using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.AppSettings;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Services.ClientAppIdentity;
using MiviNor.Client.ServicesInterface.ClientAppIdentity;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Performance;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Data
{
    /// <summary>
    /// Holds the process-wide flags and picks the private-label identity and the supported brands.
    /// The first entry of BrandList is treated as the default brand.
    /// </summary>
    public class ApplicationConfiguration : IApplicationConfiguration
    {
        #region Private Fields

        private IClientAppIdentity _appIdentity;

        #endregion Private Fields

        #region Public Events

        public event ClientPrivateLabelAppChangedHandler ClientPrivateLabelAppChangedEvent;

        #endregion Public Events

        #region Public Properties

        public bool AllowAlternateServerConnections { get; set; }

        public bool IsEcommerceTestMode { get; set; }

        public int MaxAllowedECommerceItems { get; set; }

        public List<Brand> BrandList { get; set; }

        public bool UseStagingDatabase { get; set; }

        public bool ShowExceptionWindow { get; set; }

        public bool MeasurePerformance { get; set; }

        public bool EnableSendCopyTo { get; private set; }

        public bool IsMyToolsLibraryFeatureEnabled { get; private set; }

        public ServerType ConnectToServerType { get; set; }

        public bool? OverrideServerSslFlagOpt { get; set; }

        public List<Uri> OverrideServerUriBases { get; set; }

        public bool ShowUIDumpButton { get; set; }

        public double ViewerTriangulationCoeff { get; private set; }

        public bool EnableAllAdvisorFeatures { get; set; }

        public bool EnableAllIndustrySolutionNodes { get; set; }

        public int DefaultServerRequestRetryCount { get; set; }

        public int DefaultSecondsBetweenServerRequestRetries { get; set; }

        public DatabaseSourceOverride RuleDatabaseSourceOverride { get; set; }

        public bool IsAdvisorTestMode { get; set; }

        public bool EnableAllExportPartners { get; set; }

        public bool IsCustomToolECommerceTestMode { get; set; }

        public bool EnableAnalytics { get; set; }

        public bool EnableAnalyticsTestMode { get; set; }

        public bool AnalyticsTestModeAllData { get; set; }

        public string AnalyticsTestModeFilePath { get; set; }

        public bool EnableCustomToolForAllToolTypes { get; set; }

        public bool? OverrideSubscriptionFlagOnServer { get; set; }

        public IApplicationSettings CurrentSettings { get; set; }

        public string Language { get; set; }

        public LanguageId LanguageId
        {
            get
            {
                if (string.IsNullOrEmpty(Language))
                    return LanguageId.enUS;

                // The first enum value whose description is a prefix of Language wins, ignoring
                // case, so the enum's declaration order settles overlaps.
                var languageIds = Enum.GetValues(typeof(LanguageId)).Cast<LanguageId>().ToList();
                var calculatedLanguageId = languageIds.FirstOrDefault(languageId => Language.StartsWith(MiviNor.Enumerations.Oav.EnumDescription.Description(languageId), StringComparison.OrdinalIgnoreCase));
                // An unmatched language, like an empty one, falls back to enUS.
                if (calculatedLanguageId != LanguageId.None)
                    return calculatedLanguageId;
                else
                    return LanguageId.enUS;
            }
        }

        /// <summary>
        /// BrandList is only set by SetPrivateLabelAndBrand, so that must run before this is read.
        /// </summary>
        public bool MultipleBrands => BrandList.Count > 1;


        public string UpdateApplicationUrl { get; set; }
        #endregion Public Properties

        #region Private Events

        // clientAppIdentity is soon set to MiviNorClientId by default - so the OmniQuote need to be set explicitly and can only be set once
        public IClientAppIdentity AppIdentity
        {
            get { return _appIdentity; }
            private set
            {
                // The old identity is captured before assignment so handlers receive both the old
                // and the new one.
                var oldAppIdentity = _appIdentity;
                // Assigning the same reference again neither updates the provider nor raises the
                // event.
                if (_appIdentity == value)
                    return;

                _appIdentity = value;
                // The provider is updated before the event fires, so handlers that resolve the
                // identity through ApplicationObjectsProvider already get the new one.
                ApplicationObjectsProvider.Instance.Set<IClientAppIdentity>(value);

                if (ClientPrivateLabelAppChangedEvent != null)
                    ClientPrivateLabelAppChangedEvent(this, oldAppIdentity, _appIdentity);
            }
        }

        #endregion Private Events

        /// <summary>
        /// Swaps the default brand with the current first entry rather than shifting the others.
        /// For example, [A, B, C] with default C becomes [C, B, A]. Lists of zero or one entry, a
        /// default not in the list, or one already first are left unchanged.
        /// </summary>
        private static void SetDefaultBrandInBrandlist(Brand defaultBrand, List<Brand> brands)
        {
            // just one or none of the supported brands?
            if (brands.Count <= 1 || !brands.Contains(defaultBrand))
                return;

            // is there any need becoming the new default brand?
            if (brands.First() == defaultBrand)
                return;

            var indexOfDefaultBrand = brands.IndexOf(defaultBrand);

            // user defined default brand will be the first entry of brandlist
            brands[indexOfDefaultBrand] = brands[0]; // we move out the current first entry
            brands[0] = defaultBrand; // we set the default brand at the first entry of brandList
        }

        #region Constructor

        /// <summary>
        /// Same as passing empty command-line strings.
        /// </summary>
        public ApplicationConfiguration(IContext context)
            : this(string.Empty, string.Empty, context)
        { }

        /// <summary>
        /// AppIdentity and BrandList stay unset until SetPrivateLabelAndBrand is called.
        /// </summary>
        public ApplicationConfiguration(string commandLinePrivateLabelString, string commandLineBrandString, IContext context)
        {
            InitializeUserSettings(context);
            AllowAlternateServerConnections = true;
            UseStagingDatabase = false;
            ShowExceptionWindow = false;
            MeasurePerformance = true;
            ConnectToServerType = ServerType.Production;
            OverrideServerSslFlagOpt = null;
            OverrideServerUriBases = null;
            // This resets a process-wide singleton, not state of this instance.
            AppSerializerCounter.Instance.AppSerializer = AppSerializerTypes.None;
            ShowUIDumpButton = false;
            EnableAllAdvisorFeatures = false;
            EnableAllIndustrySolutionNodes = false;
            ViewerTriangulationCoeff = 0.0005;
            DefaultServerRequestRetryCount = 0;
            // With the retry count at 0, this delay has no effect until retries are enabled.
            DefaultSecondsBetweenServerRequestRetries = 10;
            RuleDatabaseSourceOverride = DatabaseSourceOverride.Undefined;
            MaxAllowedECommerceItems = 100;
            EnableAnalytics = true;
            EnableSendCopyTo = true;
            IsMyToolsLibraryFeatureEnabled = true;
        }

        private static void InitializeUserSettings(IContext context)
        {
        }

        /// <summary>
        /// The brand settings file takes precedence. The command line is only consulted when the
        /// file gives no private label. Parsing ignores case, and the brand is only read when the
        /// private label parsed. Anything unparsable ends as MiviNorClientId with no default
        /// brand.
        /// </summary>
        public void SetPrivateLabelAndBrand(string commandLinePrivateLabelString, string commandLineBrandString)
        {
            var brandConfig = BrandSettingsConfiguration.ReadBrandConfiguration();

            var brand = Brand.None;
            var clientAppPrivateLabel = ClientAppPrivateLabel.None;

            if (brandConfig.Item1 != ClientAppPrivateLabel.None)
            {
                clientAppPrivateLabel = brandConfig.Item1;
                brand = brandConfig.Item2;

                // to override CommandLine settings, we only set the settings coming from a PL exe
                if (clientAppPrivateLabel.IsMcApp())
                {
                    // Only the McApp private labels write the default brand into the user
                    // settings, so it survives over command-line values.
                    UserSettings.DefaultBrand = brand;
                }
            }
            else if (brand == Brand.None && !string.IsNullOrEmpty(commandLinePrivateLabelString))
            {
                // not able to set it asynchroniously - thus needs to be set here
                if (Enum.TryParse(commandLinePrivateLabelString, true, out ClientAppPrivateLabel commandLineClientAppPrivateLabel))
                {
                    clientAppPrivateLabel = commandLineClientAppPrivateLabel;

                    if (!string.IsNullOrEmpty(commandLineBrandString))
                    {
                        if (Enum.TryParse(commandLineBrandString, true, out Brand commandLineBrand))
                        {
                            brand = commandLineBrand;
                        }
                    }
                }

            }

            if (clientAppPrivateLabel == ClientAppPrivateLabel.None)
                clientAppPrivateLabel = ClientAppPrivateLabel.MiviNorClientId;

            // AppIdentity must be set first, because SetBrandList builds the list from its
            // SupportedBrands.
            AppIdentity = ClientIdentityFactory.GenerateClientIdentity(ApplicationType.RentaFen, clientAppPrivateLabel);
            BrandList = SetBrandList(brand);
        }

        /// <summary>
        /// Intersect keeps BrandList's order and drops duplicates. Loaded brands that are not
        /// already in BrandList are never added.
        /// </summary>
        public void RemoveUnloadedBrands(IList<Brand> loadedBrands)
        {
            // in case there are brands where the catalog data couldn't be loaded, we don't want to have them in our brand list anymore!
            var oldBrandCount = BrandList.Count;
            BrandList = BrandList.Intersect(loadedBrands).ToList();

            // in case the BrandList has less entries than supported ones, we need to adjust the ClientAppIdentity
            if (oldBrandCount != BrandList.Count)
                AdjustClientAppIdentity();

            // is something after removing (intersect) left in the BrandList?
            if (AppIdentity is ClientIdentityRentaFen && BrandList.Any())
            {
                // in case a new default brand was set in Brands.xml, we take this one insted of the formerly loaded one
                if (UserSettings.DefaultBrand != Brand.None && loadedBrands.Contains(UserSettings.DefaultBrand))
                {
                    SetDefaultBrandInBrandlist(UserSettings.DefaultBrand, BrandList);
                    // If the default brand is loaded but not in BrandList, no swap happens. The
                    // setting is then overwritten with whatever entry is first.
                    UserSettings.DefaultBrand = BrandList[0]; // override the user setting with the first entry of Xpress brand list or any other if in mc
                }
            }

            // ATTENTION: resetting ClientAppIdentity should NOT be needed anymore, because the view is refreshed or restarted after deleting elements in the BrandList
        }

        /// <summary>
        /// One Partner brand gives MiviNorPartnerWeb and one Equipment brand gives
        /// MiviNorEquipmentWeb. Exactly Partner plus Equipment gives MiviNorWeb. Any other count,
        /// including zero, gives MiviNorClientId.
        /// </summary>
        private void AdjustClientAppIdentity()
        {
            ClientAppPrivateLabel clientAppPrivateLabel;

            // if there is only one left over, let's select the private label app id that only supports this brand
            if (BrandList.Count == 1)
            {
                switch (BrandList[0])
                {
                    case Brand.Partner:
                        clientAppPrivateLabel = ClientAppPrivateLabel.MiviNorPartnerWeb;
                        break;
                    case Brand.Equipment:
                        clientAppPrivateLabel = ClientAppPrivateLabel.MiviNorEquipmentWeb;
                        break;
                    default:
                        clientAppPrivateLabel = ClientAppPrivateLabel.MiviNorClientId;
                        break;
                }
            }
            else
            {
                // if the left over two brands are Partner and Equipment, let's go for GSOS
                if (BrandList.Count == 2 && BrandList.Contains(Brand.Partner) && BrandList.Contains(Brand.Equipment))
                    clientAppPrivateLabel = ClientAppPrivateLabel.MiviNorWeb;
                else // in any other case we know that this app identity supports more than just one brand and thus can't be one of the PL ones
                    clientAppPrivateLabel = ClientAppPrivateLabel.MiviNorClientId;
            }

            // The reduced BrandList is passed along with the private label.
            AppIdentity = ClientIdentityFactory.GenerateClientIdentity(ApplicationType.RentaFen, clientAppPrivateLabel, BrandList);
        }

        /// <summary>
        /// Needs AppIdentity to be set. It returns a fresh list, and Brand.None keeps the
        /// identity's order.
        /// </summary>
        public List<Brand> SetBrandList(Brand defaultBrand = Brand.None)
        {
            var brandList = AppIdentity.SupportedBrands.ToList();

            // isn't default brand inside the supported ones? (e.g. Equipment for a PL that doesn't support it)
            SetDefaultBrandInBrandlist(defaultBrand, brandList);

            return brandList;
        }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return string.Format("AllowAlternateServerConnections: {0}, IsEcommerceTestMode: {1}, MaxAllowedECommerceItems: {2}, UseStagingDatabase: {3}, ShowExceptionWindow: {4}, MeasurePerformance: {5}, ConnectToServerType: {6}, OverrideServerSslFlagOpt: {7}, ShowUIDumpButton: {8}, ViewerTriangulationCoeff: {9}, ViewerPanelCollapsed: {10}, EnableAllAdvisorFeatures: {11}, DefaultServerRequestRetryCount: {12}, DefaultSecondsBetweenServerRequestRetries: {13}, RuleDatabaseSourceOverride: {14}, IsAdvisorTestMode: {15}, Language: {16}, LanguageId: {17}, MultipleBrands: {18}",
                                 AllowAlternateServerConnections, IsEcommerceTestMode, MaxAllowedECommerceItems, UseStagingDatabase, ShowExceptionWindow, MeasurePerformance, ConnectToServerType, OverrideServerSslFlagOpt, ShowUIDumpButton, ViewerTriangulationCoeff, "ViewerPanelCollapsed", EnableAllAdvisorFeatures, DefaultServerRequestRetryCount, DefaultSecondsBetweenServerRequestRetries, RuleDatabaseSourceOverride, IsAdvisorTestMode, Language, LanguageId, MultipleBrands);
        }

        #endregion ToString
    }
}
