/*
 * Looks up images by name in the resources embedded under the base name ImageResource in this
 * assembly. It returns null when a name, the whole resource set, or the expected type is missing.
 * A single static ResourceManager serves every read, and the shared Culture picks which localized
 * set is searched. Each property is a fixed key passed to Get, typed Bitmap except for two Icon
 * entries. The class keeps no copy of its own, so every property read goes through the manager
 * again.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace MiviNor.Client.ImageResources
{
    /// <summary>
    /// The images embedded in this assembly (ImageResource.resources), by name. An image that is not
    /// embedded reads as null.
    /// </summary>
    internal static class ImageResource
    {
        /// <summary>
        /// Created once, on first use of the class, from the base name and this class's own
        /// assembly. A lookup for a specific culture falls back through its parent cultures to the
        /// neutral resources, as ResourceManager does.
        /// </summary>
        private static readonly ResourceManager ResourceManager =
            new ResourceManager("MiviNor.Client.ImageResources.ImageResource", typeof(ImageResource).Assembly);

        /// <summary>
        /// Shared by every caller and null until set. A null culture makes ResourceManager use the
        /// current thread's UI culture, and a value set here changes which set every later read
        /// searches.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Limited to reference types so that the as cast can yield null. An entry stored as
        /// another type, such as an Icon read through a Bitmap property, comes back as null instead
        /// of throwing an InvalidCastException.
        /// </summary>
        private static T Get<T>(string name) where T : class
        {
            try
            {
                // GetObject returns null for a name that has no entry in the set or its fallbacks,
                // so a mistyped key below shows up only as a null image at run time, never as a
                // compile error.
                return ResourceManager.GetObject(name, Culture) as T;
            }
            catch (MissingManifestResourceException)
            {
                // Raised when no usable resource set exists for the culture or any fallback. It is
                // turned into null like a missing name, while any other exception still reaches
                // the caller.
                return null;
            }
        }

        /// <summary>
        /// Each string must match its resource name exactly, including case, because
        /// ResourceManager compares names case-sensitively unless IgnoreCase is set, and nothing
        /// here sets it.
        /// </summary>
        internal static Bitmap Allied_Logo_StartMenu => Get<Bitmap>("Allied_Logo_StartMenu");
        internal static Bitmap Alviria_Logo_StartMenu => Get<Bitmap>("Alviria_Logo_StartMenu");
        /// <summary>
        /// One of only two Icon entries; the other is MiviNorIcon. If the resource under this name
        /// is not an Icon, Get returns null.
        /// </summary>
        internal static Icon ApplicationIcon => Get<Icon>("ApplicationIcon");
        internal static Bitmap ApplicationLogo => Get<Bitmap>("ApplicationLogo");
        internal static Bitmap Availability => Get<Bitmap>("Availability");
        internal static Bitmap Bell => Get<Bitmap>("Bell");
        internal static Bitmap BellNewNotification => Get<Bitmap>("BellNewNotification");
        /// <summary>
        /// The Black-prefixed entries are resources of their own beside their plain-named
        /// counterparts; neither image is derived from the other in this class.
        /// </summary>
        internal static Bitmap BlackDetails => Get<Bitmap>("BlackDetails");
        internal static Bitmap BlackFeatureList => Get<Bitmap>("BlackFeatureList");
        internal static Bitmap BlackGroup => Get<Bitmap>("BlackGroup");
        internal static Bitmap BlackHistoryCart => Get<Bitmap>("BlackHistoryCart");
        internal static Bitmap BlackInventorySystem => Get<Bitmap>("BlackInventorySystem");
        internal static Bitmap BlackMachine => Get<Bitmap>("BlackMachine");
        internal static Bitmap BlackMyTools => Get<Bitmap>("BlackMyTools");
        internal static Bitmap BlackMyToolsList => Get<Bitmap>("BlackMyToolsList");
        internal static Bitmap BlackMyWorkholdings => Get<Bitmap>("BlackMyWorkholdings");
        internal static Bitmap BlackShipping_Account => Get<Bitmap>("BlackShipping_Account");
        internal static Bitmap BlackShoppingCart => Get<Bitmap>("BlackShoppingCart");
        internal static Bitmap BlackUserSettings => Get<Bitmap>("BlackUserSettings");
        /// <summary>
        /// Like the other _Logo_StartMenu entries, this is only a fixed key. The class has no
        /// member that picks one logo from another value, so callers name the property they want.
        /// </summary>
        internal static Bitmap Braririo_Logo_StartMenu => Get<Bitmap>("Braririo_Logo_StartMenu");
        internal static Bitmap BribeRix_Logo_StartMenu => Get<Bitmap>("BribeRix_Logo_StartMenu");
        internal static Bitmap BridaZo_Logo_StartMenu => Get<Bitmap>("BridaZo_Logo_StartMenu");
        internal static Bitmap Briefcase => Get<Bitmap>("Briefcase");
        internal static Bitmap BriefcaseAdd => Get<Bitmap>("BriefcaseAdd");
        internal static Bitmap BriefcaseExit => Get<Bitmap>("BriefcaseExit");
        internal static Bitmap BriefcaseOpen => Get<Bitmap>("BriefcaseOpen");
        internal static Bitmap BriefcaseReturn => Get<Bitmap>("BriefcaseReturn");
        internal static Bitmap CalteLor_Logo_StartMenu => Get<Bitmap>("CalteLor_Logo_StartMenu");
        internal static Bitmap Caltelin_Logo_StartMenu => Get<Bitmap>("Caltelin_Logo_StartMenu");
        internal static Bitmap Cancel => Get<Bitmap>("Cancel");
        internal static Bitmap CancelCurrentAssembly => Get<Bitmap>("CancelCurrentAssembly");
        internal static Bitmap CheckMark => Get<Bitmap>("CheckMark");
        internal static Bitmap CloseJob => Get<Bitmap>("CloseJob");
        internal static Bitmap CommandTooling_Logo_StartMenu => Get<Bitmap>("CommandTooling_Logo_StartMenu");
        internal static Bitmap ConfigureCustomTool => Get<Bitmap>("ConfigureCustomTool");
        internal static Bitmap ContactList => Get<Bitmap>("ContactList");
        internal static Bitmap CreditCard => Get<Bitmap>("CreditCard");
        internal static Bitmap CustomExportPartner => Get<Bitmap>("CustomExportPartner");
        internal static Bitmap CustomTool => Get<Bitmap>("CustomTool");
        internal static Bitmap Cyrino_Logo_StartMenu => Get<Bitmap>("Cyrino_Logo_StartMenu");
        internal static Bitmap CyteTo_Logo_StartMenu => Get<Bitmap>("CyteTo_Logo_StartMenu");
        internal static Bitmap Cyvinor_Logo_StartMenu => Get<Bitmap>("Cyvinor_Logo_StartMenu");
        internal static Bitmap DalnoVio_Logo_StartMenu => Get<Bitmap>("DalnoVio_Logo_StartMenu");
        internal static Bitmap Dalnovel_Logo_StartMenu => Get<Bitmap>("Dalnovel_Logo_StartMenu");
        /// <summary>
        /// These two can also be null like every other entry, so a caller that needs a guaranteed
        /// image has to supply its own fallback.
        /// </summary>
        internal static Bitmap DefaultArtworkImage => Get<Bitmap>("DefaultArtworkImage");
        internal static Bitmap DefaultProductImage => Get<Bitmap>("DefaultProductImage");
        internal static Bitmap DestinyTool_Logo_StartMenu => Get<Bitmap>("DestinyTool_Logo_StartMenu");
        internal static Bitmap Details => Get<Bitmap>("Details");
        internal static Bitmap Download => Get<Bitmap>("Download");
        internal static Bitmap Draviria_Logo_StartMenu => Get<Bitmap>("Draviria_Logo_StartMenu");
        internal static Bitmap ELVIFENAlbefenTool_Logo_StartMenu => Get<Bitmap>("ELVIFENAlbefenTool_Logo_StartMenu");
        internal static Bitmap EWS_Logo_StartMenu => Get<Bitmap>("EWS_Logo_StartMenu");
        internal static Bitmap Edit => Get<Bitmap>("Edit");
        internal static Bitmap EditMachine => Get<Bitmap>("EditMachine");
        internal static Bitmap Eldatix_Logo_StartMenu => Get<Bitmap>("Eldatix_Logo_StartMenu");
        internal static Bitmap ElrenorTool_Logo_StartMenu => Get<Bitmap>("ElrenorTool_Logo_StartMenu");
        internal static Bitmap EngineeringDrawingGraphics => Get<Bitmap>("EngineeringDrawingGraphics");
        internal static Bitmap Error => Get<Bitmap>("Error");
        internal static Bitmap Excel => Get<Bitmap>("Excel");
        internal static Bitmap ExportToFile => Get<Bitmap>("ExportToFile");
        internal static Bitmap FENVITOTool_Logo_StartMenu => Get<Bitmap>("FENVITOTool_Logo_StartMenu");
        internal static Bitmap FeatureCustomTool => Get<Bitmap>("FeatureCustomTool");
        internal static Bitmap FilterGray => Get<Bitmap>("FilterGray");
        internal static Bitmap Garvarix_Logo_StartMenu => Get<Bitmap>("Garvarix_Logo_StartMenu");
        internal static Bitmap GreenLight => Get<Bitmap>("GreenLight");
        internal static Bitmap Group => Get<Bitmap>("Group");
        internal static Bitmap Help => Get<Bitmap>("Help");
        internal static Bitmap HistoryCart => Get<Bitmap>("HistoryCart");
        internal static Bitmap Home => Get<Bitmap>("Home");
        internal static Bitmap IndustrySolution => Get<Bitmap>("IndustrySolution");
        internal static Bitmap Information => Get<Bitmap>("Information");
        internal static Bitmap InventorySystem => Get<Bitmap>("InventorySystem");
        internal static Bitmap InviteUser => Get<Bitmap>("InviteUser");
        internal static Bitmap IxbeLia_Logo_StartMenu => Get<Bitmap>("IxbeLia_Logo_StartMenu");
        internal static Bitmap Jalrovik_Logo_StartMenu => Get<Bitmap>("Jalrovik_Logo_StartMenu");
        /// <summary>
        /// The inch and metric images are distinct keys; nothing here chooses between them by a
        /// unit setting.
        /// </summary>
        internal static Bitmap JaltalinInchUnit => Get<Bitmap>("JaltalinInchUnit");
        internal static Bitmap JaltalinMetricUnit => Get<Bitmap>("JaltalinMetricUnit");
        internal static Bitmap JobInformation => Get<Bitmap>("JobInformation");
        internal static Bitmap KMT_Logo_StartMenu => Get<Bitmap>("KMT_Logo_StartMenu");
        internal static Bitmap Lanmetor_Logo_StartMenu => Get<Bitmap>("Lanmetor_Logo_StartMenu");
        internal static Bitmap Live_Chat => Get<Bitmap>("Live_Chat");
        internal static Bitmap Meltazo_Logo_StartMenu => Get<Bitmap>("Meltazo_Logo_StartMenu");
        internal static Bitmap MelvirixInchUnit => Get<Bitmap>("MelvirixInchUnit");
        internal static Bitmap MelvirixMetricUnit => Get<Bitmap>("MelvirixMetricUnit");
        internal static Bitmap Melvirix_Logo_StartMenu => Get<Bitmap>("Melvirix_Logo_StartMenu");
        /// <summary>
        /// The second Icon entry, read through the same Get path, so a wrong stored type yields
        /// null here too.
        /// </summary>
        internal static Icon MiviNorIcon => Get<Icon>("MiviNorIcon");
        internal static Bitmap MyMachineIcon => Get<Bitmap>("MyMachineIcon");
        internal static Bitmap MyShop => Get<Bitmap>("MyShop");
        internal static Bitmap MyTools => Get<Bitmap>("MyTools");
        /// <summary>
        /// The Return variants are separate keys from MyTools, MyWorkholdings and ShoppingCart,
        /// each looked up on its own.
        /// </summary>
        internal static Bitmap MyToolsReturn => Get<Bitmap>("MyToolsReturn");
        internal static Bitmap MyWorkholdings => Get<Bitmap>("MyWorkholdings");
        internal static Bitmap MyWorkholdingsReturn => Get<Bitmap>("MyWorkholdingsReturn");
        internal static Bitmap NewShoppingCart => Get<Bitmap>("NewShoppingCart");
        internal static Bitmap NorvaVia_Logo_StartMenu => Get<Bitmap>("NorvaVia_Logo_StartMenu");
        internal static Bitmap PDF => Get<Bitmap>("PDF");
        internal static Bitmap Padlock => Get<Bitmap>("Padlock");
        internal static Bitmap Pelvavel_Logo_StartMenu => Get<Bitmap>("Pelvavel_Logo_StartMenu");
        internal static Bitmap PlaceOrder => Get<Bitmap>("PlaceOrder");
        internal static Bitmap PlaceQuote => Get<Bitmap>("PlaceQuote");
        internal static Bitmap Play_Icon => Get<Bitmap>("Play_Icon");
        internal static Bitmap PurchasingAccount => Get<Bitmap>("PurchasingAccount");
        internal static Bitmap Quavarix_Logo_StartMenu => Get<Bitmap>("Quavarix_Logo_StartMenu");
        internal static Bitmap QuickSearch => Get<Bitmap>("QuickSearch");
        internal static Bitmap Raptor_Logo_StartMenu => Get<Bitmap>("Raptor_Logo_StartMenu");
        internal static Bitmap RedLight => Get<Bitmap>("RedLight");
        internal static Bitmap RedLine_Logo_StartMenu => Get<Bitmap>("RedLine_Logo_StartMenu");
        internal static Bitmap SOLRIRIA_Logo_StartMenu => Get<Bitmap>("SOLRIRIA_Logo_StartMenu");
        internal static Bitmap Search => Get<Bitmap>("Search");
        internal static Bitmap SearchByProduct => Get<Bitmap>("SearchByProduct");
        internal static Bitmap SearchGray => Get<Bitmap>("SearchGray");
        internal static Bitmap SearchWithGenius => Get<Bitmap>("SearchWithGenius");
        internal static Bitmap Selbeno_Logo_StartMenu => Get<Bitmap>("Selbeno_Logo_StartMenu");
        internal static Bitmap Selratia_Logo_StartMenu => Get<Bitmap>("Selratia_Logo_StartMenu");
        internal static Bitmap SendJobBriefcase => Get<Bitmap>("SendJobBriefcase");
        internal static Bitmap SharedOK => Get<Bitmap>("SharedOK");
        internal static Bitmap Shipping_Account => Get<Bitmap>("Shipping_Account");
        internal static Bitmap ShoppingCart => Get<Bitmap>("ShoppingCart");
        internal static Bitmap ShoppingCartReturn => Get<Bitmap>("ShoppingCartReturn");
        internal static Bitmap Sign_Out => Get<Bitmap>("Sign_Out");
        internal static Bitmap Soltezo_Logo_StartMenu => Get<Bitmap>("Soltezo_Logo_StartMenu");
        internal static Bitmap TalraRio_Logo_StartMenu => Get<Bitmap>("TalraRio_Logo_StartMenu");
        internal static Bitmap Talrodex_Logo_StartMenu => Get<Bitmap>("Talrodex_Logo_StartMenu");
        internal static Bitmap TalviVanTool_Logo_StartMenu => Get<Bitmap>("TalviVanTool_Logo_StartMenu");
        internal static Bitmap Tap_Logo_StartMenu => Get<Bitmap>("Tap_Logo_StartMenu");
        internal static Bitmap TechnicalInformationSmall => Get<Bitmap>("TechnicalInformationSmall");
        internal static Bitmap Tips => Get<Bitmap>("Tips");
        internal static Bitmap ToolList => Get<Bitmap>("ToolList");
        internal static Bitmap ToolManufacturer => Get<Bitmap>("ToolManufacturer");
        internal static Bitmap Totem_Logo_StartMenu => Get<Bitmap>("Totem_Logo_StartMenu");
        internal static Bitmap UpdateAvailable => Get<Bitmap>("UpdateAvailable");
        internal static Bitmap User => Get<Bitmap>("User");
        internal static Bitmap UserLogOut => Get<Bitmap>("UserLogOut");
        internal static Bitmap UserPreferences => Get<Bitmap>("UserPreferences");
        internal static Bitmap UserSettings => Get<Bitmap>("UserSettings");
        internal static Bitmap Velrazo_Logo_StartMenu => Get<Bitmap>("Velrazo_Logo_StartMenu");
        internal static Bitmap Warning => Get<Bitmap>("Warning");
        internal static Bitmap WarningCircle => Get<Bitmap>("WarningCircle");
        internal static Bitmap YouTube => Get<Bitmap>("YouTube");
        internal static Bitmap ZalteLio_Logo_StartMenu => Get<Bitmap>("ZalteLio_Logo_StartMenu");
        internal static Bitmap Zalvivia_Logo_StartMenu => Get<Bitmap>("Zalvivia_Logo_StartMenu");
        internal static Bitmap ZenleVia_Logo_StartMenu => Get<Bitmap>("ZenleVia_Logo_StartMenu");
        internal static Bitmap ZenneLia_Logo_StartMenu => Get<Bitmap>("ZenneLia_Logo_StartMenu");
        /// <summary>
        /// The property keeps the key's leading underscore so the C# name and the resource name
        /// stay identical. The entries follow ordinal order of their names: upper case first, then
        /// underscore, then lower case. For example, this key sorts after every Z name and before
        /// cms.
        /// </summary>
        internal static Bitmap _5thAxis_Logo_StartMenu => Get<Bitmap>("_5thAxis_Logo_StartMenu");
        /// <summary>
        /// Lower-case keys are kept as they are. Because the lookup is case-sensitive, changing
        /// only the casing of the string would make the property return null.
        /// </summary>
        internal static Bitmap cms_inch_white_icon => Get<Bitmap>("cms_inch_white_icon");
        internal static Bitmap cms_metric_blue_icon => Get<Bitmap>("cms_metric_blue_icon");
        internal static Bitmap feature_default => Get<Bitmap>("feature_default");
        /// <summary>
        /// Each read of any property repeats the lookup, so a caller that draws often may keep the
        /// returned image instead of reading the property again.
        /// </summary>
        internal static Bitmap plus => Get<Bitmap>("plus");
    }
}
