/*
 * Wraps one Brand together with an IBrandCatalogActions and exposes that brand's client options as
 * properties. Nearly every property is recomputed on each read, either from the feature set
 * returned by GetAvailableFeatures(Brand) or from a string plugin setting returned by
 * GetBrandPluginSettingValue, which is then parsed as a flag, number, enum or CSV list; only the
 * two logos are cached. Most text flags are true only when the text equals "true" ignoring case,
 * while the two assembly-participation flags invert a "cannot" setting and default to true. Items
 * sort by brand name, and clones share the same catalog actions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.Managers
{
    public class ClientBrandingItem : IComparable<ClientBrandingItem>
    {
        #region Properties

        /// <summary>
        /// Supplies every value this item exposes. Only Image and SubImage check it for null; all
        /// other members call it directly and so need a non-null instance from the constructor.
        /// </summary>
        private readonly IBrandCatalogActions _catalogActions;

        // The brand associated with this item.
        public Brand Brand { get; protected set; }
        // when no image is available and we use a name instead
        public string NameIfNotImage { get; protected set; }

        /// <summary>
        /// Cache for Image. Null means not loaded yet, so if GetLogo returns null the lookup is
        /// repeated on each later read.
        /// </summary>
        private ImageSource _image;
        // Contains a reference to the lazy loaded logo associated with this brand item.
        public ImageSource Image
        {
            get
            {
                // No logo is fetched for Brand.None or when there are no catalog actions; in those
                // cases the getter returns null.
                if (_image == null && Brand != Brand.None && _catalogActions != null)
                {
                    _image = _catalogActions.ImageResources.GetLogo(Brand);
                }
                return _image;
            }
        }

        /// <summary>
        /// Cache for SubImage, with the same reload-on-null rule and the same Brand.None and
        /// null-actions guard as Image.
        /// </summary>
        private ImageSource _subImage;
        // Contains a reference to the lazy loaded sub logo associated with this brand item.
        public ImageSource SubImage
        {
            get
            {
                if (_subImage == null && Brand != Brand.None && _catalogActions != null)
                {
                    _subImage = _catalogActions.ImageResources.GetSubLogo(Brand);
                }
                return _subImage;
            }
        }



        // Indicates if the adjust calloutTag tool properties option is available.
        public bool AdjustCalloutTagProperties => _catalogActions.GetAvailableFeatures(Brand).AdjustCalloutTagProperties;

        // Indicates if the a unit toggle is allowed
        public bool AllowUnitToggle => _catalogActions.GetAvailableFeatures(Brand).AllowUnitToggle;

        // Indicates if this clientBrandingItem supports Checkavailability Plugin
        public bool CanCheckAvailability
        {
            // Like the other text flags here, this reads the setting on each access. Lower-casing
            // before the compare makes "True" or "TRUE" give true, while null, "yes", or " true"
            // with spaces give false.
            get
            {
                var setting =
                    _catalogActions.GetBrandPluginSettingValue(this.Brand,
                        BrandSettingType.CanCheckAvailabilityForBrand);
                return setting == null ? false : String.Equals(setting.ToLower(), "true");
            }
        }

        //Setting to control Hierarchiy navigation for single node below Mat Selection level
        public bool SkipIntermediateNodeIfTheOnlyChild
        {
            get
            {
                var setting = _catalogActions.GetBrandPluginSettingValue(this.Brand, BrandSettingType.SkipIntermediateNodeIfTheOnlyChild);
                return setting == null ? false : String.Equals(setting.ToLower(), "true");
            }

        }

        //SETTING to configure whether bullet points are shown in artwork view
        public bool ShowBulletsInArtworkView
        {
            get
            {
                var setting = _catalogActions.GetBrandPluginSettingValue(this.Brand, BrandSettingType.ShowBulletsInArtworkView);
                return setting == null ? false : String.Equals(setting.ToLower(), "true");
            }

        }

        //Setting to configure brand supplier code for expicit item query
        public string BrandSupplierCode
        {
            get
            {
                // Returns the raw setting text unparsed; other members here treat a null result as
                // an unset value.
                return _catalogActions.GetBrandPluginSettingValue(this.Brand,BrandSettingType.ExplicitItemQuerySupplierCode);
            }
        }

        // Indicates if this clientBrandingItem allows the tool advisor to run.
        public bool CanAccessToolAdvisor => _catalogActions.GetAvailableFeatures(Brand).CanAccessToolAdvisor;

        // Indicates if this clientBrandingItem allows custom tool configuration
        public bool CanAccessCustomTool => _catalogActions.GetAvailableFeatures(Brand).CanAccessCustomTool;

        // Indicates if this clientBrandingItem allows user to switch brand in the RI mode. 
        public bool CanSwitchBrandInRelatedMode => _catalogActions.GetAvailableFeatures(Brand).CanSwitchBrandInRelatedItemMode;

        // Indicates if this clientBrandingItem allows eCommerce.
        public bool CanAccessECommerce
        {
            get
            {
                var setting = _catalogActions.GetBrandPluginSettingValue(Brand, BrandSettingType.CanAccessEcommerceForBrand);
                return setting != null && string.Equals(setting.ToLower(), "true");
            }
        }
        /// <summary>
        /// The stored setting is negative, so it is inverted: only text that bool.TryParse reads as
        /// true, case-insensitively (for example "True"), returns false. A null, empty or
        /// unparsable value fails the parse and returns true, so brands participate unless the
        /// setting says otherwise.
        /// </summary>
        public bool CanParticipateInMultiBrandAssembly
        {
            get
            {
                return !bool.TryParse(_catalogActions.GetBrandPluginSettingValue(Brand, BrandSettingType.CannotParticipateInMultiBrandAssembly), out var cannotParticipate) || !cannotParticipate;
            }
        }

        /// <summary>
        /// Same inverted rule as CanParticipateInMultiBrandAssembly, applied to the free-form
        /// assembly setting: "true" gives false, while "false" or anything unparsable gives true.
        /// </summary>
        public bool CanParticipateInFreeFormAssembly
        {
            get
            {
                return !bool.TryParse(_catalogActions.GetBrandPluginSettingValue(Brand, BrandSettingType.CannotParticipateInFreeFormAssembly), out var cannotParticipate) || !cannotParticipate;
            }
        }

        // Indicates if this clientBrandingItem allows user to send BOM back to the reseller.
        public bool CanReportAssemblyProblem => _catalogActions.GetAvailableFeatures(Brand).CanReportAssemblyProblem;

        // Indicates if this clientBrandingItem allows configuration to use Distributor Model
        public bool CanConfigureCustomToolUsingDistributorModel
        {
            get
            {
                var setting = _catalogActions.GetBrandPluginSettingValue(this.Brand, BrandSettingType.CustomerConfiguratorManufacturer);
                return setting == null ? false : String.Equals(setting.ToLower(), "true");
            }
        }

        //Indicates if this clientBrandingItem supports Checkavailability Plugin global setting
        public virtual bool CanCheckGlobalAvailability
        {
            // Virtual, so a subclass can replace this global availability flag; the base version
            // uses the same case-insensitive "true" test as the other text flags.
            get
            {
                var setting = _catalogActions.GetBrandPluginSettingValue(this.Brand,
                    BrandSettingType.CanCheckGlobalAvailability);
                return setting == null ? false : String.Equals(setting.ToLower(), "true");
            }
        }

        //Image name of the brand logo
        public string BrandLogoImageName
        {
            get
            {
                return _catalogActions.GetBrandPluginSettingValue(Brand, BrandSettingType.Logo);
            }
        }

        /// <summary>
        /// This and the following feature-set properties call GetAvailableFeatures on every read
        /// and copy one field from its result. Nothing is cached, so a changed feature set is seen
        /// at once, but each read repeats the lookup.
        /// </summary>
        public bool CanAccessFeatures => _catalogActions.GetAvailableFeatures(Brand).CanAccessFeatures;

        public bool CanAccessIndustrySolution => _catalogActions.GetAvailableFeatures(Brand).CanAccessIndustrySolution;

        public bool CanAccessAdapterAdvisor => _catalogActions.GetAvailableFeatures(Brand).CanAccessAdapterAdvisor;

        public bool IncludeUnitFieldInHeader => _catalogActions.GetAvailableFeatures(Brand).IncludeUnitFieldInHeader;

        // Checks if the brand catalog tree is available
        public bool IsCatalogTreeAvailable => _catalogActions.IsBrandCatalogTreeAvailable(Brand);

        public bool IsRssEnabled => _catalogActions.GetAvailableFeatures(Brand).IsRssEnabled;

        public bool CanShowSupportInfo => _catalogActions.GetAvailableFeatures(Brand).CanShowSupportInfo;

        public bool CanShowNewTools => _catalogActions.GetAvailableFeatures(Brand).CanShowNewTools;

        public bool CanShowPreferredTools => _catalogActions.GetAvailableFeatures(Brand).CanShowPreferredTools;

        public bool CanUseInventorySystem => _catalogActions.GetAvailableFeatures(Brand).CanUseInventorySystem;

        public bool CanHyperlinkCatalogNumber => _catalogActions.GetAvailableFeatures(Brand).CanHyperlinkCatalogNumber;

        public bool SupportsDownloadCadDrawing => _catalogActions.GetAvailableFeatures(Brand).SupportsDownloadingCadDrawing;

        public bool DisplayUndefinedItemGroups => _catalogActions.GetAvailableFeatures(Brand).DisplayUndefinedItemGroups;

        public bool DisplayAlternateWorkpiece => _catalogActions.GetAvailableFeatures(Brand).DisplayAlternateWorkpiece;

        public bool DisplayApplicationIconBorders => _catalogActions.GetAvailableFeatures(Brand).DisplayApplicationIconBorders;

        public bool DisplayAdvancedWorkpieceOptions => _catalogActions.GetAvailableFeatures(Brand).DisplayAdvancedWorkpieceOptions;

        public bool DisplayModuleCalloutTooltips => _catalogActions.GetAvailableFeatures(Brand).DisplayModuleCalloutTooltips;

        public Units UnitOverride => _catalogActions.GetAvailableFeatures(Brand).UnitOverride;

        /// <summary>
        /// This and the next three properties return column header texts from the feature set, not
        /// the values of those columns.
        /// </summary>
        public string OrderNumber => _catalogActions.GetAvailableFeatures(Brand).OrderNumberColumnHeader;

        public string CatalogNumber => _catalogActions.GetAvailableFeatures(Brand).CatalogNumberColumnHeader;

        public string Grade => _catalogActions.GetAvailableFeatures(Brand).GradeColumnHeader;

        public string Description => _catalogActions.GetAvailableFeatures(Brand).DescriptionColumnHeader;

        public bool DisplayANSIQuickSearch => _catalogActions.GetAvailableFeatures(Brand).DisplayANSIQuickSearch;

        public bool ShouldShowHierarchicalNameInModulePage => _catalogActions.GetAvailableFeatures(Brand).ShouldShowHierarchicalNameInModulePage;

        /// <summary>
        /// Builds a new list on each read from the comma-separated ArtworkGridSortPropId feature
        /// text, and a null text gives an empty list. Each entry is trimmed and kept only if
        /// Enum.TryParse accepts it as a PropId, so unknown names are dropped and order is kept.
        /// For "A, Bad, B", where A and B are PropId names, the result is [A, B].
        /// </summary>
        public List<PropId> ArtworkGridSortPropId
        {
            get
            {
                var ret = new List<PropId>();
                // Any exception during the split or the parse is swallowed, and the entries added
                // before it are still returned.
                try
                {
                    var propIdStr = _catalogActions.GetAvailableFeatures(Brand).ArtworkGridSortPropId;
                    if (propIdStr == null)
                    {
                        return ret;
                    }

                    propIdStr.SplitCsv(false, true).ForEach(
                        x =>
                        {
                            // Enum.TryParse here is case-sensitive and also accepts numeric text,
                            // so "5" yields the PropId with value 5 whether or not such a member
                            // is defined.
                            PropId propIdEnumVal;
                            // Parse item into artwork grid propids if it is valid PropId
                            if (Enum.TryParse(x.Trim(), out propIdEnumVal))
                            {
                                ret.Add(propIdEnumVal);
                            }
                        });
                }
                catch
                {
                    //Ignore any errors while parsing
                }
                return ret;
            }
        }

        public bool AllowDefaultSortingInArtwork => _catalogActions.GetAvailableFeatures(Brand).AllowDefaultSortingInArtwork;

        public bool ShowGradeColumnInArtworkGrid => _catalogActions.GetAvailableFeatures(Brand).ShowGradeColumnInArtworkGrid;

        public bool DisplayISOQuickSearch => _catalogActions.GetAvailableFeatures(Brand).DisplayISOQuickSearch;

        /// <summary>
        /// The URL properties return raw setting text with no validation or parsing.
        /// </summary>
        public string TutorialVideoURL => _catalogActions.GetBrandPluginSettingValue(Brand, BrandSettingType.TutorialVideoUrl);

        public string TechnicalTipUrl => _catalogActions.GetBrandPluginSettingValue(Brand, BrandSettingType.TechnicalTipUrl);

        public bool SupportsSelectedItemsView => _catalogActions.GetAvailableFeatures(Brand).SupportsSelectedItemsView;

        /// <summary>
        /// Url for Custom Tool configuration
        /// </summary>
        public string ConfigureToolsUrl => _catalogActions.GetBrandPluginSettingValue(Brand, BrandSettingType.CustomToolConfigurationUrl);

        public string OnlineChatUrl => _catalogActions.GetBrandPluginSettingValue(Brand, BrandSettingType.OnlineChatUrl);

        public bool ReplaceBreadcrumbOnFastForward => _catalogActions.GetAvailableFeatures(Brand).ReplaceBreadcrumbOnFastForward;

        public string TotalQuantityHeader => _catalogActions.GetAvailableFeatures(Brand).CartTotalQuantityHeader;

        public bool CanShowFiltersOnRootPage => _catalogActions.GetAvailableFeatures(Brand).CanShowFiltersOnRootPage;

        public bool ShowMajorMatGroupOnly => _catalogActions.GetAvailableFeatures(Brand).ShowMajorMatGroupOnly;

        public bool UsePublisherFileNameForDownloads => _catalogActions.GetAvailableFeatures(Brand)
            .UsePublisherFileNameForDownloads;

        #endregion Properties

        /// <summary>
        /// Stores the brand and catalog actions without checks; nothing is loaded until a property
        /// is read.
        /// </summary>
        public ClientBrandingItem(Brand brand, IBrandCatalogActions catalogActions)
        {
            this.Brand = brand;
            _catalogActions = catalogActions;
        }

        /// <summary>
        /// Creates an item for the same brand that shares the same catalog actions. The cached
        /// logos are not copied, so the clone loads its own on first read.
        /// </summary>
        public ClientBrandingItem Clone()
        {
            return new ClientBrandingItem(this.Brand, this._catalogActions);
        }

        #region IComparable Implementation

        /// <summary>
        /// Orders items by the brand's enum member name, compared with invariant-culture rules, not
        /// by the numeric enum value. A null other throws NullReferenceException, so sorted
        /// collections must not hold null items.
        /// </summary>
        public int CompareTo(ClientBrandingItem other)
        {
            return String.Compare(this.Brand.ToString(), other.Brand.ToString(), StringComparison.InvariantCulture);
        }

        #endregion IComparable Implementation

        /// <summary>
        /// Hands the link, tagged with this item's brand, to the catalog actions to open.
        /// </summary>
        public void OpenHyperlink(string hyperlink)
        {
            _catalogActions.OpenMaterialNumberHyperlink(Brand, hyperlink);
        }

        /// <summary>
        /// Parses the preferred logo setting as an integer: "12" gives 12, while null, empty or
        /// non-numeric text gives 0. Callers therefore cannot tell an unset value from an explicit
        /// 0.
        /// </summary>
        public int PreferredItemLogoImageId
        {
            get
            {
                var setting = _catalogActions.GetBrandPluginSettingValue(Brand, BrandSettingType.PreferredLogoId);
                if (!int.TryParse(setting, out int logoId))
                {
                    return 0;
                }

                return logoId;
            }
        }

        /// <summary>
        /// Unlike most members, this asks the catalog actions directly rather than reading a plugin
        /// setting.
        /// </summary>
        public string PreferredItemIconImageName
        {
            get
            {
                return _catalogActions.GetPreferredItemIconImageName(this.Brand);
            }
        }

        public string PreferredItemToolTip
        {
            get
            {
                return _catalogActions.GetBrandPluginSettingValue(Brand, BrandSettingType.PreferredLogoToolTip);
            }
        }

        /// <summary>
        /// Parses the setting case-insensitively into PublisherType. The TryParse result is
        /// ignored, so a null or unknown value returns the enum's default value 0.
        /// </summary>
        public PublisherType PublisherType
        {
            get
            {
                var publisherType = _catalogActions.GetBrandPluginSettingValue(Brand, BrandSettingType.PublisherType);
                Enum.TryParse(publisherType, true, out PublisherType type);
                return type;
            }
        }

        /// <summary>
        /// These last flags use the null-conditional ToLower, so a missing setting compares null
        /// with "true" and yields false, matching the explicit null checks above.
        /// </summary>
        public bool CenterTextInArtworkGridCells
        {
            get
            {
                var setting = _catalogActions.GetBrandPluginSettingValue(Brand, BrandSettingType.CenterTextInArtworkGridCells);
                return string.Equals(setting?.ToLower(), "true");
            }
        }

        public bool HighlightFractionColumnsInArtworkGrid
        {
            get
            {
                var setting = _catalogActions.GetBrandPluginSettingValue(Brand, BrandSettingType.HighlightFractionColumnsInArtworkGrid);
                return string.Equals(setting?.ToLower(), "true");
            }
        }

        public bool ShowAdditionalDocuments
        {
            get
            {
                var setting = _catalogActions.GetBrandPluginSettingValue(Brand, BrandSettingType.ShowAdditionalDocuments);
                return string.Equals(setting?.ToLower(), "true");
            }
        }

        public bool ShowGradeColumnInToolConfigurator
        {
            get
            {
                var setting = _catalogActions.GetBrandPluginSettingValue(Brand, BrandSettingType.ShowGradeColumnInToolConfigurator);
                return string.Equals(setting?.ToLower(), "true");
            }
        }

        public bool ShowAdditionalBrandLogo
        {
            get
            {
                var setting = _catalogActions.GetBrandPluginSettingValue(Brand, BrandSettingType.ShowAdditionalBrandLogo);
                return string.Equals(setting?.ToLower(), "true");
            }
        }
    }
}
