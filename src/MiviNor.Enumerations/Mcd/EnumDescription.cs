/*
 * Turns values of several enumerations into display strings through one overloaded extension
 * method, Description, with one overload per enumeration type. Every overload follows the same
 * pattern: it starts from the fallback "Unknown", runs a switch that assigns the label for each
 * listed member, and returns that string, so no overload throws or returns null. The class holds
 * no fields, so calls never depend on one another, need no order, and do not interact when made
 * from several threads. Because the methods are extensions, value.Description() picks the overload
 * from the value's static type without naming the class at all.
 */
namespace MiviNor.Enumerations.Mcd
{
    /// <summary>
    /// This class provides text descriptions for enumerations. If you need a description,
    /// simply call the Description method as shown in this example:
    /// EnumDescription.Description(colleagueId.Status)
    /// </summary>
    public static class EnumDescription
    {
        #region DocumentReferenceType Descriptions

        /// <summary>
        /// Each overload takes one enumeration type, and the compiler picks it from the argument's
        /// static type. A literal 0 converts to every enumeration type, so calling Description(0)
        /// without a cast is ambiguous and will not compile. Another class named EnumDescription
        /// exists in the Iso namespace, so code that imports both namespaces has to qualify the
        /// class name. This overload gives a readable phrase for ClientIconByExt instead of the
        /// member name.
        /// </summary>
        public static string Description(this DocumentReferenceType enumeration)
        {
            // A value keeps this default unless one of the cases below matches it exactly. An
            // integer cast to the enumeration that names no listed member returns "Unknown" rather
            // than throwing. A member added to the enumeration without a case here also returns
            // "Unknown".
            var enValue = "Unknown";
            // Each case label is a constant of the enumeration and is compared by its underlying
            // numeric value. If two members of an enumeration ever share one numeric value, two
            // case labels here become equal constants and the compiler rejects the switch. An
            // alias member added to an enumeration therefore means dropping one of its cases here.
            switch(enumeration)
            {
                // "Undefined" is a real listed member, which lets callers tell it apart from the
                // "Unknown" returned for values this switch does not list.
                case DocumentReferenceType.Undefined: enValue = "Undefined"; break;
                // Text comparisons against this result must use the full string, with its spaces
                // and lower-case words. Comparing against the member name will not match.
                case DocumentReferenceType.ClientIconByExt: enValue = "Icons used by the client"; break;
            }
            // For this overload the result is always one of three strings: "Undefined", "Icons
            // used by the client" or "Unknown".
            return enValue;
        }

        #endregion

        #region AnalyticsActivityCustomDimension Descriptions

        /// <summary>
        /// Every label here equals its member name, so renaming a member without editing its string
        /// leaves the old text in any output built from these labels.
        /// </summary>
        public static string Description(this AnalyticsActivityCustomDimension enumeration)
        {
            // The fallback is assigned in the declaration so that every path out of the switch
            // returns a string. Declaring the variable without this value would not compile,
            // because var needs an initializer and the return would read an unassigned local.
            var enValue = "Unknown";
            // The parameter is a non-nullable value type, so there is no null case to handle. A
            // caller holding a nullable AnalyticsActivityCustomDimension must pass its Value or
            // check HasValue first, because no implicit conversion goes from the nullable form to
            // this parameter type.
            switch(enumeration)
            {
                case AnalyticsActivityCustomDimension.Undefined: enValue = "Undefined"; break;
                // Case order has no effect on the result. Each value matches at most one case, so
                // cases can be reordered or grouped without changing any label.
                case AnalyticsActivityCustomDimension.ClientAppPrivateLabel: enValue = "ClientAppPrivateLabel"; break;
                case AnalyticsActivityCustomDimension.Brand: enValue = "Brand"; break;
                case AnalyticsActivityCustomDimension.ClientVersion: enValue = "ClientVersion"; break;
                case AnalyticsActivityCustomDimension.MaterialNumber: enValue = "MaterialNumber"; break;
                case AnalyticsActivityCustomDimension.Rank: enValue = "Rank"; break;
                case AnalyticsActivityCustomDimension.UserId: enValue = "UserId"; break;
                case AnalyticsActivityCustomDimension.Name: enValue = "Name"; break;
            }
            // For an unlisted dimension, "Unknown" gives no hint of which value arrived. A caller
            // that needs the number must take it from the enumeration value itself, because this
            // method does not carry it into the result.
            return enValue;
        }

        #endregion

        #region AnalyticsActivityEventCategory Descriptions

        /// <summary>
        /// Labels equal the member names. The event categories without a case here get "Unknown"
        /// instead of a label.
        /// </summary>
        public static string Description(this AnalyticsActivityEventCategory enumeration)
        {
            // The labels "User" and "Undefined" also come back from other overloads in this class,
            // so the returned string alone does not show which enumeration produced it. Keep the
            // enumeration type next to the label if both must be recovered later.
            var enValue = "Unknown";
            switch(enumeration)
            {
                case AnalyticsActivityEventCategory.Undefined: enValue = "Undefined"; break;
                case AnalyticsActivityEventCategory.Click: enValue = "Click"; break;
                case AnalyticsActivityEventCategory.User: enValue = "User"; break;
                // DialogClose and DialogOpen each assign their own string. The break after each
                // assignment ends that case, because C# does not let one case fall through into
                // the next.
                case AnalyticsActivityEventCategory.DialogClose: enValue = "DialogClose"; break;
                case AnalyticsActivityEventCategory.DialogOpen: enValue = "DialogOpen"; break;
                case AnalyticsActivityEventCategory.Navigation: enValue = "Navigation"; break;
                case AnalyticsActivityEventCategory.Filtering: enValue = "Filtering"; break;
            }
            // For example, Navigation returns "Navigation", while a category value with no case
            // keeps "Unknown".
            return enValue;
        }

        #endregion

        #region AnalyticsActivityEventAction Descriptions

        /// <summary>
        /// Labels equal the member names. A new event action needs its own case, or it reports as
        /// "Unknown".
        /// </summary>
        public static string Description(this AnalyticsActivityEventAction enumeration)
        {
            // This overload has five cases plus the fallback, so it can return six distinct
            // strings in all.
            var enValue = "Unknown";
            switch(enumeration)
            {
                case AnalyticsActivityEventAction.Undefined: enValue = "Undefined"; break;
                // Event-action labels keep the Event suffix of their member names, so
                // ButtonClickEvent reports as "ButtonClickEvent", not "ButtonClick".
                case AnalyticsActivityEventAction.ButtonClickEvent: enValue = "ButtonClickEvent"; break;
                case AnalyticsActivityEventAction.SelectFromListEvent: enValue = "SelectFromListEvent"; break;
                case AnalyticsActivityEventAction.AppExitEvent: enValue = "AppExitEvent"; break;
                case AnalyticsActivityEventAction.ContinueEvent: enValue = "ContinueEvent"; break;
            }
            return enValue;
        }

        #endregion

        #region AnalyticsActivityType Descriptions

        /// <summary>
        /// Only PageView and EventTracking have labels besides Undefined. Any other activity type
        /// returns "Unknown".
        /// </summary>
        public static string Description(this AnalyticsActivityType enumeration)
        {
            // With three cases here, the method returns one of four strings: "Undefined",
            // "PageView", "EventTracking" or the fallback "Unknown".
            var enValue = "Unknown";
            switch(enumeration)
            {
                case AnalyticsActivityType.Undefined: enValue = "Undefined"; break;
                case AnalyticsActivityType.PageView: enValue = "PageView"; break;
                case AnalyticsActivityType.EventTracking: enValue = "EventTracking"; break;
            }
            return enValue;
        }

        #endregion

        #region AnalyticsActivityName Descriptions

        /// <summary>
        /// Most labels here equal the member name, but some do not. Some carry a longer suffix,
        /// some are phrases with spaces, and in places two members share one label. Code that reads
        /// these labels back or groups by them must therefore use the exact strings below, not the
        /// member names.
        /// </summary>
        public static string Description(this AnalyticsActivityName enumeration)
        {
            // This switch has far more cases than any other in the class, so a new activity name
            // is the easiest one to miss here. The compiler does not flag a switch statement that
            // leaves members out, so a member without its case reports as "Unknown" and raises no
            // error or warning.
            var enValue = "Unknown";
            switch(enumeration)
            {
                case AnalyticsActivityName.Undefined: enValue = "Undefined"; break;
                case AnalyticsActivityName.SearchProductTree: enValue = "SearchProductTree"; break;
                case AnalyticsActivityName.ToolAssemblyPage: enValue = "ToolAssemblyPage"; break;
                case AnalyticsActivityName.JobManagementPage: enValue = "JobManagementPage"; break;
                case AnalyticsActivityName.ProductTreeLeafNode: enValue = "ProductTreeLeafNode"; break;
                case AnalyticsActivityName.RegisteredUserSignIn: enValue = "RegisteredUserSignIn"; break;
                case AnalyticsActivityName.GuestUserSignIn: enValue = "GuestUserSignIn"; break;
                // SignIn, RegisteredUserSignIn and GuestUserSignIn are three members with three
                // separate labels. Code that counts sign-ins by exact label counts them apart
                // unless it adds them together.
                case AnalyticsActivityName.SignIn: enValue = "SignIn"; break;
                case AnalyticsActivityName.UserRegistration: enValue = "UserRegistration"; break;
                case AnalyticsActivityName.UserRegistrationSuccess: enValue = "UserRegistrationSuccess"; break;
                case AnalyticsActivityName.UserRegistrationStart: enValue = "UserRegistrationStart"; break;
                // ApplicationExit here and AppExitEvent in the event-action overload belong to
                // different enumerations and have different labels. Text matching must use the
                // label of the right enumeration.
                case AnalyticsActivityName.ApplicationExit: enValue = "ApplicationExit"; break;
                case AnalyticsActivityName.CancelSignIn: enValue = "CancelSignIn"; break;
                case AnalyticsActivityName.UserLogout: enValue = "UserLogout"; break;
                case AnalyticsActivityName.AddFilter: enValue = "AddFilter"; break;
                case AnalyticsActivityName.AddFirstChoiceFilter: enValue = "AddFirstChoiceFilter"; break;
                case AnalyticsActivityName.AddAllStarFilter: enValue = "AddAllStarFilter"; break;
                case AnalyticsActivityName.ProductTreeIntermediateNode: enValue = "ProductTreeIntermediateNode"; break;
                case AnalyticsActivityName.GlobalAvailability: enValue = "GlobalAvailability"; break;
                case AnalyticsActivityName.AddToolToAssembly: enValue = "AddToolToAssembly"; break;
                case AnalyticsActivityName.AddToolToCart: enValue = "AddToolToCart"; break;
                case AnalyticsActivityName.EditToolAssembly: enValue = "EditToolAssembly"; break;
                case AnalyticsActivityName.DeleteToolItem: enValue = "DeleteToolItem"; break;
                case AnalyticsActivityName.FeedsAndSpeedsToolAssembly: enValue = "FeedsAndSpeedsToolAssembly"; break;
                case AnalyticsActivityName.DownloadModelToolAssembly: enValue = "DownloadModelToolAssembly"; break;
                case AnalyticsActivityName.AddToolAssemblyToJob: enValue = "AddToolAssemblyToJob"; break;
                case AnalyticsActivityName.SearchToolAdvisor: enValue = "SearchToolAdvisor"; break;
                case AnalyticsActivityName.ToolAdvisorLeafNode: enValue = "ToolAdvisorLeafNode"; break;
                case AnalyticsActivityName.ToolAdvisorContinueOnFeature: enValue = "ToolAdvisorContinueOnFeature"; break;
                case AnalyticsActivityName.ToolAdvisorNoResult: enValue = "ToolAdvisorNoResult"; break;
                case AnalyticsActivityName.ToolAdvisorStrategy: enValue = "ToolAdvisorStrategy"; break;
                case AnalyticsActivityName.ToolAdvisorAddToJob: enValue = "ToolAdvisorAddToJob"; break;
                case AnalyticsActivityName.StartProductTreeSearch: enValue = "StartProductTreeSearch"; break;
                case AnalyticsActivityName.StartToolAdvisorSearch: enValue = "StartToolAdvisorSearch"; break;
                case AnalyticsActivityName.WelcomePage: enValue = "WelcomePage"; break;
                case AnalyticsActivityName.StartIndustrySolution: enValue = "StartIndustrySolution"; break;
                case AnalyticsActivityName.IndustrySolutionLeafNode: enValue = "IndustrySolutionLeafNode"; break;
                case AnalyticsActivityName.IndustrySolutionIntermediateNode: enValue = "IndustrySolutionIntermediateNode"; break;
                case AnalyticsActivityName.IndustrySolutionJobSelected: enValue = "IndustrySolutionJobSelected"; break;
                case AnalyticsActivityName.SearchIndustrySolution: enValue = "SearchIndustrySolution"; break;
                case AnalyticsActivityName.JobSendCopy: enValue = "JobSendCopy"; break;
                case AnalyticsActivityName.JobDownloadReport: enValue = "JobDownloadReport"; break;
                case AnalyticsActivityName.JobExport: enValue = "JobExport"; break;
                case AnalyticsActivityName.JobAddToCart: enValue = "JobAddToCart"; break;
                case AnalyticsActivityName.UserAccountAndSecurity: enValue = "UserAccountAndSecurity"; break;
                case AnalyticsActivityName.UserInventorySystem: enValue = "UserInventorySystem"; break;
                case AnalyticsActivityName.UserMyWorkgroup: enValue = "UserMyWorkgroup"; break;
                case AnalyticsActivityName.UserPurchasingAccounts: enValue = "UserPurchasingAccounts"; break;
                // The two purchasing-account names and their Distributor variants are four
                // separate members. "PurchasingAccountIxrivik" is a prefix of
                // "PurchasingAccountIxrivikDistributor", and the Dalnovel pair works the same way,
                // so a prefix match on the shorter label also catches the longer one.
                case AnalyticsActivityName.PurchasingAccountIxrivikDistributor: enValue = "PurchasingAccountIxrivikDistributor"; break;
                case AnalyticsActivityName.PurchasingAccountDalnovelDistributor: enValue = "PurchasingAccountDalnovelDistributor"; break;
                case AnalyticsActivityName.PurchasingAccountDalnovel: enValue = "PurchasingAccountDalnovel"; break;
                case AnalyticsActivityName.PurchasingAccountIxrivik: enValue = "PurchasingAccountIxrivik"; break;
                case AnalyticsActivityName.JobInformation: enValue = "JobInformation"; break;
                case AnalyticsActivityName.JobToolList: enValue = "JobToolList"; break;
                // "CartManagement" is also the label the activity-group overload returns for its
                // own CartManagement member, so the same text can come from either enumeration.
                case AnalyticsActivityName.CartManagement: enValue = "CartManagement"; break;
                case AnalyticsActivityName.CartOpen: enValue = "CartOpen"; break;
                case AnalyticsActivityName.CartDelete: enValue = "CartDelete"; break;
                case AnalyticsActivityName.CartExport: enValue = "CartExport"; break;
                case AnalyticsActivityName.CartTransfer: enValue = "CartTransfer"; break;
                case AnalyticsActivityName.CartMerge: enValue = "CartMerge"; break;
                case AnalyticsActivityName.CartCreateNewFrom: enValue = "CartCreateNewFrom"; break;
                case AnalyticsActivityName.CartSendQuotePdf: enValue = "CartSendQuotePdf"; break;
                case AnalyticsActivityName.OpenCarts: enValue = "OpenCarts"; break;
                case AnalyticsActivityName.CartsHistory: enValue = "CartsHistory"; break;
                case AnalyticsActivityName.CurrentCart: enValue = "CurrentCart"; break;
                case AnalyticsActivityName.CartProceedToCheckout: enValue = "CartProceedToCheckout"; break;
                case AnalyticsActivityName.CartAccountSelection: enValue = "CartAccountSelection"; break;
                case AnalyticsActivityName.CartAddNewPurchasingAccount: enValue = "CartAddNewPurchasingAccount"; break;
                case AnalyticsActivityName.CartRequestQuoteByEmail: enValue = "CartRequestQuoteByEmail"; break;
                case AnalyticsActivityName.CartSoltetorMethod: enValue = "CartSoltetorMethod"; break;
                case AnalyticsActivityName.CartPlaceQuote: enValue = "CartPlaceQuote"; break;
                case AnalyticsActivityName.CartPlaceOrder: enValue = "CartPlaceOrder"; break;
                case AnalyticsActivityName.EditCart: enValue = "EditCart"; break;
                case AnalyticsActivityName.CartSoltetorLogin: enValue = "CartSoltetorLogin"; break;
                case AnalyticsActivityName.ReviewCart: enValue = "ReviewCart"; break;
                case AnalyticsActivityName.CartQuoteConfirmation: enValue = "CartQuoteConfirmation"; break;
                case AnalyticsActivityName.CartOrderConfirmation: enValue = "CartOrderConfirmation"; break;
                case AnalyticsActivityName.CartEmailQuoteRequestConfirmation: enValue = "CartEmailQuoteRequestConfirmation"; break;
                case AnalyticsActivityName.ConfigureCustomTool: enValue = "ConfigureCustomTool"; break;
                case AnalyticsActivityName.CustomToolLogin: enValue = "CustomToolLogin"; break;
                case AnalyticsActivityName.CustomToolSoldToAccount: enValue = "CustomToolSoldToAccount"; break;
                case AnalyticsActivityName.CustomToolRequestQuote: enValue = "CustomToolRequestQuote"; break;
                case AnalyticsActivityName.CustomToolRequestQuoteReview: enValue = "CustomToolRequestQuoteReview"; break;
                case AnalyticsActivityName.CustomToolQuoteConfirmation: enValue = "CustomToolQuoteConfirmation"; break;
                case AnalyticsActivityName.HelpMeDecide: enValue = "HelpMeDecide"; break;
                case AnalyticsActivityName.HelpMeDecideResult: enValue = "HelpMeDecideResult"; break;
                case AnalyticsActivityName.HelpMeDecideAddToAssembly: enValue = "HelpMeDecideAddToAssembly"; break;
                case AnalyticsActivityName.CustomerSpecificSolutionStrategy: enValue = "CustomerSpecificSolutionStrategy"; break;
                case AnalyticsActivityName.FindToolReplacement: enValue = "FindToolReplacement"; break;
                case AnalyticsActivityName.QuickSearchPage: enValue = "QuickSearchPage"; break;
                // "RssFeed" is likewise a label of the activity-group overload, so this text can
                // come from either enumeration.
                case AnalyticsActivityName.RssFeed: enValue = "RssFeed"; break;
                case AnalyticsActivityName.AddToolsToJob: enValue = "AddToolsToJob"; break;
                case AnalyticsActivityName.CartToolItemDetails: enValue = "CartToolItemDetails"; break;
                case AnalyticsActivityName.ToolBossLocalAvailability: enValue = "ToolBossLocalAvailability"; break;
                case AnalyticsActivityName.MatrixLocalAvailability: enValue = "MatrixLocalAvailability"; break;
                // The unit members come in Metric and Inch pairs for each area. In all ten of
                // these labels the unit word comes straight after the "Unit" prefix, so the unit
                // can be read from the label text.
                case AnalyticsActivityName.UnitMetricFilter: enValue = "UnitMetricFilter"; break;
                case AnalyticsActivityName.UnitInchFilter: enValue = "UnitInchFilter"; break;
                case AnalyticsActivityName.UnitInchFeedsSpeeds: enValue = "UnitInchFeedsSpeeds"; break;
                case AnalyticsActivityName.UnitMetricFeedsSpeeds: enValue = "UnitMetricFeedsSpeeds"; break;
                case AnalyticsActivityName.UnitMetricToolAdvisor: enValue = "UnitMetricToolAdvisor"; break;
                case AnalyticsActivityName.UnitInchToolAdvisor: enValue = "UnitInchToolAdvisor"; break;
                case AnalyticsActivityName.UnitInchProductTree: enValue = "UnitInchProductTree"; break;
                case AnalyticsActivityName.UnitMetricProductTree: enValue = "UnitMetricProductTree"; break;
                case AnalyticsActivityName.UnitMetricNcMachine: enValue = "UnitMetricNcMachine"; break;
                case AnalyticsActivityName.UnitInchNcMachine: enValue = "UnitInchNcMachine"; break;
                case AnalyticsActivityName.CloseCurrentJob: enValue = "CloseCurrentJob"; break;
                case AnalyticsActivityName.HelpMeDecideAvailable: enValue = "HelpMeDecideAvailable"; break;
                // From here through GradeSectionGuide, each label adds words the member name
                // lacks. For example, TechnicalInformation gives "TechnicalInformationSidePanel".
                // Matching by member name will not find these labels.
                case AnalyticsActivityName.TechnicalInformation: enValue = "TechnicalInformationSidePanel"; break;
                // This label begins with the same text as the TechnicalInformation label just
                // above. A prefix match on "TechnicalInformation" therefore catches both, and only
                // whole-string comparison tells them apart.
                case AnalyticsActivityName.TechnicalInformationSection: enValue = "TechnicalInformationSectionInsideSidePanel"; break;
                // InsertGuideSection and InsertSectionGuide are separate members with separate
                // labels that differ only in word order. Keep each string with its own case when
                // editing.
                case AnalyticsActivityName.InsertGuideSection: enValue = "InsertGuideSectionTechnicalInformationTab"; break;
                case AnalyticsActivityName.InsertSectionGuide: enValue = "InsertSectionGuideTechnicalInformationTab"; break;
                // GradeSectionGuide follows the same pattern as the two insert guides and appends
                // "TechnicalInformationTab" with no spaces. The selection-guide labels further
                // down use the spaced form "Technical Information Tab" instead.
                case AnalyticsActivityName.GradeSectionGuide: enValue = "GradeSectionGuideTechnicalInformationTab"; break;
                case AnalyticsActivityName.ChangeEmailAddressPage: enValue = "ChangeEmailAddressPage"; break;
                // "ChangeEmailAddress" is a prefix of "ChangeEmailAddressPage" on the line above,
                // so compare whole strings to tell the page from the action.
                case AnalyticsActivityName.ChangeEmailAddress: enValue = "ChangeEmailAddress"; break;
                case AnalyticsActivityName.StartQuickSearch: enValue = "StartQuickSearch"; break;
                // These My Tools, My Workholdings and Job labels are readable phrases with spaces
                // rather than the member name. For example, MyToolsAssemblyView gives "Assembly
                // View in My Tools".
                case AnalyticsActivityName.MyToolsAssemblyView: enValue = "Assembly View in My Tools"; break;
                // The My Tools and My Workholdings phrases put the view first and the area last.
                // "Items View in My Tools" and "Items View in My Workholdings" share their first
                // three words and differ only at the end.
                case AnalyticsActivityName.MyToolsItemsView: enValue = "Items View in My Tools"; break;
                case AnalyticsActivityName.MyWorkholdingsItemsView: enValue = "Items View in My Workholdings"; break;
                case AnalyticsActivityName.MyWorkholdingsAssemblyView: enValue = "Assembly View in My Workholdings"; break;
                // JobWorkholdingsView gives "Workholdings in Job". This label drops the word View
                // that the member name and the neighbouring labels carry.
                case AnalyticsActivityName.JobWorkholdingsView: enValue = "Workholdings in Job"; break;
                // ExpandAll and CollapseAll use verb phrases as labels: "Expands All Rows" and
                // "Collapses All Rows".
                case AnalyticsActivityName.ExpandAll: enValue = "Expands All Rows"; break;
                case AnalyticsActivityName.CollapseAll: enValue = "Collapses All Rows"; break;
                case AnalyticsActivityName.StartCustomToolSearch: enValue = "StartCustomToolSearch"; break;
                case AnalyticsActivityName.StartCustomToolCatalogSearch: enValue = "StartCustomToolSearch"; break;
                // The report-problem pair uses Initiated and Completed on the same stem, so the
                // start and the end of that flow can be told apart by label.
                case AnalyticsActivityName.InitiatedReportProblemInAssembly: enValue = "InitiatedReportProblemInAssembly"; break;
                case AnalyticsActivityName.CompletedReportProblemInAssembly: enValue = "CompletedReportProblemInAssembly"; break;
                case AnalyticsActivityName.CaplTutorialVideoUrl: enValue = "CaplTutorialVideoUrl"; break;
                // PerspectiveView, OrthographicView and FrontView keep plain member-name labels,
                // unlike the My Tools view labels above, which are phrases with spaces.
                case AnalyticsActivityName.PerspectiveView: enValue = "PerspectiveView"; break;
                case AnalyticsActivityName.OrthographicView: enValue = "OrthographicView"; break;
                case AnalyticsActivityName.FrontView: enValue = "FrontView"; break;
                case AnalyticsActivityName.InsertAbove: enValue = "InsertAbove"; break;
                case AnalyticsActivityName.UpdatePriceAndAvailability: enValue = "UpdatePriceAndAvailability"; break;
                case AnalyticsActivityName.StartFreeTrial: enValue = "StartFreeTrial"; break;
                case AnalyticsActivityName.BuySubscription: enValue = "BuySubscription"; break;
                case AnalyticsActivityName.RenewSubscription: enValue = "RenewSubscription"; break;
                case AnalyticsActivityName.CustomToolAddQuantity: enValue = "CustomToolAddQuantity"; break;
                case AnalyticsActivityName.CustomToolDeleteQuantity: enValue = "CustomToolDeleteQuantity"; break;
                // These three selection-guide members use labels ending in "Technical Information
                // Tab", not the member name.
                case AnalyticsActivityName.DimensionsSelectionGuide: enValue = "Dimensions Technical Information Tab"; break;
                case AnalyticsActivityName.TolerancesSelectionGuide: enValue = "Tolerances Technical Information Tab"; break;
                // SpareParts is split into two words here, so this label has four spaces while the
                // two labels above have three each.
                case AnalyticsActivityName.SparePartsSelectionGuide: enValue = "Spare Parts Technical Information Tab"; break;
                // CartSplit gives "Cart Split" with a space, unlike the neighbouring cart labels,
                // which match their member names.
                case AnalyticsActivityName.CartSplit: enValue = "Cart Split"; break;
                case AnalyticsActivityName.SwitchedToFreeFormModeOfAssembly: enValue = "SwitchedToFreeFormModeOfAssembly"; break;
                case AnalyticsActivityName.SwitchedToConnectedModeOfAssembly: enValue = "SwitchedToConnectedModeOfAssembly"; break;
                case AnalyticsActivityName.RequestNewPublisher: enValue = "RequestNewPublisher"; break;
                case AnalyticsActivityName.RequestNewSoftware: enValue = "RequestNewSoftware"; break;
                case AnalyticsActivityName.BrandSelect: enValue = "BrandSelect"; break;
                case AnalyticsActivityName.ExportPartnerSelect: enValue = "ExportPartnerSelect"; break;
                case AnalyticsActivityName.OperatingConditionsGuidelines: enValue = "OperatingConditionsGuidelines"; break;
                case AnalyticsActivityName.MyInventory: enValue = "MyInventory"; break;
                case AnalyticsActivityName.InventoryAvailability: enValue = "InventoryAvailability"; break;
                case AnalyticsActivityName.ImportToMyInventory: enValue = "ImportToMyInventory"; break;
                // The ToolBoss, Matrix and Mcdb labels keep those names exactly as in their
                // members. ToolBoss and Matrix also appear in the local-availability labels
                // earlier in this switch.
                case AnalyticsActivityName.AddToolBossInventory: enValue = "AddToolBossInventory"; break;
                case AnalyticsActivityName.AddMatrixInventory: enValue = "AddMatrixInventory"; break;
                case AnalyticsActivityName.AddMcdbInventory: enValue = "AddMcdbInventory"; break;
                case AnalyticsActivityName.ExpandArtworkViewImages: enValue = "ExpandArtworkViewImages"; break;
                case AnalyticsActivityName.CollapseArtworkViewImages: enValue = "CollapseArtworkViewImages"; break;
                case AnalyticsActivityName.ManageMyInventory: enValue = "ManageMyInventory"; break;
                case AnalyticsActivityName.DownloadImportInventoryItemsTemplate: enValue = "DownloadImportInventoryItemsTemplate"; break;
                case AnalyticsActivityName.DownloadImportInventoryItemsResults: enValue = "DownloadImportInventoryItemsResults"; break;
                case AnalyticsActivityName.EditProjectionLength: enValue = "EditProjectionLength"; break;
                // A search for "CreateNewToolAssembly" finds both this label and the MyTools one
                // above, because each keeps that text unchanged from its member name.
                case AnalyticsActivityName.MyToolsCreateNewToolAssembly: enValue = "MyToolsCreateNewToolAssembly"; break;
                case AnalyticsActivityName.MyWorkholdingsCreateNewToolAssembly: enValue = "MyWorkholdingsCreateNewToolAssembly"; break;
                case AnalyticsActivityName.MyWorkshopFilterApplied: enValue = "MyWorkshopFilterApplied"; break;
                // JobManagement, MyTools and MyWorkholdings each have a NewFolder member. A suffix
                // match on "NewFolder" returns all three together.
                case AnalyticsActivityName.JobManagementNewFolder: enValue = "JobManagementNewFolder"; break;
                case AnalyticsActivityName.MyToolsNewFolder: enValue = "MyToolsNewFolder"; break;
                case AnalyticsActivityName.MyWorkholdingsNewFolder: enValue = "MyWorkholdingsNewFolder"; break;
                case AnalyticsActivityName.EditProjectLengthAllToolTypesFilter: enValue = "EditProjectLengthAllToolTypesFilter"; break;
                case AnalyticsActivityName.EditProjectLengthEditableToolTypesFilter: enValue = "EditProjectLengthAllToolTypesFilter"; break;
                case AnalyticsActivityName.TermsOfUseLink: enValue = "TermsOfUseLink"; break;
                case AnalyticsActivityName.PrivacyPolicyLink: enValue = "PrivacyPolicyLink"; break;
                case AnalyticsActivityName.ValidateUserInfo: enValue = "ValidateUserInfo"; break;
                // The label of DownloadModelItem differs from that of DownloadModelToolAssembly
                // earlier in this switch, so downloads of a single item and of an assembly are
                // counted apart.
                case AnalyticsActivityName.DownloadModelItem: enValue = "DownloadModelItem"; break;
            }
            // Results here range from short names such as "RssFeed" to phrases with spaces such as
            // "Collapses All Rows". Callers that store or display them must not assume a fixed
            // length or a text without spaces.
            return enValue;
        }

        #endregion

        #region TransactionAssetType Descriptions

        /// <summary>
        /// Each file kind has a label equal to its member name. Other values give "Unknown".
        /// </summary>
        public static string Description(this TransactionAssetType enumeration)
        {
            // There are six cases here, so the method returns one of seven strings.
            var enValue = "Unknown";
            switch(enumeration)
            {
                case TransactionAssetType.Undefined: enValue = "Undefined"; break;
                case TransactionAssetType.TextFile: enValue = "TextFile"; break;
                case TransactionAssetType.XmlFile: enValue = "XmlFile"; break;
                case TransactionAssetType.ExcelSpreadsheet: enValue = "ExcelSpreadsheet"; break;
                case TransactionAssetType.ImageFile: enValue = "ImageFile"; break;
                // "ModelFile" is also the label the TransactionType overload returns for its own
                // ModelFile member, so this text alone does not show which enumeration it came
                // from.
                case TransactionAssetType.ModelFile: enValue = "ModelFile"; break;
            }
            return enValue;
        }

        #endregion

        #region TransactionLogType Descriptions

        /// <summary>
        /// This enumeration has no Undefined member listed here. "Other" is the only general label,
        /// and any value not named below still returns "Unknown", not "Other".
        /// </summary>
        public static string Description(this TransactionLogType enumeration)
        {
            // Eight members have cases here. A log type outside them reports as "Unknown", and so
            // does the default value of the type if no member is numbered zero.
            var enValue = "Unknown";
            switch(enumeration)
            {
                case TransactionLogType.Other: enValue = "Other"; break;
                case TransactionLogType.Startup: enValue = "Startup"; break;
                case TransactionLogType.Info: enValue = "Info"; break;
                case TransactionLogType.Warning: enValue = "Warning"; break;
                case TransactionLogType.Error: enValue = "Error"; break;
                // "Error" is the ending of "FatalError", so a substring or suffix search for
                // "Error" matches both labels unless it compares whole strings.
                case TransactionLogType.FatalError: enValue = "FatalError"; break;
                case TransactionLogType.Summary: enValue = "Summary"; break;
                case TransactionLogType.Validation: enValue = "Validation"; break;
            }
            return enValue;
        }

        #endregion

        #region AnalyticsActivityGroup Descriptions

        /// <summary>
        /// Groups get labels equal to their member names. A group missing from this switch reports
        /// as "Unknown".
        /// </summary>
        public static string Description(this AnalyticsActivityGroup enumeration)
        {
            // There are ten cases here, so with the fallback the method can return eleven distinct
            // strings.
            var enValue = "Unknown";
            switch(enumeration)
            {
                case AnalyticsActivityGroup.Undefined: enValue = "Undefined"; break;
                // Group labels such as "ProductTree" and "ToolAssembly" are prefixes of
                // activity-name labels like "ProductTreeLeafNode" and "ToolAssemblyPage". Prefix
                // matching over mixed stored text picks up activity names as well as groups.
                case AnalyticsActivityGroup.ProductTree: enValue = "ProductTree"; break;
                case AnalyticsActivityGroup.JobManagement: enValue = "JobManagement"; break;
                case AnalyticsActivityGroup.ToolAssembly: enValue = "ToolAssembly"; break;
                case AnalyticsActivityGroup.ToolAdvisor: enValue = "ToolAdvisor"; break;
                case AnalyticsActivityGroup.IndustrySolution: enValue = "IndustrySolution"; break;
                case AnalyticsActivityGroup.User: enValue = "User"; break;
                case AnalyticsActivityGroup.CartManagement: enValue = "CartManagement"; break;
                case AnalyticsActivityGroup.CustomTool: enValue = "CustomTool"; break;
                case AnalyticsActivityGroup.RssFeed: enValue = "RssFeed"; break;
            }
            return enValue;
        }

        #endregion

        #region TransactionType Descriptions

        /// <summary>
        /// Labels mostly equal the member names. The last few cases give descriptive phrases
        /// instead, so text built from them is not a member name and cannot be parsed back into the
        /// enumeration.
        /// </summary>
        public static string Description(this TransactionType enumeration)
        {
            // The four prose cases at the end are the only labels in this overload that contain
            // spaces. Every other label here is one unbroken word.
            var enValue = "Unknown";
            switch(enumeration)
            {
                case TransactionType.Undefined: enValue = "Undefined"; break;
                case TransactionType.ApplicationImages: enValue = "ApplicationImages"; break;
                case TransactionType.Ebom: enValue = "Ebom"; break;
                case TransactionType.EbomImages: enValue = "EbomImages"; break;
                case TransactionType.FeatureData: enValue = "FeatureData"; break;
                case TransactionType.FilterDefinitions: enValue = "FilterDefinitions"; break;
                case TransactionType.CuttingSpeed: enValue = "CuttingSpeed"; break;
                case TransactionType.FeedRate: enValue = "FeedRate"; break;
                case TransactionType.MaterialGrade: enValue = "MaterialGrade"; break;
                case TransactionType.MaterialSpecification: enValue = "MaterialSpecification"; break;
                // ModelFile and ModelFiles are distinct members with distinct labels. The two
                // strings differ by a single final letter.
                case TransactionType.ModelFile: enValue = "ModelFile"; break;
                case TransactionType.ModelFiles: enValue = "ModelFiles"; break;
                case TransactionType.ModuleImages: enValue = "ModuleImages"; break;
                case TransactionType.PropertyDefinitions: enValue = "PropertyDefinitions"; break;
                case TransactionType.PropertyValueEnumerations: enValue = "PropertyValueEnumerations"; break;
                case TransactionType.Ranking: enValue = "Ranking"; break;
                case TransactionType.ToolData: enValue = "ToolData"; break;
                // Eight labels in this switch start with "TreeData", counting the bare "TreeData"
                // one. A prefix test for "TreeData" returns that whole family, not just this type.
                case TransactionType.TreeData: enValue = "TreeData"; break;
                case TransactionType.TreeDataImages: enValue = "TreeDataImages"; break;
                case TransactionType.TreeDataNodeCallouts: enValue = "TreeDataNodeCallouts"; break;
                case TransactionType.TreeDataNodeDscrptBullets: enValue = "TreeDataNodeDscrptBullets"; break;
                case TransactionType.TreeDataProductImages: enValue = "TreeDataProductImages"; break;
                case TransactionType.TreeDataTermNodeProducts: enValue = "TreeDataTermNodeProducts"; break;
                case TransactionType.IsoMapping: enValue = "IsoMapping"; break;
                case TransactionType.AdditionalNodeDescription: enValue = "AdditionalNodeDescription"; break;
                case TransactionType.LocalizationEnumDescriptions: enValue = "LocalizationEnumDescriptions"; break;
                case TransactionType.LocalizationApplicationNames: enValue = "LocalizationApplicationNames"; break;
                case TransactionType.TreeDataNodeFootnotes: enValue = "TreeDataNodeFootnotes"; break;
                case TransactionType.RebuildPublisherDatabase: enValue = "RebuildPublisherDatabase"; break;
                case TransactionType.InspectDataDrop: enValue = "InspectDataDrop"; break;
                case TransactionType.ProcessDataDrop: enValue = "ProcessDataDrop"; break;
                // "ProcessDataDrop" appears inside "PreProcessDataDrop", so a substring search for
                // it matches both transaction types.
                case TransactionType.PreProcessDataDrop: enValue = "PreProcessDataDrop"; break;
                case TransactionType.IndustrySolutionsData: enValue = "IndustrySolutionsData"; break;
                case TransactionType.ToolConnections: enValue = "ToolConnections"; break;
                case TransactionType.TechnicalDocuments: enValue = "TechnicalDocuments"; break;
                // This label begins with the whole "RebuildPublisherDatabase" label, so only an
                // exact comparison separates the two rebuild types.
                case TransactionType.RebuildPublisherDatabaseCustomTools: enValue = "RebuildPublisherDatabaseCustomTools"; break;
                case TransactionType.UploadTaPramToVcParmMapping: enValue = "UploadTaPramToVcParmMapping"; break;
                case TransactionType.UploadCustomToolData: enValue = "UploadCustomToolData"; break;
                case TransactionType.UploadCustomToolModelData: enValue = "UploadCustomToolModelData"; break;
                case TransactionType.MergeCustomToolIntoPublisherRebuild: enValue = "MergeCustomToolIntoPublisherRebuild"; break;
                case TransactionType.DeleteCustomToolsAndFreshenAuditTrail: enValue = "DeleteCustomToolsAndFreshenAuditTrail"; break;
                // "FreshenAuditTrail" is the ending of "DeleteCustomToolsAndFreshenAuditTrail", so
                // a suffix or substring match on it also finds the combined transaction.
                case TransactionType.FreshenAuditTrail: enValue = "FreshenAuditTrail"; break;
                case TransactionType.CustomToolSupportedFeauresData: enValue = "CustomToolSupportedFeauresData"; break;
                case TransactionType.TreeDataNonApplicationIcons: enValue = "TreeDataNonApplicationIcons"; break;
                case TransactionType.GenerateAndUploadModels: enValue = "GenerateAndUploadModels"; break;
                case TransactionType.SecondaryNodeDescription: enValue = "SecondaryNodeDescription"; break;
                case TransactionType.AcademicDomain: enValue = "AcademicDomain"; break;
                // From here on, several labels are prose descriptions rather than member names.
                // For example, IpToCountry gives "IP to Country mapping".
                case TransactionType.IpToCountry: enValue = "IP to Country mapping"; break;
                // UploadFiles sits among the prose labels but still returns its member name, so
                // its text has no spaces, unlike its neighbours.
                case TransactionType.UploadFiles: enValue = "UploadFiles"; break;
                // The label starts with "Import" but otherwise rewords the member name, so a
                // search for "CrossDatabase" will not find it.
                case TransactionType.ImportCrossDatabase: enValue = "Import data from another database"; break;
                // The label is a sentence, so a search for the member name text will not find it.
                case TransactionType.MaterialInterBrandMappings: enValue = "Mappings between Material Standards of different brands"; break;
                // This label ends with a full stop, unlike every other label here. An exact text
                // comparison must include it.
                case TransactionType.GeoLocation: enValue = "Relationship between countries and geo areas."; break;
            }
            // Every path reaches this single return, so any TransactionType value yields a
            // non-empty string after one switch.
            return enValue;
        }

        #endregion
    }
}
