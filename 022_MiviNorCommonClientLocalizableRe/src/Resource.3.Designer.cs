namespace MiviNor.Common.ClientLocalizableResources {
    public partial class Resource {
        
        /// <summary>
        ///   Looks up a localized string similar to Impersonate.
        /// </summary>
        public static string Impersonate {
            get {
                return ResourceManager.GetString("Impersonate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Impersonate User.
        /// </summary>
        public static string ImpersonateUser {
            get {
                return ResourceManager.GetString("ImpersonateUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Currently impersonating user.
        /// </summary>
        public static string ImpersonatingTheUser {
            get {
                return ResourceManager.GetString("ImpersonatingTheUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Currently impersonating user: {0} [{1}].
        /// </summary>
        public static string ImpersonatingUserEmail {
            get {
                return ResourceManager.GetString("ImpersonatingUserEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Implementation is in progress.
        /// </summary>
        public static string ImplementationIsInProgress {
            get {
                return ResourceManager.GetString("ImplementationIsInProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import failed. One or more features are not valid..
        /// </summary>
        public static string ImportFeaturesError {
            get {
                return ResourceManager.GetString("ImportFeaturesError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import From File.
        /// </summary>
        public static string ImportFromFile {
            get {
                return ResourceManager.GetString("ImportFromFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import From File...
        ///Ctrl+L.
        /// </summary>
        public static string ImportFromFileToolTip {
            get {
                return ResourceManager.GetString("ImportFromFileToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Importing....
        /// </summary>
        public static string Importing {
            get {
                return ResourceManager.GetString("Importing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include Job Thread.
        /// </summary>
        public static string IncludeJobThread {
            get {
                return ResourceManager.GetString("IncludeJobThread", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incomplete Purchasing Account Information.
        /// </summary>
        public static string IncompletePurchasingAccountInformation {
            get {
                return ResourceManager.GetString("IncompletePurchasingAccountInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect Password.
        /// </summary>
        public static string IncorrectPassword {
            get {
                return ResourceManager.GetString("IncorrectPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect Password. Please Enter Correct Password..
        /// </summary>
        public static string IncorrectPasswordChange {
            get {
                return ResourceManager.GetString("IncorrectPasswordChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Indexable Drill Tool.
        /// </summary>
        public static string IndexableDrillTool {
            get {
                return ResourceManager.GetString("IndexableDrillTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Indexable Mill Tool.
        /// </summary>
        public static string IndexableMillTool {
            get {
                return ResourceManager.GetString("IndexableMillTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Individual.
        /// </summary>
        public static string Individual {
            get {
                return ResourceManager.GetString("Individual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Individual Items.
        /// </summary>
        public static string IndividualItems {
            get {
                return ResourceManager.GetString("IndividualItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Industry.
        /// </summary>
        public static string Industry {
            get {
                return ResourceManager.GetString("Industry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The MiviNor Industry Solutions section allows Manufactures to deliver industry select solutions through content based experience.
        /// </summary>
        public static string IndustrySolutionDescription {
            get {
                return ResourceManager.GetString("IndustrySolutionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Industry Solutions.
        /// </summary>
        public static string IndustrySolutionTitle {
            get {
                return ResourceManager.GetString("IndustrySolutionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Info.
        /// </summary>
        public static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Information.
        /// </summary>
        public static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initializing search....
        /// </summary>
        public static string InitializingSearch {
            get {
                return ResourceManager.GetString("InitializingSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Above.
        /// </summary>
        public static string InsertAbove {
            get {
                return ResourceManager.GetString("InsertAbove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Item.
        /// </summary>
        public static string InsertItem {
            get {
                return ResourceManager.GetString("InsertItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Selection Guide.
        /// </summary>
        public static string InsertSelectionGuide {
            get {
                return ResourceManager.GetString("InsertSelectionGuide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a Sold-To and Ship-To from the Purchasing Accounts page to proceed with checkout..
        /// </summary>
        public static string InternalAccountSelectSoldToShipTo {
            get {
                return ResourceManager.GetString("InternalAccountSelectSoldToShipTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid email address.
        /// </summary>
        public static string InvalidEmailAddress {
            get {
                return ResourceManager.GetString("InvalidEmailAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid login information. Please check your email and password..
        /// </summary>
        public static string InvalidLoginInformation {
            get {
                return ResourceManager.GetString("InvalidLoginInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replacement connection invalid.
        /// </summary>
        public static string InvalidReplacementConnection {
            get {
                return ResourceManager.GetString("InvalidReplacementConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Rule Db Source.
        /// </summary>
        public static string InvalidRuleDbSource {
            get {
                return ResourceManager.GetString("InvalidRuleDbSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory.
        /// </summary>
        public static string Inventory {
            get {
                return ResourceManager.GetString("Inventory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to add the item to Inventory..
        /// </summary>
        public static string InventoryFailedToAddItem {
            get {
                return ResourceManager.GetString("InventoryFailedToAddItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Item has already been added to the Inventory..
        /// </summary>
        public static string InventoryItemAlreadyExisting {
            get {
                return ResourceManager.GetString("InventoryItemAlreadyExisting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory System.
        /// </summary>
        public static string InventorySystem {
            get {
                return ResourceManager.GetString("InventorySystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect to your Manufacturing partners’ SolteTor™ ordering platform to access your custom tool catalog with part pricing and availability.
        /// </summary>
        public static string InventorySystemDescription {
            get {
                return ResourceManager.GetString("InventorySystemDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invite.
        /// </summary>
        public static string Invite {
            get {
                return ResourceManager.GetString("Invite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invite New Contact to my Work Group.
        /// </summary>
        public static string InviteNewContactToMyWorkGroup {
            get {
                return ResourceManager.GetString("InviteNewContactToMyWorkGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invite Work Group contacts to register in MiviNor.
        /// </summary>
        public static string InviteToRegister {
            get {
                return ResourceManager.GetString("InviteToRegister", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ISO-13399 Class.
        /// </summary>
        public static string IsoClassBsu {
            get {
                return ResourceManager.GetString("IsoClassBsu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heirarchy.
        /// </summary>
        public static string IsoClassHeirarchy {
            get {
                return ResourceManager.GetString("IsoClassHeirarchy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Class Name.
        /// </summary>
        public static string IsoClassName {
            get {
                return ResourceManager.GetString("IsoClassName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Isometric View.
        /// </summary>
        public static string IsometricView3dType {
            get {
                return ResourceManager.GetString("IsometricView3dType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An internal issue with the Winsock protocol on your system was detected and has deterred the workbook from opening. Please reset your Winsock by opening a terminal or command prompt and running the command with administrative privilages: netsh winsock reset.
        /// </summary>
        public static string IssueInWinsockProtocol {
            get {
                return ResourceManager.GetString("IssueInWinsockProtocol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {3}.
        ///
        ///But the following error(s) were found while opening the cart:
        ///
        ///{12}.
        /// </summary>
        public static string IssueWithCartOpen {
            get {
                return ResourceManager.GetString("IssueWithCartOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {3}.
        ///
        ///But the following error(s) were found while opening the job:
        ///{12}.
        /// </summary>
        public static string IssueWithJobOpen {
            get {
                return ResourceManager.GetString("IssueWithJobOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {3}.
        ///
        ///But the following error(s) were found while opening the machine:
        ///{12}.
        /// </summary>
        public static string IssueWithMachineOpen {
            get {
                return ResourceManager.GetString("IssueWithMachineOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item.
        /// </summary>
        public static string Item {
            get {
                return ResourceManager.GetString("Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some items cannot be purchased online.
        /// </summary>
        public static string ItemCannotBePurchased {
            get {
                return ResourceManager.GetString("ItemCannotBePurchased", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item Code/Order Number.
        /// </summary>
        public static string ItemCodeNumber {
            get {
                return ResourceManager.GetString("ItemCodeNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item ID.
        /// </summary>
        public static string ItemId {
            get {
                return ResourceManager.GetString("ItemId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item removed.
        /// </summary>
        public static string ItemRemoved {
            get {
                return ResourceManager.GetString("ItemRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Items added to cart successfully.
        /// </summary>
        public static string ItemsAddedToCartSuccessfully {
            get {
                return ResourceManager.GetString("ItemsAddedToCartSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Items added to cart with partial success.
        /// </summary>
        public static string ItemsAddedToCartWithPartialSuccess {
            get {
                return ResourceManager.GetString("ItemsAddedToCartWithPartialSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item(s) are not included or is active.
        /// </summary>
        public static string ItemsAreNotIncluded {
            get {
                return ResourceManager.GetString("ItemsAreNotIncluded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string explaining which items are not purchasable online and how to order them instead.
        /// </summary>
        public static string ItemsCannotBePurchasedDesc {
            get {
                return ResourceManager.GetString("ItemsCannotBePurchasedDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item View.
        /// </summary>
        public static string ItemsView {
            get {
                return ResourceManager.GetString("ItemsView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item(s) were not imported due to the following:.
        /// </summary>
        public static string ItemsWereNotImported {
            get {
                return ResourceManager.GetString("ItemsWereNotImported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item(s) are not included or active in the specified catalog.
        /// </summary>
        public static string ItemUnavailable {
            get {
                return ResourceManager.GetString("ItemUnavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item not found in the specified Catalog.
        /// </summary>
        public static string ItemUnknownInCatalog {
            get {
                return ResourceManager.GetString("ItemUnknownInCatalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item View.
        /// </summary>
        public static string ItemView {
            get {
                return ResourceManager.GetString("ItemView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job.
        /// </summary>
        public static string Job {
            get {
                return ResourceManager.GetString("Job", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to save job as it has been locked by another user.Please try again later.
        /// </summary>
        public static string JobAlreadyLocked {
            get {
                return ResourceManager.GetString("JobAlreadyLocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to save job as it has been locked by {0}. Please try again later.
        /// </summary>
        public static string JobAlreadyLockedShowUserName {
            get {
                return ResourceManager.GetString("JobAlreadyLockedShowUserName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Seq..
        /// </summary>
        public static string JobAssemblyListSequenceColumnHeader {
            get {
                return ResourceManager.GetString("JobAssemblyListSequenceColumnHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job deletion failed..
        /// </summary>
        public static string JobDeletionFailed {
            get {
                return ResourceManager.GetString("JobDeletionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job deletion successful.
        /// </summary>
        public static string JobDeletionSuccessful {
            get {
                return ResourceManager.GetString("JobDeletionSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of Tools Exceeded.
        /// </summary>
        public static string JobExportErrorNumberOfToolsExceeded {
            get {
                return ResourceManager.GetString("JobExportErrorNumberOfToolsExceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Feature.
        /// </summary>
        public static string JobFeature {
            get {
                return ResourceManager.GetString("JobFeature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Information.
        /// </summary>
        public static string JobInformation {
            get {
                return ResourceManager.GetString("JobInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string JobInformationDescription {
            get {
                return ResourceManager.GetString("JobInformationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual operation in progress.  Please try again later.
        /// </summary>
        public static string JobLockedWhileDeletingMachine {
            get {
                return ResourceManager.GetString("JobLockedWhileDeletingMachine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual operation in progress by user {0}.  Please try again later.
        /// </summary>
        public static string JobLockedWhileDeletingMachineUserName {
            get {
                return ResourceManager.GetString("JobLockedWhileDeletingMachineUserName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Machine Information.
        /// </summary>
        public static string JobMachineInformation {
            get {
                return ResourceManager.GetString("JobMachineInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Name.
        /// </summary>
        public static string JobName {
            get {
                return ResourceManager.GetString("JobName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The job could not be found.  Please use another REST client or postman to send a grant_delegate request to service point before using this API.  Please refer to API documentation for more details about using this API..
        /// </summary>
        public static string JobNotFound {
            get {
                return ResourceManager.GetString("JobNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unfortunately this job cannot be shared to your client application, only jobs saved by specific external applications can be shared..
        /// </summary>
        public static string JobNotShared {
            get {
                return ResourceManager.GetString("JobNotShared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The version of this job is not supported by this release. Please download the job again using a previous release and use the `Upgrade File Versions` function..
        /// </summary>
        public static string JobOpenNewVersionNeeded {
            get {
                return ResourceManager.GetString("JobOpenNewVersionNeeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The version of this job is not supported by this build. Please update GlobalVersion constant..
        /// </summary>
        public static string JobOpenNewVersionNeededDevelopment {
            get {
                return ResourceManager.GetString("JobOpenNewVersionNeededDevelopment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to has been deleted.
        /// </summary>
        public static string JobRemoved {
            get {
                return ResourceManager.GetString("JobRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Job Report for &apos;{0}&apos; has been saved successfully..
        /// </summary>
        public static string JobReportDownloadSuccess {
            get {
                return ResourceManager.GetString("JobReportDownloadSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job request submitted successfully.
        ///
        ///We will respond to you at your provided email address.
        /// </summary>
        public static string JobSentSuccessful {
            get {
                return ResourceManager.GetString("JobSentSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Summary.
        /// </summary>
        public static string JobSummary {
            get {
                return ResourceManager.GetString("JobSummary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Thread.
        /// </summary>
        public static string JobThread {
            get {
                return ResourceManager.GetString("JobThread", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Title.
        /// </summary>
        public static string JobTitle {
            get {
                return ResourceManager.GetString("JobTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create or access a Job, Setup and Insert model for a custom workpiece, comprised of any number of features like bores, flanges, taper pockets, etc. that are machined in either one or a combination of unique Setups..
        /// </summary>
        public static string JobWelcomePageDescription {
            get {
                return ResourceManager.GetString("JobWelcomePageDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job System.
        /// </summary>
        public static string JobWelcomePageTitle {
            get {
                return ResourceManager.GetString("JobWelcomePageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XML Files (.XML).
        /// </summary>
        public static string JobXmlFileFilter {
            get {
                return ResourceManager.GetString("JobXmlFileFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keep me logged in.
        /// </summary>
        public static string KeepMeLoggedIn {
            get {
                return ResourceManager.GetString("KeepMeLoggedIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ixrivik Customer Account.
        /// </summary>
        public static string IxrivikCustomerAccount {
            get {
                return ResourceManager.GetString("IxrivikCustomerAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ixrivik Customer Number.
        /// </summary>
        public static string IxrivikCustomerNumber {
            get {
                return ResourceManager.GetString("IxrivikCustomerNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ixrivik SOLTETOR™ ID.
        /// </summary>
        public static string IxrivikSoltetorID {
            get {
                return ResourceManager.GetString("IxrivikSoltetorID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SOLTETOR™ Account.
        /// </summary>
        public static string PELRITOSoltetorAccount {
            get {
                return ResourceManager.GetString("PELRITOSoltetorAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SOLTETOR Ids.
        /// </summary>
        public static string SoltetorIds {
            get {
                return ResourceManager.GetString("SoltetorIds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SOLTETOR User Name.
        /// </summary>
        public static string SoltetorUserName {
            get {
                return ResourceManager.GetString("SoltetorUserName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Language.
        /// </summary>
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dutch.
        /// </summary>
        public static string Language_Dutch {
            get {
                return ResourceManager.GetString("Language_Dutch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to English.
        /// </summary>
        public static string Language_English {
            get {
                return ResourceManager.GetString("Language_English", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to French.
        /// </summary>
        public static string Language_French {
            get {
                return ResourceManager.GetString("Language_French", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to German.
        /// </summary>
        public static string Language_German {
            get {
                return ResourceManager.GetString("Language_German", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Japanese.
        /// </summary>
        public static string Language_Japanese {
            get {
                return ResourceManager.GetString("Language_Japanese", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spanish.
        /// </summary>
        public static string Language_Spanish {
            get {
                return ResourceManager.GetString("Language_Spanish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No matter which language you set MiviNor upon, the Item Catalog will always be in English.
        /// </summary>
        public static string LanguageChangeWarning {
            get {
                return ResourceManager.GetString("LanguageChangeWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning: the following assemblies have features with custom tools:\n.
        /// </summary>
        public static string LastAssembliesWithCustomToolMessageWarning {
            get {
                return ResourceManager.GetString("LastAssembliesWithCustomToolMessageWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Modified By.
        /// </summary>
        public static string LastModifiedBy {
            get {
                return ResourceManager.GetString("LastModifiedBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Modified Date.
        /// </summary>
        public static string LastModifiedDate {
            get {
                return ResourceManager.GetString("LastModifiedDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Name.
        /// </summary>
        public static string LastName {
            get {
                return ResourceManager.GetString("LastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last update.
        /// </summary>
        public static string LastRefreshed {
            get {
                return ResourceManager.GetString("LastRefreshed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Lead Time.
        /// </summary>
        public static string LeadTime {
            get {
                return ResourceManager.GetString("LeadTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Learn More.
        /// </summary>
        public static string LearnMore {
            get {
                return ResourceManager.GetString("LearnMore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leave WorkGroup.
        /// </summary>
        public static string LeaveWorkGroup {
            get {
                return ResourceManager.GetString("LeaveWorkGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leaving WorkGroup.
        /// </summary>
        public static string LeavingWorkgroup {
            get {
                return ResourceManager.GetString("LeavingWorkgroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left View.
        /// </summary>
        public static string LeftView3dType {
            get {
                return ResourceManager.GetString("LeftView3dType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length of Grip Bore.
        /// </summary>
        public static string LengthOfGripBore {
            get {
                return ResourceManager.GetString("LengthOfGripBore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MiviNor encountered an error loading the following features: {0} .
        ///
        ///Features that encountered errors were excluded from the current setup..
        /// </summary>
        public static string LibraryLoadingWarning {
            get {
                return ResourceManager.GetString("LibraryLoadingWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License.
        /// </summary>
        public static string License {
            get {
                return ResourceManager.GetString("License", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized license text of the AlphaFS library.
        /// </summary>
        public static string License_AlphaFS {
            get {
                return ResourceManager.GetString("License_AlphaFS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized dealer portal licensing terms.
        /// </summary>
        public static string License_Ixrivik {
            get {
                return ResourceManager.GetString("License_Ixrivik", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized license text of the Json.NET library.
        /// </summary>
        public static string License_Newtonsoft_Json {
            get {
                return ResourceManager.GetString("License_Newtonsoft_Json", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized web application licensing terms.
        /// </summary>
        public static string License_Dalnovel {
            get {
                return ResourceManager.GetString("License_Dalnovel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized license agreement for the use of 3D machine models.
        /// </summary>
        public static string LicenseAgreement3dMachineModels {
            get {
                return ResourceManager.GetString("LicenseAgreement3dMachineModels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License Agreements.
        /// </summary>
        public static string LicenseTitle {
            get {
                return ResourceManager.GetString("LicenseTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Light Simulation 3D Models.
        /// </summary>
        public static string Light_Simulation_3D_Models {
            get {
                return ResourceManager.GetString("Light_Simulation_3D_Models", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Line Number.
        /// </summary>
        public static string LineNumber {
            get {
                return ResourceManager.GetString("LineNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to List of Backorders.
        /// </summary>
        public static string ListOfSubOrders {
            get {
                return ResourceManager.GetString("ListOfSubOrders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to List Price.
        /// </summary>
        public static string ListPrice {
            get {
                return ResourceManager.GetString("ListPrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Image.
        /// </summary>
        public static string LoadImage {
            get {
                return ResourceManager.GetString("LoadImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait a moment while the job is loaded....
        /// </summary>
        public static string LoadingAssembly {
            get {
                return ResourceManager.GetString("LoadingAssembly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading Carrier Shipping Options.
        /// </summary>
        public static string LoadingCarrierShippingOptions {
            get {
                return ResourceManager.GetString("LoadingCarrierShippingOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading data.
        /// </summary>
        public static string LoadingData {
            get {
                return ResourceManager.GetString("LoadingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading your Dispatch Details.
        /// </summary>
        public static string LoadingDispatchDetails {
            get {
                return ResourceManager.GetString("LoadingDispatchDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading features.
        /// </summary>
        public static string LoadingFeatures {
            get {
                return ResourceManager.GetString("LoadingFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading History Orders.
        /// </summary>
        public static string LoadingHistoryOrders {
            get {
                return ResourceManager.GetString("LoadingHistoryOrders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading Industry Solution Search...
        /// </summary>
        public static string LoadingIndustrySolutionSearch {
            get {
                return ResourceManager.GetString("LoadingIndustrySolutionSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait a moment while the job is loaded....
        /// </summary>
        public static string LoadingJob {
            get {
                return ResourceManager.GetString("LoadingJob", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading imported job features....
        /// </summary>
        public static string LoadingJobFeatures {
            get {
                return ResourceManager.GetString("LoadingJobFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading job information.
        /// </summary>
        public static string LoadingJobInformation {
            get {
                return ResourceManager.GetString("LoadingJobInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading Job Orders.
        /// </summary>
        public static string LoadingJobOrders {
            get {
                return ResourceManager.GetString("LoadingJobOrders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading jobs.
        /// </summary>
        public static string LoadingJobs {
            get {
                return ResourceManager.GetString("LoadingJobs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading Job Templates.
        /// </summary>
        public static string LoadingJobTemplates {
            get {
                return ResourceManager.GetString("LoadingJobTemplates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading List....
        /// </summary>
        public static string LoadingList {
            get {
                return ResourceManager.GetString("LoadingList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading machines.
        /// </summary>
        public static string LoadingMachines {
            get {
                return ResourceManager.GetString("LoadingMachines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading messages.
        /// </summary>
        public static string LoadingMessages {
            get {
                return ResourceManager.GetString("LoadingMessages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading please wait..
        /// </summary>
        public static string LoadingPleaseWait {
            get {
                return ResourceManager.GetString("LoadingPleaseWait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading Purchasing Accounts.
        /// </summary>
        public static string LoadingPurchasingAccounts {
            get {
                return ResourceManager.GetString("LoadingPurchasingAccounts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading ranking properties.
        /// </summary>
        public static string LoadingRankingProperties {
            get {
                return ResourceManager.GetString("LoadingRankingProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading a resource....
        /// </summary>
        public static string LoadingResource {
            get {
                return ResourceManager.GetString("LoadingResource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading Shipping Addresses.
        /// </summary>
        public static string LoadingShippingAddresses {
            get {
                return ResourceManager.GetString("LoadingShippingAddresses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading Ship-To Accounts Details.
        /// </summary>
        public static string LoadingShipToAccountsDetails {
            get {
                return ResourceManager.GetString("LoadingShipToAccountsDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait a moment while we get items from your cart....
        /// </summary>
        public static string LoadingShoppingCart {
            get {
                return ResourceManager.GetString("LoadingShoppingCart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading Submitted Order.
        /// </summary>
        public static string LoadingSubmittedOrder {
            get {
                return ResourceManager.GetString("LoadingSubmittedOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading an item. Please Wait..
        /// </summary>
        public static string LoadingUserContactList {
            get {
                return ResourceManager.GetString("LoadingUserContactList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading WorkGroup Related Contact Lists.
        /// </summary>
        public static string LoadingWorkGroup {
            get {
                return ResourceManager.GetString("LoadingWorkGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local Availability.
        /// </summary>
        public static string LocalAvailability {
            get {
                return ResourceManager.GetString("LocalAvailability", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Availability Data Available.
        /// </summary>
        public static string LocalAvailabilityNoData {
            get {
                return ResourceManager.GetString("LocalAvailabilityNoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location.
        /// </summary>
        public static string Location {
            get {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully logged in.
        /// </summary>
        public static string LoggedIn {
            get {
                return ResourceManager.GetString("LoggedIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have successfully logged out of your account!.
        /// </summary>
        public static string LoggedOutSuccessfully {
            get {
                return ResourceManager.GetString("LoggedOutSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging in, please wait....
        /// </summary>
        public static string LoggingIn {
            get {
                return ResourceManager.GetString("LoggingIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login.
        /// </summary>
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login Failed.
        /// </summary>
        public static string LoginFailed {
            get {
                return ResourceManager.GetString("LoginFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please log in to continue.
        /// </summary>
        public static string LoginRequired {
            get {
                return ResourceManager.GetString("LoginRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sign Out.
        /// </summary>
        public static string LogOut {
            get {
                return ResourceManager.GetString("LogOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logout Impersonated User.
        /// </summary>
        public static string LogoutImpersonatedUser {
            get {
                return ResourceManager.GetString("LogoutImpersonatedUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Machine.
        /// </summary>
        public static string Machine {
            get {
                return ResourceManager.GetString("Machine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Machine to Assembly Adapter Advisor.
        /// </summary>
        public static string MachineAdapterAdvisor {
            get {
                return ResourceManager.GetString("MachineAdapterAdvisor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Machine Efficiency.
        /// </summary>
        public static string MachineEfficiency {
            get {
                return ResourceManager.GetString("MachineEfficiency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Machine Hourly Cost.
        /// </summary>
        public static string MachineHourlyCost {
            get {
                return ResourceManager.GetString("MachineHourlyCost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Machine Information.
        /// </summary>
        public static string MachineInformation {
            get {
                return ResourceManager.GetString("MachineInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string MachineInformationDescription {
            get {
                return ResourceManager.GetString("MachineInformationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Machine Information Tab.
        /// </summary>
        public static string MachineInformationTab {
            get {
                return ResourceManager.GetString("MachineInformationTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Machine is currently being edited by user ({0}) in another browser window.  Please close that session before proceeding..
        /// </summary>
        public static string MachineIsLockedBySomeOtherUserSession {
            get {
                return ResourceManager.GetString("MachineIsLockedBySomeOtherUserSession", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Machine is currently being edited in another browser window.  Please close that session before proceeding..
        /// </summary>
        public static string MachineIsLockedBySomeOtherUserSessionNoName {
            get {
                return ResourceManager.GetString("MachineIsLockedBySomeOtherUserSessionNoName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unfortunately this machine cannot be shared to your client application, only machines saved by specific external applications can be shared..
        /// </summary>
        public static string MachineIsNotShared {
            get {
                return ResourceManager.GetString("MachineIsNotShared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Machine Management.
        /// </summary>
        public static string MachineManagementWelcomeTitle {
            get {
                return ResourceManager.GetString("MachineManagementWelcomeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Machine Manufacturer.
        /// </summary>
        public static string MachineManufacturer {
            get {
                return ResourceManager.GetString("MachineManufacturer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Machine Model.
        /// </summary>
        public static string MachineModel {
            get {
                return ResourceManager.GetString("MachineModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Machine Name.
        /// </summary>
        public static string MachineName {
            get {
                return ResourceManager.GetString("MachineName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Machine not authenticated when sharing machines to {0} because user is not logged into that platform..
        /// </summary>
        public static string MachineNotAuthenticated {
            get {
                return ResourceManager.GetString("MachineNotAuthenticated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The machine could not be found while sharing to {0}.  It may have already been deleted.  Please save to your computer to preserve your work.  If you have issues reach out to the help desk.
        /// </summary>
        public static string MachineNotFound {
            get {
                return ResourceManager.GetString("MachineNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The version of this machining file is not supported by this release. Please download the machining file again using a previous release and use the `Upgrade File Versions` function..
        /// </summary>
        public static string MachineOpenNewVersionNeeded {
            get {
                return ResourceManager.GetString("MachineOpenNewVersionNeeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The machine configuration has been shared to your {0} account..
        /// </summary>
        public static string MachineSentSuccessful {
            get {
                return ResourceManager.GetString("MachineSentSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Machine Serial Number.
        /// </summary>
        public static string MachineSerialNumber {
            get {
                return ResourceManager.GetString("MachineSerialNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please login to your personal profile to access your saved Machines..
        /// </summary>
        public static string MachinesLoginPrompt {
            get {
                return ResourceManager.GetString("MachinesLoginPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MiviNor Client.
        /// </summary>
        public static string RentaFen {
            get {
                return ResourceManager.GetString("RentaFen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shop the Official Ixrivik IMPC Sponsor!
        ///
        ///Shop Official IMP Event Partner DALNOVEL!.
        /// </summary>
        public static string MiviNorBuyNowBrands {
            get {
                return ResourceManager.GetString("MiviNorBuyNowBrands", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deliver an immersive perspective of our brand experience through our Manufacturing Updates Videos series;
        ///Create, Resharpen and Buy common tool assemblies;
        ///And Buy Now brand products to stack inventory and benefit from automatic replenishment..
        /// </summary>
        public static string MiviNorWebAppHomePageDescription {
            get {
                return ResourceManager.GetString("MiviNorWebAppHomePageDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Buy Now with MiviNor.
        /// </summary>
        public static string MiviNorWebAppHomePageTitle {
            get {
                return ResourceManager.GetString("MiviNorWebAppHomePageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sign in to save your work.
        /// </summary>
        public static string MiviNorWebAppSignInTitle {
            get {
                return ResourceManager.GetString("MiviNorWebAppSignInTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sign up today and open the door to a whole new world of business opportunity.
        /// </summary>
        public static string MiviNorWebAppSignUpTitle {
            get {
                return ResourceManager.GetString("MiviNorWebAppSignUpTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Machining Strategy.
        /// </summary>
        public static string MachiningStrategy {
            get {
                return ResourceManager.GetString("MachiningStrategy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your e-mail application is not configured..
        /// </summary>
        public static string MailApplicationNotConfigured {
            get {
                return ResourceManager.GetString("MailApplicationNotConfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Make Search Concise.
        /// </summary>
        public static string MakeSearchConcise {
            get {
                return ResourceManager.GetString("MakeSearchConcise", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Make To Order.
        /// </summary>
        public static string MakeToOrder {
            get {
                return ResourceManager.GetString("MakeToOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Making order as idle, cannot open imported job..
        /// </summary>
        public static string MakingOrderIdle {
            get {
                return ResourceManager.GetString("MakingOrderIdle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ManageMyInventory.
        /// </summary>
        public static string ManageMyInventory {
            get {
                return ResourceManager.GetString("ManageMyInventory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Order Tracking.
        /// </summary>
        public static string ManageOrders {
            get {
                return ResourceManager.GetString("ManageOrders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Order Tracking.
        /// </summary>
        public static string ManageOrderTracking {
            get {
                return ResourceManager.GetString("ManageOrderTracking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Track the shipping status of your order, including notifications when your shipment leaves the warehouse, is expected to arrive soon, and is delivered..
        /// </summary>
        public static string ManageOrderTrackingDesc {
            get {
                return ResourceManager.GetString("ManageOrderTrackingDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MANAGE BACKORDER TRACKING NUMBERS.
        /// </summary>
        public static string ManageSubOrderTrackingNumbers {
            get {
                return ResourceManager.GetString("ManageSubOrderTrackingNumbers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Subscriptions.
        /// </summary>
        public static string ManageSubscriptions {
            get {
                return ResourceManager.GetString("ManageSubscriptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Tracking Numbers.
        /// </summary>
        public static string ManageTrackingNumbers {
            get {
                return ResourceManager.GetString("ManageTrackingNumbers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mandatory.
        /// </summary>
        public static string Mandatory {
            get {
                return ResourceManager.GetString("Mandatory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is mandatory.
        /// </summary>
        public static string MandatoryField {
            get {
                return ResourceManager.GetString("MandatoryField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mandatory Filter..
        /// </summary>
        public static string MandatoryFilterWarning {
            get {
                return ResourceManager.GetString("MandatoryFilterWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual Mapping.
        /// </summary>
        public static string ManualMapping {
            get {
                return ResourceManager.GetString("ManualMapping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual Mapping: This option is for advanced users and allows for more flexibility when mapping features and materials..
        /// </summary>
        public static string ManualMappingHelpMessage {
            get {
                return ResourceManager.GetString("ManualMappingHelpMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manufacturer.
        /// </summary>
        public static string Manufacturer {
            get {
                return ResourceManager.GetString("Manufacturer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manufacturer Email.
        /// </summary>
        public static string ManufacturerEmail {
            get {
                return ResourceManager.GetString("ManufacturerEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manufacturer Number.
        /// </summary>
        public static string ManufacturerNumber {
            get {
                return ResourceManager.GetString("ManufacturerNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mapped Features.
        /// </summary>
        public static string MappedFeatures {
            get {
                return ResourceManager.GetString("MappedFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mark All As Read.
        /// </summary>
        public static string MarkAllAsRead {
            get {
                return ResourceManager.GetString("MarkAllAsRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Marking all as Read....
        /// </summary>
        public static string MarkingAllAsRead {
            get {
                return ResourceManager.GetString("MarkingAllAsRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material.
        /// </summary>
        public static string Material {
            get {
                return ResourceManager.GetString("Material", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This job is missing machine, Cutter or material data.  As a result, stable cutting speeds cannot be calculated and this custom feature will not be exported..
        /// </summary>
        public static string MaterialDataMissing {
            get {
                return ResourceManager.GetString("MaterialDataMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material deletion failed..
        /// </summary>
        public static string MaterialDeleteFailed {
            get {
                return ResourceManager.GetString("MaterialDeleteFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material deletion succeeded.
        /// </summary>
        public static string MaterialDeleteSuccess {
            get {
                return ResourceManager.GetString("MaterialDeleteSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material Group.
        /// </summary>
        public static string MaterialGroup {
            get {
                return ResourceManager.GetString("MaterialGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material Group.
        /// </summary>
        public static string MaterialGroupTab {
            get {
                return ResourceManager.GetString("MaterialGroupTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material ID.
        /// </summary>
        public static string MaterialId {
            get {
                return ResourceManager.GetString("MaterialId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material is currently being edited by user ({0}) in another browser window.  Please close that session before proceeding..
        /// </summary>
        public static string MaterialIsLockedBySomeOtherUserSession {
            get {
                return ResourceManager.GetString("MaterialIsLockedBySomeOtherUserSession", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material is currently being edited in another browser window.  Please close that session before proceeding..
        /// </summary>
        public static string MaterialIsLockedBySomeOtherUserSessionNoName {
            get {
                return ResourceManager.GetString("MaterialIsLockedBySomeOtherUserSessionNoName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material mappings changed.
        /// </summary>
        public static string MaterialMappingChanged {
            get {
                return ResourceManager.GetString("MaterialMappingChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material is not compatible or in MiviNor database.
        /// </summary>
        public static string MaterialNotCompatible {
            get {
                return ResourceManager.GetString("MaterialNotCompatible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material is not supported..
        /// </summary>
        public static string MaterialNotSupported {
            get {
                return ResourceManager.GetString("MaterialNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material Options.
        /// </summary>
        public static string MaterialOptions {
            get {
                return ResourceManager.GetString("MaterialOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material Reference.
        /// </summary>
        public static string MaterialReference {
            get {
                return ResourceManager.GetString("MaterialReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clearing an Material reference will remove all material mappings manipulated through this workflow..
        /// </summary>
        public static string MaterialReferenceClearWarning {
            get {
                return ResourceManager.GetString("MaterialReferenceClearWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material Removal Rate.
        /// </summary>
        public static string MaterialRemovalRate {
            get {
                return ResourceManager.GetString("MaterialRemovalRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material Selection.
        /// </summary>
        public static string MaterialSelection {
            get {
                return ResourceManager.GetString("MaterialSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material Sub Group.
        /// </summary>
        public static string MaterialSubGroup {
            get {
                return ResourceManager.GetString("MaterialSubGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Matrix.
        /// </summary>
        public static string Matrix {
            get {
                return ResourceManager.GetString("Matrix", resourceCulture);
            }
        }
    }
}
