namespace MiviNor.Common.ClientLocalizableResources {
    using System;
    
    
    public partial class Resource {
        
        public static string ECommerceNotSupportedOrObsoleteProductForSelectedProducts {
            get {
                return ResourceManager.GetString("ECommerceNotSupportedOrObsoleteProductForSelectedProducts", resourceCulture);
            }
        }
        
        public static string ECommerceServicesErrorTitle {
            get {
                return ResourceManager.GetString("ECommerceServicesErrorTitle", resourceCulture);
            }
        }
        
        public static string ECommerceSupportedBrand {
            get {
                return ResourceManager.GetString("ECommerceSupportedBrand", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string Editable {
            get {
                return ResourceManager.GetString("Editable", resourceCulture);
            }
        }
        
        public static string EditAssemblyWarning {
            get {
                return ResourceManager.GetString("EditAssemblyWarning", resourceCulture);
            }
        }
        
        public static string EditCart {
            get {
                return ResourceManager.GetString("EditCart", resourceCulture);
            }
        }
        
        public static string EditingProjectionLengthNotSupported {
            get {
                return ResourceManager.GetString("EditingProjectionLengthNotSupported", resourceCulture);
            }
        }
        
        public static string EditJobImage {
            get {
                return ResourceManager.GetString("EditJobImage", resourceCulture);
            }
        }
        
        public static string EditMachineItem {
            get {
                return ResourceManager.GetString("EditMachineItem", resourceCulture);
            }
        }
        
        public static string EditNotAllowedReason {
            get {
                return ResourceManager.GetString("EditNotAllowedReason", resourceCulture);
            }
        }
        
        public static string EditProfilePhoto {
            get {
                return ResourceManager.GetString("EditProfilePhoto", resourceCulture);
            }
        }
        
        public static string EditProjectionLength {
            get {
                return ResourceManager.GetString("EditProjectionLength", resourceCulture);
            }
        }
        
        public static string EditProjectionManualOffsetWarning {
            get {
                return ResourceManager.GetString("EditProjectionManualOffsetWarning", resourceCulture);
            }
        }
        
        public static string EditShopingCart {
            get {
                return ResourceManager.GetString("EditShopingCart", resourceCulture);
            }
        }
        
        public static string EditToolItem {
            get {
                return ResourceManager.GetString("EditToolItem", resourceCulture);
            }
        }
        
        public static string EditWorkpieceItem {
            get {
                return ResourceManager.GetString("EditWorkpieceItem", resourceCulture);
            }
        }
        
        public static string EDP {
            get {
                return ResourceManager.GetString("EDP", resourceCulture);
            }
        }
        
        public static string EDPNumber {
            get {
                return ResourceManager.GetString("EDPNumber", resourceCulture);
            }
        }
        
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        public static string EmailAddress {
            get {
                return ResourceManager.GetString("EmailAddress", resourceCulture);
            }
        }
        
        public static string EmailAddressOfRegisteredUser {
            get {
                return ResourceManager.GetString("EmailAddressOfRegisteredUser", resourceCulture);
            }
        }
        
        public static string EmailMe {
            get {
                return ResourceManager.GetString("EmailMe", resourceCulture);
            }
        }
        
        public static string EmailQuoteToDistributor {
            get {
                return ResourceManager.GetString("EmailQuoteToDistributor", resourceCulture);
            }
        }
        
        public static string EmailsDonotMatch {
            get {
                return ResourceManager.GetString("EmailsDonotMatch", resourceCulture);
            }
        }
        
        public static string EmailShipmentConfirmation {
            get {
                return ResourceManager.GetString("EmailShipmentConfirmation", resourceCulture);
            }
        }
        
        public static string EmptyEmailAddress {
            get {
                return ResourceManager.GetString("EmptyEmailAddress", resourceCulture);
            }
        }
        
        public static string EmptyUserName {
            get {
                return ResourceManager.GetString("EmptyUserName", resourceCulture);
            }
        }
        
        public static string Enabled {
            get {
                return ResourceManager.GetString("Enabled", resourceCulture);
            }
        }
        
        public static string EndCustomerPurchaseOrderNumber {
            get {
                return ResourceManager.GetString("EndCustomerPurchaseOrderNumber", resourceCulture);
            }
        }
        
        public static string EndMillTool {
            get {
                return ResourceManager.GetString("EndMillTool", resourceCulture);
            }
        }
        
        public static string EngineeringDrawingBmg {
            get {
                return ResourceManager.GetString("EngineeringDrawingBmg", resourceCulture);
            }
        }
        
        public static string EnsureDomainAllowed {
            get {
                return ResourceManager.GetString("EnsureDomainAllowed", resourceCulture);
            }
        }
        
        public static string EnterAnEmailAddress {
            get {
                return ResourceManager.GetString("EnterAnEmailAddress", resourceCulture);
            }
        }
        
        public static string EnterAValidEmailAddress {
            get {
                return ResourceManager.GetString("EnterAValidEmailAddress", resourceCulture);
            }
        }
        
        public static string EnterCredentials {
            get {
                return ResourceManager.GetString("EnterCredentials", resourceCulture);
            }
        }
        
        public static string EnterCusomerContact {
            get {
                return ResourceManager.GetString("EnterCusomerContact", resourceCulture);
            }
        }
        
        public static string EnteredAddress {
            get {
                return ResourceManager.GetString("EnteredAddress", resourceCulture);
            }
        }
        
        public static string EnterMaterialNumber {
            get {
                return ResourceManager.GetString("EnterMaterialNumber", resourceCulture);
            }
        }
        
        public static string EnterOperationName {
            get {
                return ResourceManager.GetString("EnterOperationName", resourceCulture);
            }
        }
        
        public static string EnterTrackingNumbers {
            get {
                return ResourceManager.GetString("EnterTrackingNumbers", resourceCulture);
            }
        }
        
        public static string EplAllFilterHelp {
            get {
                return ResourceManager.GetString("EplAllFilterHelp", resourceCulture);
            }
        }
        
        public static string EplEditableFilterHelp {
            get {
                return ResourceManager.GetString("EplEditableFilterHelp", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string ErrorAddingPaymentData {
            get {
                return ResourceManager.GetString("ErrorAddingPaymentData", resourceCulture);
            }
        }
        
        public static string ErrorFetchingPaymentData {
            get {
                return ResourceManager.GetString("ErrorFetchingPaymentData", resourceCulture);
            }
        }
        
        public static string ErrorInGettingShipToAccounts {
            get {
                return ResourceManager.GetString("ErrorInGettingShipToAccounts", resourceCulture);
            }
        }
        
        public static string ErrorInGettingSoldToAccounts {
            get {
                return ResourceManager.GetString("ErrorInGettingSoldToAccounts", resourceCulture);
            }
        }
        
        public static string ErrorNoQuoteNumber {
            get {
                return ResourceManager.GetString("ErrorNoQuoteNumber", resourceCulture);
            }
        }
        
        public static string ErrorOnExecuteMatrixExe {
            get {
                return ResourceManager.GetString("ErrorOnExecuteMatrixExe", resourceCulture);
            }
        }
        
        public static string ErrorOnFetchingShippingMethods {
            get {
                return ResourceManager.GetString("ErrorOnFetchingShippingMethods", resourceCulture);
            }
        }
        
        public static string ErrorRetrievingData {
            get {
                return ResourceManager.GetString("ErrorRetrievingData", resourceCulture);
            }
        }
        
        public static string ErrorsOccurred {
            get {
                return ResourceManager.GetString("ErrorsOccurred", resourceCulture);
            }
        }
        
        public static string ErrorUpdatingPaymentData {
            get {
                return ResourceManager.GetString("ErrorUpdatingPaymentData", resourceCulture);
            }
        }
        
        public static string ErrorWhileDownloading3DModel {
            get {
                return ResourceManager.GetString("ErrorWhileDownloading3DModel", resourceCulture);
            }
        }
        
        public static string ErrorWhileExportingFile {
            get {
                return ResourceManager.GetString("ErrorWhileExportingFile", resourceCulture);
            }
        }
        
        public static string ErrorWhileGettingAvailability {
            get {
                return ResourceManager.GetString("ErrorWhileGettingAvailability", resourceCulture);
            }
        }
        
        public static string ErrorWhileGettingVCData {
            get {
                return ResourceManager.GetString("ErrorWhileGettingVCData", resourceCulture);
            }
        }
        
        public static string ErrorWhileImporting {
            get {
                return ResourceManager.GetString("ErrorWhileImporting", resourceCulture);
            }
        }
        
        public static string ErrorWhilePlacingCustomRequest {
            get {
                return ResourceManager.GetString("ErrorWhilePlacingCustomRequest", resourceCulture);
            }
        }
        
        public static string ErrorWhileReadingFile {
            get {
                return ResourceManager.GetString("ErrorWhileReadingFile", resourceCulture);
            }
        }
        
        public static string ErrorWhileReadingFileWithRowNumber {
            get {
                return ResourceManager.GetString("ErrorWhileReadingFileWithRowNumber", resourceCulture);
            }
        }
        
        public static string ErrorWhileRequestingQuote {
            get {
                return ResourceManager.GetString("ErrorWhileRequestingQuote", resourceCulture);
            }
        }
        
        public static string ErrorWhileSavingTheChanges {
            get {
                return ResourceManager.GetString("ErrorWhileSavingTheChanges", resourceCulture);
            }
        }
        
        public static string ErrorWithQuoteNumber {
            get {
                return ResourceManager.GetString("ErrorWithQuoteNumber", resourceCulture);
            }
        }
        
        public static string EstimatedDeliveryDate {
            get {
                return ResourceManager.GetString("EstimatedDeliveryDate", resourceCulture);
            }
        }
        
        public static string EstimatedDeliveryDateWithoutColon {
            get {
                return ResourceManager.GetString("EstimatedDeliveryDateWithoutColon", resourceCulture);
            }
        }
        
        public static string EstimatedTax {
            get {
                return ResourceManager.GetString("EstimatedTax", resourceCulture);
            }
        }
        
        public static string ExceedsMaximumFavoriteBrands {
            get {
                return ResourceManager.GetString("ExceedsMaximumFavoriteBrands", resourceCulture);
            }
        }
        
        public static string Exception {
            get {
                return ResourceManager.GetString("Exception", resourceCulture);
            }
        }
        
        public static string ExceptionMessage {
            get {
                return ResourceManager.GetString("ExceptionMessage", resourceCulture);
            }
        }
        
        public static string ExceptionMessageOfWindow {
            get {
                return ResourceManager.GetString("ExceptionMessageOfWindow", resourceCulture);
            }
        }
        
        public static string ExceptionTitle {
            get {
                return ResourceManager.GetString("ExceptionTitle", resourceCulture);
            }
        }
        
        public static string ExceptionWindowDetailsA {
            get {
                return ResourceManager.GetString("ExceptionWindowDetailsA", resourceCulture);
            }
        }
        
        public static string ExceptionWindowDetailsB {
            get {
                return ResourceManager.GetString("ExceptionWindowDetailsB", resourceCulture);
            }
        }
        
        public static string ExistingTrackingNumbers {
            get {
                return ResourceManager.GetString("ExistingTrackingNumbers", resourceCulture);
            }
        }
        
        public static string ExitApplication {
            get {
                return ResourceManager.GetString("ExitApplication", resourceCulture);
            }
        }
        
        public static string ExitAssemblyPage {
            get {
                return ResourceManager.GetString("ExitAssemblyPage", resourceCulture);
            }
        }
        
        public static string ExpandAll {
            get {
                return ResourceManager.GetString("ExpandAll", resourceCulture);
            }
        }
        
        public static string ExpirationDate {
            get {
                return ResourceManager.GetString("ExpirationDate", resourceCulture);
            }
        }
        
        public static string Expired {
            get {
                return ResourceManager.GetString("Expired", resourceCulture);
            }
        }
        
        public static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        public static string ExportAssembliesSuccessWithWarning {
            get {
                return ResourceManager.GetString("ExportAssembliesSuccessWithWarning", resourceCulture);
            }
        }
        
        public static string ExportAssemblyCanceled {
            get {
                return ResourceManager.GetString("ExportAssemblyCanceled", resourceCulture);
            }
        }
        
        public static string ExportAssemblyError {
            get {
                return ResourceManager.GetString("ExportAssemblyError", resourceCulture);
            }
        }
        
        public static string ExportAssemblySuccess {
            get {
                return ResourceManager.GetString("ExportAssemblySuccess", resourceCulture);
            }
        }
        
        public static string ExportCartsCanceled {
            get {
                return ResourceManager.GetString("ExportCartsCanceled", resourceCulture);
            }
        }
        
        public static string ExportCartsError {
            get {
                return ResourceManager.GetString("ExportCartsError", resourceCulture);
            }
        }
        
        public static string ExportCartsSuccess {
            get {
                return ResourceManager.GetString("ExportCartsSuccess", resourceCulture);
            }
        }
        
        public static string ExportErrorNumberOfAssembliesExceeded {
            get {
                return ResourceManager.GetString("ExportErrorNumberOfAssembliesExceeded", resourceCulture);
            }
        }
        
        public static string ExportingAssembly {
            get {
                return ResourceManager.GetString("ExportingAssembly", resourceCulture);
            }
        }
        
        public static string ExportingCarts {
            get {
                return ResourceManager.GetString("ExportingCarts", resourceCulture);
            }
        }
        
        public static string ExportingJob {
            get {
                return ResourceManager.GetString("ExportingJob", resourceCulture);
            }
        }
        
        public static string ExportingJobWaitMessage {
            get {
                return ResourceManager.GetString("ExportingJobWaitMessage", resourceCulture);
            }
        }
        
        public static string ExportingMultipleAssemblies {
            get {
                return ResourceManager.GetString("ExportingMultipleAssemblies", resourceCulture);
            }
        }
        
        public static string ExportingShoppingCart {
            get {
                return ResourceManager.GetString("ExportingShoppingCart", resourceCulture);
            }
        }
        
        public static string ExportingToolAssemblyWaitMessage {
            get {
                return ResourceManager.GetString("ExportingToolAssemblyWaitMessage", resourceCulture);
            }
        }
        
        public static string ExportJob {
            get {
                return ResourceManager.GetString("ExportJob", resourceCulture);
            }
        }
        
        public static string ExportJobCanceled {
            get {
                return ResourceManager.GetString("ExportJobCanceled", resourceCulture);
            }
        }
        
        public static string ExportJobCloudPartners {
            get {
                return ResourceManager.GetString("ExportJobCloudPartners", resourceCulture);
            }
        }
        
        public static string ExportJobCommingSoonPartners {
            get {
                return ResourceManager.GetString("ExportJobCommingSoonPartners", resourceCulture);
            }
        }
        
        public static string ExportJobDescription {
            get {
                return ResourceManager.GetString("ExportJobDescription", resourceCulture);
            }
        }
        
        public static string ExportJobError {
            get {
                return ResourceManager.GetString("ExportJobError", resourceCulture);
            }
        }
        
        public static string ExportJobRecentPartners {
            get {
                return ResourceManager.GetString("ExportJobRecentPartners", resourceCulture);
            }
        }
        
        public static string ExportJobSelectPartnerText {
            get {
                return ResourceManager.GetString("ExportJobSelectPartnerText", resourceCulture);
            }
        }
        
        public static string ExportJobSuccess {
            get {
                return ResourceManager.GetString("ExportJobSuccess", resourceCulture);
            }
        }
        
        public static string ExportJobSuccessWithWarning {
            get {
                return ResourceManager.GetString("ExportJobSuccessWithWarning", resourceCulture);
            }
        }
        
        public static string ExportJobWarning {
            get {
                return ResourceManager.GetString("ExportJobWarning", resourceCulture);
            }
        }
        
        public static string ExportJobWarningAntiCollisionModelMissing {
            get {
                return ResourceManager.GetString("ExportJobWarningAntiCollisionModelMissing", resourceCulture);
            }
        }
        
        public static string ExportJobWarningHyperlink {
            get {
                return ResourceManager.GetString("ExportJobWarningHyperlink", resourceCulture);
            }
        }
        
        public static string ExportJobWarningMcTypeMissing {
            get {
                return ResourceManager.GetString("ExportJobWarningMcTypeMissing", resourceCulture);
            }
        }
        
        public static string ExportJobWarningRenderModelMissing {
            get {
                return ResourceManager.GetString("ExportJobWarningRenderModelMissing", resourceCulture);
            }
        }
        
        public static string ExportMultipleAssembliesCanceled {
            get {
                return ResourceManager.GetString("ExportMultipleAssembliesCanceled", resourceCulture);
            }
        }
        
        public static string ExportMultipleAssembliesError {
            get {
                return ResourceManager.GetString("ExportMultipleAssembliesError", resourceCulture);
            }
        }
        
        public static string ExportMultipleAssembliesSuccess {
            get {
                return ResourceManager.GetString("ExportMultipleAssembliesSuccess", resourceCulture);
            }
        }
        
        public static string Extended {
            get {
                return ResourceManager.GetString("Extended", resourceCulture);
            }
        }
        
        public static string FailedToCreateJob {
            get {
                return ResourceManager.GetString("FailedToCreateJob", resourceCulture);
            }
        }
        
        public static string FailedToSendEmail {
            get {
                return ResourceManager.GetString("FailedToSendEmail", resourceCulture);
            }
        }
        
        public static string FailedToUpdateInventoryItem {
            get {
                return ResourceManager.GetString("FailedToUpdateInventoryItem", resourceCulture);
            }
        }
        
        public static string FailToSendCartToEmail {
            get {
                return ResourceManager.GetString("FailToSendCartToEmail", resourceCulture);
            }
        }
        
        public static string FatalErrorAtStartup {
            get {
                return ResourceManager.GetString("FatalErrorAtStartup", resourceCulture);
            }
        }
        
        public static string FavoriteBrands {
            get {
                return ResourceManager.GetString("FavoriteBrands", resourceCulture);
            }
        }
        
        public static string FaxNumber {
            get {
                return ResourceManager.GetString("FaxNumber", resourceCulture);
            }
        }
        
        public static string FeatureIsLocked {
            get {
                return ResourceManager.GetString("FeatureIsLocked", resourceCulture);
            }
        }
        
        public static string FeatureName {
            get {
                return ResourceManager.GetString("FeatureName", resourceCulture);
            }
        }
        
        public static string FeatureOperation {
            get {
                return ResourceManager.GetString("FeatureOperation", resourceCulture);
            }
        }
        
        public static string FeatureParameters {
            get {
                return ResourceManager.GetString("FeatureParameters", resourceCulture);
            }
        }
        
        public static string FeatureProviders {
            get {
                return ResourceManager.GetString("FeatureProviders", resourceCulture);
            }
        }
        
        public static string Features {
            get {
                return ResourceManager.GetString("Features", resourceCulture);
            }
        }
        
        public static string FeaturesDescription {
            get {
                return ResourceManager.GetString("FeaturesDescription", resourceCulture);
            }
        }
        
        public static string FeedAndSpeedDataMissing {
            get {
                return ResourceManager.GetString("FeedAndSpeedDataMissing", resourceCulture);
            }
        }
        
        public static string FeedDataMissing {
            get {
                return ResourceManager.GetString("FeedDataMissing", resourceCulture);
            }
        }
        
        public static string FeedPerTooth {
            get {
                return ResourceManager.GetString("FeedPerTooth", resourceCulture);
            }
        }
        
        public static string FeedRate {
            get {
                return ResourceManager.GetString("FeedRate", resourceCulture);
            }
        }
        
        public static string FeedRecommendationTurningInsertOnly {
            get {
                return ResourceManager.GetString("FeedRecommendationTurningInsertOnly", resourceCulture);
            }
        }
        
        public static string FeedsAndSpeeds {
            get {
                return ResourceManager.GetString("FeedsAndSpeeds", resourceCulture);
            }
        }
        
        public static string FeedsAndSpeedsDefault {
            get {
                return ResourceManager.GetString("FeedsAndSpeedsDefault", resourceCulture);
            }
        }
        
        public static string FeedSpeedManualCalculationMode {
            get {
                return ResourceManager.GetString("FeedSpeedManualCalculationMode", resourceCulture);
            }
        }
        
        public static string FeedSpeedOperation {
            get {
                return ResourceManager.GetString("FeedSpeedOperation", resourceCulture);
            }
        }
        
        public static string FetchPaymentWarning {
            get {
                return ResourceManager.GetString("FetchPaymentWarning", resourceCulture);
            }
        }
        
        public static string FewAssembliesCopyFailed {
            get {
                return ResourceManager.GetString("FewAssembliesCopyFailed", resourceCulture);
            }
        }
        
        public static string FileDeleted {
            get {
                return ResourceManager.GetString("FileDeleted", resourceCulture);
            }
        }
        
        public static string FileDownloadError {
            get {
                return ResourceManager.GetString("FileDownloadError", resourceCulture);
            }
        }
        
        public static string FileIsTooBig {
            get {
                return ResourceManager.GetString("FileIsTooBig", resourceCulture);
            }
        }
        
        public static string FileName {
            get {
                return ResourceManager.GetString("FileName", resourceCulture);
            }
        }
        
        public static string FilePath {
            get {
                return ResourceManager.GetString("FilePath", resourceCulture);
            }
        }
        
        public static string FileSize {
            get {
                return ResourceManager.GetString("FileSize", resourceCulture);
            }
        }
        
        public static string FileUploadError {
            get {
                return ResourceManager.GetString("FileUploadError", resourceCulture);
            }
        }
        
        public static string FileUploadExceedSizeLimit {
            get {
                return ResourceManager.GetString("FileUploadExceedSizeLimit", resourceCulture);
            }
        }
        
        public static string FilteringCatalog {
            get {
                return ResourceManager.GetString("FilteringCatalog", resourceCulture);
            }
        }
        
        public static string FilteringControlCaption {
            get {
                return ResourceManager.GetString("FilteringControlCaption", resourceCulture);
            }
        }
        
        public static string Filters {
            get {
                return ResourceManager.GetString("Filters", resourceCulture);
            }
        }
        
        public static string FiltersNotPreserved {
            get {
                return ResourceManager.GetString("FiltersNotPreserved", resourceCulture);
            }
        }
        
        public static string FindCustomer {
            get {
                return ResourceManager.GetString("FindCustomer", resourceCulture);
            }
        }
        
        public static string FindCustomers {
            get {
                return ResourceManager.GetString("FindCustomers", resourceCulture);
            }
        }
        
        public static string FindDistributor {
            get {
                return ResourceManager.GetString("FindDistributor", resourceCulture);
            }
        }
        
        public static string FindDistributorEmailAddress {
            get {
                return ResourceManager.GetString("FindDistributorEmailAddress", resourceCulture);
            }
        }
        
        public static string FindingConnectableItems {
            get {
                return ResourceManager.GetString("FindingConnectableItems", resourceCulture);
            }
        }
        
        public static string FindReplacement {
            get {
                return ResourceManager.GetString("FindReplacement", resourceCulture);
            }
        }
        
        public static string FirstChoice {
            get {
                return ResourceManager.GetString("FirstChoice", resourceCulture);
            }
        }
        
        public static string FirstChoiceFilterText {
            get {
                return ResourceManager.GetString("FirstChoiceFilterText", resourceCulture);
            }
        }
        
        public static string FirstDeposit {
            get {
                return ResourceManager.GetString("FirstDeposit", resourceCulture);
            }
        }
        
        public static string FirstName {
            get {
                return ResourceManager.GetString("FirstName", resourceCulture);
            }
        }
        
        public static string FlipSectionPlane {
            get {
                return ResourceManager.GetString("FlipSectionPlane", resourceCulture);
            }
        }
        
        public static string FnSMaterialReferenceMapInvalid {
            get {
                return ResourceManager.GetString("FnSMaterialReferenceMapInvalid", resourceCulture);
            }
        }
        
        public static string FnValueOptimized {
            get {
                return ResourceManager.GetString("FnValueOptimized", resourceCulture);
            }
        }
        
        public static string FolderDeletionFailed {
            get {
                return ResourceManager.GetString("FolderDeletionFailed", resourceCulture);
            }
        }
        
        public static string FolderDeletionSuccessful {
            get {
                return ResourceManager.GetString("FolderDeletionSuccessful", resourceCulture);
            }
        }
        
        public static string FolderFailedToDeleteSomeJobs {
            get {
                return ResourceManager.GetString("FolderFailedToDeleteSomeJobs", resourceCulture);
            }
        }
        
        public static string FolderFailedToDeleteSomeTools {
            get {
                return ResourceManager.GetString("FolderFailedToDeleteSomeTools", resourceCulture);
            }
        }
        
        public static string FolderNotFound {
            get {
                return ResourceManager.GetString("FolderNotFound", resourceCulture);
            }
        }
        
        public static string ForgotPassword {
            get {
                return ResourceManager.GetString("ForgotPassword", resourceCulture);
            }
        }
        
        public static string FormatHeader {
            get {
                return ResourceManager.GetString("FormatHeader", resourceCulture);
            }
        }
        
        public static string FreeFormAssembly {
            get {
                return ResourceManager.GetString("FreeFormAssembly", resourceCulture);
            }
        }
        
        public static string FreeFormConnectionListMessage {
            get {
                return ResourceManager.GetString("FreeFormConnectionListMessage", resourceCulture);
            }
        }
        
        public static string FreeFormConnections {
            get {
                return ResourceManager.GetString("FreeFormConnections", resourceCulture);
            }
        }
        
        public static string FreeFormMode {
            get {
                return ResourceManager.GetString("FreeFormMode", resourceCulture);
            }
        }
        
        public static string FreeFormOffHelp {
            get {
                return ResourceManager.GetString("FreeFormOffHelp", resourceCulture);
            }
        }
        
        public static string FreeFormOnHelp {
            get {
                return ResourceManager.GetString("FreeFormOnHelp", resourceCulture);
            }
        }
        
        public static string FreeFormSwitchWarning {
            get {
                return ResourceManager.GetString("FreeFormSwitchWarning", resourceCulture);
            }
        }
        
        public static string FreeFormToolWarning {
            get {
                return ResourceManager.GetString("FreeFormToolWarning", resourceCulture);
            }
        }
        
        public static string FromCamera {
            get {
                return ResourceManager.GetString("FromCamera", resourceCulture);
            }
        }
        
        public static string FromFile {
            get {
                return ResourceManager.GetString("FromFile", resourceCulture);
            }
        }
        
        public static string FromGallery {
            get {
                return ResourceManager.GetString("FromGallery", resourceCulture);
            }
        }
        
        public static string FromUserProfile {
            get {
                return ResourceManager.GetString("FromUserProfile", resourceCulture);
            }
        }
        
        public static string FrontView3dType {
            get {
                return ResourceManager.GetString("FrontView3dType", resourceCulture);
            }
        }
        
        public static string FullGripClampingLength {
            get {
                return ResourceManager.GetString("FullGripClampingLength", resourceCulture);
            }
        }
        
        public static string GageInsert {
            get {
                return ResourceManager.GetString("GageInsert", resourceCulture);
            }
        }
        
        public static string Gdml_Controller_Model {
            get {
                return ResourceManager.GetString("Gdml_Controller_Model", resourceCulture);
            }
        }
        
        public static string GeneralInformation {
            get {
                return ResourceManager.GetString("GeneralInformation", resourceCulture);
            }
        }
        
        public static string GeneralMachineInformation {
            get {
                return ResourceManager.GetString("GeneralMachineInformation", resourceCulture);
            }
        }
        
        public static string GeneratingReport {
            get {
                return ResourceManager.GetString("GeneratingReport", resourceCulture);
            }
        }
        
        public static string GetSubscription {
            get {
                return ResourceManager.GetString("GetSubscription", resourceCulture);
            }
        }
        
        public static string GlobalAvailability {
            get {
                return ResourceManager.GetString("GlobalAvailability", resourceCulture);
            }
        }
        
        public static string GlobalAvailabilityAvailable {
            get {
                return ResourceManager.GetString("GlobalAvailabilityAvailable", resourceCulture);
            }
        }
        
        public static string GlobalAvailabilityDisclaimer {
            get {
                return ResourceManager.GetString("GlobalAvailabilityDisclaimer", resourceCulture);
            }
        }
        
        public static string GlobalAvailabilityNoData {
            get {
                return ResourceManager.GetString("GlobalAvailabilityNoData", resourceCulture);
            }
        }
        
        public static string GlobalAvailabilityNoOrderNumberTitle {
            get {
                return ResourceManager.GetString("GlobalAvailabilityNoOrderNumberTitle", resourceCulture);
            }
        }
        
        public static string GlobalAvailabilityNotAvailable {
            get {
                return ResourceManager.GetString("GlobalAvailabilityNotAvailable", resourceCulture);
            }
        }
        
        public static string GlobalAvailabilityTitle {
            get {
                return ResourceManager.GetString("GlobalAvailabilityTitle", resourceCulture);
            }
        }
        
        public static string GoThroughDistributor {
            get {
                return ResourceManager.GetString("GoThroughDistributor", resourceCulture);
            }
        }
        
        public static string GoToCurrentCart {
            get {
                return ResourceManager.GetString("GoToCurrentCart", resourceCulture);
            }
        }
        
        public static string GoToCurrentJob {
            get {
                return ResourceManager.GetString("GoToCurrentJob", resourceCulture);
            }
        }
        
        public static string GoToMainWebApp {
            get {
                return ResourceManager.GetString("GoToMainWebApp", resourceCulture);
            }
        }
        
        public static string Grade {
            get {
                return ResourceManager.GetString("Grade", resourceCulture);
            }
        }
        
        public static string GradeOrCoating {
            get {
                return ResourceManager.GetString("GradeOrCoating", resourceCulture);
            }
        }
        
        public static string GradeSelectionGuide {
            get {
                return ResourceManager.GetString("GradeSelectionGuide", resourceCulture);
            }
        }
        
        public static string GraphicsViewAssemblyModelTimeout {
            get {
                return ResourceManager.GetString("GraphicsViewAssemblyModelTimeout", resourceCulture);
            }
        }
        
        public static string GraphicsViewModelTimeout {
            get {
                return ResourceManager.GetString("GraphicsViewModelTimeout", resourceCulture);
            }
        }
        
        public static string GtcGroup {
            get {
                return ResourceManager.GetString("GtcGroup", resourceCulture);
            }
        }
        
        public static string GuestPrompt1 {
            get {
                return ResourceManager.GetString("GuestPrompt1", resourceCulture);
            }
        }
        
        public static string GuestPrompt2 {
            get {
                return ResourceManager.GetString("GuestPrompt2", resourceCulture);
            }
        }
        
        public static string Hardness {
            get {
                return ResourceManager.GetString("Hardness", resourceCulture);
            }
        }
        
        public static string HardnessHB {
            get {
                return ResourceManager.GetString("HardnessHB", resourceCulture);
            }
        }
        
        public static string HardnessHRC {
            get {
                return ResourceManager.GetString("HardnessHRC", resourceCulture);
            }
        }
        
        public static string HardnessScale {
            get {
                return ResourceManager.GetString("HardnessScale", resourceCulture);
            }
        }
        
        public static string Heavy_3D_Models {
            get {
                return ResourceManager.GetString("Heavy_3D_Models", resourceCulture);
            }
        }
        
        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        public static string HelpMeDecide {
            get {
                return ResourceManager.GetString("HelpMeDecide", resourceCulture);
            }
        }
        
        public static string HoleDepth {
            get {
                return ResourceManager.GetString("HoleDepth", resourceCulture);
            }
        }
        
        public static string Home {
            get {
                return ResourceManager.GetString("Home", resourceCulture);
            }
        }
        
        public static string HomePageHeader {
            get {
                return ResourceManager.GetString("HomePageHeader", resourceCulture);
            }
        }
        
        public static string HowDidYouHearAboutUs {
            get {
                return ResourceManager.GetString("HowDidYouHearAboutUs", resourceCulture);
            }
        }
        
        public static string IdleAsAdjective {
            get {
                return ResourceManager.GetString("IdleAsAdjective", resourceCulture);
            }
        }
        
        public static string IdleAsVerb {
            get {
                return ResourceManager.GetString("IdleAsVerb", resourceCulture);
            }
        }
        
        public static string IHaveReadAndAgreeToTheseTermsAndCondition {
            get {
                return ResourceManager.GetString("IHaveReadAndAgreeToTheseTermsAndCondition", resourceCulture);
            }
        }
        
        public static string Image {
            get {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }
        
        public static string ImageFiles {
            get {
                return ResourceManager.GetString("ImageFiles", resourceCulture);
            }
        }
    }
}
