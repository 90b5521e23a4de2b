#pragma warning disable 1591

namespace MiviNor.UI.Droid {
	
	
	/// <summary>Resource designer</summary>
	public partial class Resource {
		
		/// <summary>Nested class for declaring resources.</summary>
		public partial class Id {
			
			// aapt resource value: 0x7f070001
			public const int AboutAppVersion = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int AboutComponentList = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int AboutContactEmail = 2131165187;
			
			// aapt resource value: 0x7f070004
			public const int AboutCopyrightWarning = 2131165188;
			
			// aapt resource value: 0x7f070005
			public const int AboutForLiveChat = 2131165189;
			
			// aapt resource value: 0x7f070006
			public const int AboutForSupport = 2131165190;
			
			// aapt resource value: 0x7f070007
			public const int AboutLiveChatUrl = 2131165191;
			
			// aapt resource value: 0x7f070008
			public const int AboutMayContainComponents = 2131165192;
			
			// aapt resource value: 0x7f070009
			public const int AboutOkButton = 2131165193;
			
			// aapt resource value: 0x7f07000a
			public const int AcceptTermsOfUse = 2131165194;
			
			// aapt resource value: 0x7f07000b
			public const int AccountDropDown = 2131165195;
			
			// aapt resource value: 0x7f0702da
			public const int action0 = 2131165914;
			
			// aapt resource value: 0x7f07000c
			public const int ActionButton = 2131165196;
			
			// aapt resource value: 0x7f0702ec
			public const int actions = 2131165932;
			
			// aapt resource value: 0x7f0702db
			public const int action_bar = 2131165915;
			
			// aapt resource value: 0x7f0702dc
			public const int action_bar_activity_content = 2131165916;
			
			// aapt resource value: 0x7f0702dd
			public const int action_bar_container = 2131165917;
			
			// aapt resource value: 0x7f0702de
			public const int action_bar_root = 2131165918;
			
			// aapt resource value: 0x7f0702df
			public const int action_bar_spinner = 2131165919;
			
			// aapt resource value: 0x7f0702e0
			public const int action_bar_subtitle = 2131165920;
			
			// aapt resource value: 0x7f0702e1
			public const int action_bar_title = 2131165921;
			
			// aapt resource value: 0x7f0702e2
			public const int action_container = 2131165922;
			
			// aapt resource value: 0x7f0702e3
			public const int action_context_bar = 2131165923;
			
			// aapt resource value: 0x7f0702e4
			public const int action_divider = 2131165924;
			
			// aapt resource value: 0x7f0702e5
			public const int action_image = 2131165925;
			
			// aapt resource value: 0x7f0702e6
			public const int action_menu_divider = 2131165926;
			
			// aapt resource value: 0x7f0702e7
			public const int action_menu_presenter = 2131165927;
			
			// aapt resource value: 0x7f0702e8
			public const int action_mode_bar = 2131165928;
			
			// aapt resource value: 0x7f0702e9
			public const int action_mode_bar_stub = 2131165929;
			
			// aapt resource value: 0x7f0702ea
			public const int action_mode_close_button = 2131165930;
			
			// aapt resource value: 0x7f0702eb
			public const int action_text = 2131165931;
			
			// aapt resource value: 0x7f0702ed
			public const int activity_chooser_view_content = 2131165933;
			
			// aapt resource value: 0x7f0702ee
			public const int @add = 2131165934;
			
			// aapt resource value: 0x7f07000d
			public const int AddAccount = 2131165197;
			
			// aapt resource value: 0x7f070011
			public const int AdditionalInfo = 2131165201;
			
			// aapt resource value: 0x7f070012
			public const int AdditionalInfoLabel = 2131165202;
			
			// aapt resource value: 0x7f07000e
			public const int AddLabel = 2131165198;
			
			// aapt resource value: 0x7f07000f
			public const int AddLayout = 2131165199;
			
			// aapt resource value: 0x7f070013
			public const int AddressField = 2131165203;
			
			// aapt resource value: 0x7f070010
			public const int AddToolTo_Header = 2131165200;
			
			// aapt resource value: 0x7f0702ef
			public const int adjust_height = 2131165935;
			
			// aapt resource value: 0x7f0702f0
			public const int adjust_width = 2131165936;
			
			// aapt resource value: 0x7f070014
			public const int Ae2PtLegend = 2131165204;
			
			// aapt resource value: 0x7f0702f1
			public const int alertTitle = 2131165937;
			
			// aapt resource value: 0x7f0702f2
			public const int alignBounds = 2131165938;
			
			// aapt resource value: 0x7f0702f3
			public const int alignMargins = 2131165939;
			
			// aapt resource value: 0x7f0702f4
			public const int all = 2131165940;
			
			// aapt resource value: 0x7f070000
			public const int ALT = 2131165184;
			
			// aapt resource value: 0x7f0702f5
			public const int always = 2131165941;
			
			// aapt resource value: 0x7f070015
			public const int AnsiCatNumCaption = 2131165205;
			
			// aapt resource value: 0x7f070016
			public const int AnsiCatNumValue = 2131165206;
			
			// aapt resource value: 0x7f070018
			public const int ApaeImageView = 2131165208;
			
			// aapt resource value: 0x7f070019
			public const int ApplicationBlock = 2131165209;
			
			// aapt resource value: 0x7f07001a
			public const int ApplicationHeader = 2131165210;
			
			// aapt resource value: 0x7f07001b
			public const int ApplicationIconsLayout = 2131165211;
			
			// aapt resource value: 0x7f07001c
			public const int ApplicationIconsProgress = 2131165212;
			
			// aapt resource value: 0x7f07001d
			public const int ApplicationSpinner = 2131165213;
			
			// aapt resource value: 0x7f07001e
			public const int ApplyButton = 2131165214;
			
			// aapt resource value: 0x7f070017
			public const int ApTanLegend = 2131165207;
			
			// aapt resource value: 0x7f07001f
			public const int AssemblyEngineeredDrawingCheckbox = 2131165215;
			
			// aapt resource value: 0x7f070020
			public const int AssemblyEngineeredDrawingFormat = 2131165216;
			
			// aapt resource value: 0x7f070021
			public const int AssemblyEngineeredDrawingSpinner = 2131165217;
			
			// aapt resource value: 0x7f070022
			public const int AssemblyEngineeringDrawingBmg = 2131165218;
			
			// aapt resource value: 0x7f070023
			public const int AssemblyViewErrors = 2131165219;
			
			// aapt resource value: 0x7f0702f6
			public const int @async = 2131165942;
			
			// aapt resource value: 0x7f0702f7
			public const int auto = 2131165943;
			
			// aapt resource value: 0x7f070024
			public const int AvailabilityDialogContent = 2131165220;
			
			// aapt resource value: 0x7f070025
			public const int AvailabilityDialogList = 2131165221;
			
			// aapt resource value: 0x7f070026
			public const int AvailabilityDialogTextHeader = 2131165222;
			
			// aapt resource value: 0x7f070027
			public const int AvailabilityDialogTextNote = 2131165223;
			
			// aapt resource value: 0x7f070028
			public const int AxialDepthRange = 2131165224;
			
			// aapt resource value: 0x7f0702f8
			public const int beginning = 2131165944;
			
			// aapt resource value: 0x7f0702f9
			public const int blocking = 2131165945;
			
			// aapt resource value: 0x7f070029
			public const int BoringDiameterHeader = 2131165225;
			
			// aapt resource value: 0x7f07002a
			public const int BoringDiameterValue = 2131165226;
			
			// aapt resource value: 0x7f0702fa
			public const int bottom = 2131165946;
			
			// aapt resource value: 0x7f07002b
			public const int BottomArrow = 2131165227;
			
			// aapt resource value: 0x7f07002c
			public const int BottomBorder = 2131165228;
			
			// aapt resource value: 0x7f07002d
			public const int BottomGrid = 2131165229;
			
			// aapt resource value: 0x7f07002e
			public const int BottomImage = 2131165230;
			
			// aapt resource value: 0x7f07002f
			public const int BottomLayout = 2131165231;
			
			// aapt resource value: 0x7f070030
			public const int BottomOverlay = 2131165232;
			
			// aapt resource value: 0x7f070031
			public const int BottomPanel = 2131165233;
			
			// aapt resource value: 0x7f070032
			public const int BottomShadow = 2131165234;
			
			// aapt resource value: 0x7f070033
			public const int BottomSwitchTo = 2131165235;
			
			// aapt resource value: 0x7f070034
			public const int BrandingBottomImage = 2131165236;
			
			// aapt resource value: 0x7f070035
			public const int BrandingDescriptionBottom = 2131165237;
			
			// aapt resource value: 0x7f070036
			public const int BrandingLogo = 2131165238;
			
			// aapt resource value: 0x7f070037
			public const int ButtonBrand = 2131165239;
			
			// aapt resource value: 0x7f070038
			public const int ButtonBrandIcon = 2131165240;
			
			// aapt resource value: 0x7f070039
			public const int ButtonBrandLogo = 2131165241;
			
			// aapt resource value: 0x7f07003a
			public const int ButtonBrandLogoFixed = 2131165242;
			
			// aapt resource value: 0x7f07003b
			public const int ButtonDefault = 2131165243;
			
			// aapt resource value: 0x7f07003c
			public const int ButtonFrame = 2131165244;
			
			// aapt resource value: 0x7f07003d
			public const int ButtonOk = 2131165245;
			
			// aapt resource value: 0x7f0702fb
			public const int buttonPanel = 2131165947;
			
			// aapt resource value: 0x7f07003e
			public const int ButtonUserMenu = 2131165246;
			
			// aapt resource value: 0x7f070040
			public const int CalculatedWarning = 2131165248;
			
			// aapt resource value: 0x7f070041
			public const int CalloutImageContainer = 2131165249;
			
			// aapt resource value: 0x7f070042
			public const int Cancel = 2131165250;
			
			// aapt resource value: 0x7f0702fc
			public const int cancel_action = 2131165948;
			
			// aapt resource value: 0x7f070043
			public const int Caption = 2131165251;
			
			// aapt resource value: 0x7f070044
			public const int CarrierAccountLabel = 2131165252;
			
			// aapt resource value: 0x7f070045
			public const int CarrierAccountValue = 2131165253;
			
			// aapt resource value: 0x7f0702fd
			public const int center = 2131165949;
			
			// aapt resource value: 0x7f0702fe
			public const int center_horizontal = 2131165950;
			
			// aapt resource value: 0x7f0702ff
			public const int center_vertical = 2131165951;
			
			// aapt resource value: 0x7f070300
			public const int checkbox = 2131165952;
			
			// aapt resource value: 0x7f070046
			public const int CheckBox = 2131165254;
			
			// aapt resource value: 0x7f070047
			public const int ChooseImageCaption = 2131165255;
			
			// aapt resource value: 0x7f070048
			public const int ChooseImageLayout = 2131165256;
			
			// aapt resource value: 0x7f070301
			public const int chronometer = 2131165953;
			
			// aapt resource value: 0x7f070049
			public const int CityField = 2131165257;
			
			// aapt resource value: 0x7f07004a
			public const int CityLabel = 2131165258;
			
			// aapt resource value: 0x7f07004b
			public const int CityValue = 2131165259;
			
			// aapt resource value: 0x7f07004c
			public const int ClampingEdit = 2131165260;
			
			// aapt resource value: 0x7f07004d
			public const int ClampingMax = 2131165261;
			
			// aapt resource value: 0x7f07004e
			public const int ClampingMin = 2131165262;
			
			// aapt resource value: 0x7f07004f
			public const int ClampingSeekBar = 2131165263;
			
			// aapt resource value: 0x7f070050
			public const int ClampingTitle = 2131165264;
			
			// aapt resource value: 0x7f070302
			public const int clip_horizontal = 2131165954;
			
			// aapt resource value: 0x7f070303
			public const int clip_vertical = 2131165955;
			
			// aapt resource value: 0x7f070051
			public const int CloseButton = 2131165265;
			
			// aapt resource value: 0x7f070052
			public const int Code = 2131165266;
			
			// aapt resource value: 0x7f070304
			public const int collapseActionView = 2131165956;
			
			// aapt resource value: 0x7f070053
			public const int CollapseImage = 2131165267;
			
			// aapt resource value: 0x7f070054
			public const int ColumnItem = 2131165268;
			
			// aapt resource value: 0x7f070055
			public const int ComingSoon = 2131165269;
			
			// aapt resource value: 0x7f070056
			public const int ComingSoonGrid = 2131165270;
			
			// aapt resource value: 0x7f070057
			public const int ComingSoonScroll = 2131165271;
			
			// aapt resource value: 0x7f070058
			public const int ComingSoonTitle = 2131165272;
			
			// aapt resource value: 0x7f070059
			public const int Comment = 2131165273;
			
			// aapt resource value: 0x7f07005a
			public const int CompanyField = 2131165274;
			
			// aapt resource value: 0x7f07005b
			public const int ConfirmModeTable = 2131165275;
			
			// aapt resource value: 0x7f070305
			public const int content = 2131165957;
			
			// aapt resource value: 0x7f07005c
			public const int ContentFrame = 2131165276;
			
			// aapt resource value: 0x7f07005d
			public const int ContentLayout = 2131165277;
			
			// aapt resource value: 0x7f070306
			public const int contentPanel = 2131165958;
			
			// aapt resource value: 0x7f07005e
			public const int Country = 2131165278;
			
			// aapt resource value: 0x7f07005f
			public const int CountryLabel = 2131165279;
			
			// aapt resource value: 0x7f070060
			public const int CountrySpinner = 2131165280;
			
			// aapt resource value: 0x7f070061
			public const int CountryValue = 2131165281;
			
			// aapt resource value: 0x7f070062
			public const int CreateBusinessAccount = 2131165282;
			
			// aapt resource value: 0x7f070063
			public const int CreatedByLabel = 2131165283;
			
			// aapt resource value: 0x7f070064
			public const int CreatedByValue = 2131165284;
			
			// aapt resource value: 0x7f07003f
			public const int CTRL = 2131165247;
			
			// aapt resource value: 0x7f070307
			public const int custom = 2131165959;
			
			// aapt resource value: 0x7f070067
			public const int CustomerClassLabel = 2131165287;
			
			// aapt resource value: 0x7f070068
			public const int CustomerClassValue = 2131165288;
			
			// aapt resource value: 0x7f070069
			public const int CustomerContactEdit = 2131165289;
			
			// aapt resource value: 0x7f07006a
			public const int CustomerGroupLabel = 2131165290;
			
			// aapt resource value: 0x7f07006b
			public const int CustomerGroupValue = 2131165291;
			
			// aapt resource value: 0x7f07006c
			public const int CustomerNameLabel = 2131165292;
			
			// aapt resource value: 0x7f07006d
			public const int CustomerNameValue = 2131165293;
			
			// aapt resource value: 0x7f07006e
			public const int CustomerNumberLabel = 2131165294;
			
			// aapt resource value: 0x7f07006f
			public const int CustomerNumberValue = 2131165295;
			
			// aapt resource value: 0x7f070070
			public const int CustomerPartCaption = 2131165296;
			
			// aapt resource value: 0x7f070071
			public const int CustomerPartValue = 2131165297;
			
			// aapt resource value: 0x7f070065
			public const int CustomLogo = 2131165285;
			
			// aapt resource value: 0x7f070066
			public const int CustomLogoFrame = 2131165286;
			
			// aapt resource value: 0x7f070308
			public const int customPanel = 2131165960;
			
			// aapt resource value: 0x7f070075
			public const int CuttingDiameterBlock = 2131165301;
			
			// aapt resource value: 0x7f070076
			public const int CuttingDiameterHeader = 2131165302;
			
			// aapt resource value: 0x7f070077
			public const int CuttingDiameterValue = 2131165303;
			
			// aapt resource value: 0x7f070078
			public const int CuttingGroupLayout = 2131165304;
			
			// aapt resource value: 0x7f070072
			public const int CutTypeBlock = 2131165298;
			
			// aapt resource value: 0x7f070073
			public const int CutTypeHeader = 2131165299;
			
			// aapt resource value: 0x7f070074
			public const int CutTypeSpinner = 2131165300;
			
			// aapt resource value: 0x7f070309
			public const int dark = 2131165961;
			
			// aapt resource value: 0x7f07030a
			public const int decor_content_parent = 2131165962;
			
			// aapt resource value: 0x7f07030b
			public const int default_activity_button = 2131165963;
			
			// aapt resource value: 0x7f070079
			public const int Delete = 2131165305;
			
			// aapt resource value: 0x7f07007a
			public const int DeleteButton = 2131165306;
			
			// aapt resource value: 0x7f07007b
			public const int DepthOfCut = 2131165307;
			
			// aapt resource value: 0x7f07007c
			public const int Description = 2131165308;
			
			// aapt resource value: 0x7f07007d
			public const int DescriptionEdit = 2131165309;
			
			// aapt resource value: 0x7f07007e
			public const int DescriptionFrame = 2131165310;
			
			// aapt resource value: 0x7f07007f
			public const int DescriptionLabel = 2131165311;
			
			// aapt resource value: 0x7f070080
			public const int DescriptionScrollContainer = 2131165312;
			
			// aapt resource value: 0x7f070081
			public const int DescriptionTitle = 2131165313;
			
			// aapt resource value: 0x7f070082
			public const int DeselectAllButton = 2131165314;
			
			// aapt resource value: 0x7f070083
			public const int Details = 2131165315;
			
			// aapt resource value: 0x7f070084
			public const int DetailsLayout = 2131165316;
			
			// aapt resource value: 0x7f070085
			public const int DetailsLayoutSecondary = 2131165317;
			
			// aapt resource value: 0x7f070086
			public const int DetailsTable = 2131165318;
			
			// aapt resource value: 0x7f070087
			public const int DetailsTitle = 2131165319;
			
			// aapt resource value: 0x7f07030c
			public const int disableHome = 2131165964;
			
			// aapt resource value: 0x7f070088
			public const int DistributorEmail = 2131165320;
			
			// aapt resource value: 0x7f070089
			public const int DistributorNameLabel = 2131165321;
			
			// aapt resource value: 0x7f07008a
			public const int DocumentNumber = 2131165322;
			
			// aapt resource value: 0x7f07008b
			public const int DownloadButton = 2131165323;
			
			// aapt resource value: 0x7f07008c
			public const int DownloadDocumentsLayout = 2131165324;
			
			// aapt resource value: 0x7f07008d
			public const int DownloadModelDialogListView = 2131165325;
			
			// aapt resource value: 0x7f07008e
			public const int DownloadModelDialogProgress = 2131165326;
			
			// aapt resource value: 0x7f07008f
			public const int DownloadTasksFaulty = 2131165327;
			
			// aapt resource value: 0x7f070090
			public const int DownloadTasksFinishedText = 2131165328;
			
			// aapt resource value: 0x7f070091
			public const int DownloadTasksInProgressText = 2131165329;
			
			// aapt resource value: 0x7f070092
			public const int DownloadTasksView = 2131165330;
			
			// aapt resource value: 0x7f070093
			public const int DownloadText = 2131165331;
			
			// aapt resource value: 0x7f070094
			public const int DryMachiningCheck = 2131165332;
			
			// aapt resource value: 0x7f070095
			public const int EditBox = 2131165333;
			
			// aapt resource value: 0x7f070096
			public const int EditBoxLayout = 2131165334;
			
			// aapt resource value: 0x7f070097
			public const int EditableSwitch = 2131165335;
			
			// aapt resource value: 0x7f07030d
			public const int edit_query = 2131165965;
			
			// aapt resource value: 0x7f070098
			public const int EllipsisImage = 2131165336;
			
			// aapt resource value: 0x7f070099
			public const int Email = 2131165337;
			
			// aapt resource value: 0x7f07009a
			public const int EmailEdit = 2131165338;
			
			// aapt resource value: 0x7f07009b
			public const int EmailLabel = 2131165339;
			
			// aapt resource value: 0x7f07030e
			public const int end = 2131165966;
			
			// aapt resource value: 0x7f07030f
			public const int end_padder = 2131165967;
			
			// aapt resource value: 0x7f07009c
			public const int EnterCredentials = 2131165340;
			
			// aapt resource value: 0x7f07009d
			public const int EnumDropDown = 2131165341;
			
			// aapt resource value: 0x7f07009e
			public const int Error = 2131165342;
			
			// aapt resource value: 0x7f07009f
			public const int ErrorLayout = 2131165343;
			
			// aapt resource value: 0x7f0700a0
			public const int ErrorTextView = 2131165344;
			
			// aapt resource value: 0x7f0700a1
			public const int ErrorsCaption = 2131165345;
			
			// aapt resource value: 0x7f0700a2
			public const int ErrorsCaptionLayout = 2131165346;
			
			// aapt resource value: 0x7f0700a3
			public const int ErrorsList = 2131165347;
			
			// aapt resource value: 0x7f0700a4
			public const int ExceptionLayoutError = 2131165348;
			
			// aapt resource value: 0x7f0700a5
			public const int ExceptionLayoutTitle = 2131165349;
			
			// aapt resource value: 0x7f070311
			public const int expanded_menu = 2131165969;
			
			// aapt resource value: 0x7f070310
			public const int expand_activities_button = 2131165968;
			
			// aapt resource value: 0x7f0700a6
			public const int Export = 2131165350;
			
			// aapt resource value: 0x7f0700a8
			public const int FaxField = 2131165352;
			
			// aapt resource value: 0x7f0700a9
			public const int FeatureDescription = 2131165353;
			
			// aapt resource value: 0x7f0700aa
			public const int FeatureGroupContainer = 2131165354;
			
			// aapt resource value: 0x7f0700ab
			public const int FeatureGroupLayout = 2131165355;
			
			// aapt resource value: 0x7f0700ac
			public const int FeatureGroupTitle = 2131165356;
			
			// aapt resource value: 0x7f0700ad
			public const int FeatureImage = 2131165357;
			
			// aapt resource value: 0x7f0700ae
			public const int FeatureItemDropdown = 2131165358;
			
			// aapt resource value: 0x7f0700af
			public const int FeatureItemStatusImage = 2131165359;
			
			// aapt resource value: 0x7f0700b0
			public const int FeatureItemTitle = 2131165360;
			
			// aapt resource value: 0x7f0700b1
			public const int FeatureItemTolerance1 = 2131165361;
			
			// aapt resource value: 0x7f0700b2
			public const int FeatureItemTolerance2 = 2131165362;
			
			// aapt resource value: 0x7f0700b3
			public const int FeatureItemUnit = 2131165363;
			
			// aapt resource value: 0x7f0700b4
			public const int FeatureItemValue = 2131165364;
			
			// aapt resource value: 0x7f0700b5
			public const int FeaturePage = 2131165365;
			
			// aapt resource value: 0x7f0700b6
			public const int FeatureTitle = 2131165366;
			
			// aapt resource value: 0x7f0700b7
			public const int Feed = 2131165367;
			
			// aapt resource value: 0x7f0700b8
			public const int FeedRange = 2131165368;
			
			// aapt resource value: 0x7f0700b9
			public const int FeedsAndSpeedsIndexableDrills_CuttingConditionBlock = 2131165369;
			
			// aapt resource value: 0x7f0700ba
			public const int FeedsAndSpeedsIndexableDrills_CuttingConditionHeader = 2131165370;
			
			// aapt resource value: 0x7f0700bb
			public const int FeedsAndSpeedsIndexableDrills_CuttingConditionSpinner = 2131165371;
			
			// aapt resource value: 0x7f0700bc
			public const int FeedsAndSpeedsIndexableDrills_DepthOfHoleHeader = 2131165372;
			
			// aapt resource value: 0x7f0700bd
			public const int FeedsAndSpeedsIndexableDrills_DepthOfHoleValue = 2131165373;
			
			// aapt resource value: 0x7f0700be
			public const int FeedsAndSpeedsIndexableDrills_Feed = 2131165374;
			
			// aapt resource value: 0x7f0700bf
			public const int FeedsAndSpeedsIndexableDrills_Speed = 2131165375;
			
			// aapt resource value: 0x7f0700c0
			public const int FeedsAndSpeedsIndexableMillsFragment_AxialDepthRange = 2131165376;
			
			// aapt resource value: 0x7f0700c1
			public const int FeedsAndSpeedsIndexableMillsFragment_FeedRange = 2131165377;
			
			// aapt resource value: 0x7f0700c2
			public const int FeedsAndSpeedsIndexableMillsFragment_RadialDepthRange = 2131165378;
			
			// aapt resource value: 0x7f0700c3
			public const int FeedsAndSpeedsIndexableMillsFragment_SpeedRange = 2131165379;
			
			// aapt resource value: 0x7f0700c4
			public const int FeedsAndSpeedsRange_CalloutText = 2131165380;
			
			// aapt resource value: 0x7f0700c5
			public const int FeedsAndSpeedsRange_HeaderText = 2131165381;
			
			// aapt resource value: 0x7f0700c6
			public const int FeedsAndSpeedsRange_IndicatorText = 2131165382;
			
			// aapt resource value: 0x7f0700c7
			public const int FeedsAndSpeedsRange_MaxText = 2131165383;
			
			// aapt resource value: 0x7f0700c8
			public const int FeedsAndSpeedsRange_MinText = 2131165384;
			
			// aapt resource value: 0x7f0700c9
			public const int FeedsAndSpeedsRange_RecomendationText = 2131165385;
			
			// aapt resource value: 0x7f0700ca
			public const int FeedsAndSpeedsRange_SeekBar = 2131165386;
			
			// aapt resource value: 0x7f0700cb
			public const int FeedsAndSpeedsRange_UnitsText = 2131165387;
			
			// aapt resource value: 0x7f0700cc
			public const int FeedsAndSpeedsRange_ValueText = 2131165388;
			
			// aapt resource value: 0x7f0700cd
			public const int FeedsAndSpeedsRange_ValueText_Container = 2131165389;
			
			// aapt resource value: 0x7f0700ce
			public const int FeedsAndSpeedsSolidDrillsFragment_CoolantHeader = 2131165390;
			
			// aapt resource value: 0x7f0700cf
			public const int FeedsAndSpeedsSolidDrillsFragment_CoolantSpinner = 2131165391;
			
			// aapt resource value: 0x7f0700d0
			public const int FeedsAndSpeedsSolidDrillsFragment_Feed = 2131165392;
			
			// aapt resource value: 0x7f0700d1
			public const int FeedsAndSpeedsSolidDrillsFragment_Speed = 2131165393;
			
			// aapt resource value: 0x7f0700d2
			public const int FeedsAndSpeedsSolidEndMillsFragment_AxialDepthRange = 2131165394;
			
			// aapt resource value: 0x7f0700d3
			public const int FeedsAndSpeedsSolidEndMillsFragment_FeedRange = 2131165395;
			
			// aapt resource value: 0x7f0700d4
			public const int FeedsAndSpeedsSolidEndMillsFragment_RadialDepthRange = 2131165396;
			
			// aapt resource value: 0x7f0700d5
			public const int FeedsAndSpeedsSolidEndMillsFragment_SpeedRange = 2131165397;
			
			// aapt resource value: 0x7f0700d6
			public const int FeedsAndSpeedsTapsFragment_ApplicationHeader = 2131165398;
			
			// aapt resource value: 0x7f0700d7
			public const int FeedsAndSpeedsTapsFragment_ApplicationSpinner = 2131165399;
			
			// aapt resource value: 0x7f0700d8
			public const int FeedsAndSpeedsTapsFragment_Speed = 2131165400;
			
			// aapt resource value: 0x7f0700d9
			public const int FeedsAndSpeeds_ApplicationBlock = 2131165401;
			
			// aapt resource value: 0x7f0700da
			public const int FeedsAndSpeeds_ApplicationHeader = 2131165402;
			
			// aapt resource value: 0x7f0700db
			public const int FeedsAndSpeeds_ApplicationSpinner = 2131165403;
			
			// aapt resource value: 0x7f0700dc
			public const int FeedsAndSpeeds_CuttingConditionBlock = 2131165404;
			
			// aapt resource value: 0x7f0700dd
			public const int FeedsAndSpeeds_CuttingConditionHeader = 2131165405;
			
			// aapt resource value: 0x7f0700de
			public const int FeedsAndSpeeds_CuttingConditionSpinner = 2131165406;
			
			// aapt resource value: 0x7f0700df
			public const int FeedsAndSpeeds_StartingFeed = 2131165407;
			
			// aapt resource value: 0x7f0700e0
			public const int FeedsAndSpeeds_StartingSpeed = 2131165408;
			
			// aapt resource value: 0x7f0700e1
			public const int FeedsAndSpeeds_WorkpieceDiameterHeader = 2131165409;
			
			// aapt resource value: 0x7f0700e2
			public const int FeedsAndSpeeds_WorkpieceDiameterValue = 2131165410;
			
			// aapt resource value: 0x7f070312
			public const int fill = 2131165970;
			
			// aapt resource value: 0x7f070313
			public const int fill_horizontal = 2131165971;
			
			// aapt resource value: 0x7f070314
			public const int fill_vertical = 2131165972;
			
			// aapt resource value: 0x7f0700e3
			public const int FilterGroup_Indicator = 2131165411;
			
			// aapt resource value: 0x7f0700e4
			public const int FilterGroup_Name = 2131165412;
			
			// aapt resource value: 0x7f0700e5
			public const int FilterImage = 2131165413;
			
			// aapt resource value: 0x7f0700e6
			public const int FilterItem_Combo = 2131165414;
			
			// aapt resource value: 0x7f0700e7
			public const int FilterItem_Image = 2131165415;
			
			// aapt resource value: 0x7f0700e8
			public const int FilterItem_Image_Container = 2131165416;
			
			// aapt resource value: 0x7f0700e9
			public const int FilterItem_Name = 2131165417;
			
			// aapt resource value: 0x7f0700ea
			public const int FilterItem_Numeric1 = 2131165418;
			
			// aapt resource value: 0x7f0700eb
			public const int FilterItem_Numeric2 = 2131165419;
			
			// aapt resource value: 0x7f0700ec
			public const int FilterItem_OpSpinner = 2131165420;
			
			// aapt resource value: 0x7f0700ed
			public const int FilterItem_Value = 2131165421;
			
			// aapt resource value: 0x7f0700ee
			public const int FiltersActive = 2131165422;
			
			// aapt resource value: 0x7f0700ef
			public const int FiltersActiveScroll = 2131165423;
			
			// aapt resource value: 0x7f0700f0
			public const int FiltersClear = 2131165424;
			
			// aapt resource value: 0x7f0700f1
			public const int FiltersContentFrame = 2131165425;
			
			// aapt resource value: 0x7f0700f2
			public const int FiltersExpander = 2131165426;
			
			// aapt resource value: 0x7f0700f3
			public const int FiltersFooterRemark = 2131165427;
			
			// aapt resource value: 0x7f0700f4
			public const int FiltersHeader = 2131165428;
			
			// aapt resource value: 0x7f0700f5
			public const int FiltersLayout = 2131165429;
			
			// aapt resource value: 0x7f0700f6
			public const int FiltersListView = 2131165430;
			
			// aapt resource value: 0x7f0700f7
			public const int FiltersQuickSearch = 2131165431;
			
			// aapt resource value: 0x7f0700f8
			public const int FiltersQuickSearchButton = 2131165432;
			
			// aapt resource value: 0x7f0700f9
			public const int FiltersQuickSearchGroup = 2131165433;
			
			// aapt resource value: 0x7f0700fa
			public const int FiltersQuickSearchGroupInfoButton = 2131165434;
			
			// aapt resource value: 0x7f0700fb
			public const int FiltersQuickSearchGroup_Indicator = 2131165435;
			
			// aapt resource value: 0x7f0700fc
			public const int FiltersQuickSearchGroup_Name = 2131165436;
			
			// aapt resource value: 0x7f0700fd
			public const int FiltersQuickSearchItem = 2131165437;
			
			// aapt resource value: 0x7f0700fe
			public const int FiltersQuickSearchItem_Name = 2131165438;
			
			// aapt resource value: 0x7f0700ff
			public const int FiltersQuickSearchItem_Value = 2131165439;
			
			// aapt resource value: 0x7f070100
			public const int FiltersSeparator = 2131165440;
			
			// aapt resource value: 0x7f070101
			public const int FiltersTabLayout = 2131165441;
			
			// aapt resource value: 0x7f070102
			public const int FiltersTextView = 2131165442;
			
			// aapt resource value: 0x7f070103
			public const int FindCustomer = 2131165443;
			
			// aapt resource value: 0x7f070104
			public const int FindReplacementButton = 2131165444;
			
			// aapt resource value: 0x7f070105
			public const int FirstImage = 2131165445;
			
			// aapt resource value: 0x7f070106
			public const int FirstImageOverlay = 2131165446;
			
			// aapt resource value: 0x7f070107
			public const int FirstName = 2131165447;
			
			// aapt resource value: 0x7f070315
			public const int forever = 2131165973;
			
			// aapt resource value: 0x7f070108
			public const int FragmentContent = 2131165448;
			
			// aapt resource value: 0x7f070109
			public const int FreeFormHint = 2131165449;
			
			// aapt resource value: 0x7f07010a
			public const int FreeFormSwitch = 2131165450;
			
			// aapt resource value: 0x7f07010b
			public const int FreeFormWarning = 2131165451;
			
			// aapt resource value: 0x7f07010c
			public const int FullGripClampingLength = 2131165452;
			
			// aapt resource value: 0x7f07010d
			public const int FullGripClampingLengthLegend = 2131165453;
			
			// aapt resource value: 0x7f07010e
			public const int FullGripClampingLengthText = 2131165454;
			
			// aapt resource value: 0x7f07010f
			public const int FullScreenButton = 2131165455;
			
			// aapt resource value: 0x7f0700a7
			public const int FUNCTION = 2131165351;
			
			// aapt resource value: 0x7f070110
			public const int GradeCaption = 2131165456;
			
			// aapt resource value: 0x7f070111
			public const int GradeValue = 2131165457;
			
			// aapt resource value: 0x7f070112
			public const int GridView = 2131165458;
			
			// aapt resource value: 0x7f070113
			public const int GridViewContainer = 2131165459;
			
			// aapt resource value: 0x7f070114
			public const int GroupTabButton = 2131165460;
			
			// aapt resource value: 0x7f070316
			public const int group_divider = 2131165974;
			
			// aapt resource value: 0x7f070116
			public const int HardnessBlock = 2131165462;
			
			// aapt resource value: 0x7f070117
			public const int HardnessHB = 2131165463;
			
			// aapt resource value: 0x7f070118
			public const int HardnessHBLabel = 2131165464;
			
			// aapt resource value: 0x7f070119
			public const int HardnessHRC = 2131165465;
			
			// aapt resource value: 0x7f07011a
			public const int HardnessHRCLabel = 2131165466;
			
			// aapt resource value: 0x7f07011b
			public const int HardnessHeader = 2131165467;
			
			// aapt resource value: 0x7f07011c
			public const int HardnessSpinner = 2131165468;
			
			// aapt resource value: 0x7f070115
			public const int HDivider = 2131165461;
			
			// aapt resource value: 0x7f07011d
			public const int HeaderCheck = 2131165469;
			
			// aapt resource value: 0x7f07011e
			public const int HeaderImage = 2131165470;
			
			// aapt resource value: 0x7f07011f
			public const int HeaderLayout = 2131165471;
			
			// aapt resource value: 0x7f070120
			public const int HeaderOffset = 2131165472;
			
			// aapt resource value: 0x7f070121
			public const int HeaderText = 2131165473;
			
			// aapt resource value: 0x7f070122
			public const int HeaderTextMain = 2131165474;
			
			// aapt resource value: 0x7f070123
			public const int HeaderTextObsolete = 2131165475;
			
			// aapt resource value: 0x7f070124
			public const int HeavyModelButton = 2131165476;
			
			// aapt resource value: 0x7f070125
			public const int HierarchicalLayout = 2131165477;
			
			// aapt resource value: 0x7f070126
			public const int HierarchicalScroll = 2131165478;
			
			// aapt resource value: 0x7f070127
			public const int HigherPicker = 2131165479;
			
			// aapt resource value: 0x7f070128
			public const int HigherValue = 2131165480;
			
			// aapt resource value: 0x7f070129
			public const int Hint = 2131165481;
			
			// aapt resource value: 0x7f07012a
			public const int HintDescription = 2131165482;
			
			// aapt resource value: 0x7f07012b
			public const int HintDescriptionLarge = 2131165483;
			
			// aapt resource value: 0x7f07012c
			public const int HintImage = 2131165484;
			
			// aapt resource value: 0x7f07012d
			public const int HintLayout = 2131165485;
			
			// aapt resource value: 0x7f07012e
			public const int HintTitle = 2131165486;
			
			// aapt resource value: 0x7f070317
			public const int home = 2131165975;
			
			// aapt resource value: 0x7f070318
			public const int homeAsUp = 2131165976;
			
			// aapt resource value: 0x7f070319
			public const int horizontal = 2131165977;
			
			// aapt resource value: 0x7f07031a
			public const int icon = 2131165978;
			
			// aapt resource value: 0x7f07031b
			public const int icon_group = 2131165979;
			
			// aapt resource value: 0x7f07031c
			public const int icon_only = 2131165980;
			
			// aapt resource value: 0x7f07031d
			public const int ifRoom = 2131165981;
			
			// aapt resource value: 0x7f07031e
			public const int image = 2131165982;
			
			// aapt resource value: 0x7f07012f
			public const int Image = 2131165487;
			
			// aapt resource value: 0x7f070130
			public const int ImageCurrent = 2131165488;
			
			// aapt resource value: 0x7f070131
			public const int ImageNavigationBackButton = 2131165489;
			
			// aapt resource value: 0x7f070132
			public const int ImageNavigationForwardButton = 2131165490;
			
			// aapt resource value: 0x7f070133
			public const int ImageNavigationLayout = 2131165491;
			
			// aapt resource value: 0x7f070134
			public const int ImageNavigationText = 2131165492;
			
			// aapt resource value: 0x7f070135
			public const int ImageProgressBar = 2131165493;
			
			// aapt resource value: 0x7f070136
			public const int ImagesFrame = 2131165494;
			
			// aapt resource value: 0x7f07031f
			public const int imageWarning = 2131165983;
			
			// aapt resource value: 0x7f070137
			public const int IndicatorTick = 2131165495;
			
			// aapt resource value: 0x7f070138
			public const int IndustryValue = 2131165496;
			
			// aapt resource value: 0x7f070320
			public const int info = 2131165984;
			
			// aapt resource value: 0x7f070139
			public const int InfoFrame = 2131165497;
			
			// aapt resource value: 0x7f07013a
			public const int InfoText = 2131165498;
			
			// aapt resource value: 0x7f07013b
			public const int InlineWarningLayout = 2131165499;
			
			// aapt resource value: 0x7f07013c
			public const int InnerContainer = 2131165500;
			
			// aapt resource value: 0x7f07013d
			public const int InputEdit = 2131165501;
			
			// aapt resource value: 0x7f07013e
			public const int InventoryName = 2131165502;
			
			// aapt resource value: 0x7f07013f
			public const int InviteButton = 2131165503;
			
			// aapt resource value: 0x7f070140
			public const int InviteCaption = 2131165504;
			
			// aapt resource value: 0x7f070141
			public const int InviteCaptionLayout = 2131165505;
			
			// aapt resource value: 0x7f070142
			public const int InviteList = 2131165506;
			
			// aapt resource value: 0x7f070143
			public const int IsoCatNumCaption = 2131165507;
			
			// aapt resource value: 0x7f070144
			public const int IsoCatNumValue = 2131165508;
			
			// aapt resource value: 0x7f070321
			public const int italic = 2131165985;
			
			// aapt resource value: 0x7f070322
			public const int item_touch_helper_previous_elevation = 2131165986;
			
			// aapt resource value: 0x7f070145
			public const int JobExportAssemblies2DProfile = 2131165509;
			
			// aapt resource value: 0x7f070146
			public const int JobExportAssemblies3DCollisionCheckbox = 2131165510;
			
			// aapt resource value: 0x7f070147
			public const int JobExportAssemblies3DCollisionFormat = 2131165511;
			
			// aapt resource value: 0x7f070148
			public const int JobExportAssemblies3DCollisionSpinner = 2131165512;
			
			// aapt resource value: 0x7f070149
			public const int JobExportAssemblies3DRenderedCheckbox = 2131165513;
			
			// aapt resource value: 0x7f07014a
			public const int JobExportAssemblies3DRenderedFormat = 2131165514;
			
			// aapt resource value: 0x7f07014b
			public const int JobExportAssemblies3DRenderedImageCheckbox = 2131165515;
			
			// aapt resource value: 0x7f07014c
			public const int JobExportAssemblies3DRenderedSpinner = 2131165516;
			
			// aapt resource value: 0x7f07014d
			public const int JobExportItems3DCollisionCheckbox = 2131165517;
			
			// aapt resource value: 0x7f07014e
			public const int JobExportItems3DCollisionFormat = 2131165518;
			
			// aapt resource value: 0x7f07014f
			public const int JobExportItems3DCollisionSpinner = 2131165519;
			
			// aapt resource value: 0x7f070150
			public const int JobExportItems3DRenderedCheckbox = 2131165520;
			
			// aapt resource value: 0x7f070151
			public const int JobExportItems3DRenderedFormat = 2131165521;
			
			// aapt resource value: 0x7f070152
			public const int JobExportItems3DRenderedSpinner = 2131165522;
			
			// aapt resource value: 0x7f070153
			public const int JobExportItemsDrawing = 2131165523;
			
			// aapt resource value: 0x7f070154
			public const int JobExportItemsProductImage = 2131165524;
			
			// aapt resource value: 0x7f070155
			public const int JobExportItemsProfile = 2131165525;
			
			// aapt resource value: 0x7f070156
			public const int JobExportScrollView = 2131165526;
			
			// aapt resource value: 0x7f070157
			public const int JobExport_ToolAssembliesTitle = 2131165527;
			
			// aapt resource value: 0x7f070158
			public const int JobExport_ToolItemsTitle = 2131165528;
			
			// aapt resource value: 0x7f070159
			public const int JobField = 2131165529;
			
			// aapt resource value: 0x7f07015a
			public const int JobNameEdit = 2131165530;
			
			// aapt resource value: 0x7f07015b
			public const int JobOrdersMenu = 2131165531;
			
			// aapt resource value: 0x7f07015c
			public const int JobThreadField = 2131165532;
			
			// aapt resource value: 0x7f07015d
			public const int JobToolAssembliesDownButton = 2131165533;
			
			// aapt resource value: 0x7f07015e
			public const int JobToolAssembliesIncludedItemsNote = 2131165534;
			
			// aapt resource value: 0x7f07015f
			public const int JobToolAssembliesUpButton = 2131165535;
			
			// aapt resource value: 0x7f070160
			public const int JobToolAssembliesUpDownButtons = 2131165536;
			
			// aapt resource value: 0x7f070161
			public const int JobsMenuItemImage = 2131165537;
			
			// aapt resource value: 0x7f070162
			public const int JobsMenuItemText = 2131165538;
			
			// aapt resource value: 0x7f070163
			public const int SoltetorDropDown = 2131165539;
			
			// aapt resource value: 0x7f070164
			public const int SoltetorIds = 2131165540;
			
			// aapt resource value: 0x7f070165
			public const int LanguageValue = 2131165541;
			
			// aapt resource value: 0x7f070166
			public const int LastField = 2131165542;
			
			// aapt resource value: 0x7f070167
			public const int LastModifiedByLabel = 2131165543;
			
			// aapt resource value: 0x7f070168
			public const int LastModifiedByValue = 2131165544;
			
			// aapt resource value: 0x7f070169
			public const int LastName = 2131165545;
			
			// aapt resource value: 0x7f07016a
			public const int LastRefreshNew = 2131165546;
			
			// aapt resource value: 0x7f070323
			public const int left = 2131165987;
			
			// aapt resource value: 0x7f070324
			public const int light = 2131165988;
			
			// aapt resource value: 0x7f07016b
			public const int LightModelButton = 2131165547;
			
			// aapt resource value: 0x7f070325
			public const int line1 = 2131165989;
			
			// aapt resource value: 0x7f070326
			public const int line3 = 2131165990;
			
			// aapt resource value: 0x7f07016c
			public const int LinkButton = 2131165548;
			
			// aapt resource value: 0x7f070327
			public const int listMode = 2131165991;
			
			// aapt resource value: 0x7f07016d
			public const int ListView = 2131165549;
			
			// aapt resource value: 0x7f070328
			public const int list_item = 2131165992;
			
			// aapt resource value: 0x7f07016e
			public const int LoadingMessage = 2131165550;
			
			// aapt resource value: 0x7f07016f
			public const int LoadingMessageMain = 2131165551;
			
			// aapt resource value: 0x7f070170
			public const int LoadingText = 2131165552;
			
			// aapt resource value: 0x7f070171
			public const int LoginPrompt = 2131165553;
			
			// aapt resource value: 0x7f070172
			public const int LoginPromptText = 2131165554;
			
			// aapt resource value: 0x7f070173
			public const int Logo = 2131165555;
			
			// aapt resource value: 0x7f070174
			public const int LogoImage = 2131165556;
			
			// aapt resource value: 0x7f070175
			public const int LowerPicker = 2131165557;
			
			// aapt resource value: 0x7f070176
			public const int LowerValue = 2131165558;
			
			// aapt resource value: 0x7f070178
			public const int MachineGroupLayout = 2131165560;
			
			// aapt resource value: 0x7f070179
			public const int MachineHeader = 2131165561;
			
			// aapt resource value: 0x7f07017a
			public const int MachineImage = 2131165562;
			
			// aapt resource value: 0x7f07017b
			public const int MachineLayout = 2131165563;
			
			// aapt resource value: 0x7f07017c
			public const int MachineParametersLayout = 2131165564;
			
			// aapt resource value: 0x7f07017d
			public const int MachineSpinner = 2131165565;
			
			// aapt resource value: 0x7f07017e
			public const int MachineTitle = 2131165566;
			
			// aapt resource value: 0x7f07017f
			public const int MainFrame = 2131165567;
			
			// aapt resource value: 0x7f070180
			public const int MainLayout = 2131165568;
			
			// aapt resource value: 0x7f070181
			public const int MainScroll = 2131165569;
			
			// aapt resource value: 0x7f070177
			public const int META = 2131165559;
			
			// aapt resource value: 0x7f070182
			public const int MandatoryFields = 2131165570;
			
			// aapt resource value: 0x7f070183
			public const int MandatoryFieldsWarning = 2131165571;
			
			// aapt resource value: 0x7f070184
			public const int ManualEdit = 2131165572;
			
			// aapt resource value: 0x7f070185
			public const int MarkAsReadButton = 2131165573;
			
			// aapt resource value: 0x7f070186
			public const int MaterialBlock = 2131165574;
			
			// aapt resource value: 0x7f070187
			public const int MaterialGroup = 2131165575;
			
			// aapt resource value: 0x7f070188
			public const int MaterialGroupLabel = 2131165576;
			
			// aapt resource value: 0x7f070189
			public const int MaterialGroupTab_Materials = 2131165577;
			
			// aapt resource value: 0x7f07018a
			public const int MaterialItem = 2131165578;
			
			// aapt resource value: 0x7f07018b
			public const int MaterialItem_Description = 2131165579;
			
			// aapt resource value: 0x7f07018c
			public const int MaterialItem_MaterialGroup = 2131165580;
			
			// aapt resource value: 0x7f07018d
			public const int MaterialSpinner = 2131165581;
			
			// aapt resource value: 0x7f07018e
			public const int MaterialStandardTab_HardnessLabel = 2131165582;
			
			// aapt resource value: 0x7f07018f
			public const int MaterialStandardTab_HardnessScaleSpinner = 2131165583;
			
			// aapt resource value: 0x7f070190
			public const int MaterialStandardTab_HardnessSpinner = 2131165584;
			
			// aapt resource value: 0x7f070191
			public const int MaterialStandardTab_MaterialLabel = 2131165585;
			
			// aapt resource value: 0x7f070192
			public const int MaterialStandardTab_MaterialSpinner = 2131165586;
			
			// aapt resource value: 0x7f070193
			public const int MaterialStandardTab_StandardLabel = 2131165587;
			
			// aapt resource value: 0x7f070194
			public const int MaterialStandardTab_StandardSpinner = 2131165588;
			
			// aapt resource value: 0x7f070195
			public const int MaterialSubGroup = 2131165589;
			
			// aapt resource value: 0x7f070196
			public const int MaterialSubGroupBlock = 2131165590;
			
			// aapt resource value: 0x7f070197
			public const int MaterialSubGroupHeader = 2131165591;
			
			// aapt resource value: 0x7f070198
			public const int MaterialSubGroupLabel = 2131165592;
			
			// aapt resource value: 0x7f070199
			public const int MaterialSubGroupSpinner = 2131165593;
			
			// aapt resource value: 0x7f07019a
			public const int MaterialTitle = 2131165594;
			
			// aapt resource value: 0x7f07019b
			public const int MaterialView = 2131165595;
			
			// aapt resource value: 0x7f070329
			public const int media_actions = 2131165993;
			
			// aapt resource value: 0x7f07019c
			public const int MenuItem = 2131165596;
			
			// aapt resource value: 0x7f07019d
			public const int MenuItemImage = 2131165597;
			
			// aapt resource value: 0x7f07019e
			public const int MenuItemText = 2131165598;
			
			// aapt resource value: 0x7f07019f
			public const int MenuItemTooltip = 2131165599;
			
			// aapt resource value: 0x7f0701a0
			public const int MenuLayout = 2131165600;
			
			// aapt resource value: 0x7f0701a1
			public const int MenuLayoutRight = 2131165601;
			
			// aapt resource value: 0x7f0701a2
			public const int MenuLayoutTop = 2131165602;
			
			// aapt resource value: 0x7f0701a3
			public const int MenubarWarningLayout = 2131165603;
			
			// aapt resource value: 0x7f07032a
			public const int message = 2131165994;
			
			// aapt resource value: 0x7f0701a5
			public const int MessageCell_AcceptButton = 2131165605;
			
			// aapt resource value: 0x7f0701a6
			public const int MessageCell_AcceptDeclineContainer = 2131165606;
			
			// aapt resource value: 0x7f0701a7
			public const int MessageCell_DeclineButton = 2131165607;
			
			// aapt resource value: 0x7f0701a8
			public const int MessageCell_RemoveButton = 2131165608;
			
			// aapt resource value: 0x7f0701a9
			public const int MessageCell_RemoveButtonHint = 2131165609;
			
			// aapt resource value: 0x7f0701a4
			public const int MessageCellText = 2131165604;
			
			// aapt resource value: 0x7f0701aa
			public const int MessageLayout = 2131165610;
			
			// aapt resource value: 0x7f0701ab
			public const int MessageText = 2131165611;
			
			// aapt resource value: 0x7f07032b
			public const int middle = 2131165995;
			
			// aapt resource value: 0x7f07032c
			public const int multiply = 2131165996;
			
			// aapt resource value: 0x7f0701ac
			public const int MvvmCrossTagId = 2131165612;
			
			// aapt resource value: 0x7f0701ad
			public const int MvxBindingTagUnique = 2131165613;
			
			// aapt resource value: 0x7f0701ae
			public const int Name = 2131165614;
			
			// aapt resource value: 0x7f0701af
			public const int NameLayout = 2131165615;
			
			// aapt resource value: 0x7f0701b0
			public const int NameLayoutTop = 2131165616;
			
			// aapt resource value: 0x7f0701b1
			public const int NavBar = 2131165617;
			
			// aapt resource value: 0x7f0701b2
			public const int NavBarBackButton = 2131165618;
			
			// aapt resource value: 0x7f0701b3
			public const int NavBarForwardButton = 2131165619;
			
			// aapt resource value: 0x7f0701b4
			public const int NavBarHorScroll = 2131165620;
			
			// aapt resource value: 0x7f0701b5
			public const int NavBarLinearLayout = 2131165621;
			
			// aapt resource value: 0x7f0701b6
			public const int NavBarMarkerProgress = 2131165622;
			
			// aapt resource value: 0x7f0701b7
			public const int NavBarNewUIText = 2131165623;
			
			// aapt resource value: 0x7f0701b8
			public const int NavBarShade = 2131165624;
			
			// aapt resource value: 0x7f0701b9
			public const int NavigationBarFrame = 2131165625;
			
			// aapt resource value: 0x7f0701ba
			public const int NavigationBarRightPanel = 2131165626;
			
			// aapt resource value: 0x7f07032d
			public const int never = 2131165997;
			
			// aapt resource value: 0x7f0701bb
			public const int NewPassword = 2131165627;
			
			// aapt resource value: 0x7f0701bc
			public const int NextButton = 2131165628;
			
			// aapt resource value: 0x7f0701bf
			public const int NotIncludedItemsNote = 2131165631;
			
			// aapt resource value: 0x7f0701bd
			public const int NoDownloads = 2131165629;
			
			// aapt resource value: 0x7f0701be
			public const int NoItemsMessage = 2131165630;
			
			// aapt resource value: 0x7f07032e
			public const int none = 2131165998;
			
			// aapt resource value: 0x7f07032f
			public const int normal = 2131165999;
			
			// aapt resource value: 0x7f0701c0
			public const int NotesEdit = 2131165632;
			
			// aapt resource value: 0x7f0701c1
			public const int NotesLabel = 2131165633;
			
			// aapt resource value: 0x7f0701c2
			public const int NotesScrollView = 2131165634;
			
			// aapt resource value: 0x7f0701c3
			public const int NotesValue = 2131165635;
			
			// aapt resource value: 0x7f0701c4
			public const int NotificationFrame = 2131165636;
			
			// aapt resource value: 0x7f0701c5
			public const int NotificationLayout = 2131165637;
			
			// aapt resource value: 0x7f0701c6
			public const int NotificationMessage = 2131165638;
			
			// aapt resource value: 0x7f0701c7
			public const int NotificationMessageSupport = 2131165639;
			
			// aapt resource value: 0x7f0701c8
			public const int NotificationMessageText = 2131165640;
			
			// aapt resource value: 0x7f070330
			public const int notification_background = 2131166000;
			
			// aapt resource value: 0x7f070331
			public const int notification_main_column = 2131166001;
			
			// aapt resource value: 0x7f070332
			public const int notification_main_column_container = 2131166002;
			
			// aapt resource value: 0x7f0701c9
			public const int NumberOfFlutesBlock = 2131165641;
			
			// aapt resource value: 0x7f0701ca
			public const int NumberOfFlutesHeader = 2131165642;
			
			// aapt resource value: 0x7f0701cb
			public const int NumberOfFlutesValue = 2131165643;
			
			// aapt resource value: 0x7f0701cc
			public const int OkButton = 2131165644;
			
			// aapt resource value: 0x7f0701cd
			public const int OldPassword = 2131165645;
			
			// aapt resource value: 0x7f0701ce
			public const int OperationHeader = 2131165646;
			
			// aapt resource value: 0x7f0701cf
			public const int OperationLayout = 2131165647;
			
			// aapt resource value: 0x7f0701d0
			public const int OptInToEmail = 2131165648;
			
			// aapt resource value: 0x7f0701d1
			public const int OrderNumCaption = 2131165649;
			
			// aapt resource value: 0x7f0701d2
			public const int OrderNumValue = 2131165650;
			
			// aapt resource value: 0x7f0701d3
			public const int OtherIndustryValue = 2131165651;
			
			// aapt resource value: 0x7f0701d4
			public const int OtherItemsDoNotSupportGA = 2131165652;
			
			// aapt resource value: 0x7f0701d5
			public const int OutputFormatGroupLayout = 2131165653;
			
			// aapt resource value: 0x7f0701d6
			public const int OutputFormatHeader = 2131165654;
			
			// aapt resource value: 0x7f0701d7
			public const int OutputFormatSpinner = 2131165655;
			
			// aapt resource value: 0x7f0701d8
			public const int OutputFormatTitle = 2131165656;
			
			// aapt resource value: 0x7f0701d9
			public const int Overlay = 2131165657;
			
			// aapt resource value: 0x7f0701da
			public const int OverlayImage = 2131165658;
			
			// aapt resource value: 0x7f0701db
			public const int ParametersContainer = 2131165659;
			
			// aapt resource value: 0x7f0701dc
			public const int ParametersDisableLayout = 2131165660;
			
			// aapt resource value: 0x7f0701dd
			public const int ParametersHeader = 2131165661;
			
			// aapt resource value: 0x7f070333
			public const int parentPanel = 2131166003;
			
			// aapt resource value: 0x7f0701de
			public const int PartnersGrid = 2131165662;
			
			// aapt resource value: 0x7f0701df
			public const int PartnersTitle = 2131165663;
			
			// aapt resource value: 0x7f0701e0
			public const int Password = 2131165664;
			
			// aapt resource value: 0x7f0701e1
			public const int PasswordEdit = 2131165665;
			
			// aapt resource value: 0x7f0701e2
			public const int PasswordLabel = 2131165666;
			
			// aapt resource value: 0x7f0701e3
			public const int PasswordText = 2131165667;
			
			// aapt resource value: 0x7f0701e4
			public const int PaymentTermsValue = 2131165668;
			
			// aapt resource value: 0x7f0701e5
			public const int PhoneField = 2131165669;
			
			// aapt resource value: 0x7f0701e6
			public const int PleaseSelect = 2131165670;
			
			// aapt resource value: 0x7f0701e7
			public const int PlusImage = 2131165671;
			
			// aapt resource value: 0x7f0701e8
			public const int PopupFrame = 2131165672;
			
			// aapt resource value: 0x7f0701e9
			public const int Preferred = 2131165673;
			
			// aapt resource value: 0x7f0701ea
			public const int PreviousButton = 2131165674;
			
			// aapt resource value: 0x7f0701eb
			public const int PrivacyPolicyNotification = 2131165675;
			
			// aapt resource value: 0x7f0701ec
			public const int ProductBrands = 2131165676;
			
			// aapt resource value: 0x7f0701ed
			public const int ProductTable = 2131165677;
			
			// aapt resource value: 0x7f0701ee
			public const int ProductViewAvailabilityCell = 2131165678;
			
			// aapt resource value: 0x7f0701ef
			public const int ProgressBar = 2131165679;
			
			// aapt resource value: 0x7f0701f0
			public const int ProgressBarMain = 2131165680;
			
			// aapt resource value: 0x7f0701f1
			public const int ProgressBarPane = 2131165681;
			
			// aapt resource value: 0x7f070334
			public const int progress_circular = 2131166004;
			
			// aapt resource value: 0x7f070335
			public const int progress_horizontal = 2131166005;
			
			// aapt resource value: 0x7f0701f2
			public const int ProjectionEdit = 2131165682;
			
			// aapt resource value: 0x7f0701f3
			public const int ProjectionMax = 2131165683;
			
			// aapt resource value: 0x7f0701f4
			public const int ProjectionMin = 2131165684;
			
			// aapt resource value: 0x7f0701f5
			public const int ProjectionSeekBar = 2131165685;
			
			// aapt resource value: 0x7f0701f6
			public const int ProjectionTitle = 2131165686;
			
			// aapt resource value: 0x7f0701f7
			public const int PromptText = 2131165687;
			
			// aapt resource value: 0x7f0701f8
			public const int ProxyAuthenticationMessage = 2131165688;
			
			// aapt resource value: 0x7f0701f9
			public const int PurchaseOrder = 2131165689;
			
			// aapt resource value: 0x7f0701fa
			public const int PurchaseOrderEdit = 2131165690;
			
			// aapt resource value: 0x7f0701fb
			public const int PurchaseOrderLabel = 2131165691;
			
			// aapt resource value: 0x7f0701fc
			public const int PurchaseOrderValue = 2131165692;
			
			// aapt resource value: 0x7f0701fd
			public const int QuickSearchListItem = 2131165693;
			
			// aapt resource value: 0x7f0701fe
			public const int QuickSearchMainLayout = 2131165694;
			
			// aapt resource value: 0x7f0701ff
			public const int QuickSearchResultListLayout = 2131165695;
			
			// aapt resource value: 0x7f070200
			public const int RadialDepthRange = 2131165696;
			
			// aapt resource value: 0x7f070336
			public const int radio = 2131166006;
			
			// aapt resource value: 0x7f070201
			public const int RangeControl = 2131165697;
			
			// aapt resource value: 0x7f070202
			public const int RangeEditLayout = 2131165698;
			
			// aapt resource value: 0x7f070203
			public const int RecentGrid = 2131165699;
			
			// aapt resource value: 0x7f070204
			public const int RecentTitle = 2131165700;
			
			// aapt resource value: 0x7f070205
			public const int RecipientSpinner = 2131165701;
			
			// aapt resource value: 0x7f070206
			public const int RecomendationLegend = 2131165702;
			
			// aapt resource value: 0x7f070207
			public const int RecommendationTick = 2131165703;
			
			// aapt resource value: 0x7f070208
			public const int RelatedComponentImage = 2131165704;
			
			// aapt resource value: 0x7f070209
			public const int RelatedComponentName = 2131165705;
			
			// aapt resource value: 0x7f07020a
			public const int RelatedComponentsGroupName = 2131165706;
			
			// aapt resource value: 0x7f07020b
			public const int RelatedComponentsList = 2131165707;
			
			// aapt resource value: 0x7f07020c
			public const int Rename = 2131165708;
			
			// aapt resource value: 0x7f07020d
			public const int ResultList = 2131165709;
			
			// aapt resource value: 0x7f07020e
			public const int ResultListView = 2131165710;
			
			// aapt resource value: 0x7f07020f
			public const int ResultProgressBar = 2131165711;
			
			// aapt resource value: 0x7f070210
			public const int ReturnLabel = 2131165712;
			
			// aapt resource value: 0x7f070211
			public const int ReturnLayout = 2131165713;
			
			// aapt resource value: 0x7f070212
			public const int RetypeEmail = 2131165714;
			
			// aapt resource value: 0x7f070213
			public const int ReviewPolicies = 2131165715;
			
			// aapt resource value: 0x7f070337
			public const int right = 2131166007;
			
			// aapt resource value: 0x7f070214
			public const int RightMenuLayout = 2131165716;
			
			// aapt resource value: 0x7f070215
			public const int RightPane = 2131165717;
			
			// aapt resource value: 0x7f070216
			public const int RightPaneScroll = 2131165718;
			
			// aapt resource value: 0x7f070338
			public const int right_icon = 2131166008;
			
			// aapt resource value: 0x7f070339
			public const int right_side = 2131166009;
			
			// aapt resource value: 0x7f070217
			public const int RootLayout = 2131165719;
			
			// aapt resource value: 0x7f070218
			public const int RowSeparator = 2131165720;
			
			// aapt resource value: 0x7f070219
			public const int SHIFT = 2131165721;
			
			// aapt resource value: 0x7f07021a
			public const int SYM = 2131165722;
			
			// aapt resource value: 0x7f07021b
			public const int SaleOfficeLabel = 2131165723;
			
			// aapt resource value: 0x7f07021c
			public const int SaleOfficeValue = 2131165724;
			
			// aapt resource value: 0x7f07021d
			public const int SaleOrgLabel = 2131165725;
			
			// aapt resource value: 0x7f07021e
			public const int SaleOrgValue = 2131165726;
			
			// aapt resource value: 0x7f07021f
			public const int SalesOrgNumberLabel = 2131165727;
			
			// aapt resource value: 0x7f07033a
			public const int screen = 2131166010;
			
			// aapt resource value: 0x7f070220
			public const int ScrollFrame = 2131165728;
			
			// aapt resource value: 0x7f07033b
			public const int scrollIndicatorDown = 2131166011;
			
			// aapt resource value: 0x7f07033c
			public const int scrollIndicatorUp = 2131166012;
			
			// aapt resource value: 0x7f07033d
			public const int scrollView = 2131166013;
			
			// aapt resource value: 0x7f070221
			public const int ScrollView = 2131165729;
			
			// aapt resource value: 0x7f07033e
			public const int scrollView1 = 2131166014;
			
			// aapt resource value: 0x7f070222
			public const int SearchButton = 2131165730;
			
			// aapt resource value: 0x7f070223
			public const int SearchString = 2131165731;
			
			// aapt resource value: 0x7f07033f
			public const int search_badge = 2131166015;
			
			// aapt resource value: 0x7f070340
			public const int search_bar = 2131166016;
			
			// aapt resource value: 0x7f070341
			public const int search_button = 2131166017;
			
			// aapt resource value: 0x7f070342
			public const int search_close_btn = 2131166018;
			
			// aapt resource value: 0x7f070343
			public const int search_edit_frame = 2131166019;
			
			// aapt resource value: 0x7f070344
			public const int search_go_btn = 2131166020;
			
			// aapt resource value: 0x7f070345
			public const int search_mag_icon = 2131166021;
			
			// aapt resource value: 0x7f070346
			public const int search_plate = 2131166022;
			
			// aapt resource value: 0x7f070347
			public const int search_src_text = 2131166023;
			
			// aapt resource value: 0x7f070348
			public const int search_voice_btn = 2131166024;
			
			// aapt resource value: 0x7f070224
			public const int SecondImage = 2131165732;
			
			// aapt resource value: 0x7f070225
			public const int SecondImageNavigationBackButton = 2131165733;
			
			// aapt resource value: 0x7f070226
			public const int SecondImageNavigationForwardButton = 2131165734;
			
			// aapt resource value: 0x7f070227
			public const int SecondImageNavigationLayout = 2131165735;
			
			// aapt resource value: 0x7f070228
			public const int SecondImageNavigationText = 2131165736;
			
			// aapt resource value: 0x7f070229
			public const int SecondImageOverlay = 2131165737;
			
			// aapt resource value: 0x7f07022a
			public const int SelectAllButton = 2131165738;
			
			// aapt resource value: 0x7f07022b
			public const int SelectAllCheckBox = 2131165739;
			
			// aapt resource value: 0x7f07022c
			public const int SelectSoltetorId = 2131165740;
			
			// aapt resource value: 0x7f07022d
			public const int SelectMachineSpinner = 2131165741;
			
			// aapt resource value: 0x7f07022e
			public const int SelectMachineTitle = 2131165742;
			
			// aapt resource value: 0x7f07022f
			public const int SelectViewButton = 2131165743;
			
			// aapt resource value: 0x7f070349
			public const int select_dialog_listview = 2131166025;
			
			// aapt resource value: 0x7f070230
			public const int Separator = 2131165744;
			
			// aapt resource value: 0x7f070231
			public const int Shadow = 2131165745;
			
			// aapt resource value: 0x7f070232
			public const int ShareButton = 2131165746;
			
			// aapt resource value: 0x7f070233
			public const int ShareImage = 2131165747;
			
			// aapt resource value: 0x7f070234
			public const int ShareLabel = 2131165748;
			
			// aapt resource value: 0x7f070235
			public const int ShareSwitch = 2131165749;
			
			// aapt resource value: 0x7f070239
			public const int ShippingOptionsButton = 2131165753;
			
			// aapt resource value: 0x7f07023a
			public const int ShippingOptionsLabel = 2131165754;
			
			// aapt resource value: 0x7f07023b
			public const int ShippingOptionsLayout = 2131165755;
			
			// aapt resource value: 0x7f07023c
			public const int ShippingOptionsValue = 2131165756;
			
			// aapt resource value: 0x7f07023d
			public const int ShippingOptionsValueLabel = 2131165757;
			
			// aapt resource value: 0x7f07023e
			public const int ShippingSpinner = 2131165758;
			
			// aapt resource value: 0x7f070236
			public const int ShipToAddressSpinner = 2131165750;
			
			// aapt resource value: 0x7f070237
			public const int ShipToAddressValueLabel = 2131165751;
			
			// aapt resource value: 0x7f070238
			public const int ShipToLabel = 2131165752;
			
			// aapt resource value: 0x7f07034a
			public const int shortcut = 2131166026;
			
			// aapt resource value: 0x7f07034b
			public const int showCustom = 2131166027;
			
			// aapt resource value: 0x7f07034c
			public const int showHome = 2131166028;
			
			// aapt resource value: 0x7f07034d
			public const int showTitle = 2131166029;
			
			// aapt resource value: 0x7f070240
			public const int Sidebar = 2131165760;
			
			// aapt resource value: 0x7f07023f
			public const int SideMillinButton = 2131165759;
			
			// aapt resource value: 0x7f070242
			public const int SignificantFieldsReadOnly = 2131165762;
			
			// aapt resource value: 0x7f070241
			public const int SignInErrorTextView = 2131165761;
			
			// aapt resource value: 0x7f070243
			public const int SliderLayout = 2131165763;
			
			// aapt resource value: 0x7f070244
			public const int SlottingButton = 2131165764;
			
			// aapt resource value: 0x7f070245
			public const int SoldToAccountSpinner = 2131165765;
			
			// aapt resource value: 0x7f070246
			public const int SoldToAccountValueLabel = 2131165766;
			
			// aapt resource value: 0x7f070247
			public const int SoldToShipToLayout = 2131165767;
			
			// aapt resource value: 0x7f070248
			public const int SortImage = 2131165768;
			
			// aapt resource value: 0x7f07034e
			public const int spacer = 2131166030;
			
			// aapt resource value: 0x7f070249
			public const int Speed = 2131165769;
			
			// aapt resource value: 0x7f07024a
			public const int SpeedRange = 2131165770;
			
			// aapt resource value: 0x7f07024b
			public const int SpindleLayout = 2131165771;
			
			// aapt resource value: 0x7f07024c
			public const int SpindleSpinner = 2131165772;
			
			// aapt resource value: 0x7f07024d
			public const int SpindleTitle = 2131165773;
			
			// aapt resource value: 0x7f07024e
			public const int SplashFrame = 2131165774;
			
			// aapt resource value: 0x7f07024f
			public const int SplashProgressBar = 2131165775;
			
			// aapt resource value: 0x7f07034f
			public const int split_action_bar = 2131166031;
			
			// aapt resource value: 0x7f070250
			public const int SpreadSheetAssembliesContent = 2131165776;
			
			// aapt resource value: 0x7f070251
			public const int SpreadSheetFrame = 2131165777;
			
			// aapt resource value: 0x7f070252
			public const int SpreadSheetItemsContent = 2131165778;
			
			// aapt resource value: 0x7f070253
			public const int SpreadSheetLayout = 2131165779;
			
			// aapt resource value: 0x7f070254
			public const int SpreadSheetLayoutItems = 2131165780;
			
			// aapt resource value: 0x7f070255
			public const int SpreadSheetLayoutOrigin = 2131165781;
			
			// aapt resource value: 0x7f070256
			public const int SpreadSheetProgress = 2131165782;
			
			// aapt resource value: 0x7f070257
			public const int SpreadSheetViewRowCheck = 2131165783;
			
			// aapt resource value: 0x7f070258
			public const int SpreadSheetViewRowExpandable = 2131165784;
			
			// aapt resource value: 0x7f070259
			public const int SpreadSheetViewRowImage = 2131165785;
			
			// aapt resource value: 0x7f07025a
			public const int SpreadSheetViewRowItem = 2131165786;
			
			// aapt resource value: 0x7f07025b
			public const int SpreadSheetViewRowOffset = 2131165787;
			
			// aapt resource value: 0x7f07025c
			public const int SpreadSheetViewRowSelection = 2131165788;
			
			// aapt resource value: 0x7f07025d
			public const int SpreadSheetViewRowText = 2131165789;
			
			// aapt resource value: 0x7f07025e
			public const int SpreadsheetSwitch = 2131165790;
			
			// aapt resource value: 0x7f070350
			public const int src_atop = 2131166032;
			
			// aapt resource value: 0x7f070351
			public const int src_in = 2131166033;
			
			// aapt resource value: 0x7f070352
			public const int src_over = 2131166034;
			
			// aapt resource value: 0x7f070353
			public const int standard = 2131166035;
			
			// aapt resource value: 0x7f07025f
			public const int StandardTabButton = 2131165791;
			
			// aapt resource value: 0x7f070354
			public const int start = 2131166036;
			
			// aapt resource value: 0x7f070260
			public const int StartScreenItemHeader = 2131165792;
			
			// aapt resource value: 0x7f070261
			public const int StartScreenItemImage = 2131165793;
			
			// aapt resource value: 0x7f070262
			public const int StartScreenItemMessage = 2131165794;
			
			// aapt resource value: 0x7f070263
			public const int StateLabel = 2131165795;
			
			// aapt resource value: 0x7f070264
			public const int StateRegionValue = 2131165796;
			
			// aapt resource value: 0x7f070265
			public const int StateSpinner = 2131165797;
			
			// aapt resource value: 0x7f070266
			public const int StateValue = 2131165798;
			
			// aapt resource value: 0x7f070267
			public const int StatusImage = 2131165799;
			
			// aapt resource value: 0x7f070355
			public const int status_bar_latest_event_content = 2131166037;
			
			// aapt resource value: 0x7f070268
			public const int StepDescription = 2131165800;
			
			// aapt resource value: 0x7f070269
			public const int StepProgressBar = 2131165801;
			
			// aapt resource value: 0x7f07026a
			public const int StrategyDescription = 2131165802;
			
			// aapt resource value: 0x7f07026b
			public const int StrategyTitle = 2131165803;
			
			// aapt resource value: 0x7f07026c
			public const int SubLogo = 2131165804;
			
			// aapt resource value: 0x7f070356
			public const int submenuarrow = 2131166038;
			
			// aapt resource value: 0x7f070357
			public const int submit_area = 2131166039;
			
			// aapt resource value: 0x7f07026d
			public const int Subtitle = 2131165805;
			
			// aapt resource value: 0x7f07026e
			public const int SuccessList = 2131165806;
			
			// aapt resource value: 0x7f07026f
			public const int SupportLink = 2131165807;
			
			// aapt resource value: 0x7f070270
			public const int SwitchCaption = 2131165808;
			
			// aapt resource value: 0x7f070271
			public const int TabContentLayout = 2131165809;
			
			// aapt resource value: 0x7f070272
			public const int TabHeaderTextView = 2131165810;
			
			// aapt resource value: 0x7f070273
			public const int TabLayout = 2131165811;
			
			// aapt resource value: 0x7f070359
			public const int tableRow1 = 2131166041;
			
			// aapt resource value: 0x7f070358
			public const int tabMode = 2131166040;
			
			// aapt resource value: 0x7f07035a
			public const int tag_transition_group = 2131166042;
			
			// aapt resource value: 0x7f07035b
			public const int tag_unhandled_key_event_manager = 2131166043;
			
			// aapt resource value: 0x7f07035c
			public const int tag_unhandled_key_listeners = 2131166044;
			
			// aapt resource value: 0x7f070274
			public const int TaskBar = 2131165812;
			
			// aapt resource value: 0x7f070275
			public const int TaskBarFrame = 2131165813;
			
			// aapt resource value: 0x7f070276
			public const int TaskBarListView = 2131165814;
			
			// aapt resource value: 0x7f070277
			public const int TaskBarPopupListView = 2131165815;
			
			// aapt resource value: 0x7f070278
			public const int TaskBarShade = 2131165816;
			
			// aapt resource value: 0x7f070279
			public const int TechnicalInformationList = 2131165817;
			
			// aapt resource value: 0x7f07027a
			public const int TechnicalInformationText = 2131165818;
			
			// aapt resource value: 0x7f07027b
			public const int TestButtonGarbageCollect = 2131165819;
			
			// aapt resource value: 0x7f07027c
			public const int TestButtonRunMemoryTest = 2131165820;
			
			// aapt resource value: 0x7f07027d
			public const int TestButtonRunMemoryTest2 = 2131165821;
			
			// aapt resource value: 0x7f07027e
			public const int TestButtonRunNormal = 2131165822;
			
			// aapt resource value: 0x7f07027f
			public const int TestMemoryUsage = 2131165823;
			
			// aapt resource value: 0x7f070280
			public const int Text = 2131165824;
			
			// aapt resource value: 0x7f07035d
			public const int text = 2131166045;
			
			// aapt resource value: 0x7f07035e
			public const int text2 = 2131166046;
			
			// aapt resource value: 0x7f07035f
			public const int textSpacerNoButtons = 2131166047;
			
			// aapt resource value: 0x7f070360
			public const int textSpacerNoTitle = 2131166048;
			
			// aapt resource value: 0x7f070281
			public const int ThreadDiameterBlock = 2131165825;
			
			// aapt resource value: 0x7f070282
			public const int ThreadDiameterHeader = 2131165826;
			
			// aapt resource value: 0x7f070283
			public const int ThreadDiameterValue = 2131165827;
			
			// aapt resource value: 0x7f070284
			public const int ThreadPitchBlock = 2131165828;
			
			// aapt resource value: 0x7f070285
			public const int ThreadPitchHeader = 2131165829;
			
			// aapt resource value: 0x7f070286
			public const int ThreadPitchValue = 2131165830;
			
			// aapt resource value: 0x7f070287
			public const int ThreadTypeBlock = 2131165831;
			
			// aapt resource value: 0x7f070288
			public const int ThreadTypeHeader = 2131165832;
			
			// aapt resource value: 0x7f070289
			public const int ThreadTypeSpinner = 2131165833;
			
			// aapt resource value: 0x7f07028a
			public const int ThreadingFeedsAndSpeeds_Speed = 2131165834;
			
			// aapt resource value: 0x7f07028b
			public const int ThreadingFeedsAndSpeeds_WorkpieceDiameterHeader = 2131165835;
			
			// aapt resource value: 0x7f07028c
			public const int ThreadingFeedsAndSpeeds_WorkpieceDiameterValue = 2131165836;
			
			// aapt resource value: 0x7f070361
			public const int time = 2131166049;
			
			// aapt resource value: 0x7f070362
			public const int title = 2131166050;
			
			// aapt resource value: 0x7f07028d
			public const int Title = 2131165837;
			
			// aapt resource value: 0x7f070363
			public const int titleDivider = 2131166051;
			
			// aapt resource value: 0x7f070364
			public const int titleDividerNoCustom = 2131166052;
			
			// aapt resource value: 0x7f070365
			public const int titleDividerTop = 2131166053;
			
			// aapt resource value: 0x7f07028e
			public const int TitleEdit = 2131165838;
			
			// aapt resource value: 0x7f07028f
			public const int TitleLayout = 2131165839;
			
			// aapt resource value: 0x7f070366
			public const int title_template = 2131166054;
			
			// aapt resource value: 0x7f070290
			public const int ToggleRecommended = 2131165840;
			
			// aapt resource value: 0x7f070291
			public const int ToolImageContainer = 2131165841;
			
			// aapt resource value: 0x7f070292
			public const int ToolNameEditText = 2131165842;
			
			// aapt resource value: 0x7f070293
			public const int ToolNameTextView = 2131165843;
			
			// aapt resource value: 0x7f070367
			public const int top = 2131166055;
			
			// aapt resource value: 0x7f070294
			public const int TopArrow = 2131165844;
			
			// aapt resource value: 0x7f070295
			public const int TopFrame = 2131165845;
			
			// aapt resource value: 0x7f070296
			public const int TopLayout = 2131165846;
			
			// aapt resource value: 0x7f070297
			public const int TopOverlay = 2131165847;
			
			// aapt resource value: 0x7f070368
			public const int topPanel = 2131166056;
			
			// aapt resource value: 0x7f070298
			public const int TopPanelBottomRow = 2131165848;
			
			// aapt resource value: 0x7f070299
			public const int TotalPriceValue = 2131165849;
			
			// aapt resource value: 0x7f07029a
			public const int TreeViewItemBranding = 2131165850;
			
			// aapt resource value: 0x7f07029b
			public const int TreeViewItemBrandingImage = 2131165851;
			
			// aapt resource value: 0x7f07029c
			public const int TreeViewItemBrandingLogo = 2131165852;
			
			// aapt resource value: 0x7f07029d
			public const int TreeViewItemCaption = 2131165853;
			
			// aapt resource value: 0x7f07029e
			public const int TreeViewItemCount = 2131165854;
			
			// aapt resource value: 0x7f07029f
			public const int TreeViewItemImage = 2131165855;
			
			// aapt resource value: 0x7f0702a0
			public const int TreeViewItemMain = 2131165856;
			
			// aapt resource value: 0x7f0702a1
			public const int TreeViewItemName = 2131165857;
			
			// aapt resource value: 0x7f0702a2
			public const int TreeViewItemOverlay = 2131165858;
			
			// aapt resource value: 0x7f0702a3
			public const int TreeViewItemTooltipOverlay = 2131165859;
			
			// aapt resource value: 0x7f0702a4
			public const int TurningFeedsAndSpeeds_DepthOfCut = 2131165860;
			
			// aapt resource value: 0x7f0702a5
			public const int TurningFeedsAndSpeeds_Feed = 2131165861;
			
			// aapt resource value: 0x7f0702a6
			public const int TurningFeedsAndSpeeds_Speed = 2131165862;
			
			// aapt resource value: 0x7f0702a7
			public const int TurningFeedsAndSpeeds_WorkpieceDiameterHeader = 2131165863;
			
			// aapt resource value: 0x7f0702a8
			public const int TurningFeedsAndSpeeds_WorkpieceDiameterValue = 2131165864;
			
			// aapt resource value: 0x7f070369
			public const int uniform = 2131166057;
			
			// aapt resource value: 0x7f0702a9
			public const int Unit = 2131165865;
			
			// aapt resource value: 0x7f0702aa
			public const int UnitsLayout = 2131165866;
			
			// aapt resource value: 0x7f0702ab
			public const int UnitsSwitch = 2131165867;
			
			// aapt resource value: 0x7f07036a
			public const int up = 2131166058;
			
			// aapt resource value: 0x7f0702ac
			public const int UpdateAccount = 2131165868;
			
			// aapt resource value: 0x7f0702ad
			public const int UseAsDefault = 2131165869;
			
			// aapt resource value: 0x7f07036b
			public const int useLogo = 2131166059;
			
			// aapt resource value: 0x7f0702ae
			public const int UserIdEdit = 2131165870;
			
			// aapt resource value: 0x7f0702af
			public const int UserIdLabel = 2131165871;
			
			// aapt resource value: 0x7f0702b0
			public const int UserMenuPopupListView = 2131165872;
			
			// aapt resource value: 0x7f0702b1
			public const int UserMenuPopupListViewItemImage = 2131165873;
			
			// aapt resource value: 0x7f0702b2
			public const int UserMenuPopupListViewItemText = 2131165874;
			
			// aapt resource value: 0x7f0702b3
			public const int UserNotificationCounterText = 2131165875;
			
			// aapt resource value: 0x7f0702b4
			public const int UserNotificationsIcon = 2131165876;
			
			// aapt resource value: 0x7f0702b5
			public const int UserNotificationsView = 2131165877;
			
			// aapt resource value: 0x7f0702b6
			public const int UsernameEdit = 2131165878;
			
			// aapt resource value: 0x7f0702b7
			public const int UsernameText = 2131165879;
			
			// aapt resource value: 0x7f0702b8
			public const int VDivider = 2131165880;
			
			// aapt resource value: 0x7f0702b9
			public const int ValidateButton = 2131165881;
			
			// aapt resource value: 0x7f0702ba
			public const int ValidationStatus = 2131165882;
			
			// aapt resource value: 0x7f0702bb
			public const int Value = 2131165883;
			
			// aapt resource value: 0x7f07036c
			public const int vertical = 2131166060;
			
			// aapt resource value: 0x7f07036d
			public const int view1 = 2131166061;
			
			// aapt resource value: 0x7f0702bc
			public const int ViewSwitch = 2131165884;
			
			// aapt resource value: 0x7f0702bd
			public const int ViewSwitchTop = 2131165885;
			
			// aapt resource value: 0x7f0702be
			public const int ViewerErrors = 2131165886;
			
			// aapt resource value: 0x7f0702bf
			public const int ViewerFrame = 2131165887;
			
			// aapt resource value: 0x7f0702c0
			public const int ViewerNotAvaliableText = 2131165888;
			
			// aapt resource value: 0x7f0702c1
			public const int ViewerPaintingView = 2131165889;
			
			// aapt resource value: 0x7f0702c2
			public const int ViewerProgress = 2131165890;
			
			// aapt resource value: 0x7f0702c3
			public const int ViewerReportProblem = 2131165891;
			
			// aapt resource value: 0x7f0702c4
			public const int ViewerSeparator = 2131165892;
			
			// aapt resource value: 0x7f0702c5
			public const int ViewerSeparatorExpander = 2131165893;
			
			// aapt resource value: 0x7f0702c6
			public const int ViewerSeparatorText = 2131165894;
			
			// aapt resource value: 0x7f0702c7
			public const int VoucherCodeLabel = 2131165895;
			
			// aapt resource value: 0x7f0702c8
			public const int VoucherCodeValue = 2131165896;
			
			// aapt resource value: 0x7f0702c9
			public const int Warning = 2131165897;
			
			// aapt resource value: 0x7f0702ca
			public const int WarningSign = 2131165898;
			
			// aapt resource value: 0x7f0702cb
			public const int WarningText = 2131165899;
			
			// aapt resource value: 0x7f0702cc
			public const int WebAppNotification = 2131165900;
			
			// aapt resource value: 0x7f0702cd
			public const int WebAppTextView = 2131165901;
			
			// aapt resource value: 0x7f0702ce
			public const int WebView = 2131165902;
			
			// aapt resource value: 0x7f0702cf
			public const int WhereFindAccountInfo = 2131165903;
			
			// aapt resource value: 0x7f0702d0
			public const int WhereFindAccountInfoLayout = 2131165904;
			
			// aapt resource value: 0x7f07036e
			public const int wide = 2131166062;
			
			// aapt resource value: 0x7f0702d1
			public const int WindowFrame = 2131165905;
			
			// aapt resource value: 0x7f07036f
			public const int withText = 2131166063;
			
			// aapt resource value: 0x7f0702d2
			public const int WorkpieceDiameterBlock = 2131165906;
			
			// aapt resource value: 0x7f0702d3
			public const int WorkpieceDiameterHeader = 2131165907;
			
			// aapt resource value: 0x7f0702d4
			public const int WorkpieceDiameterValue = 2131165908;
			
			// aapt resource value: 0x7f0702d5
			public const int WorkshopFilter = 2131165909;
			
			// aapt resource value: 0x7f070370
			public const int wrap_content = 2131166064;
			
			// aapt resource value: 0x7f0702d6
			public const int YourEmail = 2131165910;
			
			// aapt resource value: 0x7f0702d7
			public const int ZipCodeLabel = 2131165911;
			
			// aapt resource value: 0x7f0702d8
			public const int ZipCodeValue = 2131165912;
			
			// aapt resource value: 0x7f0702d9
			public const int ZipField = 2131165913;
		}
	}
}
#pragma warning restore 1591
