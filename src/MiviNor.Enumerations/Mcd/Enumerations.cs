using System.CodeDom.Compiler;

namespace MiviNor.Enumerations.Mcd
{
    #region enums

    /// <summary>
    /// PK CachedObjectActivity McdCachedObjectActivityId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum AnalyticsActivityName
    {
          Undefined = 0
        , SearchProductTree = 1
        , ToolAssemblyPage = 2
        , JobManagementPage = 3
        , ProductTreeLeafNode = 4
        , RegisteredUserSignIn = 5
        , GuestUserSignIn = 6
        , SignIn = 7
        , UserRegistration = 8
        , UserRegistrationSuccess = 9
        , UserRegistrationStart = 10
        , ApplicationExit = 11
        , CancelSignIn = 12
        , UserLogout = 13
        , AddFilter = 14
        , AddFirstChoiceFilter = 15
        , AddAllStarFilter = 16
        , ProductTreeIntermediateNode = 17
        , GlobalAvailability = 18
        , AddToolToAssembly = 19
        , AddToolToCart = 20
        , EditToolAssembly = 21
        , DeleteToolItem = 22
        , FeedsAndSpeedsToolAssembly = 23
        , DownloadModelToolAssembly = 24
        , AddToolAssemblyToJob = 25
        , SearchToolAdvisor = 26
        , ToolAdvisorLeafNode = 27
        , ToolAdvisorContinueOnFeature = 28
        , ToolAdvisorNoResult = 29
        , ToolAdvisorStrategy = 30
        , ToolAdvisorAddToJob = 31
        , StartProductTreeSearch = 32
        , StartToolAdvisorSearch = 33
        , WelcomePage = 34
        , StartIndustrySolution = 35
        , IndustrySolutionLeafNode = 36
        , IndustrySolutionIntermediateNode = 37
        , IndustrySolutionJobSelected = 38
        , SearchIndustrySolution = 39
        , JobSendCopy = 40
        , JobDownloadReport = 41
        , JobExport = 42
        , JobAddToCart = 43
        , UserAccountAndSecurity = 44
        , UserInventorySystem = 45
        , UserMyWorkgroup = 46
        , UserPurchasingAccounts = 47
        , PurchasingAccountIxrivikDistributor = 48
        , PurchasingAccountDalnovelDistributor = 49
        , PurchasingAccountDalnovel = 50
        , PurchasingAccountIxrivik = 51
        , JobInformation = 52
        , JobToolList = 53
        , CartManagement = 54
        , CartOpen = 55
        , CartDelete = 56
        , CartExport = 57
        , CartTransfer = 58
        , CartMerge = 59
        , CartCreateNewFrom = 60
        , CartSendQuotePdf = 61
        , OpenCarts = 62
        , CartsHistory = 63
        , CurrentCart = 64
        , CartProceedToCheckout = 65
        , CartAccountSelection = 66
        , CartAddNewPurchasingAccount = 67
        , CartRequestQuoteByEmail = 68
        , CartSoltetorMethod = 69
        , CartPlaceQuote = 70
        , CartPlaceOrder = 71
        , EditCart = 72
        , CartSoltetorLogin = 73
        , ReviewCart = 74
        , CartQuoteConfirmation = 75
        , CartOrderConfirmation = 76
        , CartEmailQuoteRequestConfirmation = 77
        , ConfigureCustomTool = 78
        , CustomToolLogin = 79
        , CustomToolSoldToAccount = 80
        , CustomToolRequestQuote = 81
        , CustomToolRequestQuoteReview = 82
        , CustomToolQuoteConfirmation = 83
        , HelpMeDecide = 84
        , HelpMeDecideResult = 85
        , HelpMeDecideAddToAssembly = 86
        , CustomerSpecificSolutionStrategy = 87
        , FindToolReplacement = 88
        , QuickSearchPage = 89
        , RssFeed = 90
        , AddToolsToJob = 91
        , CartToolItemDetails = 92
        , ToolBossLocalAvailability = 93
        , MatrixLocalAvailability = 94
        , UnitMetricFilter = 95
        , UnitInchFilter = 96
        , UnitInchFeedsSpeeds = 97
        , UnitMetricFeedsSpeeds = 98
        , UnitMetricToolAdvisor = 99
        , UnitInchToolAdvisor = 100
        , UnitInchProductTree = 101
        , UnitMetricProductTree = 102
        , UnitMetricNcMachine = 103
        , UnitInchNcMachine = 104
        , CloseCurrentJob = 105
        , HelpMeDecideAvailable = 106
        , TechnicalInformation = 107
        , TechnicalInformationSection = 108
        , InsertGuideSection = 109
        , InsertSectionGuide = 110
        , GradeSectionGuide = 111
        , ChangeEmailAddressPage = 112
        , ChangeEmailAddress = 113
        , StartQuickSearch = 115
        , MyToolsAssemblyView = 116
        , MyToolsItemsView = 117
        , MyWorkholdingsItemsView = 118
        , MyWorkholdingsAssemblyView = 119
        , JobWorkholdingsView = 120
        , ExpandAll = 121
        , CollapseAll = 122
        , StartCustomToolSearch = 123
        , StartCustomToolCatalogSearch = 124
        , InitiatedReportProblemInAssembly = 125
        , CompletedReportProblemInAssembly = 126
        , CaplTutorialVideoUrl = 127
        , PerspectiveView = 128
        , OrthographicView = 129
        , FrontView = 130
        , InsertAbove = 131
        , UpdatePriceAndAvailability = 132
        , StartFreeTrial = 133
        , BuySubscription = 134
        , RenewSubscription = 135
        , CustomToolAddQuantity = 136
        , CustomToolDeleteQuantity = 137
        , DimensionsSelectionGuide = 138
        , TolerancesSelectionGuide = 139
        , SparePartsSelectionGuide = 140
        , CartSplit = 141
        , SwitchedToFreeFormModeOfAssembly = 142
        , SwitchedToConnectedModeOfAssembly = 143
        , RequestNewPublisher = 144
        , RequestNewSoftware = 145
        , BrandSelect = 146
        , ExportPartnerSelect = 147
        , OperatingConditionsGuidelines = 148
        , MyInventory = 149
        , InventoryAvailability = 150
        , ImportToMyInventory = 151
        , AddToolBossInventory = 152
        , AddMatrixInventory = 153
        , AddMcdbInventory = 154
        , ExpandArtworkViewImages = 155
        , CollapseArtworkViewImages = 156
        , ManageMyInventory = 157
        , DownloadImportInventoryItemsTemplate = 158
        , DownloadImportInventoryItemsResults = 159
        , EditProjectionLength = 160
        , MyToolsCreateNewToolAssembly = 161
        , MyWorkholdingsCreateNewToolAssembly = 162
        , MyWorkshopFilterApplied = 163
        , JobManagementNewFolder = 164
        , MyToolsNewFolder = 165
        , MyWorkholdingsNewFolder = 166
        , EditProjectLengthAllToolTypesFilter = 167
        , EditProjectLengthEditableToolTypesFilter = 168
		, TermsOfUseLink = 169
		, PrivacyPolicyLink = 170
        , ValidateUserInfo = 171
        , DownloadModelItem = 172
          , GLOBAL = 173
          , LaunchMyToolAssemblies = 174
          , MyWorkholdingsToolView = 175
          , FeedsAndSpeeds = 176
          , ExportJob = 177
          , CustomTool = 178
          , SoldTo = 179
          , ConfigureTool = 180
          , Job = 181
          , ClosingApplication = 182
          , PerformQuickSearch = 183
          , Search = 184
          , IndustrySolution = 185
          , CatalogSearch = 186
          , ToolAdvisorSearch = 187
          , CloseJob = 188
          , TaskMenuBar = 189
          , CaplCloudSupportTutorialWebsite = 190
          , ApplicationExitWarningMcClosed = 191
          , AccountCreated = 192
          , NotifyUser = 193
          , PendingUserInfoValidationSuccess = 194
          , SelectUserProfile = 195
          , EnterpriseUser = 196
          , SignOut = 197
          , CustomToolWorkbench = 198
          , Open = 199
          , ToolsLibrary = 200
          , WorkholdingLibrary = 201
          , ShowAllAssemblyRows = 202
          , HideAllAssemblyRows = 203
          , ReplaceNonSharpenableCutter = 204
          , ToolConfiguratorSidebar = 205
          , ToolAssemblySummaryPageViewed = 206
          , WorkholdingAssemblySummaryPageViewed = 207
          , FileDownloadFromAssemblyView = 208
          , NotApplicable = 209
          , FileDownloadFromDocumentsActivityView = 210
          , ViewIndustryTemplateJob = 211
          , IndustrySolutionPage = 212
          , My_Inventory_Error_Exported = 213
          , My_Inventory_Error_Logs = 214
          , InventoryManagement = 215
          , ImportInventoryItemsDialog = 216
          , DownloadInventoryTemplate = 217
          , ManageInventory = 218
          , FindToolItemsByRank = 219
          , RankingToolItemSelected = 220
          , AccountSelectionCompleted = 221
          , AccountSelectionPage = 222
          , AssociateOrderToLorledexDetailClicked = 223
          , Checkout = 224
          , AddNewPurchasingAccount = 225
          , SelfPickUpChosen = 226
          , CheckoutMethodPage = 227
          , ShippingChosen = 228
          , Start = 229
          , Cart = 230
          , PlaceOrder = 231
          , Order_Search = 232
          , ReviewOrder = 233
          , ST_CatalogSearchListPageViewModel = 234
          , MM_CS_NewBrandRequest = 235
          , NT_CustomToolRequest = 236
          , PurchasingAccounts = 237
          , KMTDistributorAccountAdded = 238
          , DALNOVELDistributorAccountAdded = 239
          , KMTSoltetorAccountAdded = 240
          , DALNOVELCenterAccountAdded = 241
          , ReplaceToolItem = 242
          , MiviNorCatalog = 243
          , EditProjectLengthToolTypeAll = 244
          , EditProjectLengthToolTypeMilling = 245
          , JobFinishingScreen = 246
          , JobFinishWithRequestNewSoftware = 247
          , MachiningSequencePage = 248
          , AddSequenceToJobButton = 249
          , Quicksearch = 250
          , replacedHighlighted = 251
          , replacementFinder = 252
          , SmartSearch = 253
          , SmartSearchAvailable = 254
          , View = 255
          , UserInventoryPage = 256
          , ToolFiltersApplied = 257
          , FiltersScreen = 258
          , FilterSwitchingUnitsSI = 259
          , FilterSwitchingUnitsUS = 260
          , Manual_New = 261

    }

    /// <summary>
    /// PK CachedObjectActivityType McdCachedObjectActivityTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum AnalyticsActivityType
    {
          Undefined = 0
        , PageView = 1
        , EventTracking = 2
    }


    /// <summary>
    /// PK DocumentReferenceType McdDocumentReferenceTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum DocumentReferenceType
    {
          Undefined = 0
        , ClientIconByExt = 1
    }


    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum TransactionAssetType
    {
          Undefined = 0
        , TextFile = 1
        , XmlFile = 2
        , ExcelSpreadsheet = 3
        , ImageFile = 4
        , ModelFile =5
    }


    /// <summary>
    /// PK TransactionLogType McdTransactionLogTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum TransactionLogType
    {
          Other = 0
        , Startup = 1
        , Info = 2
        , Warning = 3
        , Error = 4
        , FatalError = 5
        , Summary = 6
        , Validation = 7
    }


    /// <summary>
    /// PK TransactionType McdTransactionTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum TransactionType
    {
          Undefined = 0
        , ApplicationImages = 1
        , Ebom = 2
        , EbomImages = 3
        , FeatureData = 4
        , FilterDefinitions = 5
        , CuttingSpeed = 6
        , FeedRate = 7
        , MaterialGrade = 8
        , MaterialSpecification = 9
        , ModelFile = 10
        , ModelFiles = 11
        , ModuleImages = 12
        , PropertyDefinitions = 13
        , PropertyValueEnumerations = 14
        , Ranking = 15
        , ToolData = 16
        , TreeData = 17
        , TreeDataImages = 18
        , TreeDataNodeCallouts=19
        , TreeDataNodeDscrptBullets = 20
        , TreeDataProductImages = 21
        , TreeDataTermNodeProducts = 22
        , IsoMapping = 23
        , AdditionalNodeDescription = 24
        , LocalizationEnumDescriptions = 25
        , LocalizationApplicationNames = 26
        , TreeDataNodeFootnotes = 27
        , RebuildPublisherDatabase = 28
        , InspectDataDrop = 29
        , ProcessDataDrop = 30
        , PreProcessDataDrop = 31
        , IndustrySolutionsData = 32
        , ToolConnections = 33
        , TechnicalDocuments = 34
        , RebuildPublisherDatabaseCustomTools = 35
        , UploadTaPramToVcParmMapping = 36
        , UploadCustomToolData = 37
        , UploadCustomToolModelData = 38
        , MergeCustomToolIntoPublisherRebuild = 39
        , DeleteCustomToolsAndFreshenAuditTrail = 40
        , FreshenAuditTrail = 41
        , CustomToolSupportedFeauresData = 42
        , TreeDataNonApplicationIcons = 43
        , GenerateAndUploadModels = 44
        , SecondaryNodeDescription = 45
        , AcademicDomain = 46
        , IpToCountry = 47
        , UploadFiles = 48
        , ImportCrossDatabase = 49
        , MaterialInterBrandMappings = 50
        , GeoLocation = 51
    }
    #endregion
}


namespace MiviNor.Enumerations.Oav
{
    #region enums

    /// <summary>
    /// PK LanguageId LocLanguageId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum LanguageId
    {
          Undefined = 0
        , English = 1
        , German = 2
        , EnglishForDisplay = 3
        , French = 4
        , Italian = 5
        , Spanish = 6
        , Portuguese = 7
        , Chinese = 8
        , Korean = 9
        , Japanese = 10
        , Russian = 11
        , Hungarian = 12
        , Polish = 13
        , Slovak = 14
        , Czech = 15
        , Turkish = 16
        , Danish = 17
        , Dutch = 18
        , Swedish = 19
        , Finnish =20
          , None = Undefined
          , InvariantCulture = 22
          , enUS = 23
          , UsEnglish = 24
          , Invalid = 25
          , en_us = 26
          , Unassigned = 27
    }


    /// <summary>
    /// PK PropertyAttribute PscPropertyAttributeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum PropertyAttribute
    {
          Undefined = 0
        , Name = 1
        , Caption = 2
        , ShortDescription = 3
        , ToolTips = 4
    }


    /// <summary>
    /// PK PropertyGroup PscPropertyGroupId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum PropertyGroup
    {
          Undefined = 0
        , Feature = 1
        , ToolProductItem = 2
        , ToolProductTreeNode = 3
        , Rule = 5
        , Material = 6
        , MaterialStandard = 7
        , FeedsAndSpeeds = 8
        , Ranking = 9
        , Machine = 10
    }


    /// <summary>
    /// PK PropertySubGroup PscPropertySubGroupId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum PropertySubGroup
    {
          None = 0
        , Application = 1
        , Abstract = 2
        , Dependent = 3
        , Display = 4
        , Generic = 5
    }


    /// <summary>
    /// PK PropertyType PscPropertyTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum PropertyType
    {
          Int32 = 51
        , Int64 = 52
        , Decimal = 53
        , String = 63
        , DateTime = 64
          , Int = 65
          , Double = 66
          , Illustration = 67
          , Scaled = 68
          , Thickness = 69
          , Integer = 70
          , NumberBasic = 71
          , NumberComplex = 72
          , NumberComplexInterval = 73
          , Boolean = 74
    }
    #endregion


}


namespace MiviNor.Enumerations.Pub
{
    #region enums

    /// <summary>
    /// PK AssemblyItemGroup PubAssemblyItemGroupId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum AssemblyItemGroup
    {
          Undefined = 0
        , Other = 1
        , Insert = 2
        , Cartridge = 3
        , ToolItem = 4
        , ColletOrSleeve = 5
        , AdaptiveItem = 6
        , Fixture = 7
        , AdapterOrRiser = 8
        , AssemblyItem = 9
        , Spindle = 10
        , Probe = 11
        , Stylus = 12
        , Transmitter = 13
        , Jaw = 14
          , MillMaster = 15
          , None = Undefined
    }


    /// <summary>
    /// PK Coolant PubCoolantId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum Coolant
    {
          Undefined = 0
        , Flood = 1
        , Through = 2
        , Dry = 3
        , MQL = 4
          , None = Undefined
          , NoCoolant = 5
          , AirBlast = 6
          , Coolant = 7
          , DryCoolant = 8
          , WetCoolant = 9
          , Wet = 10
    }


    /// <summary>
    /// PK CuttingCondition PubCuttingConditionId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum CuttingCondition
    {
          Undefined = 0
        , HeavilyInterruptedCut = 1
        , LightlyInterruptedCut = 2
        , VaryingDepthOfCut = 3
        , SmoothCut = 4
        , Optimum = 5
        , GeneralMachining = 6
        , Unfavourable = 7
        , Stable = 8
        , Unstable = 9
        , Interrupted = 10
        , VaryingCut = 11
        , Default = 12
          , None = Undefined
          , Default_General = 13
          , Unknown = Undefined
          , Medium = 14
    }


    /// <summary>
    /// PK FeedSpeedComputationReturnCode PubFeedSpeedComputationReturnCodeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum FeedAndSpeedComputationReturnCode
    {
          AllOk = 0
        , ZeroInputToolItems = 1
        , NoFeedAndSpeedInfo = 2
        , UsingMaxSpindleSpeed = 4
        , ExceedMaxSpindleSpeed = 8
        , ExceedMaxPowerOrTorque = 16
        , NoCoolantInput = 32
        , ManualCalculation = 50
    }


    /// <summary>
    /// PK FeedSpeedApplicationType PubFeedSpeedApplicationTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum FeedSpeedApplicationType
    {
          Undefined = 0
        , CutOff = 1
        , IDGrooving = 2
        , ODGrooving = 3
        , Turning = 4
        , SmallDiameterFaceGrooving = 5
        , FaceGrooving = 6
        , Profiling = 7
        , Through = 8
        , Blind = 9
        , ODPlunging = 11
        , IDPlunging = 12
        , FacePlunging = 13
        , ProfileOrTurning = 14
          , NoValue = Undefined
          , Default = 15
          , Unknown = Undefined
          , Grooving = 16
    }


    /// <summary>
    /// PK FeedSpeedClass PubFeedSpeedClassId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum FeedSpeedClass
    {
          Undefined = 0
        , Milling = 1
        , Drilling = 2
        , Reaming = 3
        , Threading = 4
        , Tapping = 5
        , TurnGrooving = 6
        , TurnProfiling = 7
        , TurnThreading = 8
        , Burs = 9
        , IndexableMilling = 10
        , IndexableDrilling = 11
        , IndexableReaming = 12
        , IndexableThreading = 13
        , IndexableTurnGrooving = 14
        , IndexableTurnProfiling = 15
        , IndexableTurnThreading = 16
          , None = Undefined
          , ThreadMilling = 17
          , DrillingDia = 18
          , ReamingDia = 19
          , MillingSq = 20
          , LatheGroove = 21
          , LatheThreading = 22
          , LatheLongitudinal = 23
          , LatheThinling = 24
    }


    /// <summary>
    /// PK FeedSpeedColumn PubFeedSpeedColumnId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum FeedSpeedColumn
    {
          Undefined = 0
        , GroupId = 1
        , UniqueId = 2
        , MaterialGroup = 3
        , MaterialSubGroup = 4
        , Hardness = 5
        , CutType = 6
        , NumberOfFlutes = 7
        , CuttingDiameterMin = 8
        , CuttingDiameterMax = 9
        , CuttingDiameter = 10
        , Coating = 11
        , LengthType = 12
        , Series = 13
        , SpeedMin = 14
        , SpeedMax = 15
        , SpeedDefault = 16
        , FeedMin = 17
        , FeedMax = 18
        , FeedDefault = 19
        , AxialDocMin = 20
        , AxialDocMinFactor = 21
        , AxialDocMax = 22
        , AxialDocMaxFactor = 23
        , AxialDocDefault = 24
        , AxialDocDefaultFactor = 25
        , RadialDocMin = 26
        , RadialDocMinFactor = 27
        , RadialDocMax = 28
        , RadialDocMaxFactor = 29
        , RadialDocDefault = 30
        , RadialDocDefaultFactor = 31
        , Substrate = 32
        , InfeedType = 33
        , CuttingWidthMin = 34
        , CuttingWidthMax = 35
        , CuttingWidthDefault = 36
        , TurningDocMin = 37
        , TurningDocMax = 38
        , TurningDocDefault = 39
        , SpeedMinFactor = 40
        , SpeedMaxFactor = 41
        , SpeedDefaultFactor = 42
        , FeedMinFactor = 43
        , FeedMaxFactor = 44
        , FeedDefaultFactor = 45
    }


    /// <summary>
    /// PK ImageSize PubImageSizeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ImageSize
    {
          Undefined = 0
        , Icon = 1
        , Small = 2
        , Regular = 3
        , Large = 4
          , Medium = 5
          , Unit16x16 = 6
          , SMALLQUESTION = 7
          , OptimalSize = 8
          , Original = 9
          , Thumbnail = 10
    }


    /// <summary>
    /// PK ModelInfoType PubModelInfoTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ModelInfoType
    {
          Undefined = 0
        , CSW = 1
        , MCS = 2
        , PCS = 3
        , CIP = 4
        , CRP = 5
        , UndefinedCS = 6
          , CoordinateSystemDefault = 7
          , CoordinateSystemComment = 8
          , CoordinateSystemCommentAppended = 9
          , DrillReferencePoint = 10
          , CoordinateSystemCommentAndFileSlug = 11
    }


    /// <summary>
    /// PK OperationRankingAlgorithm PubOperationRankingAlgorithmId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum OperationRankingAlgorithm
    {
          Undefined = 0
        , PlaceHolder1 = 1
        , PlaceHolder2 = 2
        , PlaceHolder3 = 3
    }


    /// <summary>
    /// PK ProductGroup PubProductGroupId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ProductGroup
    {
          Undefined = 0
        , SolidEndMill = 1
        , IndexableMill = 2
        , SolidDrill = 3
        , ModularDrill = 4
        , TurningTool = 5
        , Insert = 6
        , IndexableDrill = 7
        , Tap = 8
        , SolidThreadMilling = 9
        , Reamer = 10
        , RotatingBoring = 11
        , Threading = 12
        , GroovingAndCutoff = 13
        , IndexableThreadMilling =14
        , Cartridge = 15
        , Probing = 16
          , NotSet = Undefined
          , EndMill = 17
          , Drill = 18
          , Thread = 19
          , Grooving = 20
          , GroovingTool = 21
          , HighFeedMill = 22
          , ThreadMill = 23
          , IndexableThreadMill = 24
          , BoringTool = 25
          , Inserts = 26
          , Tooling = 27
          , SolidHolders = 28
          , IndexableEndMill = 29
          , IndexableSpotDrill = 30
          , IndexableTurning = 31
          , IndexableThreading = 32
          , IndexableDrillTap = 33
          , Tap3Flute = 34
          , SolidThreadMill = 35
          , SolidThreading = 36
          , SolidGrooving = 37
          , RotatingBoringTool = 38
          , DRM = 39
          , ID = 40
          , EM = 41
          , IM = 42
          , TU = 43
          , IT = 44
          , TH = 45
          , GR = 46
          , Milling = 47
          , IndexableMilling = 48
          , Turning = 49
          , None = Undefined
          , RadialThreading = 50
          , ModularSolidDrill = 51
          , SolidCarbideEndMill = 52
    }


    /// <summary>
    /// PK ProductSubGroup PubProductSubGroupId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ProductSubGroup
    {
          Undefined = 0
        , TurningInsert = 1
        , ThreadingInsert = 2
        , GroovingCutoff = 3
        , MillingInsert = 4
        , ModularDrillingInsert = 5
        , ReamingInsert = 6
        , IndexableThreadMillingInsert = 7
        , IndexableDrillingInsert = 8
        , KCMSIndexableMilling = 9
        , HTSDrilling = 10
        , Romicron = 11
        , KSCMIndexableMilling = 12
        , SEFASIndexableDrilling = 13
        , IndexableSlottingCutters = 14
          , NA = 15
          , Threading = 16
          , Grooving = 17
          , TurningToolReGroove = 18
          , Sefas = 19
          , IndexableDrills = 20
          , IndexableDrillTwoInsert = 21
          , IndexableDrillThreeInsert = 22
          , HSK = 23
          , Other_BVLTool = 24
          , Lathe_Threading = 25
          , Spezial = 26
          , IndexableThreadMillHelix = 27
          , TDEE = 28
          , GrooveTurning = 29
    }
    #endregion
}

namespace MiviNor.Enumerations.PubCache
{
    #region enums

    /// <summary>
    /// PK ResultMechanism PccResultMechanismId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ResultMechanism
    {
          Undefined = 0
        , Direct = 1
        , CacheId = 2
        , CacheIdObjectIdsOnly = 3
    }
    #endregion
}

namespace MiviNor.Enumerations.ReportMcud
{
    #region enums

    /// <summary>
    /// PK DocumentRequester MrmDocumentRequesterId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum DocumentRequester
    {
          Undefined = 0
        , ClientAppJob = 1
        , ClientAppMyTools = 2
        , ClientAppMyWorkholdings = 3
        , ClientAppGeneral = 4
        , ServerGeneral = 5
        , ServerTest = 6
        , ClientTaskResult = 7
          , McudCore = 8
          , InventoryLibrary = 9
          , MiviNor = 10
          , MiviNorClient = 11
          , Image = 12
          , OldDownloadClient = 13
    }


    /// <summary>
    /// PK WatchdogType MrmWatchdogTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum WatchdogType
    {
          Undefined = 0
        , IntraDayLogReport = 1
        , DailyLogReport = 2
        , WeeklyLogReport = 3
        , ManualFromWebPage = 4
    }
    #endregion
}


namespace MiviNor.Enumerations.Rul
{
    #region enums

    /// <summary>
    /// PK RuleChangeLogType RulRuleChangeLogTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum RuleChangeLogType
    {
          Undefined = 0
        , New = 1
        , Updated = 2
    }

    /// <summary>
    /// PK RuleType RulRuleTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum RuleType
    {
          Undefined = 0
        , Test = 1
        , Development = 2
        , Production = 3
          , Search = 4
          , Custom = 5
          , Recommended = 6
          , ToolingConsideration = 7
          , Prohibited = 8
    }
    #endregion

}


namespace MiviNor.Enumerations.Shop
{
    #region enums

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum CheckoutType
    {
          Undefined = 0
        , MiviNor = 1
        , Jaldetia = 2
    }


    /// <summary>
    /// PK ExportJobOption ShoExportJobOptionId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ExportJobOption
    {
          AntiCollisionModel3D = 1
        , RenderedModel3D = 2
        , RenderedModelImage3D = 3
        , AntiCollisionModelIndividual3D = 4
        , RenderedModelIndividual3D = 5
        , DrawingIndividual = 6
        , ProductImageIndividual = 7
        , EngineeringDrawing = 8
        , AntiCollisionProfile2D = 9
        , AntiCollisionProfileIndividual2D = 10
        , ExportPackageFormat = 11
        , EngineeringDrawingBmg = 12
        , MachineDocuments = 13
          , PackageFormat = 14
          , GcodeNonmachine = 15
          , SimulationJobNonmachine = 16
          , GcodeSingle = 17
          , SimulationJobSingle = 18
          , GcodeMultiple = 19
          , SimulationJobMultiple = 20
          , JobReport = 21
          , JobChart = 22
          , JobChartDocument = 23
          , ShopLayoutImage = 24
          , ToolImages = 25
    }


    /// <summary>
    /// PK ExportJobOptionEnumValueDefinition ShoExportJobOptionEnumValueDefinitionId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ExportJobOptionEnumValueDefinition
    {
          Undefined = 0
        , STEP = 3
        , DXF = 8
        , STL = 9
        , DWG = 10
        , GDML = 11
        , PDF = 14
        , MiviNor = 100
        , GTC = 101
          , SingleToolFile = 102
          , MultiToolFile = 103
          , None = Undefined
          , Auto2020MconnectCsv = 104
    }


    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ExportJobOptionGroup
    {
          Undefined = 0
        , ToolAssembly = 1
        , ToolItem = 2
        , OutputFormat = 3
        , Machine = 4
          , ExportPackageFormat = 5
          , General = 6
          , Gcode = 7
          , Document = 8
    }


    /// <summary>
    /// PK ExportJobOptionType ShoExportJobOptionTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ExportJobOptionType
    {
          Undefined = 0
        , Boolean = 1
        , Enumeration = 2
        , FileType = 3
    }


    /// <summary>
    /// PK FolderLocationType ShoFolderLocationTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum FolderLocationType
    {
          Undefined = 0
        , JobManagement = 1
        , MyTools = 2
        , MyWorkholdings = 3
    }


    /// <summary>
    /// PK ItemOriginType ShoItemOriginTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ItemOriginType
    {
          Undefined = 0
        , Job = 1
        , MyTools = 2
        , MyWorkholdings = 3
        , Catalog = 4
        , Inventory = 5
          , CyberShopTool = 6
          , ToolsLibrary = 7
          , WorkholdingsLibrary = 8
          , Search = 9
          , InventorySystem = 10
          , Manual = 11
          , Unknown = Undefined
    }


    /// <summary>
    /// PK JobActivityType ShoJobActivityTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum JobActivityType
    {
          Undefined = 0
        , EmailSendJob = 1
        , ExportJob = 2
    }


    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum NoteType
    {
          SendJobMessage = 1
        , SendUserNcMachineMessage = 2
        , TransferCartMessage = 3
        , SendCartMessage = 4
        , SendJobLog = 5
    }


    /// <summary>
    /// PK OrderItemType ShoOrderItemTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum OrderItemType
    {
          ToolItem = 1
        , SparePart = 2
        , MaterialNumber = 3
        , MiscItem = 4
        , CustomTool = 5
        , Product = 6
          , MarketPlace = 7
          , Misc = 8
          , CatalogItem = 9
          , Tool = 10
    }


    /// <summary>
    /// PK OrderStatus ShoOrderStatusId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum OrderStatus
    {
          Open = 1
        , OrderPlaced = 2
        , QuotePlaced = 3
        , QuoteRequested = 4
        , CstOpen = 5
        , CstPnARequested = 6
        , CstQuotePlaced = 7
        , CstToolDataGenRequested = 8
        , CstToolIntegrated = 9
        , CartSent = 10
        , CstToolDataUploaded = 11
        , CartTransferred = 12
          , Opened = 13
          , Submitted = 14
          , QuoteCreated = 15
          , CartExported = 16
          , Cart = 17
          , ShoppingCart = 18
          , ShoppingCartMiscItemsOnly = 19
          , CART = 20
          , Active = 21
    }


    /// <summary>
    /// PK PurchasingAccountType ShoPurchasingAccountTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum PurchasingAccountType
    {
          Undefined = 0
        , SoltetorUser = 1
        , DalnovelCenterUser = 2
        , SoltetorCustomer = 3
        , DalnovelCenterCustomer = 4
        , GenericDistributor = 5
          , JaldetiaCustomerAccount = 6
          , CymenexFallsCustomerAccount = 7
          , Customer = 8
          , RegionalCustomer = 9
          , Soltetor = 10
          , DalnovelCenter = 11
          , SoltetorAccount = 12
          , DalnovelCenterAccount = 13
          , KMTCustomerAccount = 14
          , DalnovelCustomerAccount = 15
          , JALDETIA_CUSTOMER = 16
          , JALDETIA_USER = 17
          , JALDETIA_CUSTOMER_CREDIT_CARD = 18
          , JALDETIA_CUSTOMER_PO = 19
          , Distributor = 20
          , RalteVia = 21
          , JaldetiaCutter = 22
          , JaldetiaDrill = 23
          , DalnovelConnect = 24
          , JaldetiaCustomer = 25
          , JaldetiaCustomerDemo = 26
    }


    /// <summary>
    /// PK ReportType ShoReportTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ReportType
    {
          Undefined = 0
        , Job = 1
        , Product = 2
        , ToolAssembly = 3
        , ExportJob = 4
        , ToolPerformance = 5
        , ToolItem = 6
        , P21Product = 7
        , Gtc = 8
        , NextBestGrade = 9
        , ObsoleteTool = 10
        , FeedAndSpeedStatus = 11
        , QuickSearch = 12
        , SmartSearch = 13
        , MyToolsAssembly = 14
        , MyWorkholdingsAssembly = 15
        , ExportMyToolsAssembly = 16
        , ConnectedToolItems = 17
        , ExportMyWorkholdingsAssembly = 18
        , ExportToolListAssembly = 19
        , ExportWorkholdingListAssembly = 20
        , ExportToolAssembly = 21
        , ExportMachineBySearch = 22
        , ExportMachineById = 23
    }


    /// <summary>
    /// PK ToolAdvisorProviderType ShoToolAdvisorProviderTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ToolAdvisorProviderType
    {
          Undefined = 0
        , Feature = 1
        , Rule = 2
        , Ranking = 3
    }


    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ToolAssemblyActivityType
    {
          Undefined = 0
        , ExportMyToolsAssembly = 1
        , ExportMyWorkholdingsAssembly = 2
        , ExportToolListAssembly = 3
        , ExportWorkholdingListAssembly = 4
        , ExportToolAssembly = 5
          , ToolsLibrary = 6
          , WorkholdingsLibrary = 7
          , ToolAssemblySummary = 8
          , WorkholdingAssemblySummary = 9
          , LibraryEdit = 10
          , QuoteJob = 11
          , MachiningJob = 12
          , CurrentToolsInventory = 13
          , EditToolAssembly = 14
    }
    #endregion
}


namespace MiviNor.Enumerations.Subscr
{
    #region enums

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ActivityDetail
    {
		Undefined = 0
    }


    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ActivityEvent
    {
          Undefined = 0
        , BeginOrganizationProduct = 1
        , CancelOrganizationProduct = 2
        , UpgradeOrganizationProduct = 3
        , RenewOrganizationProduct = 4
        , CreateOrganization = 5
        , ModifyOrganization = 6
        , AddUserToOrganization = 7
        , RemoveUserFromOrganization = 8
        , ChangeBillingAdminForOrganization = 9
        , PaymentSourceUpdated = 10
        , PaymentSuccessful = 11
        , PaymentFailed = 12
        , AddedPaymentSource = 13
        , ProductRequestReceived = 14
        , ProductRequestApproved = 15
        , ProductRequestRejected = 16
        , UserOrganizationInviteAccepted = 17
        , UserOrganizationInviteRejected = 18
        , UserOrganizationInviteSent = 19
        , SentExpirationMessageMonth = 20
        , SentExpirationMessageWeek = 21
        , SentExpirationMessageDay = 22
        , SentExpirationMessage = 23
        , SentRenewMessageMonth = 24
        , SentRenewMessageWeek = 25
        , SentRenewMessageDay = 26
    }


    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ActivityItem
    {
		Undefined = 0
		, Organization = 1
		, OrganizationProduct = 2
		, Payment = 3
	}


    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ActivityRoute
    {
          Undefined = 0
        , SelfService = 1
        , McCustomerSupport = 2
    }


    /// <summary>
    /// PK DiscountType SubDiscountTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum DiscountType
    {
          Undefined = 0
        , Coupon = 1
        , Student = 2
        , Education = 3
        , PreferredCountry = 4
        , ToolDataPartner = 5
        , CamDataPartner = 6
    }


    /// <summary>
    /// PK InvoiceStatusType SubInvoiceStatusTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum InvoiceStatusType
    {
          Undefined = 1
        , Paid = 2
        , AwaitingPayment = 3
        , PartiallyPaid = 4
        , Overdue = 5
        , Void = 6
        , Sent = 7
        , Draft = 8
        , PaymentProcessing = 9
        , NotPaid = 10
    }


    /// <summary>
    /// PK PaymentFrequencyType SubPaymentFrequencyTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum PaymentFrequencyType
    {
          Undefined = 0
        , Monthly = 1
        , Weekly = 2
        , Annually = 3
        , Quarterly = 4
    }


    /// <summary>
    /// PK PaymentSourceType SubPaymentSourceTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum PaymentSourceType
    {
          Undefined = 0
        , CreditCard = 1
        , ACH = 2
        , SEPADD = 3
    }


    /// <summary>
    /// PK ProductId SubProductId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ProductId
    {
          Undefined = 0
        , ProfessionalMC = 1
        , FreeTrialMC = 2
        , NOVOKMT = 3
        , NOVOWID = 4
        , AcademicMC = 5
        , CountryPromotionMC = 6
        , JALDETIA = 7
        , AccountsWebSite = 8
          , McTrial = 9
    }


    /// <summary>
    /// PK Provider SubProviderId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum Provider
    {
          Undefined = 0
        , Stripe = 1
        , ZohoUsd = 2
        , Slimpay = 3
        , ZohoEurSubscr = 4
        , ZohoEur = 5
        , BrainTree = 6
        , Chargebee = 7
        , Avalara = 8
        , ShipEngine = 9
        , McInventory = 10
        , Ups = 11
    }


    /// <summary>
    /// PK ProviderKeyMode SubProviderKeyModeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ProviderKeyMode
    {
          Undefined = 0
        , Live = 1
        , Test = 2
    }


    /// <summary>
    /// PK ProviderKeyType SubProviderKeyTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ProviderKeyType
    {
          Undefined = 0
        , Secret = 1
        , Publishable = 2
    }


    /// <summary>
    /// PK Status SubStatusId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum Status
    {
          Undefined = 1
        , Approved = 2
        , Rejected = 3
        , Pending = 4
    }
    #endregion
}


namespace MiviNor.Enumerations.User
{
    #region enums

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum AddressType
    {
          Undefined = 0
        , Shipping = 1
        , Billing = 2
        , Primary = 3
        , Organization = 4
    }


    /// <summary>
    /// PK AgreementType UsrAgreementTypeId
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum AgreementType
    {
          Undefined = 0
        , MachineModels3D = 1
    }
    #endregion
}
