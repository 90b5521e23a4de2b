namespace MiviNor.Common.ClientLocalizableResources {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MiviNor.Common.ClientLocalizableResources.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AboutMessage {
            get {
                return ResourceManager.GetString("AboutMessage", resourceCulture);
            }
        }
        
        public static string AboutToolSelector {
            get {
                return ResourceManager.GetString("AboutToolSelector", resourceCulture);
            }
        }
        
        public static string AboutToolSelectorMenuTitle {
            get {
                return ResourceManager.GetString("AboutToolSelectorMenuTitle", resourceCulture);
            }
        }
        
        public static string AboutWarning {
            get {
                return ResourceManager.GetString("AboutWarning", resourceCulture);
            }
        }
        
        public static string Accept {
            get {
                return ResourceManager.GetString("Accept", resourceCulture);
            }
        }
        
        public static string AccountNotAuthorized {
            get {
                return ResourceManager.GetString("AccountNotAuthorized", resourceCulture);
            }
        }
        
        public static string AccountSelection {
            get {
                return ResourceManager.GetString("AccountSelection", resourceCulture);
            }
        }
        
        public static string AddAdditionalItem {
            get {
                return ResourceManager.GetString("AddAdditionalItem", resourceCulture);
            }
        }
        
        public static string AddAdditionalItems {
            get {
                return ResourceManager.GetString("AddAdditionalItems", resourceCulture);
            }
        }
        
        public static string AddAssemblyToCurrentJob {
            get {
                return ResourceManager.GetString("AddAssemblyToCurrentJob", resourceCulture);
            }
        }
        
        public static string AddContact {
            get {
                return ResourceManager.GetString("AddContact", resourceCulture);
            }
        }
        
        public static string AddedItemsToInventory {
            get {
                return ResourceManager.GetString("AddedItemsToInventory", resourceCulture);
            }
        }
        
        public static string AddedItemToCart {
            get {
                return ResourceManager.GetString("AddedItemToCart", resourceCulture);
            }
        }
        
        public static string AddedTo {
            get {
                return ResourceManager.GetString("AddedTo", resourceCulture);
            }
        }
        
        public static string AddedToCurrentJobMessage {
            get {
                return ResourceManager.GetString("AddedToCurrentJobMessage", resourceCulture);
            }
        }
        
        public static string AddedToNewJobMessage {
            get {
                return ResourceManager.GetString("AddedToNewJobMessage", resourceCulture);
            }
        }
        
        public static string AddedToOtherJobMessage {
            get {
                return ResourceManager.GetString("AddedToOtherJobMessage", resourceCulture);
            }
        }
        
        public static string AddingInventoryItem {
            get {
                return ResourceManager.GetString("AddingInventoryItem", resourceCulture);
            }
        }
        
        public static string AddingItemsToInventory {
            get {
                return ResourceManager.GetString("AddingItemsToInventory", resourceCulture);
            }
        }
        
        public static string AddingItemsToJob {
            get {
                return ResourceManager.GetString("AddingItemsToJob", resourceCulture);
            }
        }
        
        public static string AddingItemsToLibrary {
            get {
                return ResourceManager.GetString("AddingItemsToLibrary", resourceCulture);
            }
        }
        
        public static string AddingItemToAssembly {
            get {
                return ResourceManager.GetString("AddingItemToAssembly", resourceCulture);
            }
        }
        
        public static string AddingItemToCart {
            get {
                return ResourceManager.GetString("AddingItemToCart", resourceCulture);
            }
        }
        
        public static string AddInventoryItem {
            get {
                return ResourceManager.GetString("AddInventoryItem", resourceCulture);
            }
        }
        
        public static string AddItemToCart {
            get {
                return ResourceManager.GetString("AddItemToCart", resourceCulture);
            }
        }
        
        public static string AddItemToOtherOrdersCaption {
            get {
                return ResourceManager.GetString("AddItemToOtherOrdersCaption", resourceCulture);
            }
        }
        
        public static string AddItemToOtherOrderUserMessage {
            get {
                return ResourceManager.GetString("AddItemToOtherOrderUserMessage", resourceCulture);
            }
        }
        
        public static string AdditionalDocuments {
            get {
                return ResourceManager.GetString("AdditionalDocuments", resourceCulture);
            }
        }
        
        public static string AdditionalItems {
            get {
                return ResourceManager.GetString("AdditionalItems", resourceCulture);
            }
        }
        
        public static string AddNewContact {
            get {
                return ResourceManager.GetString("AddNewContact", resourceCulture);
            }
        }
        
        public static string AddNewInventorySystem {
            get {
                return ResourceManager.GetString("AddNewInventorySystem", resourceCulture);
            }
        }
        
        public static string AddNewMachine {
            get {
                return ResourceManager.GetString("AddNewMachine", resourceCulture);
            }
        }
        
        public static string AddNewPurchasingAccount {
            get {
                return ResourceManager.GetString("AddNewPurchasingAccount", resourceCulture);
            }
        }
        
        public static string AddOrderItem {
            get {
                return ResourceManager.GetString("AddOrderItem", resourceCulture);
            }
        }
        
        public static string Address {
            get {
                return ResourceManager.GetString("Address", resourceCulture);
            }
        }
        
        public static string AddSelectedToolsToJob {
            get {
                return ResourceManager.GetString("AddSelectedToolsToJob", resourceCulture);
            }
        }
        
        public static string AddSpindle {
            get {
                return ResourceManager.GetString("AddSpindle", resourceCulture);
            }
        }
        
        public static string AddTemplateJobToUsersJobWarning {
            get {
                return ResourceManager.GetString("AddTemplateJobToUsersJobWarning", resourceCulture);
            }
        }
        
        public static string AddTo {
            get {
                return ResourceManager.GetString("AddTo", resourceCulture);
            }
        }
        
        public static string AddToInventory {
            get {
                return ResourceManager.GetString("AddToInventory", resourceCulture);
            }
        }
        
        public static string AddToToolAssembly {
            get {
                return ResourceManager.GetString("AddToToolAssembly", resourceCulture);
            }
        }
        
        public static string Advanced {
            get {
                return ResourceManager.GetString("Advanced", resourceCulture);
            }
        }
        
        public static string AllAssembliesCopyFailed {
            get {
                return ResourceManager.GetString("AllAssembliesCopyFailed", resourceCulture);
            }
        }
        
        public static string AllFailedToAddItemToInventory {
            get {
                return ResourceManager.GetString("AllFailedToAddItemToInventory", resourceCulture);
            }
        }
        
        public static string AlternateChoice {
            get {
                return ResourceManager.GetString("AlternateChoice", resourceCulture);
            }
        }
        
        public static string Application {
            get {
                return ResourceManager.GetString("Application", resourceCulture);
            }
        }
        
        public static string ApplicationCopyrightMessage {
            get {
                return ResourceManager.GetString("ApplicationCopyrightMessage", resourceCulture);
            }
        }
        
        public static string ApplyFilter {
            get {
                return ResourceManager.GetString("ApplyFilter", resourceCulture);
            }
        }
        
        public static string AreYouSureComponentDelete {
            get {
                return ResourceManager.GetString("AreYouSureComponentDelete", resourceCulture);
            }
        }
        
        public static string AreYouSureContactDelete {
            get {
                return ResourceManager.GetString("AreYouSureContactDelete", resourceCulture);
            }
        }
        
        public static string AreYouSureDeleteInventoryItems {
            get {
                return ResourceManager.GetString("AreYouSureDeleteInventoryItems", resourceCulture);
            }
        }
        
        public static string AreYouSureDeleteInventorySystemConfiguration {
            get {
                return ResourceManager.GetString("AreYouSureDeleteInventorySystemConfiguration", resourceCulture);
            }
        }
        
        public static string AreYouSureOfDeletePurchasingAccount {
            get {
                return ResourceManager.GetString("AreYouSureOfDeletePurchasingAccount", resourceCulture);
            }
        }
        
        public static string Assemblies {
            get {
                return ResourceManager.GetString("Assemblies", resourceCulture);
            }
        }
        
        public static string AssemblyCopiedSuccessful {
            get {
                return ResourceManager.GetString("AssemblyCopiedSuccessful", resourceCulture);
            }
        }
        
        public static string AssemblyCopyFailed {
            get {
                return ResourceManager.GetString("AssemblyCopyFailed", resourceCulture);
            }
        }
        
        public static string AssemblyIncomplete {
            get {
                return ResourceManager.GetString("AssemblyIncomplete", resourceCulture);
            }
        }
        
        public static string AssemblyName {
            get {
                return ResourceManager.GetString("AssemblyName", resourceCulture);
            }
        }
        
        public static string AssemblyRemoved {
            get {
                return ResourceManager.GetString("AssemblyRemoved", resourceCulture);
            }
        }
        
        public static string AssemblyRestrictedFromExport {
            get {
                return ResourceManager.GetString("AssemblyRestrictedFromExport", resourceCulture);
            }
        }
        
        public static string AsteriskRemark {
            get {
                return ResourceManager.GetString("AsteriskRemark", resourceCulture);
            }
        }
        
        public static string Author {
            get {
                return ResourceManager.GetString("Author", resourceCulture);
            }
        }
        
        public static string AvailabilityHeader {
            get {
                return ResourceManager.GetString("AvailabilityHeader", resourceCulture);
            }
        }
        
        public static string Available {
            get {
                return ResourceManager.GetString("Available", resourceCulture);
            }
        }
        
        public static string AvailableOn {
            get {
                return ResourceManager.GetString("AvailableOn", resourceCulture);
            }
        }
        
        public static string AxialDepthOfCut {
            get {
                return ResourceManager.GetString("AxialDepthOfCut", resourceCulture);
            }
        }
        
        public static string BackView3dType {
            get {
                return ResourceManager.GetString("BackView3dType", resourceCulture);
            }
        }
        
        public static string BestFitToolTip {
            get {
                return ResourceManager.GetString("BestFitToolTip", resourceCulture);
            }
        }
        
        public static string BestSequence {
            get {
                return ResourceManager.GetString("BestSequence", resourceCulture);
            }
        }
        
        public static string BlockedByProxyErrorFormat {
            get {
                return ResourceManager.GetString("BlockedByProxyErrorFormat", resourceCulture);
            }
        }
        
        public static string BottomView3dType {
            get {
                return ResourceManager.GetString("BottomView3dType", resourceCulture);
            }
        }
        
        public static string Brand {
            get {
                return ResourceManager.GetString("Brand", resourceCulture);
            }
        }
        
        public static string BrandedTechnicalTutorialVideos {
            get {
                return ResourceManager.GetString("BrandedTechnicalTutorialVideos", resourceCulture);
            }
        }
        
        public static string CalculatedValues {
            get {
                return ResourceManager.GetString("CalculatedValues", resourceCulture);
            }
        }
        
        public static string CalculatingFilters {
            get {
                return ResourceManager.GetString("CalculatingFilters", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string CancelCurrentAssembly {
            get {
                return ResourceManager.GetString("CancelCurrentAssembly", resourceCulture);
            }
        }
        
        public static string CannotAddMoreItemsToShoppingCart {
            get {
                return ResourceManager.GetString("CannotAddMoreItemsToShoppingCart", resourceCulture);
            }
        }
        
        public static string CannotConnectToServer {
            get {
                return ResourceManager.GetString("CannotConnectToServer", resourceCulture);
            }
        }
        
        public static string CannotOpenSession {
            get {
                return ResourceManager.GetString("CannotOpenSession", resourceCulture);
            }
        }
        
        public static string CaplTechnicalTutorialVideos {
            get {
                return ResourceManager.GetString("CaplTechnicalTutorialVideos", resourceCulture);
            }
        }
        
        public static string CarrierAccountNumber {
            get {
                return ResourceManager.GetString("CarrierAccountNumber", resourceCulture);
            }
        }
        
        public static string CarrierShippingOptions {
            get {
                return ResourceManager.GetString("CarrierShippingOptions", resourceCulture);
            }
        }
        
        public static string Cart {
            get {
                return ResourceManager.GetString("Cart", resourceCulture);
            }
        }
        
        public static string CartNotFound {
            get {
                return ResourceManager.GetString("CartNotFound", resourceCulture);
            }
        }
        
        public static string CartQuotes {
            get {
                return ResourceManager.GetString("CartQuotes", resourceCulture);
            }
        }
        
        public static string CatalogNotLoadedWarning {
            get {
                return ResourceManager.GetString("CatalogNotLoadedWarning", resourceCulture);
            }
        }
        
        public static string CatalogNumber {
            get {
                return ResourceManager.GetString("CatalogNumber", resourceCulture);
            }
        }
        
        public static string ChangeEmailAddress {
            get {
                return ResourceManager.GetString("ChangeEmailAddress", resourceCulture);
            }
        }
        
        public static string ChangePassword {
            get {
                return ResourceManager.GetString("ChangePassword", resourceCulture);
            }
        }
        
        public static string ChatWithLiveAgent {
            get {
                return ResourceManager.GetString("ChatWithLiveAgent", resourceCulture);
            }
        }
        
        public static string CheckAvailability {
            get {
                return ResourceManager.GetString("CheckAvailability", resourceCulture);
            }
        }
        
        public static string CheckAvailabilityNotSupportedAsNotPresentInCatalog {
            get {
                return ResourceManager.GetString("CheckAvailabilityNotSupportedAsNotPresentInCatalog", resourceCulture);
            }
        }
        
        public static string CheckAvailabilityNotSupportedOrObsoleteProductForSelectedProducts {
            get {
                return ResourceManager.GetString("CheckAvailabilityNotSupportedOrObsoleteProductForSelectedProducts", resourceCulture);
            }
        }
        
        public static string CheckingGlobalAvailability {
            get {
                return ResourceManager.GetString("CheckingGlobalAvailability", resourceCulture);
            }
        }
        
        public static string CheckingLocalAvailability {
            get {
                return ResourceManager.GetString("CheckingLocalAvailability", resourceCulture);
            }
        }
        
        public static string Checkout {
            get {
                return ResourceManager.GetString("Checkout", resourceCulture);
            }
        }
        
        public static string CheckoutMethod {
            get {
                return ResourceManager.GetString("CheckoutMethod", resourceCulture);
            }
        }
        
        public static string CheckSpelling {
            get {
                return ResourceManager.GetString("CheckSpelling", resourceCulture);
            }
        }
        
        public static string ChooseGrade {
            get {
                return ResourceManager.GetString("ChooseGrade", resourceCulture);
            }
        }
        
        public static string ChooseYourManufacturer {
            get {
                return ResourceManager.GetString("ChooseYourManufacturer", resourceCulture);
            }
        }
        
        public static string City {
            get {
                return ResourceManager.GetString("City", resourceCulture);
            }
        }
        
        public static string ClampingGripLengthInfoMessage {
            get {
                return ResourceManager.GetString("ClampingGripLengthInfoMessage", resourceCulture);
            }
        }
        
        public static string ClampingLength {
            get {
                return ResourceManager.GetString("ClampingLength", resourceCulture);
            }
        }
        
        public static string ClampingOutOfGripLengthWarning {
            get {
                return ResourceManager.GetString("ClampingOutOfGripLengthWarning", resourceCulture);
            }
        }
        
        public static string ClassificationWizard {
            get {
                return ResourceManager.GetString("ClassificationWizard", resourceCulture);
            }
        }
        
        public static string ClassificationWizardHelpMessage {
            get {
                return ResourceManager.GetString("ClassificationWizardHelpMessage", resourceCulture);
            }
        }
        
        public static string ClearFilters {
            get {
                return ResourceManager.GetString("ClearFilters", resourceCulture);
            }
        }
        
        public static string ClickHereForDetails {
            get {
                return ResourceManager.GetString("ClickHereForDetails", resourceCulture);
            }
        }
        
        public static string ClickHereToChange {
            get {
                return ResourceManager.GetString("ClickHereToChange", resourceCulture);
            }
        }
        
        public static string ClickToAddPurchasingAccount {
            get {
                return ResourceManager.GetString("ClickToAddPurchasingAccount", resourceCulture);
            }
        }
        
        public static string ClickToSeeExportWarning {
            get {
                return ResourceManager.GetString("ClickToSeeExportWarning", resourceCulture);
            }
        }
        
        public static string ClickToTryWebApp {
            get {
                return ResourceManager.GetString("ClickToTryWebApp", resourceCulture);
            }
        }
        
        public static string ClickToUpdatePurchasingAccount {
            get {
                return ResourceManager.GetString("ClickToUpdatePurchasingAccount", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string CloseAndCreateNewShoppingCartConfirmation {
            get {
                return ResourceManager.GetString("CloseAndCreateNewShoppingCartConfirmation", resourceCulture);
            }
        }
        
        public static string CloseCurrentJob {
            get {
                return ResourceManager.GetString("CloseCurrentJob", resourceCulture);
            }
        }
        
        public static string CloudBrands {
            get {
                return ResourceManager.GetString("CloudBrands", resourceCulture);
            }
        }
        
        public static string CloudServerBuild {
            get {
                return ResourceManager.GetString("CloudServerBuild", resourceCulture);
            }
        }
        
        public static string CloudServerType {
            get {
                return ResourceManager.GetString("CloudServerType", resourceCulture);
            }
        }
        
        public static string CloudServerVersion {
            get {
                return ResourceManager.GetString("CloudServerVersion", resourceCulture);
            }
        }
        
        public static string Coating {
            get {
                return ResourceManager.GetString("Coating", resourceCulture);
            }
        }
        
        public static string Collaboration {
            get {
                return ResourceManager.GetString("Collaboration", resourceCulture);
            }
        }
        
        public static string Collapse {
            get {
                return ResourceManager.GetString("Collapse", resourceCulture);
            }
        }
        
        public static string CollapseAll {
            get {
                return ResourceManager.GetString("CollapseAll", resourceCulture);
            }
        }
        
        public static string Colon {
            get {
                return ResourceManager.GetString("Colon", resourceCulture);
            }
        }
        
        public static string ComingSoon {
            get {
                return ResourceManager.GetString("ComingSoon", resourceCulture);
            }
        }
        
        public static string Comments {
            get {
                return ResourceManager.GetString("Comments", resourceCulture);
            }
        }
        
        public static string CommonQuantity {
            get {
                return ResourceManager.GetString("CommonQuantity", resourceCulture);
            }
        }
        
        public static string Company {
            get {
                return ResourceManager.GetString("Company", resourceCulture);
            }
        }
        
        public static string CompanyName {
            get {
                return ResourceManager.GetString("CompanyName", resourceCulture);
            }
        }
        
        public static string ComponentMissing {
            get {
                return ResourceManager.GetString("ComponentMissing", resourceCulture);
            }
        }
        
        public static string ComponentName {
            get {
                return ResourceManager.GetString("ComponentName", resourceCulture);
            }
        }
        
        public static string Configure {
            get {
                return ResourceManager.GetString("Configure", resourceCulture);
            }
        }
        
        public static string ConfigureCustomTool {
            get {
                return ResourceManager.GetString("ConfigureCustomTool", resourceCulture);
            }
        }
        
        public static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }
        
        public static string ConfirmAccountNumber {
            get {
                return ResourceManager.GetString("ConfirmAccountNumber", resourceCulture);
            }
        }
        
        public static string Confirmation {
            get {
                return ResourceManager.GetString("Confirmation", resourceCulture);
            }
        }
        
        public static string ConfirmationOfReceipt {
            get {
                return ResourceManager.GetString("ConfirmationOfReceipt", resourceCulture);
            }
        }
        
        public static string ConfirmRoutingNumber {
            get {
                return ResourceManager.GetString("ConfirmRoutingNumber", resourceCulture);
            }
        }
        
        public static string Connect {
            get {
                return ResourceManager.GetString("Connect", resourceCulture);
            }
        }
        
        public static string Connected {
            get {
                return ResourceManager.GetString("Connected", resourceCulture);
            }
        }
        
        public static string ConnectionFailure {
            get {
                return ResourceManager.GetString("ConnectionFailure", resourceCulture);
            }
        }
        
        public static string ContactInformation {
            get {
                return ResourceManager.GetString("ContactInformation", resourceCulture);
            }
        }
        
        public static string ContactIsAlreadyInUserContactList {
            get {
                return ResourceManager.GetString("ContactIsAlreadyInUserContactList", resourceCulture);
            }
        }
        
        public static string ContactUs {
            get {
                return ResourceManager.GetString("ContactUs", resourceCulture);
            }
        }
        
        public static string ContatctSaleRepJALDETIA {
            get {
                return ResourceManager.GetString("ContatctSaleRepJALDETIA", resourceCulture);
            }
        }
        
        public static string Continue {
            get {
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }
        
        public static string Coolant {
            get {
                return ResourceManager.GetString("Coolant", resourceCulture);
            }
        }
        
        public static string CoordinateSystem {
            get {
                return ResourceManager.GetString("CoordinateSystem", resourceCulture);
            }
        }
        
        public static string CopiedTo {
            get {
                return ResourceManager.GetString("CopiedTo", resourceCulture);
            }
        }
        
        public static string CopiedToCurrentJobMessage {
            get {
                return ResourceManager.GetString("CopiedToCurrentJobMessage", resourceCulture);
            }
        }
        
        public static string CopiedToNewJobMessage {
            get {
                return ResourceManager.GetString("CopiedToNewJobMessage", resourceCulture);
            }
        }
        
        public static string CopiedToOtherJobMessage {
            get {
                return ResourceManager.GetString("CopiedToOtherJobMessage", resourceCulture);
            }
        }
        
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        public static string Copying {
            get {
                return ResourceManager.GetString("Copying", resourceCulture);
            }
        }
        
        public static string CopyingJob {
            get {
                return ResourceManager.GetString("CopyingJob", resourceCulture);
            }
        }
        
        public static string CopyingJobFeature {
            get {
                return ResourceManager.GetString("CopyingJobFeature", resourceCulture);
            }
        }
        
        public static string CopyingMachine {
            get {
                return ResourceManager.GetString("CopyingMachine", resourceCulture);
            }
        }
        
        public static string CopyingOrder {
            get {
                return ResourceManager.GetString("CopyingOrder", resourceCulture);
            }
        }
        
        public static string CopyJob {
            get {
                return ResourceManager.GetString("CopyJob", resourceCulture);
            }
        }
        
        public static string CopyMenuItemHeader {
            get {
                return ResourceManager.GetString("CopyMenuItemHeader", resourceCulture);
            }
        }
        
        public static string CopyMenuItemInputGestureText {
            get {
                return ResourceManager.GetString("CopyMenuItemInputGestureText", resourceCulture);
            }
        }
        
        public static string CopyTo {
            get {
                return ResourceManager.GetString("CopyTo", resourceCulture);
            }
        }
        
        public static string CopyToNewCart {
            get {
                return ResourceManager.GetString("CopyToNewCart", resourceCulture);
            }
        }
        
        public static string CopyToolUserMessage {
            get {
                return ResourceManager.GetString("CopyToolUserMessage", resourceCulture);
            }
        }
        
        public static string Country {
            get {
                return ResourceManager.GetString("Country", resourceCulture);
            }
        }
        
        public static string CrashReportSendingFailed {
            get {
                return ResourceManager.GetString("CrashReportSendingFailed", resourceCulture);
            }
        }
        
        public static string CrashReportSentAutomatically {
            get {
                return ResourceManager.GetString("CrashReportSentAutomatically", resourceCulture);
            }
        }
        
        public static string CrashReportSentSuccessfully {
            get {
                return ResourceManager.GetString("CrashReportSentSuccessfully", resourceCulture);
            }
        }
        
        public static string CreateAnAccountForFree {
            get {
                return ResourceManager.GetString("CreateAnAccountForFree", resourceCulture);
            }
        }
        
        public static string CreateANewAccount {
            get {
                return ResourceManager.GetString("CreateANewAccount", resourceCulture);
            }
        }
        
        public static string CreateBusinessAcccount {
            get {
                return ResourceManager.GetString("CreateBusinessAcccount", resourceCulture);
            }
        }
        
        public static string Created {
            get {
                return ResourceManager.GetString("Created", resourceCulture);
            }
        }
        
        public static string CreatedBy {
            get {
                return ResourceManager.GetString("CreatedBy", resourceCulture);
            }
        }
        
        public static string CreatedDate {
            get {
                return ResourceManager.GetString("CreatedDate", resourceCulture);
            }
        }
        
        public static string CreatedOn {
            get {
                return ResourceManager.GetString("CreatedOn", resourceCulture);
            }
        }
        
        public static string CreatedQuote {
            get {
                return ResourceManager.GetString("CreatedQuote", resourceCulture);
            }
        }
        
        public static string CreateNewAssembly {
            get {
                return ResourceManager.GetString("CreateNewAssembly", resourceCulture);
            }
        }
        
        public static string CreateNewFolder {
            get {
                return ResourceManager.GetString("CreateNewFolder", resourceCulture);
            }
        }
        
        public static string CreatePassword {
            get {
                return ResourceManager.GetString("CreatePassword", resourceCulture);
            }
        }
        
        public static string CreatingNewAssemblyFromSelected {
            get {
                return ResourceManager.GetString("CreatingNewAssemblyFromSelected", resourceCulture);
            }
        }
        
        public static string CreatingQuote {
            get {
                return ResourceManager.GetString("CreatingQuote", resourceCulture);
            }
        }
        
        public static string CreditCard {
            get {
                return ResourceManager.GetString("CreditCard", resourceCulture);
            }
        }
        
        public static string CrossSection {
            get {
                return ResourceManager.GetString("CrossSection", resourceCulture);
            }
        }
        
        public static string CsvFiles {
            get {
                return ResourceManager.GetString("CsvFiles", resourceCulture);
            }
        }
        
        public static string CurrentAssembly {
            get {
                return ResourceManager.GetString("CurrentAssembly", resourceCulture);
            }
        }
        
        public static string CurrentCartCaption {
            get {
                return ResourceManager.GetString("CurrentCartCaption", resourceCulture);
            }
        }
        
        public static string CurrentJob {
            get {
                return ResourceManager.GetString("CurrentJob", resourceCulture);
            }
        }
        
        public static string CurrentJobCaption {
            get {
                return ResourceManager.GetString("CurrentJobCaption", resourceCulture);
            }
        }
        
        public static string CurrentOrder {
            get {
                return ResourceManager.GetString("CurrentOrder", resourceCulture);
            }
        }
        
        public static string CurrentOrderStatus {
            get {
                return ResourceManager.GetString("CurrentOrderStatus", resourceCulture);
            }
        }
        
        public static string CurrentPassword {
            get {
                return ResourceManager.GetString("CurrentPassword", resourceCulture);
            }
        }
        
        public static string CustomerClass {
            get {
                return ResourceManager.GetString("CustomerClass", resourceCulture);
            }
        }
        
        public static string CustomerCode {
            get {
                return ResourceManager.GetString("CustomerCode", resourceCulture);
            }
        }
        
        public static string CustomerContact {
            get {
                return ResourceManager.GetString("CustomerContact", resourceCulture);
            }
        }
        
        public static string CustomerGroup {
            get {
                return ResourceManager.GetString("CustomerGroup", resourceCulture);
            }
        }
        
        public static string CustomerName {
            get {
                return ResourceManager.GetString("CustomerName", resourceCulture);
            }
        }
        
        public static string CustomerNumber {
            get {
                return ResourceManager.GetString("CustomerNumber", resourceCulture);
            }
        }
        
        public static string CustomerPartNumber {
            get {
                return ResourceManager.GetString("CustomerPartNumber", resourceCulture);
            }
        }
        
        public static string CustomerSpecificSolution {
            get {
                return ResourceManager.GetString("CustomerSpecificSolution", resourceCulture);
            }
        }
        
        public static string CustomSolutionHelpLink {
            get {
                return ResourceManager.GetString("CustomSolutionHelpLink", resourceCulture);
            }
        }
        
        public static string CustomTool {
            get {
                return ResourceManager.GetString("CustomTool", resourceCulture);
            }
        }
        
        public static string CustomToolAssemblies {
            get {
                return ResourceManager.GetString("CustomToolAssemblies", resourceCulture);
            }
        }
        
        public static string CustomToolDistributorAccountUserMessage {
            get {
                return ResourceManager.GetString("CustomToolDistributorAccountUserMessage", resourceCulture);
            }
        }
        
        public static string CustomToolMaterialExist {
            get {
                return ResourceManager.GetString("CustomToolMaterialExist", resourceCulture);
            }
        }
        
        public static string CustomToolZeroPriceUserMessage {
            get {
                return ResourceManager.GetString("CustomToolZeroPriceUserMessage", resourceCulture);
            }
        }
        
        public static string CuttingCondition {
            get {
                return ResourceManager.GetString("CuttingCondition", resourceCulture);
            }
        }
        
        public static string CuttingDiameter {
            get {
                return ResourceManager.GetString("CuttingDiameter", resourceCulture);
            }
        }
        
        public static string CuttingParameters {
            get {
                return ResourceManager.GetString("CuttingParameters", resourceCulture);
            }
        }
        
        public static string CuttingSpeedInformation {
            get {
                return ResourceManager.GetString("CuttingSpeedInformation", resourceCulture);
            }
        }
        
        public static string CuttingStiffness {
            get {
                return ResourceManager.GetString("CuttingStiffness", resourceCulture);
            }
        }
        
        public static string CutType {
            get {
                return ResourceManager.GetString("CutType", resourceCulture);
            }
        }
        
        public static string DALNOVELCenterID {
            get {
                return ResourceManager.GetString("DALNOVELCenterID", resourceCulture);
            }
        }
        
        public static string DalnovelCenterUserName {
            get {
                return ResourceManager.GetString("DalnovelCenterUserName", resourceCulture);
            }
        }
        
        public static string DalnovelCustomerAccount {
            get {
                return ResourceManager.GetString("DalnovelCustomerAccount", resourceCulture);
            }
        }
        
        public static string Data {
            get {
                return ResourceManager.GetString("Data", resourceCulture);
            }
        }
        
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        public static string DaysSupply {
            get {
                return ResourceManager.GetString("DaysSupply", resourceCulture);
            }
        }
        
        public static string Decline {
            get {
                return ResourceManager.GetString("Decline", resourceCulture);
            }
        }
        
        public static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        public static string DefaultSequenceGroup {
            get {
                return ResourceManager.GetString("DefaultSequenceGroup", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DeleteAllMiscItems {
            get {
                return ResourceManager.GetString("DeleteAllMiscItems", resourceCulture);
            }
        }
        
        public static string DeleteAssembly {
            get {
                return ResourceManager.GetString("DeleteAssembly", resourceCulture);
            }
        }
        
        public static string DeleteAssemblyFromOperationWarning {
            get {
                return ResourceManager.GetString("DeleteAssemblyFromOperationWarning", resourceCulture);
            }
        }
        
        public static string DeleteFeature {
            get {
                return ResourceManager.GetString("DeleteFeature", resourceCulture);
            }
        }
        
        public static string DeleteFeatureFromJobWarning {
            get {
                return ResourceManager.GetString("DeleteFeatureFromJobWarning", resourceCulture);
            }
        }
        
        public static string DeleteFeatureOperationFromJobWarning {
            get {
                return ResourceManager.GetString("DeleteFeatureOperationFromJobWarning", resourceCulture);
            }
        }
        
        public static string DeleteFolderWithoutJobMessage {
            get {
                return ResourceManager.GetString("DeleteFolderWithoutJobMessage", resourceCulture);
            }
        }
        
        public static string DeleteInventoryItems {
            get {
                return ResourceManager.GetString("DeleteInventoryItems", resourceCulture);
            }
        }
        
        public static string DeleteInventorySystemConfiguration {
            get {
                return ResourceManager.GetString("DeleteInventorySystemConfiguration", resourceCulture);
            }
        }
        
        public static string DeleteItemFromToolAssemblyWarning {
            get {
                return ResourceManager.GetString("DeleteItemFromToolAssemblyWarning", resourceCulture);
            }
        }
        
        public static string DeleteJob {
            get {
                return ResourceManager.GetString("DeleteJob", resourceCulture);
            }
        }
        
        public static string DeleteMachine {
            get {
                return ResourceManager.GetString("DeleteMachine", resourceCulture);
            }
        }
        
        public static string DeleteMessage {
            get {
                return ResourceManager.GetString("DeleteMessage", resourceCulture);
            }
        }
        
        public static string DeleteMiscItem {
            get {
                return ResourceManager.GetString("DeleteMiscItem", resourceCulture);
            }
        }
        
        public static string DeleteMixBagAssemblyMessage {
            get {
                return ResourceManager.GetString("DeleteMixBagAssemblyMessage", resourceCulture);
            }
        }
        
        public static string DeleteMixBagMessage {
            get {
                return ResourceManager.GetString("DeleteMixBagMessage", resourceCulture);
            }
        }
        
        public static string DeleteMultipleAssembliesFromJobWarning {
            get {
                return ResourceManager.GetString("DeleteMultipleAssembliesFromJobWarning", resourceCulture);
            }
        }
        
        public static string DeleteMultipleFeatureFromJobWarning {
            get {
                return ResourceManager.GetString("DeleteMultipleFeatureFromJobWarning", resourceCulture);
            }
        }
        
        public static string DeleteMultipleFeatureOperationFromJobWarning {
            get {
                return ResourceManager.GetString("DeleteMultipleFeatureOperationFromJobWarning", resourceCulture);
            }
        }
        
        public static string DeleteMultipleFolderWithAssemblyMessage {
            get {
                return ResourceManager.GetString("DeleteMultipleFolderWithAssemblyMessage", resourceCulture);
            }
        }
        
        public static string DeleteMultipleFolderWithJobMessage {
            get {
                return ResourceManager.GetString("DeleteMultipleFolderWithJobMessage", resourceCulture);
            }
        }
        
        public static string DeleteMultipleFolderWithoutJobMessage {
            get {
                return ResourceManager.GetString("DeleteMultipleFolderWithoutJobMessage", resourceCulture);
            }
        }
        
        public static string DeleteMultipleOrderWarning {
            get {
                return ResourceManager.GetString("DeleteMultipleOrderWarning", resourceCulture);
            }
        }
        
        public static string DeleteOrder {
            get {
                return ResourceManager.GetString("DeleteOrder", resourceCulture);
            }
        }
        
        public static string DeletePaymentMethodToAdd {
            get {
                return ResourceManager.GetString("DeletePaymentMethodToAdd", resourceCulture);
            }
        }
        
        public static string DeletePurchasingAccountError {
            get {
                return ResourceManager.GetString("DeletePurchasingAccountError", resourceCulture);
            }
        }
        
        public static string DeleteSingleFolderWithAtLeastOneAssemblyMessage {
            get {
                return ResourceManager.GetString("DeleteSingleFolderWithAtLeastOneAssemblyMessage", resourceCulture);
            }
        }
        
        public static string DeleteSingleFolderWithAtLeastOneJobMessage {
            get {
                return ResourceManager.GetString("DeleteSingleFolderWithAtLeastOneJobMessage", resourceCulture);
            }
        }
        
        public static string DeleteSingleOrderWarning {
            get {
                return ResourceManager.GetString("DeleteSingleOrderWarning", resourceCulture);
            }
        }
        
        public static string DeleteSpindle {
            get {
                return ResourceManager.GetString("DeleteSpindle", resourceCulture);
            }
        }
        
        public static string Deleting {
            get {
                return ResourceManager.GetString("Deleting", resourceCulture);
            }
        }
        
        public static string DeletingAssembly {
            get {
                return ResourceManager.GetString("DeletingAssembly", resourceCulture);
            }
        }
        
        public static string DeletingContact {
            get {
                return ResourceManager.GetString("DeletingContact", resourceCulture);
            }
        }
        
        public static string DeletingFeature {
            get {
                return ResourceManager.GetString("DeletingFeature", resourceCulture);
            }
        }
        
        public static string DeletingInventory {
            get {
                return ResourceManager.GetString("DeletingInventory", resourceCulture);
            }
        }
        
        public static string DeletingInventoryItems {
            get {
                return ResourceManager.GetString("DeletingInventoryItems", resourceCulture);
            }
        }
        
        public static string DeletingItem {
            get {
                return ResourceManager.GetString("DeletingItem", resourceCulture);
            }
        }
        
        public static string DeletingJobFeatureOperation {
            get {
                return ResourceManager.GetString("DeletingJobFeatureOperation", resourceCulture);
            }
        }
        
        public static string DeletingJobs {
            get {
                return ResourceManager.GetString("DeletingJobs", resourceCulture);
            }
        }
        
        public static string DeletingMachine {
            get {
                return ResourceManager.GetString("DeletingMachine", resourceCulture);
            }
        }
        
        public static string DeletingOrder {
            get {
                return ResourceManager.GetString("DeletingOrder", resourceCulture);
            }
        }
        
        public static string DeletingOrderItems {
            get {
                return ResourceManager.GetString("DeletingOrderItems", resourceCulture);
            }
        }
        
        public static string DeletingPurchasingAccount {
            get {
                return ResourceManager.GetString("DeletingPurchasingAccount", resourceCulture);
            }
        }
        
        public static string DeletingWGMember {
            get {
                return ResourceManager.GetString("DeletingWGMember", resourceCulture);
            }
        }
        
        public static string DeletionFailed {
            get {
                return ResourceManager.GetString("DeletionFailed", resourceCulture);
            }
        }
        
        public static string DeletionSuccessful {
            get {
                return ResourceManager.GetString("DeletionSuccessful", resourceCulture);
            }
        }
        
        public static string DepthOfCutAp {
            get {
                return ResourceManager.GetString("DepthOfCutAp", resourceCulture);
            }
        }
        
        public static string DepthOfHole {
            get {
                return ResourceManager.GetString("DepthOfHole", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string DeselectAll {
            get {
                return ResourceManager.GetString("DeselectAll", resourceCulture);
            }
        }
        
        public static string Designation {
            get {
                return ResourceManager.GetString("Designation", resourceCulture);
            }
        }
        
        public static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        public static string DiameterOffset {
            get {
                return ResourceManager.GetString("DiameterOffset", resourceCulture);
            }
        }
        
        public static string Dimensions {
            get {
                return ResourceManager.GetString("Dimensions", resourceCulture);
            }
        }
        
        public static string DimensionsGuide {
            get {
                return ResourceManager.GetString("DimensionsGuide", resourceCulture);
            }
        }
        
        public static string Disabled {
            get {
                return ResourceManager.GetString("Disabled", resourceCulture);
            }
        }
        
        public static string Disclaimer {
            get {
                return ResourceManager.GetString("Disclaimer", resourceCulture);
            }
        }
        
        public static string Discount {
            get {
                return ResourceManager.GetString("Discount", resourceCulture);
            }
        }
        
        public static string DisplayInInventory {
            get {
                return ResourceManager.GetString("DisplayInInventory", resourceCulture);
            }
        }
        
        public static string DistributorEmail {
            get {
                return ResourceManager.GetString("DistributorEmail", resourceCulture);
            }
        }
        
        public static string DistributorEmailPrompt {
            get {
                return ResourceManager.GetString("DistributorEmailPrompt", resourceCulture);
            }
        }
        
        public static string DistributorName {
            get {
                return ResourceManager.GetString("DistributorName", resourceCulture);
            }
        }
        
        public static string DistributorsInformation {
            get {
                return ResourceManager.GetString("DistributorsInformation", resourceCulture);
            }
        }
        
        public static string Document {
            get {
                return ResourceManager.GetString("Document", resourceCulture);
            }
        }
        
        public static string DocumentNumber {
            get {
                return ResourceManager.GetString("DocumentNumber", resourceCulture);
            }
        }
        
        public static string Documents {
            get {
                return ResourceManager.GetString("Documents", resourceCulture);
            }
        }
        
        public static string DotNetCopyright {
            get {
                return ResourceManager.GetString("DotNetCopyright", resourceCulture);
            }
        }
        
        public static string DownloadAll {
            get {
                return ResourceManager.GetString("DownloadAll", resourceCulture);
            }
        }
        
        public static string DownloadCancelled {
            get {
                return ResourceManager.GetString("DownloadCancelled", resourceCulture);
            }
        }
        
        public static string DownloadComplete {
            get {
                return ResourceManager.GetString("DownloadComplete", resourceCulture);
            }
        }
        
        public static string DownloadCompleted {
            get {
                return ResourceManager.GetString("DownloadCompleted", resourceCulture);
            }
        }
        
        public static string DownloadError {
            get {
                return ResourceManager.GetString("DownloadError", resourceCulture);
            }
        }
        
        public static string DownloadExpires {
            get {
                return ResourceManager.GetString("DownloadExpires", resourceCulture);
            }
        }
        
        public static string DownloadFile {
            get {
                return ResourceManager.GetString("DownloadFile", resourceCulture);
            }
        }
        
        public static string Downloading {
            get {
                return ResourceManager.GetString("Downloading", resourceCulture);
            }
        }
        
        public static string DownloadingDrawingWait {
            get {
                return ResourceManager.GetString("DownloadingDrawingWait", resourceCulture);
            }
        }
        
        public static string DownloadingJobReport {
            get {
                return ResourceManager.GetString("DownloadingJobReport", resourceCulture);
            }
        }
        
        public static string DownloadingModel {
            get {
                return ResourceManager.GetString("DownloadingModel", resourceCulture);
            }
        }
        
        public static string DownloadingModelWait {
            get {
                return ResourceManager.GetString("DownloadingModelWait", resourceCulture);
            }
        }
        
        public static string DownloadingSoftwareUpdate {
            get {
                return ResourceManager.GetString("DownloadingSoftwareUpdate", resourceCulture);
            }
        }
        
        public static string DownloadingTemplate {
            get {
                return ResourceManager.GetString("DownloadingTemplate", resourceCulture);
            }
        }
        
        public static string DownloadInProgressMessage {
            get {
                return ResourceManager.GetString("DownloadInProgressMessage", resourceCulture);
            }
        }
        
        public static string DownloadJobReportCanceled {
            get {
                return ResourceManager.GetString("DownloadJobReportCanceled", resourceCulture);
            }
        }
        
        public static string DownloadModel {
            get {
                return ResourceManager.GetString("DownloadModel", resourceCulture);
            }
        }
        
        public static string DownloadModelCanceled {
            get {
                return ResourceManager.GetString("DownloadModelCanceled", resourceCulture);
            }
        }
        
        public static string DownloadModelError {
            get {
                return ResourceManager.GetString("DownloadModelError", resourceCulture);
            }
        }
        
        public static string DownloadModelSuccess {
            get {
                return ResourceManager.GetString("DownloadModelSuccess", resourceCulture);
            }
        }
        
        public static string DownloadProgress {
            get {
                return ResourceManager.GetString("DownloadProgress", resourceCulture);
            }
        }
        
        public static string DownloadReport {
            get {
                return ResourceManager.GetString("DownloadReport", resourceCulture);
            }
        }
        
        public static string DownloadReportAsExcel {
            get {
                return ResourceManager.GetString("DownloadReportAsExcel", resourceCulture);
            }
        }
        
        public static string DownloadReportAsPdf {
            get {
                return ResourceManager.GetString("DownloadReportAsPdf", resourceCulture);
            }
        }
        
        public static string DownloadReportDescription {
            get {
                return ResourceManager.GetString("DownloadReportDescription", resourceCulture);
            }
        }
        
        public static string DownloadReportError {
            get {
                return ResourceManager.GetString("DownloadReportError", resourceCulture);
            }
        }
        
        public static string DownloadTabDelimitedTemplate {
            get {
                return ResourceManager.GetString("DownloadTabDelimitedTemplate", resourceCulture);
            }
        }
        
        public static string DownloadTemplateCanceled {
            get {
                return ResourceManager.GetString("DownloadTemplateCanceled", resourceCulture);
            }
        }
        
        public static string DownloadTemplateError {
            get {
                return ResourceManager.GetString("DownloadTemplateError", resourceCulture);
            }
        }
        
        public static string DownloadTemplateSuccess {
            get {
                return ResourceManager.GetString("DownloadTemplateSuccess", resourceCulture);
            }
        }
        
        public static string DrillTool {
            get {
                return ResourceManager.GetString("DrillTool", resourceCulture);
            }
        }
        
        public static string DrivesFnSItemObsolete {
            get {
                return ResourceManager.GetString("DrivesFnSItemObsolete", resourceCulture);
            }
        }
        
        public static string DrivesFnSToolTip {
            get {
                return ResourceManager.GetString("DrivesFnSToolTip", resourceCulture);
            }
        }
        
        public static string DroppingIn {
            get {
                return ResourceManager.GetString("DroppingIn", resourceCulture);
            }
        }
        
        public static string DryMachining {
            get {
                return ResourceManager.GetString("DryMachining", resourceCulture);
            }
        }
        
        public static string DuplicateEmailAddress {
            get {
                return ResourceManager.GetString("DuplicateEmailAddress", resourceCulture);
            }
        }
        
        public static string DuplicateUserName {
            get {
                return ResourceManager.GetString("DuplicateUserName", resourceCulture);
            }
        }
        
        public static string ECommerceNotAvailable {
            get {
                return ResourceManager.GetString("ECommerceNotAvailable", resourceCulture);
            }
        }
        
        public static string ECommerceNotSupported {
            get {
                return ResourceManager.GetString("ECommerceNotSupported", resourceCulture);
            }
        }
        
        public static string ECommerceNotSupportedForSelectedProducts {
            get {
                return ResourceManager.GetString("ECommerceNotSupportedForSelectedProducts", resourceCulture);
            }
        }
    }
}
