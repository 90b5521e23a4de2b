/*
 * Turns values of several enumerations into readable text, with one static extension method per
 * enum type, each called as value.Description(). All the methods follow one pattern: the result
 * starts as "Unknown", a switch with one case per listed member overwrites it, and it is returned.
 * A value that no case names, such as an integer cast to the enum that matches no listed member,
 * comes back as "Unknown" and does not throw. The methods share no state, so they can be called in
 * any order. Each Undefined member maps to the literal "Undefined", which keeps it apart from the
 * "Unknown" fallback.
 */
namespace MiviNor.Enumerations.Data
{
	/// <summary>
	/// C# allows extension methods only in a static, non-generic, non-nested class like this one.
	/// Callers see the Description overloads only when this namespace is in scope, and overload
	/// resolution picks the method by the enum type of the receiver.
	/// </summary>
	public static class EnumDescription
	{
		/// <summary>
		/// Each description here is the member name copied as it is, with no spaces added, so
		/// ShippingType.TwoDayAir gives "TwoDayAir". Callers that want spaced or localized wording
		/// must format the text themselves.
		/// </summary>
		public static string Description(this ShippingType enumeration)
		{
			// This seed value is what the method returns whenever the switch below matches no
			// case.
			string result = "Unknown";
			// There is no default branch. An unmatched value leaves the switch with the result
			// unchanged, so adding a member to the enum without adding a case here makes that
			// member describe itself as "Unknown".
			switch (enumeration)			
			{
				case ShippingType.Undefined :
					result = "Undefined";
					break;					
				case ShippingType.Ground :
					result = "Ground";
					break;					
				case ShippingType.TwoDayAir :
					result = "TwoDayAir";
					break;					
				case ShippingType.NextDayAir :
					result = "NextDayAir";
					break;					
				case ShippingType.NextDayAirSaver :
					result = "NextDayAirSaver";
					break;					
				case ShippingType.ThreeDay :
					result = "ThreeDay";
					break;					
			}
			return result;
		}
		
		/// <summary>
		/// Carrier texts keep the member's own casing, so ShippingCarrier.Ups gives "Ups" and not
		/// all capitals. Code that compares these strings must use the same casing or compare
		/// without regard to case.
		/// </summary>
		public static string Description(this ShippingCarrier enumeration)
		{
			string result = "Unknown";
			switch (enumeration)			
			{
				case ShippingCarrier.Undefined :
					result = "Undefined";
					break;					
				case ShippingCarrier.Ups :
					result = "Ups";
					break;					
				case ShippingCarrier.Fedex :
					result = "Fedex";
					break;					
				case ShippingCarrier.Dhl :
					result = "Dhl";
					break;					
			}
			return result;
		}
		
		/// <summary>
		/// For every vendor except Undefined the text is the member name followed by " Publisher",
		/// so Solriria gives "Solriria Publisher". Code that wants the bare vendor name has to strip that
		/// suffix or use the member name.
		/// </summary>
		public static string Description(this Vendor enumeration)
		{
			// The "Unknown" fallback here has no " Publisher" suffix, so code that strips that
			// suffix must handle results that lack it.
			string result = "Unknown";
			switch (enumeration)			
			{
				case Vendor.Undefined :
					result = "Undefined";
					break;					
				case Vendor.Command :
					result = "Command Publisher";
					break;					
				case Vendor.Miletix :
					result = "Miletix Publisher";
					break;					
				case Vendor.PrecisionCuttingTools :
					result = "PrecisionCuttingTools Publisher";
					break;					
				case Vendor.TapExtension :
					result = "TapExtension Publisher";
					break;					
				case Vendor.Solriria :
					result = "Solriria Publisher";
					break;					
				case Vendor.NorvaVia :
					result = "NorvaVia Publisher";
					break;					
				case Vendor.Melvirix :
					result = "Melvirix Publisher";
					break;					
				case Vendor.Gorilla :
					result = "Gorilla Publisher";
					break;					
				case Vendor.IxbeLia :
					result = "IxbeLia Publisher";
					break;					
				case Vendor.CalteLor :
					result = "CalteLor Publisher";
					break;					
				case Vendor.JalrovikSgs :
					result = "JalrovikSgs Publisher";
					break;					
				case Vendor.Elrenor :
					result = "Elrenor Publisher";
					break;					
				case Vendor.Kurt :
					result = "Kurt Publisher";
					break;					
			}
			return result;
		}
		
		/// <summary>
		/// As with shipping types, each group description is the member name as it is, so
		/// UnitGroup.MaterialHardness gives "MaterialHardness".
		/// </summary>
		public static string Description(this UnitGroup enumeration)
		{
			string result = "Unknown";
			switch (enumeration)			
			{
				case UnitGroup.Undefined :
					result = "Undefined";
					break;					
				case UnitGroup.MaterialHardness :
					result = "MaterialHardness";
					break;					
				case UnitGroup.MaterialCuttingStiffness :
					result = "MaterialCuttingStiffness";
					break;					
				case UnitGroup.MaterialDampingWavelength :
					result = "MaterialDampingWavelength";
					break;					
			}
			return result;
		}
		
		/// <summary>
		/// Unlike the group names above, these descriptions are unit symbols for display. The
		/// casing is mixed: HB, HRC and Psi keep the member's capitals, while the length and mass
		/// symbols are lower case. So Unit.Mm gives "mm", and Unit.In gives "in".
		/// </summary>
		public static string Description(this Unit enumeration)
		{
			string result = "Unknown";
			switch (enumeration)			
			{
				case Unit.Undefined :
					result = "Undefined";
					break;					
				case Unit.HB :
					result = "HB";
					break;					
				case Unit.HRC :
					result = "HRC";
					break;					
				case Unit.Psi :
					result = "Psi";
					break;					
				// The result contains the non-ASCII superscript two character, so any output, file
				// or database column that stores this text must keep Unicode. An ASCII-only
				// encoding would change the symbol.
				case Unit.NOverMmSq :
					result = "N/mm²";
					break;					
				// Unit.M gives a lone lower-case "m". Comparisons that ignore case cannot tell it
				// apart from an upper-case "M", so such matching must account for this.
				case Unit.M :
					result = "m";
					break;					
				case Unit.Mm :
					result = "mm";
					break;					
				case Unit.In :
					result = "in";
					break;					
				case Unit.Lbs :
					result = "lbs";
					break;					
				case Unit.Kgs :
					result = "kgs";
					break;					
			}
			return result;
		}
		
		/// <summary>
		/// Descriptions name the kind of server process. Most end in "Web Server App", but
		/// ToolAssemblyModelBuilder ends in "WCF Server App", and MiviNorAccounts and
		/// RichWebClient end in "Web Server" without "App". Code that matches on these suffixes has
		/// to allow for all three forms.
		/// </summary>
		public static string Description(this ProcessInstanceType enumeration)
		{
			string result = "Unknown";
			switch (enumeration)			
			{
				case ProcessInstanceType.Undefined :
					result = "Undefined";
					break;					
				case ProcessInstanceType.MiviNor :
					result = "MiviNor Web Server App";
					break;					
				case ProcessInstanceType.MiviNorManager :
					result = "MiviNorManager Web Server App";
					break;					
				case ProcessInstanceType.MiviNorManagerLight :
					result = "MiviNorManagerLight Web Server App";
					break;					
				case ProcessInstanceType.ToolAssemblyModelBuilder :
					result = "ToolAssemblyModelBuilder WCF Server App";
					break;					
				case ProcessInstanceType.MiviNorSupport :
					result = "MiviNorSupport Web Server App";
					break;					
				// Here the text adds a space, "MiviNor Accounts", so unlike the cases above it
				// does not begin with the exact member name. A prefix match on the member name
				// fails for this value.
				case ProcessInstanceType.MiviNorAccounts :
					result = "MiviNor Accounts Web Server";
					break;					
				// The member name is split into separate words, so the text "Rich Web Client Web
				// Server" holds "Web" twice and no longer contains "RichWebClient" as one token.
				case ProcessInstanceType.RichWebClient :
					result = "Rich Web Client Web Server";
					break;					
			}
			return result;
		}
		
		/// <summary>
		/// The texts for brand settings come in mixed forms. Some are short labels ("Support URL"),
		/// some are sentences that state what the stored value must look like, and some repeat the
		/// member name. They suit display or documentation, not parsing back into the enum.
		/// </summary>
		public static string Description(this BrandSettingType enumeration)
		{
			string result = "Unknown";
			switch (enumeration)			
			{
				case BrandSettingType.Undefined :
					result = "Undefined";
					break;					
				case BrandSettingType.SupportEMailAddress :
					result = "Support EMail Address";
					break;					
				case BrandSettingType.SupportUrl :
					result = "Support URL";
					break;					
				case BrandSettingType.DistributorFinderUrl :
					result = "Distributor Finder URL";
					break;					
				case BrandSettingType.TutorialVideoUrl :
					result = "Tutorial Video URL";
					break;					
				case BrandSettingType.RssFeedUrl :
					result = "RSS Feed URL";
					break;					
				case BrandSettingType.OnlineChatUrl :
					result = "Online Chat URL";
					break;					
				case BrandSettingType.DistributorEMailAddress :
					result = "Distributor EMail Address";
					break;					
				// The text sets the storage format of this setting: a comma-separated list of
				// UserProfileField enum values that must be filled in before a quote is sent.
				case BrandSettingType.SendQuoteToDistributorMandatoryFields :
					result = "CSV list of enum UserProfileField values required when sending a quote to distributor";
					break;					
				case BrandSettingType.CustomToolEnabled :
					result = "Custom Tool Enable/Disable";
					break;					
				case BrandSettingType.CatalogSelectionBrandLogo :
					// The text says this setting stores a VirtualPathName, not an image or a URL,
					// so readers of the setting resolve it as a virtual path.
					result = "VirtualPathName of the brand logo used in the Catalog Selection dialog.";
					break;					
				case BrandSettingType.SupportsMultipleLibraryTypes :
					result = "Whether the publisher uses a combination of MyTools, MyWorkholdings";
					break;					
				case BrandSettingType.CustomToolDistributorModelEnabled :
					// The text names Yes and No as the values that stand for enabled and disabled.
					// Other enable flags in this switch say only "Enable/Disable" and give no
					// value format.
					result = "Custom Tool Distributor Model Enabled(Yes)/Disabled(No)";
					break;					
				case BrandSettingType.TechnicalTipsUrl :
					result = "Technical Tips URL";
					break;					
				case BrandSettingType.ConfigureToolsUrl :
					result = "Configure Tools URL";
					break;					
				case BrandSettingType.GlobalAvailabilityEnabled :
					result = "Global Availability Enable/Disable";
					break;					
				case BrandSettingType.AvailabilityEnabled :
					result = "Availability Enable/Disable";
					break;					
				case BrandSettingType.Trigram :
					result = "Trigram (to be used externally, e.g. for Matrix availability)";
					break;					
				case BrandSettingType.AdjustCalloutTagProperties :
					result = "Flag  indicating if callout column headers need to be formatted";
					break;					
				case BrandSettingType.AllowUnitToggle :
					result = "Flag  indicating if client allows toggling between metric and inch";
					break;					
				case BrandSettingType.CanCheckGlobalAvailability :
					result = "Flag indicating whether brand supports checking global availability";
					break;					
				case BrandSettingType.CanAccessToolAdvisor :
					result = "Flag indicating whether brand supports tool advisor";
					break;					
				case BrandSettingType.CanAccessCustomTool :
					result = "Flag indicating whether brand supports custom tool";
					break;					
				case BrandSettingType.CanAccessEcommerce :
					result = "Flag indicating whether brand can access ecommerce";
					break;					
				case BrandSettingType.CanReportAssemblyProblem :
					result = "Flag indicating whether brand can report assembly problem";
					break;					
				case BrandSettingType.CanAccessFeatures :
					result = "Flag indicating whether brand can access features";
					break;					
				case BrandSettingType.IsRssEnabled :
					result = "Flag indicating whether rss is enabled for the brand";
					break;					
				case BrandSettingType.CanShowSupportInfo :
					result = "Flag indicating whether brand can show support info";
					break;					
				case BrandSettingType.CanSwitchBrandInRelatedItemMode :
					result = "Flag indicating whether brand support switching brand in related item mode";
					break;					
				case BrandSettingType.CanShowNewTools :
					result = "Flag indicating whether brand supports showing new tools";
					break;					
				case BrandSettingType.CanShowPreferredTools :
					result = "Flag indicating whether brand supports showing preferred tools";
					break;					
				case BrandSettingType.CanUseInventorySystem :
					result = "Flag indicating whether brand can be used in inventory system";
					break;					
				case BrandSettingType.DisplayUndefinedItemGroups :
					result = "Flag indicating whether brand supports displaying undefined item groups";
					break;					
				case BrandSettingType.DisplayAlternateWorkpiece :
					result = "Flag indicating whether brand supports displaying alternate workpicematerial";
					break;					
				case BrandSettingType.DisplayApplicationIconBorders :
					result = "Flag indicating whether brand supports displaying application icon borders";
					break;					
				case BrandSettingType.DisplayAdvancedWorkpieceOptions :
					result = "Flag indicating whether brand supports displaying advanced workpicematerial";
					break;					
				case BrandSettingType.DisplayModuleCalloutTooltips :
					result = "Flag indicating whether brand supports displaying module callout tooltips";
					break;					
				// This setting is described as a value, not a flag, so it is not read as a yes/no
				// switch like its neighbours.
				case BrandSettingType.UnitOverride :
					result = "Value indicating whether brand unit override";
					break;					
				case BrandSettingType.DisplayANSIQuickSearch :
					result = "Flag indicating whether brand supports displaying ansi quick search column";
					break;					
				case BrandSettingType.CanAccessIndustrySolution :
					result = "Flag indicating whether brand can access industry solution";
					break;					
				case BrandSettingType.CanAccessAdapterAdvisor :
					result = "Flag indicating whether brand can access adapter advisor";
					break;					
				case BrandSettingType.SupportsDownloadingCadDrawing :
					result = "Flag indicating whether brand supports downloading cad drawing";
					break;					
				case BrandSettingType.ReplaceBreadcrumbOnFastForward :
					result = "Flag indicating whether brand supports replacing breadcrumbs catalog fast forward";
					break;					
				case BrandSettingType.SupportsSelectedItemsView :
					result = "Flag indicating whether brand supports selected items view in 3d viewer";
					break;					
				case BrandSettingType.IncludeUnitFieldInHeader :
					result = "Flag indicating whether brand supports including unit field in callout header";
					break;					
				case BrandSettingType.CanShowFiltersOnRootPage :
					result = "Flag indicating whether brand supports showing filters on root node page";
					break;					
				case BrandSettingType.DisplayISOQuickSearch :
					result = "Flag indicating whether brand supports displaying Iso quick search column";
					break;					
				// These header settings hold the column caption text itself, not a flag that turns
				// a column on or off.
				case BrandSettingType.OrderNumberColumnHeader :
					result = "Column header for order number";
					break;					
				case BrandSettingType.CatalogNumberColumnHeader :
					result = "Column header for catalog number";
					break;					
				case BrandSettingType.GradeColumnHeader :
					result = "Column header for grade";
					break;					
				case BrandSettingType.DescriptionColumnHeader :
					result = "Column header for description";
					break;					
				case BrandSettingType.CartTotalQuantityHeader :
					result = "Column header for cart total quantity";
					break;					
				case BrandSettingType.CanAccessCatalog :
					result = "Flag indicating if brand can access catalog";
					break;					
				// Despite the member name ending in Id, the text says the value is the name of the
				// root node for a second catalog tree.
				case BrandSettingType.SecondaryRootNodeId :
					result = "Name of root node for a second catalog tree.";
					break;					
				// From here a few cases return the member name as it is, with no explaining
				// sentence, in the same way as the enums above.
				case BrandSettingType.CustomSolutionHelpString :
					result = "CustomSolutionHelpString";
					break;					
				case BrandSettingType.ArtworkGridSortPropId :
					result = "ArtworkGridSortPropId";
					break;					
				case BrandSettingType.ShouldShowHierarchicalNameInModulePage :
					result = "ShouldShowHierarchicalNameInModulePage";
					break;					
				case BrandSettingType.ShowMajorMatGroupOnly :
					result = "ShowMajorMatGroupOnly";
					break;					
				case BrandSettingType.UsePublisherFileNameForDownloads :
					result = "UsePublisherFileNameForDownloads";
					break;					
				case BrandSettingType.OptOutOfParticipationInMultiBrandAssembly :
					result = "Opt out of participation in a multi-brand assembly";
					break;					
				case BrandSettingType.OptOutOfParticipationInFreeFormAssembly :
					result = "Opt out of participation in a free-form assembly";
					break;					
				case BrandSettingType.SkipIntermediateNodeIfTheOnlyChild :
					result = "When browsing the catalog, skip an intermediate node if it's the only child";
					break;					
				case BrandSettingType.ShowBulletsInArtworkView :
					result = "Flag indicating whether to show bullets in feature and benefits in artwork view";
					break;					
				case BrandSettingType.ShowGradeColumnInArtworkGrid :
					result = "Flag indicating whether to show grade column in artwork view";
					break;					
				case BrandSettingType.PreferredItemLogoImageId :
					// This setting and the next one are described as a pair: one holds an image id
					// for the preferred-item logo, the other holds its tooltip text.
					result = "Image Id of the logo for preferred items, i.e. First-Choice, All-Star";
					break;					
				case BrandSettingType.PreferredItemToolTip :
					result = "Tooltip of the logo for preferred items, i.e. First-Choice, All-Star";
					break;					
				case BrandSettingType.PublisherType :
					result = "The publisher manufacture catalog type, i.e. tool, machine";
					break;					
				case BrandSettingType.CenterTextInArtworkGridCells :
					result = "Flag indicating whether to center text in the artwork grid cells";
					break;					
				case BrandSettingType.HighlightFractionColumnsInArtworkGrid :
					result = "Flag indicating whether to highlight columns with fractional values in the artwork grid";
					break;					
				case BrandSettingType.ShowAdditionalBrandLogo :
					result = "Flag indicating whether to show additional brand logo, e.g. Ixrivik in case of ZalteLio";
					break;					
				case BrandSettingType.DisplayAdditionalDocuments :
					result = "Flag indicating whether to show additional documents side panel";
					break;					
				case BrandSettingType.PreferredItemIconImageName :
					result = "The preferred item icon image name";
					break;					
				case BrandSettingType.ShowGradeColumnInToolConfigurator :
					result = "Flag indicating whether to show grade column in tool assembly page";
					break;					
				// The text describes a property used to group catalog numbers in the module grid,
				// so the value is a property identifier and not a flag.
				case BrandSettingType.ModuleGridGroupingProperties :
					result = "Property to group catalog number by in module grid";
					break;					
				case BrandSettingType.CanAddToCart :
					result = "Flag indicating whether brand supports adding items to cart";
					break;					
				case BrandSettingType.ShowInquiryButton :
					// When this flag is set, the text says the download action for models is
					// replaced by an inquiry menu, not added beside it.
					result = "Flag indicating whether downloading models is replaced with inquiry menu";
					break;					
				case BrandSettingType.ReportProblemEMailAddress :
					result = "Report Problem EMail Address";
					break;					
				case BrandSettingType.RequestModelEMailAddress :
					result = "Request Model EMail Address";
					break;					
				case BrandSettingType.MaterialSupportHidden :
					result = "Hide the brand from the Material operations";
					break;					
			}
			return result;
		}
		
		/// <summary>
		/// Describes settings of the client app that are tied to a private label. It uses the same
		/// seed-and-switch pattern, so a value not listed below returns "Unknown".
		/// </summary>
		public static string Description(this ClientAppPrivateLabelSettingType enumeration)
		{
			string result = "Unknown";
			switch (enumeration)			
			{
				case ClientAppPrivateLabelSettingType.Undefined :
					result = "Undefined";
					break;					
				case ClientAppPrivateLabelSettingType.ActiveBrands :
					// This setting and InactiveBrands both store comma-separated lists of Brand
					// enum values. The text gives that format, not a human label.
					result = "CSV list of enum Brand values for the brands activated in the app";
					break;					
				case ClientAppPrivateLabelSettingType.ComingSoonBrandLogos :
					// Unlike the brand lists around it, this list holds VirtualPathNames of logo
					// images, not enum values.
					result = "CSV list of VirtualPathNames of logos for soon to become available brands";
					break;					
				case ClientAppPrivateLabelSettingType.InactiveBrands :
					result = "CSV list of enum Brand values for the brands deactivated in the app";
					break;					
				case ClientAppPrivateLabelSettingType.WelcomeTutorialVideoUrl :
					result = "Welcome Tutorial Video URL";
					break;					
				case ClientAppPrivateLabelSettingType.ReleaseNotesUrl :
					result = "Release Notes URL";
					break;					
				case ClientAppPrivateLabelSettingType.AutoAppUpdateEnabled :
					// As with the brand setting for the custom tool distributor model, the text
					// gives Yes and No as the values for enabled and disabled.
					result = "Client App Automatic Update Enabled(Yes)/Disabled(No)";
					break;					
				case ClientAppPrivateLabelSettingType.TutorialVideoUrl :
					result = "Comprehensive Tutorial Video URL";
					break;					
				case ClientAppPrivateLabelSettingType.SubscriptionWebUrl :
					result = "Subscription Website Url";
					break;					
				case ClientAppPrivateLabelSettingType.SignupPageUrl :
					result = "Accounts Website Signup Page Url";
					break;					
				case ClientAppPrivateLabelSettingType.TermsOfUseUrl :
					result = "Terms of Use URL";
					break;					
				case ClientAppPrivateLabelSettingType.PrivacyPolicyUrl :
					result = "Privacy Policy URL";
					break;					
				case ClientAppPrivateLabelSettingType.EndUserLicenseAgreementUrl :
					result = "End User License Agreement URL";
					break;					
				case ClientAppPrivateLabelSettingType.WebClientActiveBrands :
					// Unlike ActiveBrands above, this text is a plain label and says nothing about
					// the stored format.
					result = "Web Client Active Brands";
					break;					
				case ClientAppPrivateLabelSettingType.WebAppSignInUrl :
					result = "The web app sign in url";
					break;					
			}
			// Reached for every value. Matched cases have overwritten the seed, and unmatched ones
			// return "Unknown".
			return result;
		}
	}
}
