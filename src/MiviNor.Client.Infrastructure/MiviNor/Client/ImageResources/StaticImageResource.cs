/*
 * Keeps a shared set of icons and logos as static properties. Each property builds one BitmapImage
 * from a fixed path under /Icons/FromDesktop/ and returns that same object to every caller. The
 * class has no methods, so all of its work happens in the property initializers. These run
 * together, in declaration order, no later than the first read of any property, so reading any
 * single property creates every image. The paths fall into four places: the root folder for
 * general icons, branding/<name>/logo.png, resources/ for partner and start-menu logos, and theme/
 * for task-menu-bar and view-toggle icons. Because the setters are public and static, an image
 * assigned at run time replaces the shared one for every later reader in the process.
 */
using System.Windows.Media.Imaging;

namespace MiviNor.Client.ImageResources
{
    /// <summary>
    /// The class is a holder only. It declares no instance members, so callers read everything
    /// through the type name. If any initializer below throws, the type's initialization fails as a
    /// whole. After that, every property read throws TypeInitializationException, including reads
    /// of properties whose own image was built before the failure.
    /// </summary>
    public class StaticImageResource
    {
        /// <summary>
        /// Every property uses the same pattern: an auto-property whose initializer builds one
        /// BitmapImage from a literal path. The getter returns that stored object each time, so two
        /// screens reading this property get the identical reference. The path appears nowhere else
        /// in this class, so renaming or moving the file means editing this literal.
        /// </summary>
        public static BitmapImage CreditCard { get; set; } = new BitmapImage("/Icons/FromDesktop/creditcard.png");

        public static BitmapImage Edit { get; set; } = new BitmapImage("/Icons/FromDesktop/edit.png");

        public static BitmapImage Details { get; set; } = new BitmapImage("/Icons/FromDesktop/details.png");

        /// <summary>
        /// This is one of several cart images kept as separate objects. NewShoppingCart,
        /// BlackShoppingCart and TaskMenuBarShoppingCart each load their own file, so replacing
        /// this property at run time leaves those three unchanged.
        /// </summary>
        public static BitmapImage ShoppingCart { get; set; } = new BitmapImage("/Icons/FromDesktop/shoppingcart.png");

        public static BitmapImage Pdf { get; set; } = new BitmapImage("/Icons/FromDesktop/pdf.png");

        public static BitmapImage Excel { get; set; } = new BitmapImage("/Icons/FromDesktop/excel.png");

        public static BitmapImage Download { get; set; } = new BitmapImage("/Icons/FromDesktop/download.png");

        public static BitmapImage SendJobBriefcase { get; set; } = new BitmapImage("/Icons/FromDesktop/sendjobbriefcase.png");

        public static BitmapImage JobInformation { get; set; } = new BitmapImage("/Icons/FromDesktop/jobinformation.png");

        public static BitmapImage ApplicationIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/applicationicon.png");

        public static BitmapImage UserLogOut { get; set; } = new BitmapImage("/Icons/FromDesktop/userlogout.png");

        public static BitmapImage UserSettings { get; set; } = new BitmapImage("/Icons/FromDesktop/usersettings.png");

        public static BitmapImage User { get; set; } = new BitmapImage("/Icons/FromDesktop/user.png");

        public static BitmapImage Help { get; set; } = new BitmapImage("/Icons/FromDesktop/help.png");

        public static BitmapImage Briefcase { get; set; } = new BitmapImage("/Icons/FromDesktop/briefcase.png");

        public static BitmapImage BriefcaseAdd { get; set; } = new BitmapImage("/Icons/FromDesktop/briefcaseadd.png");

        public static BitmapImage CancelCurrentAssembly { get; set; } = new BitmapImage("/Icons/FromDesktop/cancelcurrentassembly.png");

        public static BitmapImage Error { get; set; } = new BitmapImage("/Icons/FromDesktop/error.png");

        public static BitmapImage Information { get; set; } = new BitmapImage("/Icons/FromDesktop/information.png");

        public static BitmapImage SearchByProduct { get; set; } = new BitmapImage("/Icons/FromDesktop/searchbyproduct.png");

        public static BitmapImage SearchWithGenius { get; set; } = new BitmapImage("/Icons/FromDesktop/searchwithgenius.png");

        public static BitmapImage UserPreferences { get; set; } = new BitmapImage("/Icons/FromDesktop/userpreferences.png");

        /// <summary>
        /// The underscore in feature_default.png is part of the expected file name. Most root icons
        /// here run their words together, so the name cannot be rebuilt from the property name.
        /// </summary>
        public static BitmapImage FeatureDefault { get; set; } = new BitmapImage("/Icons/FromDesktop/feature_default.png");

        /// <summary>
        /// The property is Warning but the file stem is messagewarning. WarningCircle, further
        /// down, is a different file (warning_circle.png) and a different object.
        /// </summary>
        public static BitmapImage Warning { get; set; } = new BitmapImage("/Icons/FromDesktop/messagewarning.png");

        public static BitmapImage CheckMark { get; set; } = new BitmapImage("/Icons/FromDesktop/checkmark.png");

        public static BitmapImage BriefcaseReturn { get; set; } = new BitmapImage("/Icons/FromDesktop/briefcasereturn.png");

        public static BitmapImage ToolList { get; set; } = new BitmapImage("/Icons/FromDesktop/toollist.png");

        /// <summary>
        /// ApplicationIcon and this property load different files, applicationicon.png and
        /// applicationlogo.png. Replacing one does not affect the other.
        /// </summary>
        public static BitmapImage ApplicationLogo { get; set; } = new BitmapImage("/Icons/FromDesktop/applicationlogo.png");

        public static BitmapImage InventorySystem { get; set; } = new BitmapImage("/Icons/FromDesktop/inventorysystem.png");

        /// <summary>
        /// The property is named ...Icon, but it loads mivinorabout.png.
        /// </summary>
        public static BitmapImage MiviNorIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/mivinorabout.png");

        public static BitmapImage BriefcaseExit { get; set; } = new BitmapImage("/Icons/FromDesktop/briefcaseexit.png");

        /// <summary>
        /// The file stem differs from the property name: this loads mymachineicon.png, and the next
        /// property loads editmachine.png. A search for the property names will not find either
        /// file.
        /// </summary>
        public static BitmapImage Machine { get; set; } = new BitmapImage("/Icons/FromDesktop/mymachineicon.png");

        public static BitmapImage MachineParameters { get; set; } = new BitmapImage("/Icons/FromDesktop/editmachine.png");

        /// <summary>
        /// The next six start-menu logos come from per-brand folders under branding/, and every one
        /// of those files is named logo.png. Only the folder tells them apart, so a copied line
        /// with an unchanged folder would point at another brand's logo.
        /// </summary>
        public static BitmapImage IxrivikLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/branding/ixrivik/logo.png");

        public static BitmapImage DalnovelLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/branding/dalnovel/logo.png");

        public static BitmapImage TalrodexLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/branding/talrodex/logo.png");

        public static BitmapImage ZenneLiaLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/branding/zennelia/logo.png");

        public static BitmapImage CommandToolingLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/branding/command/logo.png");

        public static BitmapImage MelvirixLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/branding/melvirix/logo.png");

        /// <summary>
        /// From here the start-menu logos use the flat resources/ folder with a _logo_startmenu
        /// suffix instead of branding/&lt;name&gt;/logo.png. For this entry the file stem does not
        /// match the property name.
        /// </summary>
        public static BitmapImage FenvitoToolLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/imcotool_logo_startmenu.png");

        public static BitmapImage EwsLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/ews_logo_startmenu.png");

        public static BitmapImage AlviriaLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/alviria_logo_startmenu.png");

        /// <summary>
        /// This file sits in resources/ with the logos but has no _logo_startmenu suffix, so it
        /// does not follow the naming of its neighbours.
        /// </summary>
        public static BitmapImage ToolManufacturer { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/toolmanufacturer.png");

        public static BitmapImage SharedOkIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/sharedok.png");

        public static BitmapImage PadLockIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/padlock.png");

        public static BitmapImage RaptorLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/raptor_logo_startmenu.png");

        public static BitmapImage DestinyToolLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/destinytool_logo_startmenu.png");

        /// <summary>
        /// The property is MyGroupIcon but the file is group.png. Its dark counterpart,
        /// BlackMyGroupIcon, loads blackgroup.png, not a name built from this property.
        /// </summary>
        public static BitmapImage MyGroupIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/group.png");

        /// <summary>
        /// The property name and the file name share nothing here (bell.png), so trace this image
        /// by its literal rather than by its name.
        /// </summary>
        public static BitmapImage NoNotificationIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/bell.png");

        public static BitmapImage EldatixLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/eldatix_logo_startmenu.png");

        /// <summary>
        /// These partner logos sit in resources but drop the _startmenu suffix, and several file
        /// names differ from the property names. EspiritLogo uses esprit.png, LanriNorLogo uses
        /// lanrinor_rgb.png, VericutLogo uses vericut_cgtech.png, and CheckKitLogo uses checkit.png.
        /// </summary>
        public static BitmapImage EspiritLogo { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/esprit.png");

        public static BitmapImage ZollerLogo { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/zoller.png");

        public static BitmapImage LanriNorLogo { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/lanrinor_rgb.png");

        public static BitmapImage VericutLogo { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/vericut_cgtech.png");

        public static BitmapImage TdmSystemsLogo { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/tdmsystems.png");

        /// <summary>
        /// This partner logo is another case where the file stem has no relation to the property
        /// name, in addition to the four covered above. Look up the literal when tracing the image
        /// on disk.
        /// </summary>
        public static BitmapImage JaldetiaOptimiseLogo { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/novooptimize.png");

        public static BitmapImage MastercamLogo { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/mastercam.png");

        public static BitmapImage CheckKitLogo { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/checkit.png");

        public static BitmapImage NcSimulLogo { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/ncsimul.png");

        public static BitmapImage ToolBossLogo { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/toolboss.png");

        public static BitmapImage TopSolidLogo { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/topsolid.png");

        public static BitmapImage CustomExportPartner { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/customexportpartner.png");

        public static BitmapImage SolidWorks { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/solidworks.png");

        public static BitmapImage SystemInsights { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/systeminsights.png");

        /// <summary>
        /// The three my-tools images use unrelated file stems: mytools_small.png here,
        /// mytoolsreturn.png for the next property, and blackmytools.png for
        /// BlackMyToolsLibraryIcon. None can be derived from another.
        /// </summary>
        public static BitmapImage MyToolsLibraryIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/mytools_small.png");

        public static BitmapImage ReturnToMyToolsIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/mytoolsreturn.png");

        public static BitmapImage PlusIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/plus.png");

        public static BitmapImage IndustrySolutionIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/industrysolution.png");

        public static BitmapImage MyWorkholdingsIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/myworkholdings.png");

        /// <summary>
        /// This file name uses an underscore (shipping_account.png), while BlackShippingAccountIcon
        /// loads blackshippingaccount.png without one. The two forms do not share a pattern.
        /// </summary>
        public static BitmapImage ShippingAccountIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/shipping_account.png");

        public static BitmapImage FeatureCustomToolIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/featurecustomtool.png");

        public static BitmapImage ReturnToMyWorkholdingsIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/myworkholdingsreturn.png");

        public static BitmapImage PlayIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/play_icon.png");

        public static BitmapImage LiveChat { get; set; } = new BitmapImage("/Icons/FromDesktop/live_chat.png");

        public static BitmapImage PlaceQuoteIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/placequote.png");

        public static BitmapImage PlaceOrderIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/placeorder.png");

        public static BitmapImage Cancel { get; set; } = new BitmapImage("/Icons/FromDesktop/cancel.png");

        /// <summary>
        /// The name lacks the Logo word the other start-menu entries carry, and the file stem
        /// begins with a digit and does not match the property name. Both must be used exactly as
        /// written.
        /// </summary>
        public static BitmapImage QuaroFenStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/5thaxis_logo_startmenu.png");

        public static BitmapImage ZalviviaLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/zalvivia_logo_startmenu.png");

        public static BitmapImage NewShoppingCart { get; set; } = new BitmapImage("/Icons/FromDesktop/newshoppingcart.png");

        /// <summary>
        /// This icon and BlackHistoryIcon load files with a cart stem (historycart.png,
        /// blackhistorycart.png), not a history stem.
        /// </summary>
        public static BitmapImage HistoryIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/historycart.png");

        public static BitmapImage ShoppingCartReturnIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/shoppingcartreturn.png");

        /// <summary>
        /// The file stems here carry a colour word and a prefix that the property names lack: blue
        /// for the metric image and white for the inch one. Changing one file does not change the
        /// other.
        /// </summary>
        public static BitmapImage TalrodexMetricIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/cms_metric_blue_icon.png");

        public static BitmapImage TalrodexInchIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/cms_inch_white_icon.png");

        /// <summary>
        /// This property is named TechnicalInformation but loads tips.png. The file
        /// technicalinformationsmall.png belongs to TechnicalGuideSmallIcon, so the names and files
        /// cross over.
        /// </summary>
        public static BitmapImage TechnicalInformationIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/tips.png");

        public static BitmapImage MyShopIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/myshop.png");

        public static BitmapImage TechnicalGuideSmallIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/technicalinformationsmall.png");

        public static BitmapImage FilterGrayIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/filtergray.png");

        /// <summary>
        /// Unlike the metric and inch pair above, which sits in the root folder, this pair lives in
        /// resources/ and uses unit in its file stems.
        /// </summary>
        public static BitmapImage JaltalinMetricIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/jaltalinmetricunit.png");

        public static BitmapImage JaltalinInchIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/jaltalininchunit.png");

        /// <summary>
        /// All 23 TaskMenuBar properties load from the theme/ subfolder with a taskmenubar file
        /// prefix. Many mirror a root icon such as search, cart or help, but each is its own file
        /// and object. A theme image can be replaced without touching its root counterpart.
        /// </summary>
        public static BitmapImage TaskMenuBarChat { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarchat.png");

        public static BitmapImage TaskMenuBarJob { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarjob.png");

        public static BitmapImage TaskMenuBarJobReturn { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarjobreturn.png");

        public static BitmapImage TaskMenuBarJobExit { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarjobexit.png");

        public static BitmapImage TaskMenuBarSearch { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarsearch.png");

        public static BitmapImage TaskMenuBarSearchWithGenius { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarsearchwithgenius.png");

        public static BitmapImage TaskMenuBarSearchByProduct { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarsearchbyproduct.png");

        public static BitmapImage TaskMenuBarQuickSearch { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarquicksearch.png");

        public static BitmapImage TaskMenuBarIndustrySolution { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarindustrysolution.png");

        public static BitmapImage TaskMenuBarShoppingCart { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarshoppingcart.png");

        public static BitmapImage TaskMenuBarShoppingCartReturn { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarshoppingcartreturn.png");

        public static BitmapImage TaskMenuBarHelp { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarhelp.png");

        public static BitmapImage TaskMenuBarSupport { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarsupport.png");

        public static BitmapImage TaskMenuBarVideo { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarvideo.png");

        public static BitmapImage TaskMenuBarTips { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubartips.png");

        public static BitmapImage TaskMenuBarHome { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarhome.png");

        public static BitmapImage TaskMenuBarMyShop { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarmyshop.png");

        /// <summary>
        /// The property drops the word tool that the file name keeps (taskmenubartoolassembly.png),
        /// so the two names do not line up.
        /// </summary>
        public static BitmapImage TaskMenuBarAssembly { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubartoolassembly.png");

        public static BitmapImage TaskMenuBarReturnToMyTools { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarreturntomytools.png");

        public static BitmapImage TaskMenuBarReturnToMyWorkholdings { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarreturntomyworkholdings.png");

        public static BitmapImage TaskMenuBarAddToJobAssembly { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubaraddtojobassembly.png");

        public static BitmapImage TaskMenuBarCancelAssembly { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarcancelassembly.png");

        public static BitmapImage TaskMenuBarReturnToJob { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/taskmenubarreturntojob.png");

        /// <summary>
        /// The Black-prefixed properties from here to BlackFeatureList each load a separate file
        /// whose name starts with black. Nothing in this class switches between a plain icon and
        /// its black form, so the caller picks which property to read.
        /// </summary>
        public static BitmapImage BlackUserSettings { get; set; } = new BitmapImage("/Icons/FromDesktop/blackusersettings.png");

        public static BitmapImage BlackInventorySystem { get; set; } = new BitmapImage("/Icons/FromDesktop/blackinventorysystem.png");

        public static BitmapImage BlackMyGroupIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/blackgroup.png");

        public static BitmapImage BlackShippingAccountIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/blackshippingaccount.png");

        public static BitmapImage BlackMachine { get; set; } = new BitmapImage("/Icons/FromDesktop/blackmachine.png");

        public static BitmapImage BlackMyToolsLibraryIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/blackmytools.png");

        public static BitmapImage BlackMyWorkholdingsIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/blackmyworkholdings.png");

        public static BitmapImage BlackShoppingCart { get; set; } = new BitmapImage("/Icons/FromDesktop/blackshoppingcart.png");

        public static BitmapImage BlackHistoryIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/blackhistorycart.png");

        public static BitmapImage BlackDetails { get; set; } = new BitmapImage("/Icons/FromDesktop/blackdetails.png");

        /// <summary>
        /// The file is blackmytoolslist.png, while the plain ToolList loads toollist.png. The black
        /// variant is not simply the plain stem with black in front.
        /// </summary>
        public static BitmapImage BlackToolList { get; set; } = new BitmapImage("/Icons/FromDesktop/blackmytoolslist.png");

        public static BitmapImage BlackFeatureList { get; set; } = new BitmapImage("/Icons/FromDesktop/blackfeaturelist.png");

        /// <summary>
        /// The tiles and ranked icons come in pairs: a plain one and a White-prefixed one, all four
        /// in theme/. These properties hold no record of which view is active, so the caller
        /// decides which of each pair to show.
        /// </summary>
        public static BitmapImage TilesActiveIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/tilesactiveicon.png");

        public static BitmapImage WhiteTilesActiveIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/whitetilesactiveicon.png");

        public static BitmapImage RankedActiveIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/rankedactiveicon.png");

        public static BitmapImage WhiteRankedActiveIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/theme/whiterankedactiveicon.png");

        /// <summary>
        /// CustomToolIcon, FeatureCustomToolIcon and ConfigureCustomToolIcon load three different
        /// files. Replacing one leaves the other two unchanged.
        /// </summary>
        public static BitmapImage CustomToolIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/customtool.png");

        public static BitmapImage ContactListIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/contactlist.png");

        /// <summary>
        /// Another run of start-menu logos follows, all in resources/ with the _logo_startmenu
        /// suffix. In most of them the file stem is the property's brand part in lower case.
        /// </summary>
        public static BitmapImage TalviVanToolLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/talvivantool_logo_startmenu.png");

        public static BitmapImage CyteToLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/cyteto_logo_startmenu.png");

        public static BitmapImage QuavarixLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/quavarix_logo_startmenu.png");

        public static BitmapImage DalnoVioLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/dalnovio_logo_startmenu.png");

        public static BitmapImage RedLineLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/redline_logo_startmenu.png");

        public static BitmapImage BribeRixLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/briberix_logo_startmenu.png");

        public static BitmapImage ConfigureCustomToolIcon { get; set; } = new BitmapImage("/Icons/FromDesktop/configurecustomtoolicon.png");

        public static BitmapImage BlackCreditCard { get; set; } = new BitmapImage("/Icons/FromDesktop/blackcreditcard.png");

        public static BitmapImage CalteLorLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/caltelor_logo_startmenu.png");

        public static BitmapImage GarvarixLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/garvarix_logo_startmenu.png");

        public static BitmapImage IxbeLiaLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/ixbelia_logo_startmenu.png");

        public static BitmapImage TapLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/tap_logo_startmenu.png");

        /// <summary>
        /// Here the file stem shares nothing with the property name, so this one breaks the
        /// lower-case pattern used by its neighbours.
        /// </summary>
        public static BitmapImage ELVIFENAlbefenToolLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/lmtonsrud_logo_startmenu.png");

        public static BitmapImage MeltazoLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/meltazo_logo_startmenu.png");

        public static BitmapImage SelratiaLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/selratia_logo_startmenu.png");

        public static BitmapImage SOLRIRIALogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/solriria_logo_startmenu.png");

        public static BitmapImage JalrovikLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/jalrovik_logo_startmenu.png");

        public static BitmapImage CyvinorLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/cyvinor_logo_startmenu.png");

        public static BitmapImage CaltelinLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/caltelin_logo_startmenu.png");

        public static BitmapImage AlliedLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/allied_logo_startmenu.png");

        public static BitmapImage TotemLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/totem_logo_startmenu.png");

        /// <summary>
        /// RedLight and GreenLight are two separate images. Nothing here links them or chooses
        /// between them, so code that shows a status must pick the property itself.
        /// </summary>
        public static BitmapImage RedLight { get; set; } = new BitmapImage("/Icons/FromDesktop/redlight.png");

        public static BitmapImage GreenLight { get; set; } = new BitmapImage("/Icons/FromDesktop/greenlight.png");

        public static BitmapImage WarningCircle { get; set; } = new BitmapImage("/Icons/FromDesktop/warning_circle.png");

        /// <summary>
        /// The file stem for this logo does not match the property name, so the image cannot be
        /// found from the property name alone.
        /// </summary>
        public static BitmapImage ElrenorToolLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/osgtool_logo_startmenu.png");

        public static BitmapImage SelbenoLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/selbeno_logo_startmenu.png");

        public static BitmapImage PelvavelLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/pelvavel_logo_startmenu.png");

        public static BitmapImage DraviriaLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/draviria_logo_startmenu.png");

        public static BitmapImage SoltezoLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/soltezo_logo_startmenu.png");

        public static BitmapImage VelrazoLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/velrazo_logo_startmenu.png");

        public static BitmapImage BraririoLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/braririo_logo_startmenu.png");

        public static BitmapImage NorvaViaLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/norvavia_logo_startmenu.png");

        /// <summary>
        /// The file stem (ata) is much shorter than the property name and shares little with it, so
        /// look up this literal when tracing the image.
        /// </summary>
        public static BitmapImage TalraRioLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/ata_logo_startmenu.png");

        public static BitmapImage ZalteLioLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/zaltelio_logo_startmenu.png");

        public static BitmapImage LanmetorLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/lanmetor_logo_startmenu.png");

        public static BitmapImage ZenleViaLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/zenlevia_logo_startmenu.png");

        public static BitmapImage CyrinoLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/cyrino_logo_startmenu.png");

        /// <summary>
        /// This is the last entry. A new image is added by appending another property with the same
        /// initializer pattern. Because all initializers run together, each addition is one more
        /// BitmapImage built when the type initializes, whether or not any caller reads it.
        /// </summary>
        public static BitmapImage BridaZoLogoStartMenu { get; set; } = new BitmapImage("/Icons/FromDesktop/resources/bridazo_logo_startmenu.png");
    }
}
