/*
 * Defines the string keys under which named request arguments are passed, each as a public static
 * readonly field, so code can use a field such as ArgumentNames.NodeId instead of typing "nodeId".
 * The existing comments tie several of these keys to HTTP GET query strings. Most values are the
 * field name with its first letter lowered, but some depart from that: RankingWeightMrr,
 * PurchasingAccountType, ToolAdvisorProviderIdOpt, SaveDebugTracesToDbCache and
 * MiviNorSessionToken. For those, the field name is no guide to the key that must be sent. The
 * class holds no instance state.
 */
namespace MiviNor.Common.Core
{
	/// <summary>
	/// The class is not declared static, so creating or deriving from it compiles, but every member
	/// is static and an instance carries nothing; the keys are reached through the type name.
	/// </summary>
	public class ArgumentNames
	{
		/// <summary>
		/// Empty public parameterless constructor that behaves the same as the one the compiler
		/// would supply; making it private or removing it while adding another constructor would
		/// break any new ArgumentNames() expression.
		/// </summary>
		public ArgumentNames () {}

		/// <summary>
		/// These are static readonly rather than const, so other assemblies read each string from
		/// this class at run time and see a changed value without being recompiled. It also means
		/// none can serve where a compile-time constant is required, such as a switch case label or
		/// an attribute argument. Each field is assigned once during type initialization and cannot
		/// be reassigned afterwards.
		/// </summary>
		public static readonly string LimitQueryStringToSeeThroughs = "limitQueryStringToSeeThroughs";
		/// <summary>
		/// The Opt suffix is part of the key itself, "assemblyItemGroupOpt", so it must be sent as
		/// written; the same holds for TaskIdOpt, OptToolItemId, NcPropGroupIdOpt and the other Opt
		/// keys below.
		/// </summary>
		public static readonly string AssemblyItemGroupOpt = "assemblyItemGroupOpt";
		public static readonly string IgnoreCache = "ignoreCache";
		public static readonly string IncludeValues = "includeValues";
		public static readonly string EncodeAsHtml = "encodeAsHtml";
		public static readonly string RootName = "rootName";
		public static readonly string GetExpandedData = "getExpandedData";
		public static readonly string Where = "where";     // Do not name as "WhereJson", it causes problems when used as an HTTP GET querystring.
		public static readonly string Select = "select";   // Do not name as "SelectJson", it causes problems when used as an HTTP GET querystring.
		public static readonly string ModuleId = "moduleId";       
		/// <summary>
		/// A separate key from WithinNodeId and WithinNodeIds further down; a value sent as
		/// "nodeId" is not found under "withinNodeId", and the reverse holds too.
		/// </summary>
		public static readonly string NodeId = "nodeId";
		/// <summary>
		/// "toolItemId" and the plural "toolItemIds" two lines down differ only by a trailing s.
		/// ChildToolItemId, OptToolItemId and ExtremityToolItemIdToExclude are further distinct
		/// keys.
		/// </summary>
		public static readonly string ToolItemId = "toolItemId";  
		public static readonly string SparePartObjectId = "sparePartObjectId";  
		public static readonly string ToolItemIds = "toolItemIds";   // This is a CSV of toolItemIds, do not name as "ToolItemIdsCsv", it causes problems when used as an HTTP GET querystring.
		/// <summary>
		/// Several other object keys are separate strings as well: ParentObjectId, PoNewObjectId,
		/// CutterObjectId, MsObjectId and CustomToolReferencedObjectId. Each is matched only by its
		/// own exact spelling.
		/// </summary>
		public static readonly string ObjectId = "objectId";
		public static readonly string ObjectIds = "objectIds";   // This is a CSV of objectIds, do not name as "ObjectIdsCsv", it causes problems when used as an HTTP GET querystring.
		public static readonly string PropertyId = "propertyId";
		public static readonly string PropertyIds = "propertyIds";   // This is a CSV of propertyIds, do not name as "PropertyIdsCsv", it causes problems when used as an HTTP GET querystring.
		public static readonly string Value = "value"; 
		/// <summary>
		/// "propIds" and the "propertyIds" key two lines up are different strings, so a list sent
		/// under one is not read under the other; AdditionalPropIds and OptAdditionalPropIds are
		/// two more separate keys.
		/// </summary>
		public static readonly string PropIds = "propIds";   // This is a CSV of propertyIds, do not name as "PropertyIdsCsv", it causes problems when used as an HTTP GET querystring.
		public static readonly string Requests = "requests";
		public static readonly string ChildToolItemId = "childToolItemId";
		public static readonly string QueryString = "queryString";
		public static readonly string QueryScript = "queryScript";
		public static readonly string Language = "language";
		/// <summary>
		/// "applicationId", "application" (Application) and "applicationType" (ApplicationType) are
		/// three independent keys that only share a prefix.
		/// </summary>
		public static readonly string ApplicationId = "applicationId";
		public static readonly string DoRollup = "doRollup";
		public static readonly string JustFirst = "justFirst";
		public static readonly string FreeFormMode = "freeFormMode";
		public static readonly string WithinNodeId = "withinNodeId";
		public static readonly string WithinNodeIds = "withinNodeIds";
		public static readonly string AdditionalPropIds = "additionalPropIds";
		public static readonly string ParentObjectId = "parentObjectId";
		public static readonly string NodeName = "nodeName";
		public static readonly string MaxObjects = "maxObjects";
		public static readonly string MaxValues = "maxValues";
		public static readonly string Units = "units";
		public static readonly string LogonName = "logonName";
		public static readonly string LayeredFlag = "layeredFlag";
		public static readonly string ExceptionType = "exceptionType";
		public static readonly string PublisherIdOrName = "publisherIdOrName";
		public static readonly string UploadToStagingArea = "uploadToStagingArea";
		public static readonly string UseStagingArea = "useStagingArea";
		public static readonly string FileDatabaseType = "fileDatabaseType";
		/// <summary>
		/// DocId, RankingPropertyDataDocId and ExportJobSettingsId below are separate keys. So are
		/// FilePathOrDocId and its ForClassData, ForGroupData and ForPreCondData variants.
		/// </summary>
		public static readonly string AbstractPropertyDataDocId = "abstractPropertyDataDocId";
		public static readonly string RuleName = "ruleName";
		public static readonly string SequenceName = "sequenceName";
		public static readonly string OperationName = "operationName";
		public static readonly string ConstraintName = "constraintName";
		public static readonly string RuleDescription = "ruleDescription";
		/// <summary>
		/// The key is abbreviated to "seqDescription" while the matching name key is
		/// "sequenceName", so the sequence name and description keys do not share a prefix.
		/// </summary>
		public static readonly string SeqDescription = "seqDescription";
		public static readonly string OperationDescription = "operationDescription";
		public static readonly string ConstraintDescription = "constraintDescription";

		/// <summary>
		/// The id keys for the rule, sequence, operation and constraint kinds named above start
		/// here. OwnerSeqId and OwnerOperId use short forms where SequenceId and OperationId spell
		/// the words out, giving "ownerSeqId" but "sequenceId".
		/// </summary>
		public static readonly string RuleId = "ruleId";
		public static readonly string SequenceId = "sequenceId";
		public static readonly string OperationId = "operationId";
		public static readonly string ConstraintId = "constraintId";
		public static readonly string FeatureId = "featureId";
		public static readonly string FeatureType = "featureType";
		public static readonly string RuleFeatureId = "ruleFeatureId";
		public static readonly string OwnerRuleId = "ownerRuleId";
		public static readonly string GroupId = "groupId";
		public static readonly string GroupName = "groupName";
		public static readonly string OwnerSeqId = "ownerSeqId";
		public static readonly string OwnerOperId = "ownerOperId";
		/// <summary>
		/// The plain key "order" is unrelated as a string to OrderId, OrderIds, OrderItemId,
		/// OrderItemIds and OrderNumbers further down.
		/// </summary>
		public static readonly string Order = "order";
		/// <summary>
		/// Paired by name with FeatureValues on the next line.
		/// OptPrevFeatureParameters/OptPrevFeatureValues and
		/// OptOrigFeatureParameters/OptOrigFeatureValues repeat the same pairing under their own
		/// keys.
		/// </summary>
		public static readonly string FeatureParameters = "featureParameters";
		public static readonly string FeatureValues = "featureValues";
		public static readonly string RuleComponentId = "ruleComponentId";
		public static readonly string RuleComponentType = "ruleComponentType";
		public static readonly string RuleComponentIds = "ruleComponentIds";
		public static readonly string RuleComponentTypes = "ruleComponentTypes";
		public static readonly string FeatureParameterScript = "featureParameterScript";
		public static readonly string MaterialIds = "materialIds";
		/// <summary>
		/// Unlike the keys whose comments above warn against a Csv suffix, this key keeps "Csv" in
		/// the string itself. So do EmailAddressesCsv, DeleteCustomToolObjectIdCsv,
		/// InsertObjectIdCsv, WpsObjectIdCsv and the NcMach...Csv keys, so the suffix must be sent
		/// as written.
		/// </summary>
		public static readonly string MaterialCodesCsv = "materialCodesCsv";
		public static readonly string ApplicableOps = "applicableOps";
		public static readonly string SequenceGroupId = "sequenceGroupId";
		public static readonly string SequenceGroupName = "sequenceGroupName";
		public static readonly string RuleScript = "ruleScript";
		public static readonly string OptFeatureId = "optFeatureId";
		public static readonly string OptAdditionalPropIds = "optAdditionalPropIds";
		public static readonly string OptPrevFeatureParameters = "optPrevFeatureParameters";
		public static readonly string OptPrevFeatureValues = "optPrevFeatureValues";
		public static readonly string OptOrigFeatureParameters = "optOrigFeatureParameters";
		public static readonly string OptOrigFeatureValues = "optOrigFeatureValues";
		public static readonly string SrcRuleComponentId = "srcRuleComponentId";
		public static readonly string TgtRuleComponentId = "tgtRuleComponentId";
		public static readonly string FeatureIdForTarget = "featureIdForTarget";
		public static readonly string InsertBeforeTarget = "insertBeforeTarget";
		/// <summary>
		/// The OrZero ending belongs to the key, "howManyToSelectOrZero", as OrNull does in
		/// GroupIdFilterOrNull further down; a shorter spelling such as "howManyToSelect" would not
		/// match.
		/// </summary>
		public static readonly string HowManyToSelectOrZero = "howManyToSelectOrZero";
		public static readonly string EvaluationMode = "evaluationMode";
		public static readonly string OptToolItemId = "optToolItemId";
		public static readonly string GradeFilter = "gradeFilter";
		public static readonly string MaterialStandard = "materialStandard";
		public static readonly string MaterialName = "materialName";
		public static readonly string HardnessLowLimit = "hardnessLowLimit";
		public static readonly string HardnessHighLimit = "hardnessHighLimit";
		public static readonly string HardnessScale = "hardnessScale";
		public static readonly string MaterialSpecNbr = "materialSpecNbr";
		public static readonly string MaterialId = "materialId";
		public static readonly string GroupIdFilterOrNull = "groupIdFilterOrNull";
		public static readonly string FetchableByName = "fetchableByName";
		public static readonly string UploadMode = "uploadMode";
		public static readonly string SleepSeconds = "sleepSeconds";
		public static readonly string Access = "access";
		public static readonly string StorageMode = "storageMode";
		public static readonly string ConstraintType = "constraintType";
		public static readonly string FromBrand = "fromBrand";
		public static readonly string ToBrand = "toBrand";
		public static readonly string BrandList = "brandList";
		public static readonly string SearchBasis = "searchBasis";
		public static readonly string PoNewObjectId = "poNewObjectId";
		public static readonly string JobId = "jobId";
		public static readonly string TaskIdOpt = "taskIdOpt";
		public static readonly string Cancel = "cancel";
		public static readonly string Dismiss = "dismiss";
		/// <summary>
		/// "taskId" and "taskIdOpt" three lines up are distinct keys. The same goes for JobId and
		/// the plural JobIds further down.
		/// </summary>
		public static readonly string TaskId = "taskId";
		public static readonly string PaperSize = "paperSize";
		/// <summary>
		/// ToolAssemblyId has several related keys that are each distinct: ToolAssemblyIds,
		/// ToolAssembliesIds (with "Assemblies"), ToolAssemblyIdsInOrder and DeleteToolAssemblies.
		/// </summary>
		public static readonly string ToolAssemblyId = "toolAssemblyId";
		public static readonly string ToolItemConnectionMode = "toolItemConnectionMode";
		public static readonly string DeleteCustomToolObjectIdCsv = "deleteCustomToolObjectIdCsv";
		public static readonly string Number = "number";
		public static readonly string Title = "title";
		public static readonly string Description = "description";
		public static readonly string ProductDescription = "productDescription";
		public static readonly string Quantity = "quantity";
		/// <summary>
		/// "partNo" and the "partNumber" key further down are two different strings; a value sent
		/// under one spelling is not found under the other.
		/// </summary>
		public static readonly string PartNo = "partNo";
		public static readonly string CreatedByOnly = "createdByOnly";
		public static readonly string OwnedByOnly = "ownedByOnly";
		public static readonly string ReturnJobIdOnly = "returnJobIdOnly";
		public static readonly string VirtualPathNameOrId = "virtualPathNameOrId";
		public static readonly string MaterialGroup = "materialGroup";
		public static readonly string MaterialDescription = "materialDescription";
		public static readonly string OnMachineSide = "onMachineSide";
		public static readonly string ImageId = "imageId";
		public static readonly string SequenceImageId = "sequenceImageId";
		public static readonly string CutterId = "cutterId";
		public static readonly string InsertId = "insertId";
		/// <summary>
		/// "matGroup" is a separate key from "materialGroup" (MaterialGroup); the short form here
		/// is not an alias of the long one.
		/// </summary>
		public static readonly string MatGroup = "matGroup";
		public static readonly string Application = "application";
		public static readonly string ApplicationType = "applicationType";
		public static readonly string StartRadialCutDepth = "startRadialCutDepth";
		public static readonly string RadialCutDepth = "radialCutDepth";
		public static readonly string AxialCutDepth = "axialCutDepth";
		public static readonly string RadialCutDepthIsPercent = "radialCutDepthIsPercent";
		public static readonly string AxialCutDepthIsPercent = "axialCutDepthIsPercent";
		public static readonly string RemoveMachineSide = "removeMachineSide";
		public static readonly string MiscItemId = "miscItemId";
		public static readonly string RankingInputParameters = "rankingInputParameters";
		public static readonly string RankingInputValues = "rankingInputValues";
		public static readonly string MaxNbOfRowsForRankingInfo = "maxNbOfRowsForRankingInfo";
		public static readonly string TriangulationCoeff = "triangulationCoeff";
		public static readonly string Zipped = "zipped";
		public static readonly string FileType = "fileType";
		public static readonly string ForUserSave = "forUserSave";
		public static readonly string CuttingSpeed = "cuttingSpeed";
		public static readonly string FeedPerTooth = "feedPerTooth";
		public static readonly string NumberOfCuttingEdges = "numberOfCuttingEdges";
		public static readonly string CuttingDiameter = "cuttingDiameter";
		public static readonly string ProductGroup = "productGroup";
		public static readonly string Coolant = "coolant";
		public static readonly string FeedRate = "feedRate";
		public static readonly string FeatureGroupId = "featureGroupId";
		public static readonly string DisplayName = "displayName";
		public static readonly string DisableRequestLog = "disableRequestLog";
		public static readonly string FirstName = "firstName";
		public static readonly string LastName = "lastName";
		public static readonly string EmailAddress = "emailAddress";
		public static readonly string EmailAddressesCsv = "emailAddressesCsv";
		public static readonly string CompanyName = "companyName";
		public static readonly string CurrentClientBuildVersion = "currentClientBuildVersion";
		/// <summary>
		/// The key ends in uppercase "MRR" while the field name ends in "Mrr". Lowering only the
		/// field name's first letter would give "rankingWeightMrr", which does not equal the key
		/// "rankingWeightMRR".
		/// </summary>
		public static readonly string RankingWeightMrr = "rankingWeightMRR";
		public static readonly string RankingWeightListPrice = "rankingWeightListPrice";
		public static readonly string DoRecursiveSearch = "doRecursiveSearch";
		public static readonly string Type = "type";
		public static readonly string Level = "level";
		public static readonly string AppName = "appName";
		public static readonly string ClassName = "className";
		public static readonly string MethodName = "methodName";
		public static readonly string LineNumber = "lineNumber";
		public static readonly string Context = "context";
		public static readonly string SubContext = "subContext";
		public static readonly string UserContext = "userContext";
		public static readonly string Uri = "uri";
		public static readonly string Message = "message";
		public static readonly string Result = "result";
		public static readonly string StackTrace = "stackTrace";
		public static readonly string CreatedUtc = "createdUtc";
		public static readonly string ClientTraceId = "clientTraceId";
		public static readonly string ParentFeatureId = "parentFeatureId";
		public static readonly string BaseUnits = "baseUnits";
		public static readonly string FilterUnits = "filterUnits";
		public static readonly string RuleTypeSelectionMode = "ruleTypeSelectionMode";
		public static readonly string RuleType = "ruleType";
		public static readonly string Format = "format";
		public static readonly string ToolItemTable = "toolItemTable";
		public static readonly string PerformanceTable = "performanceTable";
		public static readonly string ToolLayoutTable = "toolLayoutTable";
		public static readonly string FeatureDiameter = "featureDiameter";
		public static readonly string FeatureDepthOfHole = "featureDepthOfHole";
		public static readonly string CuttingCondition = "cuttingCondition";
		public static readonly string SearchString = "searchString";
		public static readonly string SolidEndMillOperationType = "solidEndMillOperationType";
		public static readonly string ProductSubGroup = "productSubGroup";
		public static readonly string RankingPropertyDataDocId = "rankingPropertyDataDocId";
		public static readonly string OperationRankingAlgorithmType = "operationRankingAlgorithmType";
		public static readonly string SendToUserId = "sendToUserId";
		public static readonly string CopyToJobId = "copyToJobId";
		public static readonly string Subject = "subject";
		public static readonly string DefaultMessage = "defaultMessage";
		public static readonly string UserMessage = "userMessage";
		public static readonly string CultureName = "cultureName";
		public static readonly string ClientTimeZone = "clientTimeZone";
		public static readonly string IsTemp = "isTemp";
		public static readonly string ConvertToQueryContextUnits = "convertToQueryContextUnits";
		public static readonly string Complexity = "complexity";
		public static readonly string DrawingType = "drawingType";
		public static readonly string PowerKc = "powerKc";
		public static readonly string AccountId = "accountId";
		public static readonly string OrderId = "orderId";
		public static readonly string OrderItemId = "orderItemId";
		public static readonly string PurchaseOrderNo = "purchaseOrderNo";
		public static readonly string EndCustPurchaseOrderNo = "endCustPurchaseOrderNo";
		public static readonly string CarrierAccount = "carrierAccount";
		public static readonly string VoucherCode = "voucherCode";
		public static readonly string ConfirmationEmail = "confirmationEmail";
		public static readonly string CustomerContact = "customerContact";
		public static readonly string RequestedDeliveryDateUtc = "requestedDeliveryDateUtc";
		public static readonly string TimeZone = "timeZone";
		/// <summary>
		/// "toolAssemblyIdsInOrder" differs from "toolAssemblyIds" (ToolAssemblyIds) only by its
		/// InOrder suffix. JobFeatureIdsInOrder relates to JobFeatureIds in the same way.
		/// </summary>
		public static readonly string ToolAssemblyIdsInOrder = "toolAssemblyIdsInOrder";
		public static readonly string FilePathOrDocId = "filePathOrDocId";
		public static readonly string TempOutDir = "tempOutDir";
		public static readonly string DropFolderPath = "dropFolderPath";
		public static readonly string DataDropPath = "dataDropPath";
		public static readonly string RuleDataLocalizationTypeStr = "ruleDataLocalizationTypeStr";
		public static readonly string OrderNumbers = "orderNumbers";
		public static readonly string DeleteToolAssemblies = "deleteToolAssemblies";
		public static readonly string FeatureName = "featureName";
		public static readonly string FeatureSequenceId = "featureSequenceId";
		public static readonly string Sequence = "sequence";
		public static readonly string ExternalId = "externalId";
		public static readonly string FeatureUnits = "featureUnits";
		public static readonly string JobFeatureId = "jobFeatureId";
		public static readonly string ToolAssemblyIds = "toolAssemblyIds";
		public static readonly string JobFeatureIdsInOrder = "jobFeatureIdsInOrder";
		public static readonly string UserId = "userId";
		public static readonly string ExportJobSettingsId = "exportJobSettingsId";
		public static readonly string WorkpieceDiameter = "workpieceDiameter";
		public static readonly string IsECommerceTestMode = "isECommerceTestMode";
		public static readonly string TypeOfThreadList = "typeOfThreadList";
		public static readonly string OperationIds = "operationIds";
		public static readonly string GenerateMappingTemplate = "generateMappingTemplate";
		/// <summary>
		/// This key keeps a leading capital, "SaveDebugTracesToDbCache", unlike the lowercase-first
		/// pattern of nearly every other key, so a case-sensitive match needs the capital S.
		/// </summary>
		public static readonly string SaveDebugTracesToDbCache = "SaveDebugTracesToDbCache";
		public static readonly string FilePathOrDocIdForClassData = "filePathOrDocIdForClassData";
		public static readonly string FilePathOrDocIdForGroupData = "filePathOrDocIdForGroupData";
		public static readonly string InventorySystemIds = "inventorySystemIds";
		public static readonly string NcPropGroupInstIdOpt = "ncPropGroupInstIdOpt";
		public static readonly string NcPropGroupInstId = "ncPropGroupInstId";
		public static readonly string NcPropGroupIdOpt = "ncPropGroupIdOpt";
		public static readonly string UserNcMachineId = "userNcMachineId";
		public static readonly string MaterialNumber = "materialNumber";
		public static readonly string FilePathOrDocIdForPreCondData = "filePathOrDocIdForPreCondData";
		public static readonly string ToEmailAddresses = "toEmailAddresses";
		public static readonly string FromFirstName = "fromFirstName";
		public static readonly string FromLastName = "fromLastName";
		public static readonly string FromCompanyName = "fromCompanyName";
		public static readonly string FromEmailAddress = "fromEmailAddress";
		public static readonly string FromPhoneNumber = "fromPhoneNumber";
		public static readonly string FromStreetAddress = "fromStreetAddress";
		public static readonly string FromCity = "fromCity";
		public static readonly string FromStateOrRegion = "fromStateOrRegion";
		public static readonly string FromZipOrPostal = "fromZipOrPostal";
		public static readonly string FromCountry = "fromCountry";
		public static readonly string FromFaxNumber = "fromFaxNumber";
		public static readonly string FromCustomerCode = "fromCustomerCode";
		public static readonly string UserInventoryIds = "userInventoryIds";
		public static readonly string UserInventoryId = "userInventoryId";
		public static readonly string ItemToken = "itemToken";
		public static readonly string DatabaseToken = "databaseToken";
		/// <summary>
		/// Another key with a leading capital, "MiviNorSessionToken"; it is compared as written, so
		/// "miviNorSessionToken" is a different string.
		/// </summary>
		public static readonly string MiviNorSessionToken = "MiviNorSessionToken";
		public static readonly string CatalogNumber = "catalogNumber";
		public static readonly string Grade = "grade";
		public static readonly string UserNcMachineIdToClone = "userNcMachineIdToClone";
		public static readonly string UserIdToReceiveTheClone = "userIdToReceiveTheClone";
		public static readonly string UserNcMachineIdToSend = "userNcMachineIdToSend";
		public static readonly string CopyFromJobFeatureId = "copyFromJobFeatureId";
		public static readonly string ClientAppPrivateLabel = "clientAppPrivateLabel";
		public static readonly string DocumentRequester = "documentRequester";
		/// <summary>
		/// NcMachParameterNamesCsv and NcMachParameterValuesCsv are distinct from
		/// NcMachParmNamesCsv and NcMachParmValuesCsv further down. "ncMachParameterNamesCsv" and
		/// "ncMachParmNamesCsv" are different keys.
		/// </summary>
		public static readonly string NcMachParameterNamesCsv = "ncMachParameterNamesCsv";
		public static readonly string NcMachParameterValuesCsv = "ncMachParameterValuesCsv";
		public static readonly string MachineEfficiency = "machineEfficiency";
		public static readonly string PartNumber = "partNumber";
		public static readonly string InstallPath = "installPath";
		public static readonly string SourceDataDir = "sourceDataDir";
		public static readonly string ExtensionLength = "extensionLength";
		public static readonly string SourceFolderDirPath = "sourceFolderDirPath";
		public static readonly string DestinationFolderDirPath = "destinationFolderDirPath";
		public static readonly string MessageId = "messageId";
		public static readonly string LastMessageId = "lastMessageId";
		public static readonly string CustomToolType = "customToolType";
		public static readonly string CustomToolConfigurationMode = "customToolConfigurationMode";
		public static readonly string CustomToolReferencedObjectId = "customToolReferencedObjectId";
		public static readonly string DocId = "docId";
		/// <summary>
		/// The field name and key disagree: PurchasingAccountType holds "accountType", so the
		/// argument must be sent as "accountType", and "purchasingAccountType" would not match.
		/// </summary>
		public static readonly string PurchasingAccountType = "accountType";
		public static readonly string CutterObjectId = "cutterObjectId";
		public static readonly string MsObjectId = "msObjectId";
		public static readonly string InsertObjectIdCsv = "insertObjectIdCsv";
		public static readonly string WpsObjectIdCsv = "wpsObjectIdCsv";
		public static readonly string NcMachParmNamesCsv = "ncMachParmNamesCsv";
		public static readonly string NcMachParmValuesCsv = "ncMachParmValuesCsv";
		public static readonly string AdjustForNcMachine = "adjustForNcMachine";
		public static readonly string HoleDiameter = "holeDiameter";
		public static readonly string DiameterTolerance = "diameterTolerance";
		public static readonly string MaxHoleDepth = "maxHoleDepth";
		public static readonly string ShankStyle = "shankStyle";
		public static readonly string FilePath = "filePath";
		public static readonly string ToolLibraryType = "toolLibraryType";
		public static readonly string OrderIds = "orderIds";
		public static readonly string DeleteSourceOrders = "deleteSourceOrders";
		public static readonly string OriginType = "originType";
		public static readonly string JobIds = "jobIds";
		public static readonly string CopyFromJobFeatureIds = "copyFromJobFeatureIds";
		public static readonly string JobFeatureIds = "jobFeatureIds";
		/// <summary>
		/// "toolAssembliesIds" uses the plural "Assemblies", so it is a different key from
		/// "toolAssemblyIds" (ToolAssemblyIds) even though the two look alike.
		/// </summary>
		public static readonly string ToolAssembliesIds = "toolAssembliesIds";
		public static readonly string OrderItemIds = "orderItemIds";
		public static readonly string IncludeInActiveCstSupport = "includeInActiveCstSupport";
		public static readonly string StyleCode = "styleCode";
		public static readonly string AlgorithmId = "algorithmId";
		public static readonly string ContactId = "contactId";
		public static readonly string IsCollapsed = "isCollapsed";
		public static readonly string FolderLocationType = "folderLocationType";
		public static readonly string FolderName = "folderName";
		public static readonly string FolderId = "folderId";
		/// <summary>
		/// FolderId, FolderIds, ParentFolderId and ToFolderId are four independent keys; the plural
		/// key here is not derived from the singular one.
		/// </summary>
		public static readonly string FolderIds = "folderIds";
		public static readonly string ParentFolderId = "parentFolderId";
		public static readonly string ToFolderId = "toFolderId";
		public static readonly string ExtremityToolItemIdToExclude = "extremityToolItemIdToExclude";
		public static readonly string GtmModelsRequested = "gtmModelsRequested";
		public static readonly string LwmModelsRequested = "lwmModelsRequested";
		public static readonly string SelectedItem = "selectedItem";
		public static readonly string ProductPricingId = "productPricingId";
		public static readonly string OtherBrandDescription = "otherBrandDescription";
		public static readonly string IncludeJobThread = "includeJobThread";
		public static readonly string SendOrderMode = "sendOrderMode";
		public static readonly string UserInventoryIdsForConnectables = "userInventoryIdsForConnectables";
		public static readonly string ToolLibraryTypesForConnectables = "toolLibraryTypesForConnectables";
		/// <summary>
		/// The key carries a "Csv" the field name lacks: ToolAdvisorProviderIdOpt holds
		/// "toolAdvisorProviderIdCsvOpt", so that full string must be sent.
		/// </summary>
		public static readonly string ToolAdvisorProviderIdOpt = "toolAdvisorProviderIdCsvOpt";
		/// <summary>
		/// FeatureProviderId, RuleProviderId and RankingProviderId are plain keys without the Csv
		/// or Opt parts of the key just above.
		/// </summary>
		public static readonly string FeatureProviderId = "featureProviderId";
		public static readonly string RuleProviderId = "ruleProviderId";
		public static readonly string RankingProviderId = "rankingProviderId";
    }
}
