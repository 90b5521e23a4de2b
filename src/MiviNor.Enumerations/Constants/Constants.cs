/*
 * Collects the shared literal values of the MiviNor code: the client/server compatibility version,
 * header and cookie names, host names and share paths, field separators, byte-size units,
 * custom-tool id ranges and groups of property-name keys held in nested structs. Nearly every
 * member is a compile-time const or a static readonly value with no logic.
 * DefaultDatabaseVersionSuffix is the one computed member: it is built from
 * ClientServerCompatibilityVersion on first read and then cached in a private static field.
 * ConstantsAccessor exposes that same version through an instance property.
 */
using System;
using System.Collections.Generic;

namespace MiviNor.Enumerations.Constants {
	public static class Constants {
		/// <summary>
		/// As a const, this string is copied into every calling assembly at compile time, so
		/// callers built against an older value keep it until they are recompiled.
		/// DefaultDatabaseVersionSuffix parses it with System.Version, so it must remain a dotted
		/// numeric version of two to four parts, or that getter throws on first use.
		/// </summary>
		public const string ClientServerCompatibilityVersion = "3.5.1.1";
		/// <summary>
		/// Nothing in this file derives this id from the version string or checks one against the
		/// other, so a version change means editing both values by hand.
		/// </summary>
		public const short ClientServerCompatibilityVersionId = 150;

		public const string DefaultClientApplicationDownloadUri = "http://production.tooldata.example";
		public const string ProductionAndMiviNorDotCom = "'tooldata.example' and 'production.tooldata.example'";
		public const string MiviNor = "MiviNor";
		public const string RentaFen = "RentaFen";
		public const string MiviNorDotCom = "tooldata.example";
		public const string MiviNorDotNet = "tooldata-alt.example";
		/// <summary>
		/// Built once during type initialization from the two domain constants above, in that order
		/// (MiviNorDotCom first). Because it is a static readonly field and not a const, callers
		/// read the list object at run time instead of copying it.
		/// </summary>
		public static readonly IList<string> MiviNorDomains = new List<string> {MiviNorDotCom, MiviNorDotNet};
		public const string SessionTokenHeaderName = "MiviNorSessionToken";
		public const string ClientTraceIdHeaderName = "MiviNorClientTraceId";
		public const char HierarchicalModuleNameSeperator = '|';
		public const string LanriNorPartnerName = "LanriNor Tool Management System";
		public const string ToolItemCountFilterAll = "All";
		public const string OriginalUriHeaderName = "ORIGINAL-URI";
		public const string RedirectedUrlHeaderName = "REDIRECTED-URL";
		public const string LatestVersion = "Latest";
		public const string DefaultDevelopmentDatabaseServer = "dbhost1.example";
		public const string BuildDatabaseServer = "dbhost1.example";
		public const string QADatabaseServer = "dbhost2.example";
		public const string StageDatabaseServer = "dbhost2.example";
		public const string GarvaVanDev = "GarvaVanDev";
		public const string McDashDev = "mc-dev";
		public const string McDashBuild = "mc-build";
		public const string McDashStage = "mc-stage";
		public const string GarvaVanBuild = "GarvaVanBuild";
		public const string GarvaVanStage = "GarvaVanStage";
		public const string GarvaVanQA = "GarvaVanQA";
		public const string DefaultDevelopmentDatabaseInstance = "GarvaVanDev";

		/// <summary>
		/// Stays null until the first read of DefaultDatabaseVersionSuffix and holds the cached
		/// suffix after that.
		/// </summary>
		private static string __defaultDatabaseVersionSuffixBackingStore;
		public static string DefaultDatabaseVersionSuffix {
			get {
				// The null check makes this a lazy one-time build without a lock. If two threads
				// both see null, each computes the same string from the same const, so the cached
				// result does not depend on which write wins.
				if (__defaultDatabaseVersionSuffixBackingStore == null) {
					// The Version constructor throws on text that is not two to four dot-separated
					// non-negative integers, so a malformed ClientServerCompatibilityVersion
					// surfaces here on first access and not at type load.
					System.Version version = new System.Version(ClientServerCompatibilityVersion);
					__defaultDatabaseVersionSuffixBackingStore = "#" + version.Major + "_" + version.Minor;
				}
				return __defaultDatabaseVersionSuffixBackingStore;
			}
		}

		public const string DevelopmentFileServer = "filehost.example";
		public const string DevelopmentFileUploadServer = "filehost.example";
		public const string Gemini = "dbhost2.example";
		public const string Camus = "apphost.example";
		/// <summary>
		/// Unlike its neighbours this is static readonly and not const, so other assemblies read it
		/// at run time. It also cannot be used where C# demands a constant, such as a switch case
		/// label or an attribute argument.
		/// </summary>
		public static readonly string Staging = "Staging";
		/// <summary>
		/// In a regular (non-verbatim) C# literal each "\\" is one backslash, so the stored value
		/// starts with two backslashes, which is UNC share syntax. The same escaping applies to the
		/// paths below.
		/// </summary>
		public const string DefaultDatabaseShuttleFolder = "\\\\dbhost1.example\\Shuttle";
		public const string DevlopmentIMachineDir = "\\\\filehost.example\\RD\\iMachine";
		public const string DevelopmentInstallsAppsDir = "\\\\filehost.example\\RD\\iMachine\\Installs\\Apps";
		public const string DevelopmentBuildsDir = "\\\\filehost.example\\RD\\iMachine\\Builds";
		public const string CloudShuttleDir = "\\\\filehost.example\\CloudShuttle";
		/// <summary>
		/// The string form here and CSVSeparatorCh below hold the same comma. The tab and
		/// field/sub-field separators are paired the same way, so a change to one form must be
		/// matched in the other.
		/// </summary>
		public const string CSVSeparator = ",";
		public const string MaxUserFileUploadBytesEnvPropertyName = "MaxUserFileUploadBytes";

		public const string FeaturePropertyValueNone = "None";
		public const string Undefined = "Undefined";
		public const char CSVSeparatorCh = ',';
		public const string TabSeparator = "\t";
		public const char TabSeparatorCh = '\t';
		public const char FeatureMultiValueSeparator = ':';
		/// <summary>
		/// This and SubFieldSeparatorCh are non-ASCII characters. They survive only if this source
		/// file and any text that carries them keep a Unicode encoding, and they must stay equal to
		/// the string forms FieldSeparator and SubFieldSeparator.
		/// </summary>
		public const char FieldSeparatorCh = 'ꞈ';
		public const char SubFieldSeparatorCh = '⁞';
		public const string FieldSeparator = "ꞈ";
		public const string SubFieldSeparator = "⁞";
		public const string DefaultMiviNorSupportEmailAddress = "support@tooldata.example";
		public const string DefaultMiviNorInfoEmailAddress = "info@tooldata.example";
		public const string SearchBotEmailAddressSuffix = "_unregistered@search.bot";
		public const string MiviNorAccessToken = "MiviNorAccessToken";
		public const string RentaFenServer = "MiviNor App Server";
		public const string MiviNorManagerServer = "MiviNor Manager Server";
		public const string MiviNorSupportServer = "MiviNor Support Server";
		public const string ServerAppName = "Server";
		public const string ReportTemplatesSubDirectory = "ReportTemplates";
		public const string ReportTemplateWithStatusAndCustomerPartXlsx = "ReportTemplateWithStatusAndCustomerPart.xlsx";
		public const string BridaZoTm = "3D Live™";
		public const string BetweenOperator = "Between";
		public const string OneTimeUseTempDirectorySuffix = "~";
		public const string LanriNorExportFileExt = "wtmc";
		public const string RentaFenFolder = "RentaFen";
		public const string RuleBuilderFolder = "RuleBuilder";
		public const string WebServicesFileSvcUserString = "WebServices/File.svc/User";
		public const string CacheFolder = "Cache";
		public const string Cache24HourSubFolder = "24HourCache";
		public const string UnitsSystemForNcMachParm = "UnitsSystem";
		public const string UnitsSystemMetricForNcMachParm = "Metric";
		public const string UnitsSystemImperialForNcMachParm = "Imperial";
		public const string MiviNorInventory = "MiviNorInventory";
		public const string FeatureParmApplicationType = "ApplicationType";
		public const string MyMaterial = "MyMaterial";
		public const string FeatureParmCuttingConditionForSpeed = "CuttingConditionForSpeed";
		public const string IsoUnmappedEnumValue = "-";

		/// <summary>
		/// Enum members are compile-time constants, so an enum-typed const is allowed. Renumbering
		/// PropId.MAS_CLASS_VC changes this value only in assemblies that are recompiled.
		/// </summary>
		public const PropId PropUsedToIdConfigType = PropId.MAS_CLASS_VC;

		/// <summary>
		/// The sizes are binary multiples: Tenk is 10240, OneHundredk is 102400, OneMeg is 1048576,
		/// TenMeg is 10485760 and OneHundredMeg is 104857600.
		/// </summary>
		public const int Onek = 1024;
		public const int Tenk = 10 * Onek;
		public const int OneHundredk = 100 * Onek;
		public const int OneMeg = Onek * Onek;
		public const int TenMeg = 10 * Onek * Onek;
		public const int OneHundredMeg = 100 * Onek * Onek;
		/// <summary>
		/// 1024 cubed is 1073741824, which fits in int (max 2147483647). A further constant such as
		/// 2 * OneGig would overflow int, and because constant expressions are checked that would
		/// be a compile error.
		/// </summary>
		public const int OneGig = Onek * Onek * Onek;

		/// <summary>
		/// The long and int pairs carry the same bounds, 1000000001 through 1999999999. Both bounds
		/// fit in int, which is why the doc-id pair can be int while the object-id pair is long.
		/// </summary>
		public const long CustomToolMinimumObjectId = 1000000001L;
		public const long CustomToolMaximumObjectId = 1999999999L;
		public const int CustomToolMinimumDocId = 1000000001;
		public const int CustomToolMaximumDocId = 1999999999;
		public const string SpecialFeatureMaterialParameter = "Material";

		public const string AutoUpdateInstallerFileName = "MCUpdate.msi";
		public const int DefaultCustomToolsQuantity = 0;

		/// <summary>
		/// BeginHyperLink and EndHyperLink (below) are mirror images, "$#" and "#$", so text
		/// between the two markers can be found by searching for each marker in turn.
		/// </summary>
		public const string BeginHyperLink = "$#";
		public const int MaxHierarchyLevel = 2;
		public const int MaxCharsAllowed = 100;
		public const string EndHyperLink = "#$";
		public const string OrderNumber = "OrderNumber";
		public const int MaxItemCountAllowedToCheckAvailability = 5;

		public const string BoringNodeName = "Boring";
		public const string ShanksNodeName = "Shanks";

		public const int MaxUserContactsLimit = 50;

		public const string McAccountsImagePathPrefix = "/Content/Images/";

		public const string All = "All";
		public const string NoPreference = "NoPreference";

		public const string McAccountsApplicationCookieName = "MiviNorAccounts.ApplicationCookie";
		public const string ContentEncodingGzip = "gzip";
		public const string ZipExtension = "zip";
		public const string WtmcExtension = "wtmc";
		public const string ContentTypeJson = "application/json";
		public const string MyToolsInternalFilterValue = "MyToolsInternalFilterValue";
		public const string MyWorkholdingsInternalFilterValue = "MyWorkholdingsInternalFilterValue";

		/// <summary>
		/// These nested structs are used only as named groups of constants, reached as
		/// Constants.FeedsAndSpeedsConstants.Name. Their const members belong to the type, so an
		/// instance of the struct carries no data.
		/// </summary>
		public struct FeedsAndSpeedsConstants {
			public const string CuttingDiameter = "CuttingDiameter";
			public const string CuttingLength = "CuttingLength";
			public const string ProgrammedFeedPerTooth = "ProgrammedFeedPerTooth";
			public const string SpindleSpeedDefault = "SpindleSpeedDefault";
			public const string MrrDefault = "MRRDefault";
			public const string CuttingSpeedDefault = "CuttingSpeedDefault";
			public const string FeedrateDefault = "FeedrateDefault";
			public const string AdvanceDefault = "AdvanceDefault";
			public const string PenetrationRateDefault = "PenetrationRateDefault";
			public const string MachiningTimeDefault = "MachiningTimeDefault";
			public const string NoOfEffectiveCuttingEdge = "NoOfEffectiveCuttingEdge";
			public const string CuttingSpeedLight = "CuttingSpeedLight";
			public const string CuttingSpeedGeneral = "CuttingSpeedGeneral";
			public const string CuttingSpeedHeavy = "CuttingSpeedHeavy";
			public const string FeedPerToothLight = "FeedPerToothLight";
			public const string FeedPerToothGeneral = "FeedPerToothGeneral";
			public const string FeedPerToothHeavy = "FeedPerToothHeavy";
			/// <summary>
			/// The identifier is FeedRateLight but the value is "FeedrateLight" with a lower-case
			/// r, while InvariantPropertyConstants.FeedRateLight holds "FeedRateLight". The two
			/// keys therefore differ under an ordinal comparison; the General and Heavy variants
			/// follow the same split.
			/// </summary>
			public const string FeedRateLight = "FeedrateLight";
			public const string FeedRateGeneral = "FeedrateGeneral";
			public const string FeedRateHeavy = "FeedrateHeavy";
			public const string AdvanceLight = "AdvanceLight";
			public const string AdvanceGeneral = "AdvanceGeneral";
			public const string AdvanceHeavy = "AdvanceHeavy";
			public const string Coolant = "Coolant";
			public const string AxialDocSlotDefault = "AxialDocSlotDefault";
			public const string RadialDocSlotDefault = "RadialDocSlotDefault";
			public const string AxialDocSlotMax = "AxialDocSlotMax";
			public const string FeedPerTooth = "FeedPerTooth";
			public const string CuttingSpeed = "CuttingSpeed";
			public const string RadialDocSlotMax = "RadialDocSlotMax";
			public const string AxialDocSideDefault = "AxialDocSideDefault";
			public const string RadialDocSideDefault = "RadialDocSideDefault";
			public const string AxialDocSideMax = "AxialDocSideMax";
			public const string RadialDocSideMax = "RadialDocSideMax";
			public const string AxialDocDefault = "AxialDocDefault";
			public const string RadialDocDefault = "RadialDocDefault";
			public const string RadialDocMin = "RadialDocMin";
			public const string FeedrateMin = "FeedrateMin";
			public const string FeedrateMax = "FeedrateMax";
			public const string AxialDocMin = "AxialDocMin";
			public const string AxialDocMax = "AxialDocMax";
			public const string RadialDocMax = "RadialDocMax";
			/// <summary>
			/// These three values are bare words with no "CuttingCondition" prefix, unlike the
			/// other keys in this struct.
			/// </summary>
			public const string CuttingConditionStable = "Stable";
			public const string CuttingConditionUnstable = "Unstable";
			public const string CuttingConditionInterrupted = "Interrupted";
			public const string Application = "Application";
			public const string TapApplication = "TAP_APPLICATION";

			public const string NumOfFlutes = "NoOfFlutes";
			public const string PowerKc = "PowerKc";
			public const string PowerAtMotor = "PowerAtMotor";
			public const string TorqueAtMotor = "TorqueAtMotor";
			public const string PowerAtTool = "PowerAtTool";
			public const string TorqueAtTool = "TorqueAtTool";
			public const string DepthOfCut = "DepthOfCut";
			public const string PlungeMinFeed = "PlungeMinFeed";
			public const string PlungeMaxFeed = "PlungeMaxFeed";
			public const string PlungeFeed = "PlungeFeed";
			public const string ProfilingMinFeed = "ProfilingMinFeed";
			public const string ProfilingMaxFeed = "ProfilingMaxFeed";
			public const string ProfilingFeed = "ProfilingFeed";
			public const string TraverseFeed = "TraverseFeed";
			/// <summary>
			/// Applications and CuttingCondition are plain static fields and not const, so they can
			/// be reassigned at run time and cannot serve as switch labels or attribute arguments.
			/// </summary>
			public static string Applications = "Applications";
			public static string CuttingCondition = "CuttingCondition";
		}

		/// <summary>
		/// These three status words are plain strings; nothing here ties them to an enum, so code
		/// that compares them depends on the exact case and spelling.
		/// </summary>
		public struct GenericResponse {
			public const string StatusSuccess = "Success";
			public const string StatusWarning = "Warning";
			public const string StatusError = "Error";
		}

		/// <summary>
		/// Several keys repeat names and values from FeedsAndSpeedsConstants, such as Coolant and
		/// AxialDocSlotDefault, but the two groups are independent, so changing a value in one does
		/// not change it in the other.
		/// </summary>
		public struct InvariantPropertyConstants {
			public const string CatalogNumberANSI = "CatalogNumberANSI";
			public const string CatalogNumberISO = "CatalogNumberISO";
			public const string OrderNumber = "OrderNumber";
			public const string Description = "Description";
			public const string ProductGroup = "ProductGroup";
			public const string Grade = "Grade";
			public const string BackEndDescription = "BackEndDescription";
			public const string CuttingDiameter = "CuttingDiameter";
			public const string NumberOfFlute = "NumberOfFlute";
			public const string NoOfEffectiveCuttingEdge = "NoOfEffectiveCuttingEdge";
			public const string FeedPerToothGeneral = "FeedPerToothGeneral";
			public const string FeedPerToothLight = "FeedPerToothLight";
			public const string FeedPerToothHeavy = "FeedPerToothHeavy";
			public const string FeedRateLight = "FeedRateLight";
			public const string FeedRateGeneral = "FeedRateGeneral";
			public const string FeedRateHeavy = "FeedRateHeavy";
			public const string MRR = "MRR";
			public const string Power = "Power";
			public const string CuttingSpeed = "CuttingSpeed";
			public const string CuttingSpeedLight = "CuttingSpeedLight";
			public const string CuttingSpeedGeneral = "CuttingSpeedGeneral";
			public const string CuttingSpeedHeavy = "CuttingSpeedHeavy";
			public const string SpindleSpeedGeneral = "SpindleSpeedGeneral";
			public const string SpindleSpeedLight = "SpindleSpeedLight";
			public const string SpindleSpeedHeavy = "SpindleSpeedHeavy";
			public const string SpindleSpeed = "SpindleSpeed";
			public const string FeedPerRevolution = "FeedPerRevolution";
			public const string RadialWidthOfCut = "RadialWidthOfCut";
			public const string AxialDepthOfCut = "AxialDepthOfCut";
			public const string CuttingLength = "CuttingLength";
			public const string MRRDefault = "MRRDefault";
			public const string PenetrationRateDefault = "PenetrationRateDefault";
			public const string AdvanceDefault = "AdvanceDefault";
			public const string MachiningTimeDefault = "MachiningTimeDefault";
			public const string FeedrateDefault = "FeedrateDefault";
			public const string Coolant = "Coolant";
			public const string AxialDocSlotDefault = "AxialDocSlotDefault";
			public const string RadialDocSlotDefault = "RadialDocSlotDefault";
			public const string AxialDocSlotMax = "AxialDocSlotMax";
			public const string RadialDocSlotMax = "RadialDocSlotMax";
			public const string AxialDocSideDefault = "AxialDocSideDefault";
			public const string RadialDocSideDefault = "RadialDocSideDefault";
			public const string AxialDocSideMax = "AxialDocSideMax";
			public const string RadialDocSideMax = "RadialDocSideMax";
			public const string FeedrateMin = "FeedrateMin";
			public const string FeedrateMax = "FeedrateMax";
			public const string AxialDocMin = "AxialDocMin";
			public const string AxialDocMax = "AxialDocMax";
			public const string PowerAtMotor = "PowerAtMotor";
			public const string TorqueAtMotor = "TorqueAtMotor";
			public const string PowerAtTool = "PowerAtTool";
			public const string TorqueAtTool = "TorqueAtTool";
			public const string ConnectionType = "ConnectionType";
			public const string ToolCuttingEdgeAngle = "ToolCuttingEdgeAngle";
			public const string ToolName = "ToolName";
			public const string MaterialRemovalRate = "MaterialRemovalRate";
			public const string CatalogNumber = "CatalogNumber";
			public const string SpindleSpeedDefault = "SpindleSpeedDefault";
			public const string FeedPerTooth = "FeedPerTooth";
			public const string CuttingSpeedDefault = "CuttingSpeedDefault";
			public const string CuttingCondition = "CuttingCondition";
			public const string Application = "Application";
			public const string AdvanceLight = "AdvanceLight";
			public const string AdvanceHeavy = "AdvanceHeavy";
			public const string ItemLength_M = "ItemLength_M";
			public const string ItemLength_I = "ItemLength_I";
			public const string ItemLength = "ItemLength";
			public const string GageLength = "GageLength";
			public const string ItemWeight_M = "ItemWeight_M";
			public const string ItemWeight_I = "ItemWeight_I";
			public const string ItemWeight = "ItemWeight";
			public const string TotalWeight = "TotalWeight";
			public const string AdapterFrontEndDynamicStiffness = "AdapterFrontEndDynamicStiffness";
			public const string AdapterFrontEndStaticStiffness = "AdapterFrontEndStaticStiffness";
			public const string AdapterFrontEndTorque = "AdapterFrontEndTorque";
			public const string AdapterFrontEndRunOut = "AdapterFrontEndRunOut";
			public const string TurningSurfaceFinish = "TurningSurfaceFinish";
		}

		/// <summary>
		/// Values here do not always match their identifiers: MaterialRemovalRate holds
		/// "MRRRankingScore" and FeedRate holds "FeedrateDefault". Some are lower-case phrases with
		/// spaces, like "catalog number", so match on the value and not the member name.
		/// </summary>
		public struct PropertyConstants {
			public const string CatalogNumber = "catalog number";
			public const string Grade = "grade";
			public const string Ranking = "ranking";
			public const string MaterialRemovalRate = "MRRRankingScore";
			public const string ToolFamilyAnsiSub2 = "Tool Family ANSI Sub 2";
			public const string FeedRate = "FeedrateDefault";
			public const string Material = "Material";
			public const string OrderNumber = "order number";
			public const string CuttingDiameter = "CuttingDiameter";
			public const string MaterialId = "StdMatId";
			public const string MaterialStandard = "StdMat";
			public const string MaterialName = "StdMatName";
			public const string MaterialBrandId = "StdMatBrandId";
		}

		/// <summary>
		/// NonSslDefault and SslDefault are the standard HTTP and HTTPS ports 80 and 443. The other
		/// two defaults are non-standard alternatives, and the Local entries are fixed per-project
		/// ports.
		/// </summary>
		public struct ServerPorts {
			public const int LocalMsvs = 53905;
			public const int LocalMsvsModelBuilder = 53906;
			public const int LocalMsvsAccountsApi = 55472;
			public const int LocalMsvsSupport = 63053;
			public const int LocalMsvsManager = 50690;
			public const int LocalMsvsManagerLight = 50691;
			public const int NonSslDefault = 80;
			public const int SslDefault = 443;
			public const int NonSslNonStandard = 5656;
			public const int SslNonStandard = 5757;
		}

		public struct TreeRootNodeIds {
			/// <summary>
			/// The ids are kept as strings, so they compare as text; they are not parsed to numbers
			/// here.
			/// </summary>
			public const string Ixrivik = "20478624";
			public const string Dalnovel = "11658472";
		}

		public struct UnitNodeNames {
			public const string ImperialName = "Inch";
			public const string MetricName = "Metric";
		}

		public const int PelritoFirstChoiceLogoImageId = 420011;
		public const int DalnovelAllStarLogoImageId = 420010;
		public const string BallNoseString = "BALL NOSE";
		/// <summary>
		/// CSS-style hex colour strings, each with a leading '#' and six hex digits.
		/// </summary>
		public const string Ae2PtColorHex = "#0286fa";
		public const string ApTanColorHex = "#5f4b8b";
		public const string UnsupportBrowserWebClassName = "unsupported-browser-mc";
		public const string PrismLicenseUrl = "https://docs.microsoft.com/en-us/previous-versions/msp-n-p/gg405489(v%3dpandp.40)";
		/// <summary>
		/// The pattern is one alternation group with no anchors, so it matches any of these names
		/// as a substring anywhere in the input. Case-insensitive matching comes only from the
		/// RegexOptions the caller passes, not from the pattern.
		/// </summary>
		public const string SearchBotRegex = "(googlebot|mediapartners-google|bingbot|slurp|adsbot-google|baidu|yandex|sitebulb)";
		public const int ZaltelioIdPatternFactor = 1000;
	}

	/// <summary>
	/// Wraps a const in an instance property, so each instance only forwards the compile-time value
	/// and holds no state of its own.
	/// </summary>
	public class ConstantsAccessor {
		public string ClientServerCompatibilityVersion {
			get { return Constants.ClientServerCompatibilityVersion; }
		}
	}

}
