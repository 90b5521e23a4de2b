namespace MiviNor.Common.ClientLocalizableResources {
    public partial class Resource {
        
        /// <summary>
        ///   Looks up a localized string similar to Impersonate.
        /// </summary>
        public static string AddItemsToShoppingCartPart1 {
            get {
                return ResourceManager.GetString("AddItemsToShoppingCartPart1", resourceCulture);
            }
        }
        
        public static string AddItemsToShoppingCartPart2 {
            get {
                return ResourceManager.GetString("AddItemsToShoppingCartPart2", resourceCulture);
            }
        }
        
        public static string AddItemsToShoppingCartPart3 {
            get {
                return ResourceManager.GetString("AddItemsToShoppingCartPart3", resourceCulture);
            }
        }
        
        public static string AllStarFilterText {
            get {
                return ResourceManager.GetString("AllStarFilterText", resourceCulture);
            }
        }
        
        public static string AlreadyRegistered {
            get {
                return ResourceManager.GetString("AlreadyRegistered", resourceCulture);
            }
        }
        
        public static string BoringDiameter {
            get {
                return ResourceManager.GetString("BoringDiameter", resourceCulture);
            }
        }
        
        public static string CalculatingFeedsAndSpeeds {
            get {
                return ResourceManager.GetString("CalculatingFeedsAndSpeeds", resourceCulture);
            }
        }
        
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
        
        public static string MachineEfficiencyLabel {
            get {
                return ResourceManager.GetString("MachineEfficiencyLabel", resourceCulture);
            }
        }
        
        public static string MachineMaxPowerLabel {
            get {
                return ResourceManager.GetString("MachineMaxPowerLabel", resourceCulture);
            }
        }
        
        public static string MachineMaxSpeedLabel {
            get {
                return ResourceManager.GetString("MachineMaxSpeedLabel", resourceCulture);
            }
        }
        
        public static string MachineMaxTorqueLabel {
            get {
                return ResourceManager.GetString("MachineMaxTorqueLabel", resourceCulture);
            }
        }
        
        public static string MachineTurretMaxPowerLabel {
            get {
                return ResourceManager.GetString("MachineTurretMaxPowerLabel", resourceCulture);
            }
        }
        
        public static string MachineTurretMaxSpeedLabel {
            get {
                return ResourceManager.GetString("MachineTurretMaxSpeedLabel", resourceCulture);
            }
        }
        
        public static string MachineTurretMaxTorqueLabel {
            get {
                return ResourceManager.GetString("MachineTurretMaxTorqueLabel", resourceCulture);
            }
        }
        
        public static string MachineTurretSpindleMaxSpeedLabel {
            get {
                return ResourceManager.GetString("MachineTurretSpindleMaxSpeedLabel", resourceCulture);
            }
        }
        
        public static string MatrixInstallationPathEmpty {
            get {
                return ResourceManager.GetString("MatrixInstallationPathEmpty", resourceCulture);
            }
        }
        
        public static string MaximumPower {
            get {
                return ResourceManager.GetString("MaximumPower", resourceCulture);
            }
        }
        
        public static string MaximumTorque {
            get {
                return ResourceManager.GetString("MaximumTorque", resourceCulture);
            }
        }
        
        public static string MergeCarts {
            get {
                return ResourceManager.GetString("MergeCarts", resourceCulture);
            }
        }
        
        public static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }
        
        public static string Model {
            get {
                return ResourceManager.GetString("Model", resourceCulture);
            }
        }
        
        public static string ModularDrillTool {
            get {
                return ResourceManager.GetString("ModularDrillTool", resourceCulture);
            }
        }
        
        public static string MultiObsoleteToolConnection {
            get {
                return ResourceManager.GetString("MultiObsoleteToolConnection", resourceCulture);
            }
        }
        
        public static string MyAccount {
            get {
                return ResourceManager.GetString("MyAccount", resourceCulture);
            }
        }
        
        public static string MyMachines {
            get {
                return ResourceManager.GetString("MyMachines", resourceCulture);
            }
        }
        
        public static string MyToolsLibraryCaption {
            get {
                return ResourceManager.GetString("MyToolsLibraryCaption", resourceCulture);
            }
        }
        
        public static string MyWorkholdingDetailCaption {
            get {
                return ResourceManager.GetString("MyWorkholdingDetailCaption", resourceCulture);
            }
        }
        
        public static string MyWorkholdingsCaption {
            get {
                return ResourceManager.GetString("MyWorkholdingsCaption", resourceCulture);
            }
        }
        
        public static string MyWorkshop {
            get {
                return ResourceManager.GetString("MyWorkshop", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NetPrice {
            get {
                return ResourceManager.GetString("NetPrice", resourceCulture);
            }
        }
        
        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        public static string NewCartCaption {
            get {
                return ResourceManager.GetString("NewCartCaption", resourceCulture);
            }
        }
        
        public static string NewContactEmailAddress {
            get {
                return ResourceManager.GetString("NewContactEmailAddress", resourceCulture);
            }
        }
        
        public static string NewFolder {
            get {
                return ResourceManager.GetString("NewFolder", resourceCulture);
            }
        }
        
        public static string NewJob {
            get {
                return ResourceManager.GetString("NewJob", resourceCulture);
            }
        }
        
        public static string NewMachine {
            get {
                return ResourceManager.GetString("NewMachine", resourceCulture);
            }
        }
        
        public static string NewPublisherRequest {
            get {
                return ResourceManager.GetString("NewPublisherRequest", resourceCulture);
            }
        }
        
        public static string NewSoftwareRequest {
            get {
                return ResourceManager.GetString("NewSoftwareRequest", resourceCulture);
            }
        }
        
        public static string NewToolTooltip {
            get {
                return ResourceManager.GetString("NewToolTooltip", resourceCulture);
            }
        }
        
        public static string NewUserRegistrationSuccessMessage {
            get {
                return ResourceManager.GetString("NewUserRegistrationSuccessMessage", resourceCulture);
            }
        }
        
        public static string NewVersionAvailable {
            get {
                return ResourceManager.GetString("NewVersionAvailable", resourceCulture);
            }
        }
        
        public static string NewVersionAvailableForNonAdminUsers {
            get {
                return ResourceManager.GetString("NewVersionAvailableForNonAdminUsers", resourceCulture);
            }
        }
        
        public static string NewVersionRequired {
            get {
                return ResourceManager.GetString("NewVersionRequired", resourceCulture);
            }
        }
        
        public static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string NoAllStarFilterText {
            get {
                return ResourceManager.GetString("NoAllStarFilterText", resourceCulture);
            }
        }
        
        public static string NoDownloads {
            get {
                return ResourceManager.GetString("NoDownloads", resourceCulture);
            }
        }
        
        public static string NoFeedsAndSpeedData {
            get {
                return ResourceManager.GetString("NoFeedsAndSpeedData", resourceCulture);
            }
        }
        
        public static string NoFeedsData {
            get {
                return ResourceManager.GetString("NoFeedsData", resourceCulture);
            }
        }
        
        public static string NoFirstChoiceFilterText {
            get {
                return ResourceManager.GetString("NoFirstChoiceFilterText", resourceCulture);
            }
        }
        
        public static string NoInventoryConfigured {
            get {
                return ResourceManager.GetString("NoInventoryConfigured", resourceCulture);
            }
        }
        
        public static string NoMaterialData {
            get {
                return ResourceManager.GetString("NoMaterialData", resourceCulture);
            }
        }
        
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        public static string NoPreference {
            get {
                return ResourceManager.GetString("NoPreference", resourceCulture);
            }
        }
        
        public static string NoQuantityInformation {
            get {
                return ResourceManager.GetString("NoQuantityInformation", resourceCulture);
            }
        }
        
        public static string NoResults {
            get {
                return ResourceManager.GetString("NoResults", resourceCulture);
            }
        }
        
        public static string NoSpeedsData {
            get {
                return ResourceManager.GetString("NoSpeedsData", resourceCulture);
            }
        }
        
        public static string NotAuthorized {
            get {
                return ResourceManager.GetString("NotAuthorized", resourceCulture);
            }
        }
        
        public static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }
        
        public static string NotAvailableOnTablet {
            get {
                return ResourceManager.GetString("NotAvailableOnTablet", resourceCulture);
            }
        }
        
        public static string NotConnected {
            get {
                return ResourceManager.GetString("NotConnected", resourceCulture);
            }
        }
        
        public static string NotConnectedWithErrorMessage {
            get {
                return ResourceManager.GetString("NotConnectedWithErrorMessage", resourceCulture);
            }
        }
        
        public static string NotCurrentUserFolder {
            get {
                return ResourceManager.GetString("NotCurrentUserFolder", resourceCulture);
            }
        }
        
        public static string NotCurrentUserJob {
            get {
                return ResourceManager.GetString("NotCurrentUserJob", resourceCulture);
            }
        }
        
        public static string NotCurrentUserOrder {
            get {
                return ResourceManager.GetString("NotCurrentUserOrder", resourceCulture);
            }
        }
        
        public static string NotCurrentUsers {
            get {
                return ResourceManager.GetString("NotCurrentUsers", resourceCulture);
            }
        }
        
        public static string Notes {
            get {
                return ResourceManager.GetString("Notes", resourceCulture);
            }
        }
        
        public static string Notifications {
            get {
                return ResourceManager.GetString("Notifications", resourceCulture);
            }
        }
        
        public static string NotifyOfAvailableNotification {
            get {
                return ResourceManager.GetString("NotifyOfAvailableNotification", resourceCulture);
            }
        }
        
        public static string NotNewStatusFilter {
            get {
                return ResourceManager.GetString("NotNewStatusFilter", resourceCulture);
            }
        }
        
        public static string NotVarifiedAccountToolTipDalnovel {
            get {
                return ResourceManager.GetString("NotVarifiedAccountToolTipDalnovel", resourceCulture);
            }
        }
        
        public static string NotVarifiedAccountToolTipJALDETIA {
            get {
                return ResourceManager.GetString("NotVarifiedAccountToolTipJALDETIA", resourceCulture);
            }
        }
        
        public static string NullSession {
            get {
                return ResourceManager.GetString("NullSession", resourceCulture);
            }
        }
        
        public static string ObjectFileSaveDialogFilter {
            get {
                return ResourceManager.GetString("ObjectFileSaveDialogFilter", resourceCulture);
            }
        }
        
        public static string ObsoleteResultFor {
            get {
                return ResourceManager.GetString("ObsoleteResultFor", resourceCulture);
            }
        }
        
        public static string ObsoleteResultsFor {
            get {
                return ResourceManager.GetString("ObsoleteResultsFor", resourceCulture);
            }
        }
        
        public static string ObsoleteToolNoReplacement {
            get {
                return ResourceManager.GetString("ObsoleteToolNoReplacement", resourceCulture);
            }
        }
        
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        public static string OnlyAssemblyRowsCanExport {
            get {
                return ResourceManager.GetString("OnlyAssemblyRowsCanExport", resourceCulture);
            }
        }
        
        public static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        public static string OpenCarts {
            get {
                return ResourceManager.GetString("OpenCarts", resourceCulture);
            }
        }
        
        public static string OpeningCatalogue {
            get {
                return ResourceManager.GetString("OpeningCatalogue", resourceCulture);
            }
        }
        
        public static string OperationResultMessages {
            get {
                return ResourceManager.GetString("OperationResultMessages", resourceCulture);
            }
        }
        
        public static string Or {
            get {
                return ResourceManager.GetString("Or", resourceCulture);
            }
        }
        
        public static string OrderAlreadyLocked {
            get {
                return ResourceManager.GetString("OrderAlreadyLocked", resourceCulture);
            }
        }
        
        public static string OrderAlreadyLockedShowUserName {
            get {
                return ResourceManager.GetString("OrderAlreadyLockedShowUserName", resourceCulture);
            }
        }
        
        public static string OrderCartExported {
            get {
                return ResourceManager.GetString("OrderCartExported", resourceCulture);
            }
        }
        
        public static string OrderCartTransferred {
            get {
                return ResourceManager.GetString("OrderCartTransferred", resourceCulture);
            }
        }
        
        public static string OrderedOn {
            get {
                return ResourceManager.GetString("OrderedOn", resourceCulture);
            }
        }
        
        public static string OrderExportedCart {
            get {
                return ResourceManager.GetString("OrderExportedCart", resourceCulture);
            }
        }
        
        public static string OrderNotShared {
            get {
                return ResourceManager.GetString("OrderNotShared", resourceCulture);
            }
        }
        
        public static string OrderNumber {
            get {
                return ResourceManager.GetString("OrderNumber", resourceCulture);
            }
        }
        
        public static string OrderOpened {
            get {
                return ResourceManager.GetString("OrderOpened", resourceCulture);
            }
        }
        
        public static string OrderQuoteCreated {
            get {
                return ResourceManager.GetString("OrderQuoteCreated", resourceCulture);
            }
        }
        
        public static string OrderQuoteRequested {
            get {
                return ResourceManager.GetString("OrderQuoteRequested", resourceCulture);
            }
        }
        
        public static string OrderSentSuccessful {
            get {
                return ResourceManager.GetString("OrderSentSuccessful", resourceCulture);
            }
        }
        
        public static string OrderSubmitted {
            get {
                return ResourceManager.GetString("OrderSubmitted", resourceCulture);
            }
        }
        
        public static string OrderTransferredCart {
            get {
                return ResourceManager.GetString("OrderTransferredCart", resourceCulture);
            }
        }
        
        public static string Origin {
            get {
                return ResourceManager.GetString("Origin", resourceCulture);
            }
        }
        
        public static string Originated {
            get {
                return ResourceManager.GetString("Originated", resourceCulture);
            }
        }
        
        public static string OtherCartsCaption {
            get {
                return ResourceManager.GetString("OtherCartsCaption", resourceCulture);
            }
        }
        
        public static string OtherInventory {
            get {
                return ResourceManager.GetString("OtherInventory", resourceCulture);
            }
        }
        
        public static string OtherItemsDoNotSupportGA {
            get {
                return ResourceManager.GetString("OtherItemsDoNotSupportGA", resourceCulture);
            }
        }
        
        public static string OtherJobsCaption {
            get {
                return ResourceManager.GetString("OtherJobsCaption", resourceCulture);
            }
        }
        
        public static string OutOfMinMaxRangeFeedsAndSpeedsValue {
            get {
                return ResourceManager.GetString("OutOfMinMaxRangeFeedsAndSpeedsValue", resourceCulture);
            }
        }
        
        public static string OutOfRangeFeedsAndSpeedsParameters {
            get {
                return ResourceManager.GetString("OutOfRangeFeedsAndSpeedsParameters", resourceCulture);
            }
        }
        
        public static string OutputFormat {
            get {
                return ResourceManager.GetString("OutputFormat", resourceCulture);
            }
        }
        
        public static string PACreateBusinessAccount {
            get {
                return ResourceManager.GetString("PACreateBusinessAccount", resourceCulture);
            }
        }
        
        public static string PartNumber {
            get {
                return ResourceManager.GetString("PartNumber", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string PasswordCannotBeEmpty {
            get {
                return ResourceManager.GetString("PasswordCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string PasswordChangeSuccessful {
            get {
                return ResourceManager.GetString("PasswordChangeSuccessful", resourceCulture);
            }
        }
        
        public static string PasswordResetSuccessful {
            get {
                return ResourceManager.GetString("PasswordResetSuccessful", resourceCulture);
            }
        }
        
        public static string PasswordsDonotMatch {
            get {
                return ResourceManager.GetString("PasswordsDonotMatch", resourceCulture);
            }
        }
        
        public static string PatentsPending {
            get {
                return ResourceManager.GetString("PatentsPending", resourceCulture);
            }
        }
        
        public static string PcsToMcsFooterNote {
            get {
                return ResourceManager.GetString("PcsToMcsFooterNote", resourceCulture);
            }
        }
        
        public static string PcsToMcsNote {
            get {
                return ResourceManager.GetString("PcsToMcsNote", resourceCulture);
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
        
        public static string Pending {
            get {
                return ResourceManager.GetString("Pending", resourceCulture);
            }
        }
        
        public static string PilotDrill {
            get {
                return ResourceManager.GetString("PilotDrill", resourceCulture);
            }
        }
        
        public static string PlaceQuote {
            get {
                return ResourceManager.GetString("PlaceQuote", resourceCulture);
            }
        }
        
        public static string PlacedOrders {
            get {
                return ResourceManager.GetString("PlacedOrders", resourceCulture);
            }
        }
        
        public static string PleaseEnterFeatureParameters {
            get {
                return ResourceManager.GetString("PleaseEnterFeatureParameters", resourceCulture);
            }
        }
        
        public static string PleaseEnterQuoteEmailMessage {
            get {
                return ResourceManager.GetString("PleaseEnterQuoteEmailMessage", resourceCulture);
            }
        }
        
        public static string PleaseLogin {
            get {
                return ResourceManager.GetString("PleaseLogin", resourceCulture);
            }
        }
        
        public static string PleaseSelectInitialBrand {
            get {
                return ResourceManager.GetString("PleaseSelectInitialBrand", resourceCulture);
            }
        }
        
        public static string PleaseWait {
            get {
                return ResourceManager.GetString("PleaseWait", resourceCulture);
            }
        }
        
        public static string PlungeFeed {
            get {
                return ResourceManager.GetString("PlungeFeed", resourceCulture);
            }
        }
        
        public static string PostalOrZipCode {
            get {
                return ResourceManager.GetString("PostalOrZipCode", resourceCulture);
            }
        }
        
        public static string PowerOrTorque {
            get {
                return ResourceManager.GetString("PowerOrTorque", resourceCulture);
            }
        }
        
        public static string PreDrill {
            get {
                return ResourceManager.GetString("PreDrill", resourceCulture);
            }
        }
        
        public static string PressContinueToRelogin {
            get {
                return ResourceManager.GetString("PressContinueToRelogin", resourceCulture);
            }
        }
        
        public static string Previous {
            get {
                return ResourceManager.GetString("Previous", resourceCulture);
            }
        }
        
        public static string PriceAndAvailability {
            get {
                return ResourceManager.GetString("PriceAndAvailability", resourceCulture);
            }
        }
        
        public static string ProceedToCheckout {
            get {
                return ResourceManager.GetString("ProceedToCheckout", resourceCulture);
            }
        }
        
        public static string ProductFamily {
            get {
                return ResourceManager.GetString("ProductFamily", resourceCulture);
            }
        }
        
        public static string ProductItemNoDetails {
            get {
                return ResourceManager.GetString("ProductItemNoDetails", resourceCulture);
            }
        }
        
        public static string ProductName {
            get {
                return ResourceManager.GetString("ProductName", resourceCulture);
            }
        }
        
        public static string ProductNotOfSameBrand {
            get {
                return ResourceManager.GetString("ProductNotOfSameBrand", resourceCulture);
            }
        }
        
        public static string ProductObsolete {
            get {
                return ResourceManager.GetString("ProductObsolete", resourceCulture);
            }
        }
        
        public static string ProfileOrTurnFeed {
            get {
                return ResourceManager.GetString("ProfileOrTurnFeed", resourceCulture);
            }
        }
        
        public static string ProjectionLength {
            get {
                return ResourceManager.GetString("ProjectionLength", resourceCulture);
            }
        }
        
        public static string PropertyValueIsInvalid {
            get {
                return ResourceManager.GetString("PropertyValueIsInvalid", resourceCulture);
            }
        }
        
        public static string ProxyAuthenticationRequired {
            get {
                return ResourceManager.GetString("ProxyAuthenticationRequired", resourceCulture);
            }
        }
        
        public static string ProxyAuthRequired {
            get {
                return ResourceManager.GetString("ProxyAuthRequired", resourceCulture);
            }
        }
        
        public static string PurchaseFromDalnovelCenterInfo {
            get {
                return ResourceManager.GetString("PurchaseFromDalnovelCenterInfo", resourceCulture);
            }
        }
        
        public static string PurchaseFromDalnovelDistributorAccountInfo {
            get {
                return ResourceManager.GetString("PurchaseFromDalnovelDistributorAccountInfo", resourceCulture);
            }
        }
        
        public static string PurchaseFromIxrivikSoltetorAccountInfo {
            get {
                return ResourceManager.GetString("PurchaseFromIxrivikSoltetorAccountInfo", resourceCulture);
            }
        }
        
        public static string PurchaseFromKMTDistributorAccountInfo {
            get {
                return ResourceManager.GetString("PurchaseFromKMTDistributorAccountInfo", resourceCulture);
            }
        }
        
        public static string PurchaseOrder {
            get {
                return ResourceManager.GetString("PurchaseOrder", resourceCulture);
            }
        }
        
        public static string PurchaseOrderCannotBeEmpty {
            get {
                return ResourceManager.GetString("PurchaseOrderCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string PurchaseOrderNumber {
            get {
                return ResourceManager.GetString("PurchaseOrderNumber", resourceCulture);
            }
        }
        
        public static string PurchasingAccountCaption {
            get {
                return ResourceManager.GetString("PurchasingAccountCaption", resourceCulture);
            }
        }
        
        public static string Quantity {
            get {
                return ResourceManager.GetString("Quantity", resourceCulture);
            }
        }
        
        public static string QuickSearch {
            get {
                return ResourceManager.GetString("QuickSearch", resourceCulture);
            }
        }
        
        public static string QuickSearchPrompt {
            get {
                return ResourceManager.GetString("QuickSearchPrompt", resourceCulture);
            }
        }
        
        public static string QuickSearchText {
            get {
                return ResourceManager.GetString("QuickSearchText", resourceCulture);
            }
        }
        
        public static string RadialWidthOfCut {
            get {
                return ResourceManager.GetString("RadialWidthOfCut", resourceCulture);
            }
        }
        
        public static string Range {
            get {
                return ResourceManager.GetString("Range", resourceCulture);
            }
        }
        
        public static string Rank {
            get {
                return ResourceManager.GetString("Rank", resourceCulture);
            }
        }
        
        public static string RankingProperties {
            get {
                return ResourceManager.GetString("RankingProperties", resourceCulture);
            }
        }
        
        public static string ReadMessages {
            get {
                return ResourceManager.GetString("ReadMessages", resourceCulture);
            }
        }
        
        public static string RecentBrands {
            get {
                return ResourceManager.GetString("RecentBrands", resourceCulture);
            }
        }
        
        public static string Recommendation {
            get {
                return ResourceManager.GetString("Recommendation", resourceCulture);
            }
        }
        
        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        public static string RefreshingList {
            get {
                return ResourceManager.GetString("RefreshingList", resourceCulture);
            }
        }
        
        public static string RelatedMachineSide {
            get {
                return ResourceManager.GetString("RelatedMachineSide", resourceCulture);
            }
        }
        
        public static string RelatedWorkpieceSide {
            get {
                return ResourceManager.GetString("RelatedWorkpieceSide", resourceCulture);
            }
        }
        
        public static string Rename {
            get {
                return ResourceManager.GetString("Rename", resourceCulture);
            }
        }
        
        public static string ReorderingAssemblies {
            get {
                return ResourceManager.GetString("ReorderingAssemblies", resourceCulture);
            }
        }
        
        public static string ReplacementBreadcrumb {
            get {
                return ResourceManager.GetString("ReplacementBreadcrumb", resourceCulture);
            }
        }
        
        public static string Report3dModelProblemKmtWid {
            get {
                return ResourceManager.GetString("Report3dModelProblemKmtWid", resourceCulture);
            }
        }
        
        public static string ReportProblem {
            get {
                return ResourceManager.GetString("ReportProblem", resourceCulture);
            }
        }
        
        public static string Request3dModel {
            get {
                return ResourceManager.GetString("Request3dModel", resourceCulture);
            }
        }
        
        public static string RequestCustomSolution {
            get {
                return ResourceManager.GetString("RequestCustomSolution", resourceCulture);
            }
        }
        
        public static string RequestCustomSolutionCaption {
            get {
                return ResourceManager.GetString("RequestCustomSolutionCaption", resourceCulture);
            }
        }
        
        public static string RequestCustomTool {
            get {
                return ResourceManager.GetString("RequestCustomTool", resourceCulture);
            }
        }
        
        public static string RequestedQuote {
            get {
                return ResourceManager.GetString("RequestedQuote", resourceCulture);
            }
        }
        
        public static string RequestForQuotebyEmail {
            get {
                return ResourceManager.GetString("RequestForQuotebyEmail", resourceCulture);
            }
        }
        
        public static string RequestingQuote {
            get {
                return ResourceManager.GetString("RequestingQuote", resourceCulture);
            }
        }
        
        public static string RequestNewPublisher {
            get {
                return ResourceManager.GetString("RequestNewPublisher", resourceCulture);
            }
        }
        
        public static string RequestNewSoftware {
            get {
                return ResourceManager.GetString("RequestNewSoftware", resourceCulture);
            }
        }
        
        public static string RequestNewSoftwareEmailBody {
            get {
                return ResourceManager.GetString("RequestNewSoftwareEmailBody", resourceCulture);
            }
        }
        
        public static string RequestPublisherEmailBody {
            get {
                return ResourceManager.GetString("RequestPublisherEmailBody", resourceCulture);
            }
        }
        
        public static string Requests {
            get {
                return ResourceManager.GetString("Requests", resourceCulture);
            }
        }
        
        public static string Result {
            get {
                return ResourceManager.GetString("Result", resourceCulture);
            }
        }
        
        public static string ResultDisplayDialogCaption {
            get {
                return ResourceManager.GetString("ResultDisplayDialogCaption", resourceCulture);
            }
        }
        
        public static string ResultFor {
            get {
                return ResourceManager.GetString("ResultFor", resourceCulture);
            }
        }
        
        public static string ResultsFor {
            get {
                return ResourceManager.GetString("ResultsFor", resourceCulture);
            }
        }
        
        public static string ReturnToAccountSelection {
            get {
                return ResourceManager.GetString("ReturnToAccountSelection", resourceCulture);
            }
        }
        
        public static string ReturnToCartManager {
            get {
                return ResourceManager.GetString("ReturnToCartManager", resourceCulture);
            }
        }
        
        public static string ReturnToFeatureList {
            get {
                return ResourceManager.GetString("ReturnToFeatureList", resourceCulture);
            }
        }
        
        public static string ReturnToJob {
            get {
                return ResourceManager.GetString("ReturnToJob", resourceCulture);
            }
        }
        
        public static string ReturnToMyTools {
            get {
                return ResourceManager.GetString("ReturnToMyTools", resourceCulture);
            }
        }
        
        public static string ReturnToMyWorkholdings {
            get {
                return ResourceManager.GetString("ReturnToMyWorkholdings", resourceCulture);
            }
        }
        
        public static string ReturnToShoppingCart {
            get {
                return ResourceManager.GetString("ReturnToShoppingCart", resourceCulture);
            }
        }
        
        public static string RetypeEmail {
            get {
                return ResourceManager.GetString("RetypeEmail", resourceCulture);
            }
        }
        
        public static string ReviewingTheOrder {
            get {
                return ResourceManager.GetString("ReviewingTheOrder", resourceCulture);
            }
        }
        
        public static string ReviewOrder {
            get {
                return ResourceManager.GetString("ReviewOrder", resourceCulture);
            }
        }
        
        public static string ReviewOurTermsAndPolicy1 {
            get {
                return ResourceManager.GetString("ReviewOurTermsAndPolicy1", resourceCulture);
            }
        }
        
        public static string ReviewOurTermsAndPolicy2 {
            get {
                return ResourceManager.GetString("ReviewOurTermsAndPolicy2", resourceCulture);
            }
        }
        
        public static string ReviewOurTermsAndPolicy3 {
            get {
                return ResourceManager.GetString("ReviewOurTermsAndPolicy3", resourceCulture);
            }
        }
        
        public static string ReviewOurTermsAndPolicy4 {
            get {
                return ResourceManager.GetString("ReviewOurTermsAndPolicy4", resourceCulture);
            }
        }
        
        public static string ReviewOurTermsAndPolicy5 {
            get {
                return ResourceManager.GetString("ReviewOurTermsAndPolicy5", resourceCulture);
            }
        }
        
        public static string ReviewShopingCart {
            get {
                return ResourceManager.GetString("ReviewShopingCart", resourceCulture);
            }
        }
        
        public static string RightView3dType {
            get {
                return ResourceManager.GetString("RightView3dType", resourceCulture);
            }
        }
        
        public static string SaleOffice {
            get {
                return ResourceManager.GetString("SaleOffice", resourceCulture);
            }
        }
        
        public static string SaleOrganization {
            get {
                return ResourceManager.GetString("SaleOrganization", resourceCulture);
            }
        }
        
        public static string SalesOrgNumber {
            get {
                return ResourceManager.GetString("SalesOrgNumber", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SavingAccounts {
            get {
                return ResourceManager.GetString("SavingAccounts", resourceCulture);
            }
        }
        
        public static string SavingInventories {
            get {
                return ResourceManager.GetString("SavingInventories", resourceCulture);
            }
        }
        
        public static string SavingMachine {
            get {
                return ResourceManager.GetString("SavingMachine", resourceCulture);
            }
        }
        
        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        public static string SearchByIndustry {
            get {
                return ResourceManager.GetString("SearchByIndustry", resourceCulture);
            }
        }
        
        public static string SearchByProductFamily {
            get {
                return ResourceManager.GetString("SearchByProductFamily", resourceCulture);
            }
        }
        
        public static string SearchingResults {
            get {
                return ResourceManager.GetString("SearchingResults", resourceCulture);
            }
        }
        
        public static string SearchTools {
            get {
                return ResourceManager.GetString("SearchTools", resourceCulture);
            }
        }
        
        public static string SearchWelcomeDescription {
            get {
                return ResourceManager.GetString("SearchWelcomeDescription", resourceCulture);
            }
        }
        
        public static string SearchWelcomeTitle {
            get {
                return ResourceManager.GetString("SearchWelcomeTitle", resourceCulture);
            }
        }
        
        public static string SearchWithTheToolAdvisor {
            get {
                return ResourceManager.GetString("SearchWithTheToolAdvisor", resourceCulture);
            }
        }
        
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        public static string SelectAssociatedDalnovelCenterID {
            get {
                return ResourceManager.GetString("SelectAssociatedDalnovelCenterID", resourceCulture);
            }
        }
        
        public static string SelectAssociatedSoltetorID {
            get {
                return ResourceManager.GetString("SelectAssociatedSoltetorID", resourceCulture);
            }
        }
        
        public static string SelectComponentSoutionJob {
            get {
                return ResourceManager.GetString("SelectComponentSoutionJob", resourceCulture);
            }
        }
        
        public static string SelectedAssemblies {
            get {
                return ResourceManager.GetString("SelectedAssemblies", resourceCulture);
            }
        }
        
        public static string SelectedAssembliesWithoutSpace {
            get {
                return ResourceManager.GetString("SelectedAssembliesWithoutSpace", resourceCulture);
            }
        }
        
        public static string SelectFileToImport {
            get {
                return ResourceManager.GetString("SelectFileToImport", resourceCulture);
            }
        }
        
        public static string SelectMachiningGroupStrategy {
            get {
                return ResourceManager.GetString("SelectMachiningGroupStrategy", resourceCulture);
            }
        }
        
        public static string SelectMachiningStrategy {
            get {
                return ResourceManager.GetString("SelectMachiningStrategy", resourceCulture);
            }
        }
        
        public static string SelectMatrixInstallPath {
            get {
                return ResourceManager.GetString("SelectMatrixInstallPath", resourceCulture);
            }
        }
        
        public static string SelectPurchasingAccount {
            get {
                return ResourceManager.GetString("SelectPurchasingAccount", resourceCulture);
            }
        }
        
        public static string SelectReportProblemSubject {
            get {
                return ResourceManager.GetString("SelectReportProblemSubject", resourceCulture);
            }
        }
        
        public static string SelectSoldToShipTo {
            get {
                return ResourceManager.GetString("SelectSoldToShipTo", resourceCulture);
            }
        }
        
        public static string SelectYourCheckoutMethod {
            get {
                return ResourceManager.GetString("SelectYourCheckoutMethod", resourceCulture);
            }
        }
        
        public static string SelectYourMachine {
            get {
                return ResourceManager.GetString("SelectYourMachine", resourceCulture);
            }
        }
        
        public static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }
        
        public static string SendAssemblyTo {
            get {
                return ResourceManager.GetString("SendAssemblyTo", resourceCulture);
            }
        }
        
        public static string SendCartTo {
            get {
                return ResourceManager.GetString("SendCartTo", resourceCulture);
            }
        }
        
        public static string SendCopyTo {
            get {
                return ResourceManager.GetString("SendCopyTo", resourceCulture);
            }
        }
        
        public static string SendingInvite {
            get {
                return ResourceManager.GetString("SendingInvite", resourceCulture);
            }
        }
        
        public static string SendingTheProblem {
            get {
                return ResourceManager.GetString("SendingTheProblem", resourceCulture);
            }
        }
        
        public static string SendJobTo {
            get {
                return ResourceManager.GetString("SendJobTo", resourceCulture);
            }
        }
        
        public static string SendJobToDescription {
            get {
                return ResourceManager.GetString("SendJobToDescription", resourceCulture);
            }
        }
        
        public static string SendMachineTo {
            get {
                return ResourceManager.GetString("SendMachineTo", resourceCulture);
            }
        }
        
        public static string SendQuoteFile {
            get {
                return ResourceManager.GetString("SendQuoteFile", resourceCulture);
            }
        }
        
        public static string SendShopingCart {
            get {
                return ResourceManager.GetString("SendShopingCart", resourceCulture);
            }
        }
        
        public static string SendTo {
            get {
                return ResourceManager.GetString("SendTo", resourceCulture);
            }
        }
        
        public static string SendToMultipleRecipientsNotAllowedError {
            get {
                return ResourceManager.GetString("SendToMultipleRecipientsNotAllowedError", resourceCulture);
            }
        }
        
        public static string ServerConnectionError {
            get {
                return ResourceManager.GetString("ServerConnectionError", resourceCulture);
            }
        }
        
        public static string SessionExpiredOrEnded {
            get {
                return ResourceManager.GetString("SessionExpiredOrEnded", resourceCulture);
            }
        }
        
        public static string Shared {
            get {
                return ResourceManager.GetString("Shared", resourceCulture);
            }
        }
        
        public static string ShareWithYourWorkGroup {
            get {
                return ResourceManager.GetString("ShareWithYourWorkGroup", resourceCulture);
            }
        }
        
        public static string SharingOrder {
            get {
                return ResourceManager.GetString("SharingOrder", resourceCulture);
            }
        }
        
        public static string ShimAddedWarning {
            get {
                return ResourceManager.GetString("ShimAddedWarning", resourceCulture);
            }
        }
        
        public static string ShippingOptions {
            get {
                return ResourceManager.GetString("ShippingOptions", resourceCulture);
            }
        }
        
        public static string ShipTo {
            get {
                return ResourceManager.GetString("ShipTo", resourceCulture);
            }
        }
        
        public static string ShipToAddress {
            get {
                return ResourceManager.GetString("ShipToAddress", resourceCulture);
            }
        }
        
        public static string ShipToAddressCannotBeEmpty {
            get {
                return ResourceManager.GetString("ShipToAddressCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string ShoppingCart {
            get {
                return ResourceManager.GetString("ShoppingCart", resourceCulture);
            }
        }
        
        public static string ShoppingCartContainsItemsFromAnotherBrand {
            get {
                return ResourceManager.GetString("ShoppingCartContainsItemsFromAnotherBrand", resourceCulture);
            }
        }
        
        public static string ShoppingCartManagementTitle {
            get {
                return ResourceManager.GetString("ShoppingCartManagementTitle", resourceCulture);
            }
        }
        
        public static string ShoppingOrders {
            get {
                return ResourceManager.GetString("ShoppingOrders", resourceCulture);
            }
        }
        
        public static string ShowAvailability {
            get {
                return ResourceManager.GetString("ShowAvailability", resourceCulture);
            }
        }
        
        public static string SideMilling {
            get {
                return ResourceManager.GetString("SideMilling", resourceCulture);
            }
        }
        
        public static string SignIn {
            get {
                return ResourceManager.GetString("SignIn", resourceCulture);
            }
        }
        
        public static string SignUpForAnAccount {
            get {
                return ResourceManager.GetString("SignUpForAnAccount", resourceCulture);
            }
        }
        
        public static string Slotting {
            get {
                return ResourceManager.GetString("Slotting", resourceCulture);
            }
        }
        
        public static string SmartSearchMandatoryFilterWarning {
            get {
                return ResourceManager.GetString("SmartSearchMandatoryFilterWarning", resourceCulture);
            }
        }
        
        public static string SoldToAccountCannotBeEmpty {
            get {
                return ResourceManager.GetString("SoldToAccountCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string SoldToName {
            get {
                return ResourceManager.GetString("SoldToName", resourceCulture);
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
        
        public static string SomeFailedToAddItemToInventory {
            get {
                return ResourceManager.GetString("SomeFailedToAddItemToInventory", resourceCulture);
            }
        }
        
        public static string SpecialCharNotAllowed {
            get {
                return ResourceManager.GetString("SpecialCharNotAllowed", resourceCulture);
            }
        }
        
        public static string SpecificInvalidEmailAddress {
            get {
                return ResourceManager.GetString("SpecificInvalidEmailAddress", resourceCulture);
            }
        }
        
        public static string SpeedAtMaxPower {
            get {
                return ResourceManager.GetString("SpeedAtMaxPower", resourceCulture);
            }
        }
        
        public static string SpeedDataMissing {
            get {
                return ResourceManager.GetString("SpeedDataMissing", resourceCulture);
            }
        }
        
        public static string Spindle {
            get {
                return ResourceManager.GetString("Spindle", resourceCulture);
            }
        }
        
        public static string SpindleSpeed {
            get {
                return ResourceManager.GetString("SpindleSpeed", resourceCulture);
            }
        }
        
        public static string SplitCarts {
            get {
                return ResourceManager.GetString("SplitCarts", resourceCulture);
            }
        }
        
        public static string SpotDrill {
            get {
                return ResourceManager.GetString("SpotDrill", resourceCulture);
            }
        }
        
        public static string SpotFace {
            get {
                return ResourceManager.GetString("SpotFace", resourceCulture);
            }
        }
        
        public static string Standard {
            get {
                return ResourceManager.GetString("Standard", resourceCulture);
            }
        }
        
        public static string Standards {
            get {
                return ResourceManager.GetString("Standards", resourceCulture);
            }
        }
        
        public static string StartANewOrder {
            get {
                return ResourceManager.GetString("StartANewOrder", resourceCulture);
            }
        }
        
        public static string StartingFeeds {
            get {
                return ResourceManager.GetString("StartingFeeds", resourceCulture);
            }
        }
        
        public static string StartingNewOrder {
            get {
                return ResourceManager.GetString("StartingNewOrder", resourceCulture);
            }
        }
        
        public static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }
        
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        public static string SubGroup {
            get {
                return ResourceManager.GetString("SubGroup", resourceCulture);
            }
        }
        
        public static string SubmittedOrder {
            get {
                return ResourceManager.GetString("SubmittedOrder", resourceCulture);
            }
        }
        
        public static string SubmitTheOrder {
            get {
                return ResourceManager.GetString("SubmitTheOrder", resourceCulture);
            }
        }
        
        public static string SubmittingTheOrder {
            get {
                return ResourceManager.GetString("SubmittingTheOrder", resourceCulture);
            }
        }
        
        public static string SubscriptionEndDateUnknown {
            get {
                return ResourceManager.GetString("SubscriptionEndDateUnknown", resourceCulture);
            }
        }
        
        public static string Suggestions {
            get {
                return ResourceManager.GetString("Suggestions", resourceCulture);
            }
        }
        
        public static string SupportMessage {
            get {
                return ResourceManager.GetString("SupportMessage", resourceCulture);
            }
        }
        
        public static string SwitchTo {
            get {
                return ResourceManager.GetString("SwitchTo", resourceCulture);
            }
        }
        
        public static string SyncFromToolBoss {
            get {
                return ResourceManager.GetString("SyncFromToolBoss", resourceCulture);
            }
        }
        
        public static string SyncFromToolBossMessage {
            get {
                return ResourceManager.GetString("SyncFromToolBossMessage", resourceCulture);
            }
        }
        
        public static string TapAndHoldToDisplayCellDescription {
            get {
                return ResourceManager.GetString("TapAndHoldToDisplayCellDescription", resourceCulture);
            }
        }
        
        public static string TechnicalInformation {
            get {
                return ResourceManager.GetString("TechnicalInformation", resourceCulture);
            }
        }
        
        public static string TemplateJobLeaveWarning {
            get {
                return ResourceManager.GetString("TemplateJobLeaveWarning", resourceCulture);
            }
        }
        
        public static string ThreadTapDesigner {
            get {
                return ResourceManager.GetString("ThreadTapDesigner", resourceCulture);
            }
        }
        
        public static string ThreadTapDesignerDescription {
            get {
                return ResourceManager.GetString("ThreadTapDesignerDescription", resourceCulture);
            }
        }
        
        public static string TilesView {
            get {
                return ResourceManager.GetString("TilesView", resourceCulture);
            }
        }
        
        public static string ToolAdvisor {
            get {
                return ResourceManager.GetString("ToolAdvisor", resourceCulture);
            }
        }
        
        public static string ToolAdvisorWelcomeDescription {
            get {
                return ResourceManager.GetString("ToolAdvisorWelcomeDescription", resourceCulture);
            }
        }
        
        public static string ToolAlreadyLocked {
            get {
                return ResourceManager.GetString("ToolAlreadyLocked", resourceCulture);
            }
        }
        
        public static string ToolAlreadyLockedShowUserName {
            get {
                return ResourceManager.GetString("ToolAlreadyLockedShowUserName", resourceCulture);
            }
        }
        
        public static string ToolAssembliesHeader {
            get {
                return ResourceManager.GetString("ToolAssembliesHeader", resourceCulture);
            }
        }
        
        public static string ToolAssembly {
            get {
                return ResourceManager.GetString("ToolAssembly", resourceCulture);
            }
        }
        
        public static string ToolAssemblyDetailCaption {
            get {
                return ResourceManager.GetString("ToolAssemblyDetailCaption", resourceCulture);
            }
        }
        
        public static string ToolAssemblyUnavailable {
            get {
                return ResourceManager.GetString("ToolAssemblyUnavailable", resourceCulture);
            }
        }
        
        public static string ToolBOSS {
            get {
                return ResourceManager.GetString("ToolBOSS", resourceCulture);
            }
        }
        
        public static string ToolItemObsolete {
            get {
                return ResourceManager.GetString("ToolItemObsolete", resourceCulture);
            }
        }
        
        public static string ToolItemsByRank {
            get {
                return ResourceManager.GetString("ToolItemsByRank", resourceCulture);
            }
        }
        
        public static string ToolItemsIndividual {
            get {
                return ResourceManager.GetString("ToolItemsIndividual", resourceCulture);
            }
        }
        
        public static string ToolItemUnavailable {
            get {
                return ResourceManager.GetString("ToolItemUnavailable", resourceCulture);
            }
        }
        
        public static string ToolList {
            get {
                return ResourceManager.GetString("ToolList", resourceCulture);
            }
        }
        
        public static string ToolManufacturer {
            get {
                return ResourceManager.GetString("ToolManufacturer", resourceCulture);
            }
        }
        
        public static string ToolManufacturerWelcomePageDescription {
            get {
                return ResourceManager.GetString("ToolManufacturerWelcomePageDescription", resourceCulture);
            }
        }
        
        public static string ToolNotShared {
            get {
                return ResourceManager.GetString("ToolNotShared", resourceCulture);
            }
        }
        
        public static string ToolOpenNewVersionNeeded {
            get {
                return ResourceManager.GetString("ToolOpenNewVersionNeeded", resourceCulture);
            }
        }
        
        public static string ToolOpenNewVersionNeededDevelopment {
            get {
                return ResourceManager.GetString("ToolOpenNewVersionNeededDevelopment", resourceCulture);
            }
        }
        
        public static string Tools {
            get {
                return ResourceManager.GetString("Tools", resourceCulture);
            }
        }
        
        public static string ToolSelectorBuild {
            get {
                return ResourceManager.GetString("ToolSelectorBuild", resourceCulture);
            }
        }
        
        public static string ToolSelectorVersion {
            get {
                return ResourceManager.GetString("ToolSelectorVersion", resourceCulture);
            }
        }
        
        public static string ToolTipBack {
            get {
                return ResourceManager.GetString("ToolTipBack", resourceCulture);
            }
        }
        
        public static string TopView3dType {
            get {
                return ResourceManager.GetString("TopView3dType", resourceCulture);
            }
        }
        
        public static string TotalPrice {
            get {
                return ResourceManager.GetString("TotalPrice", resourceCulture);
            }
        }
        
        public static string TotalQuantity {
            get {
                return ResourceManager.GetString("TotalQuantity", resourceCulture);
            }
        }
        
        public static string Transfer {
            get {
                return ResourceManager.GetString("Transfer", resourceCulture);
            }
        }
        
        public static string TransferOrdersToMultipleUsersError {
            get {
                return ResourceManager.GetString("TransferOrdersToMultipleUsersError", resourceCulture);
            }
        }
        
        public static string TryDifferentWords {
            get {
                return ResourceManager.GetString("TryDifferentWords", resourceCulture);
            }
        }
        
        public static string TurningAvoidCombinations {
            get {
                return ResourceManager.GetString("TurningAvoidCombinations", resourceCulture);
            }
        }
        
        public static string TurningTool {
            get {
                return ResourceManager.GetString("TurningTool", resourceCulture);
            }
        }
        
        public static string TurretSpindle {
            get {
                return ResourceManager.GetString("TurretSpindle", resourceCulture);
            }
        }
        
        public static string TurretToolSpindle {
            get {
                return ResourceManager.GetString("TurretToolSpindle", resourceCulture);
            }
        }
        
        public static string UnableToConnectToAnyOfTheseServers {
            get {
                return ResourceManager.GetString("UnableToConnectToAnyOfTheseServers", resourceCulture);
            }
        }
        
        public static string UnableToConnectWithinSecsToAnyOfTheseServers {
            get {
                return ResourceManager.GetString("UnableToConnectWithinSecsToAnyOfTheseServers", resourceCulture);
            }
        }
        
        public static string UnableToEstablishServerConnection {
            get {
                return ResourceManager.GetString("UnableToEstablishServerConnection", resourceCulture);
            }
        }
        
        public static string UnableToEstablishServerConnectionNameResolutionFail {
            get {
                return ResourceManager.GetString("UnableToEstablishServerConnectionNameResolutionFail", resourceCulture);
            }
        }
        
        public static string UnableToEstablishServerConnectionNoNetwork {
            get {
                return ResourceManager.GetString("UnableToEstablishServerConnectionNoNetwork", resourceCulture);
            }
        }
        
        public static string UnableToEstablishServerConnectionNotFound {
            get {
                return ResourceManager.GetString("UnableToEstablishServerConnectionNotFound", resourceCulture);
            }
        }
        
        public static string UnableToEstablishServerConnectionTimeout {
            get {
                return ResourceManager.GetString("UnableToEstablishServerConnectionTimeout", resourceCulture);
            }
        }
        
        public static string UnableToRetrieveRankingInputParameters {
            get {
                return ResourceManager.GetString("UnableToRetrieveRankingInputParameters", resourceCulture);
            }
        }
        
        public static string UnitInch {
            get {
                return ResourceManager.GetString("UnitInch", resourceCulture);
            }
        }
        
        public static string UnitMetric {
            get {
                return ResourceManager.GetString("UnitMetric", resourceCulture);
            }
        }
        
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        public static string UnknownError {
            get {
                return ResourceManager.GetString("UnknownError", resourceCulture);
            }
        }
        
        public static string UnknownMachineGroup {
            get {
                return ResourceManager.GetString("UnknownMachineGroup", resourceCulture);
            }
        }
        
        public static string UnknownWorkpieceGroup {
            get {
                return ResourceManager.GetString("UnknownWorkpieceGroup", resourceCulture);
            }
        }
        
        public static string UnreadMessages {
            get {
                return ResourceManager.GetString("UnreadMessages", resourceCulture);
            }
        }
        
        public static string UnShareNotAllowed {
            get {
                return ResourceManager.GetString("UnShareNotAllowed", resourceCulture);
            }
        }
        
        public static string UnsharingOrder {
            get {
                return ResourceManager.GetString("UnsharingOrder", resourceCulture);
            }
        }
        
        public static string UpdatePAndA {
            get {
                return ResourceManager.GetString("UpdatePAndA", resourceCulture);
            }
        }
        
        public static string UpdateRequired {
            get {
                return ResourceManager.GetString("UpdateRequired", resourceCulture);
            }
        }
        
        public static string UpdatingItem {
            get {
                return ResourceManager.GetString("UpdatingItem", resourceCulture);
            }
        }
        
        public static string UpdatingPAndA {
            get {
                return ResourceManager.GetString("UpdatingPAndA", resourceCulture);
            }
        }
        
        public static string UpdatingQuantity {
            get {
                return ResourceManager.GetString("UpdatingQuantity", resourceCulture);
            }
        }
        
        public static string UpdatingQuantityAndPricing {
            get {
                return ResourceManager.GetString("UpdatingQuantityAndPricing", resourceCulture);
            }
        }
        
        public static string UploadProfilePhoto {
            get {
                return ResourceManager.GetString("UploadProfilePhoto", resourceCulture);
            }
        }
        
        public static string UseAsMyDefaultAccount {
            get {
                return ResourceManager.GetString("UseAsMyDefaultAccount", resourceCulture);
            }
        }
        
        public static string Used {
            get {
                return ResourceManager.GetString("Used", resourceCulture);
            }
        }
        
        public static string UserAccount {
            get {
                return ResourceManager.GetString("UserAccount", resourceCulture);
            }
        }
        
        public static string UserAlreadyMemberOfWorkgroup {
            get {
                return ResourceManager.GetString("UserAlreadyMemberOfWorkgroup", resourceCulture);
            }
        }
        
        public static string UserContactsExceedLimitMessage {
            get {
                return ResourceManager.GetString("UserContactsExceedLimitMessage", resourceCulture);
            }
        }
        
        public static string UserID {
            get {
                return ResourceManager.GetString("UserID", resourceCulture);
            }
        }
        
        public static string UserIDcannotBeEmpty {
            get {
                return ResourceManager.GetString("UserIDcannotBeEmpty", resourceCulture);
            }
        }
        
        public static string UserInfoValidationSuccessMessage {
            get {
                return ResourceManager.GetString("UserInfoValidationSuccessMessage", resourceCulture);
            }
        }
        
        public static string UserInviteSentMessage {
            get {
                return ResourceManager.GetString("UserInviteSentMessage", resourceCulture);
            }
        }
        
        public static string UserInviteSentTitle {
            get {
                return ResourceManager.GetString("UserInviteSentTitle", resourceCulture);
            }
        }
        
        public static string UserName {
            get {
                return ResourceManager.GetString("UserName", resourceCulture);
            }
        }
        
        public static string UserNotFound {
            get {
                return ResourceManager.GetString("UserNotFound", resourceCulture);
            }
        }
        
        public static string UserNotFoundErrorMsg {
            get {
                return ResourceManager.GetString("UserNotFoundErrorMsg", resourceCulture);
            }
        }
        
        public static string UserNotFoundToResetPassword {
            get {
                return ResourceManager.GetString("UserNotFoundToResetPassword", resourceCulture);
            }
        }
        
        public static string UserNotInWorkgroup {
            get {
                return ResourceManager.GetString("UserNotInWorkgroup", resourceCulture);
            }
        }
        
        public static string UserNotRegistered {
            get {
                return ResourceManager.GetString("UserNotRegistered", resourceCulture);
            }
        }
        
        public static string Users {
            get {
                return ResourceManager.GetString("Users", resourceCulture);
            }
        }
        
        public static string UsingMaximumSpindleSpeed {
            get {
                return ResourceManager.GetString("UsingMaximumSpindleSpeed", resourceCulture);
            }
        }
        
        public static string Validate {
            get {
                return ResourceManager.GetString("Validate", resourceCulture);
            }
        }
        
        public static string ValidatingInventory {
            get {
                return ResourceManager.GetString("ValidatingInventory", resourceCulture);
            }
        }
        
        public static string ValidatingPurchasingAccount {
            get {
                return ResourceManager.GetString("ValidatingPurchasingAccount", resourceCulture);
            }
        }
        
        public static string VersionHasExpired {
            get {
                return ResourceManager.GetString("VersionHasExpired", resourceCulture);
            }
        }
        
        public static string VersionWillExpireInXDays {
            get {
                return ResourceManager.GetString("VersionWillExpireInXDays", resourceCulture);
            }
        }
        
        public static string VersionWillExpireToday {
            get {
                return ResourceManager.GetString("VersionWillExpireToday", resourceCulture);
            }
        }
        
        public static string ViewAlternateChoices {
            get {
                return ResourceManager.GetString("ViewAlternateChoices", resourceCulture);
            }
        }
        
        public static string Viewer3D {
            get {
                return ResourceManager.GetString("Viewer3D", resourceCulture);
            }
        }
        
        public static string ViewWithColon {
            get {
                return ResourceManager.GetString("ViewWithColon", resourceCulture);
            }
        }
        
        public static string VoucherCode {
            get {
                return ResourceManager.GetString("VoucherCode", resourceCulture);
            }
        }
        
        public static string WaitMessageFor3DViewer {
            get {
                return ResourceManager.GetString("WaitMessageFor3DViewer", resourceCulture);
            }
        }
        
        public static string WaitMessageWhileRankingTheSelection {
            get {
                return ResourceManager.GetString("WaitMessageWhileRankingTheSelection", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        public static string WeakPassword {
            get {
                return ResourceManager.GetString("WeakPassword", resourceCulture);
            }
        }
        
        public static string WebAppAvailable {
            get {
                return ResourceManager.GetString("WebAppAvailable", resourceCulture);
            }
        }
        
        public static string Welcome {
            get {
                return ResourceManager.GetString("Welcome", resourceCulture);
            }
        }
        
        public static string WhereToFindCustmerAccountInfo {
            get {
                return ResourceManager.GetString("WhereToFindCustmerAccountInfo", resourceCulture);
            }
        }
        
        public static string WithYourWorkGroup {
            get {
                return ResourceManager.GetString("WithYourWorkGroup", resourceCulture);
            }
        }
        
        public static string Workgroup {
            get {
                return ResourceManager.GetString("Workgroup", resourceCulture);
            }
        }
        
        public static string WorkholdingList {
            get {
                return ResourceManager.GetString("WorkholdingList", resourceCulture);
            }
        }
        
        public static string WorkpieceDiameterD {
            get {
                return ResourceManager.GetString("WorkpieceDiameterD", resourceCulture);
            }
        }
        
        public static string WorkpieceMaterials {
            get {
                return ResourceManager.GetString("WorkpieceMaterials", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        public static string YourEmail {
            get {
                return ResourceManager.GetString("YourEmail", resourceCulture);
            }
        }
        
        public static string ZipCode {
            get {
                return ResourceManager.GetString("ZipCode", resourceCulture);
            }
        }
    }
}
