/*
 * Turns the images held by ImageResource into frozen WPF BitmapImage objects and exposes each one
 * as a static readonly field, along with a set of fields looked up by key in the running WPF
 * application's resources. ToBitmapImage(Bitmap) encodes a GDI+ bitmap as PNG into a memory stream
 * and loads that stream into a BitmapImage, and the Icon overload first converts the icon to a
 * bitmap and then hands it to the same method. All fields are filled by static initializers, which
 * run once, in textual order, when the type is initialized. Because the class has no static
 * constructor, the runtime may run them at any point before the first static field is read, not
 * necessarily at that exact moment. A conversion failure inside the Bitmap overload leaves its
 * field null. An exception thrown anywhere else during initialization aborts the whole type
 * initializer, and every later access then fails with TypeInitializationException.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace MiviNor.Client.ImageResources
{
    /// <summary>This class can be used to extract images from DLL assemblies</summary>
    public static class StaticImageResource
    {

        /// <summary>
        /// Bridges System.Drawing and WPF by round-tripping through an encoded image in memory
        /// rather than copying pixels. PNG is lossless and keeps the alpha channel, so transparent
        /// areas of icons survive the conversion. Every public field that uses a resource from
        /// ImageResource goes through this method, directly or through the Icon overload, so a
        /// change here affects all of them at once.
        /// </summary>
        public static BitmapImage ToBitmapImage(Bitmap bitmap)
        {
            // Anything that fails inside this block is caught: a null bitmap (Save throws
            // NullReferenceException), a GDI+ error while encoding, or a decode error raised by
            // EndInit.
            try
            {
                // The stream is not disposed here. It becomes the image's StreamSource and stays
                // referenced from the returned BitmapImage.
                MemoryStream memoryStream = new MemoryStream();

                // Save leaves the stream position at the end of the written PNG data.
                bitmap.Save(memoryStream, ImageFormat.Png);
                // Rewinding is required because BitmapImage reads from the current position. Left
                // at the end, it would find no data, EndInit would throw, and the catch would turn
                // the result into null.
                memoryStream.Position = 0;

                // StreamSource can only be set between BeginInit and EndInit. Setting it after
                // EndInit throws InvalidOperationException, so these three calls must stay
                // together in this order.
                BitmapImage bitmapImage = new BitmapImage();  
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memoryStream;
                bitmapImage.EndInit();
                // Freezing makes the image immutable and lets it be read from any thread. This
                // matters because each instance is stored in a static field and shared by every
                // control that binds to it, possibly on different dispatcher threads.
                bitmapImage.Freeze();

                return bitmapImage;
            }
            catch(Exception)
            {
                // Every failure collapses to null, with no logging and no exception. A field whose
                // conversion failed therefore shows no image rather than stopping type
                // initialization, and callers must allow for a null field.
                return null;
            }
        }

        /// <summary>
        /// Unlike the Bitmap overload, the ToBitmap call here sits outside any try block. A null
        /// icon therefore throws NullReferenceException to the caller; inside a field initializer,
        /// that would abort initialization of the whole class. Which overload a field uses is fixed
        /// at compile time by the declared type of the ImageResource property it passes.
        /// </summary>
        public static BitmapImage ToBitmapImage(Icon icon)
        {
            return ToBitmapImage(icon.ToBitmap());
        }

        /// <summary>
        /// From here on, each field calls ImageResource and converts the result exactly once. All
        /// users of a field share that one frozen instance, and a null field means the conversion
        /// failed. Fields are initialized in the order written, so a field placed below a throwing
        /// initializer is never assigned.
        /// </summary>
        public static readonly BitmapImage Cancel = ToBitmapImage(ImageResource.Cancel);

        public static readonly BitmapImage CheckMark = ToBitmapImage(ImageResource.CheckMark);

        public static readonly BitmapImage CreditCard = ToBitmapImage(ImageResource.CreditCard);

        public static readonly BitmapImage Edit = ToBitmapImage(ImageResource.Edit);

        public static readonly BitmapImage Details = ToBitmapImage(ImageResource.Details);

        public static readonly BitmapImage BlackDetails = ToBitmapImage(ImageResource.BlackDetails);

        public static readonly BitmapImage ShoppingCart = ToBitmapImage(ImageResource.ShoppingCart);

        public static readonly BitmapImage BlackShoppingCart = ToBitmapImage(ImageResource.BlackShoppingCart);

        public static readonly BitmapImage NewShoppingCart = ToBitmapImage(ImageResource.NewShoppingCart);

        public static readonly BitmapImage Pdf = ToBitmapImage(ImageResource.PDF);

        public static readonly BitmapImage Excel = ToBitmapImage(ImageResource.Excel);

        public static readonly BitmapImage Download = ToBitmapImage(ImageResource.Download);

        public static readonly BitmapImage SendJobBriefcase = ToBitmapImage(ImageResource.SendJobBriefcase);

        public static readonly BitmapImage JobInformation = ToBitmapImage(ImageResource.JobInformation);

        public static readonly BitmapImage ApplicationIcon = ToBitmapImage(ImageResource.ApplicationIcon);

        public static readonly BitmapImage ApplicationLogo = ToBitmapImage(ImageResource.ApplicationLogo);

        public static readonly BitmapImage UserLogOut = ToBitmapImage(ImageResource.UserLogOut);

        public static readonly BitmapImage UserSettings = ToBitmapImage(ImageResource.UserSettings);

        public static readonly BitmapImage BlackUserSettings = ToBitmapImage(ImageResource.BlackUserSettings);

        public static readonly BitmapImage User = ToBitmapImage(ImageResource.User);

        public static readonly BitmapImage Help = ToBitmapImage(ImageResource.Help);

        public static readonly BitmapImage Home = ToBitmapImage(ImageResource.Home);

        public static readonly BitmapImage Briefcase = ToBitmapImage(ImageResource.Briefcase);

        public static readonly BitmapImage BriefcaseAdd = ToBitmapImage(ImageResource.BriefcaseAdd);

        public static readonly BitmapImage BriefcaseReturn = ToBitmapImage(ImageResource.BriefcaseReturn);

        public static readonly BitmapImage BriefcaseExit = ToBitmapImage(ImageResource.BriefcaseExit);

        public static readonly BitmapImage CancelCurrentAssembly = ToBitmapImage(ImageResource.CancelCurrentAssembly);

        public static readonly BitmapImage CloseJob = ToBitmapImage(ImageResource.CloseJob);

        public static readonly BitmapImage DefaultArtworkImage = ToBitmapImage(ImageResource.DefaultArtworkImage);

        public static readonly BitmapImage DefaultProductImage = ToBitmapImage(ImageResource.DefaultProductImage);

        public static readonly BitmapImage EngineeringDrawingGraphics = ToBitmapImage(ImageResource.EngineeringDrawingGraphics);

        public static readonly BitmapImage Error = ToBitmapImage(ImageResource.Error);

        public static readonly BitmapImage Information = ToBitmapImage(ImageResource.Information);

        public static readonly BitmapImage Search = ToBitmapImage(ImageResource.Search);

        public static readonly BitmapImage SearchByProduct = ToBitmapImage(ImageResource.SearchByProduct);

        public static readonly BitmapImage SearchGray = ToBitmapImage(ImageResource.SearchGray);

        public static readonly BitmapImage SearchWithGenius = ToBitmapImage(ImageResource.SearchWithGenius);

        public static readonly BitmapImage UserPreferences = ToBitmapImage(ImageResource.UserPreferences);

        /// <summary>
        /// The field name and the ImageResource property name differ here and in several later
        /// fields, for example SignOut and Sign_Out, or ExportJob and ExportToFile. Searching the
        /// code for one name will not find uses of the other.
        /// </summary>
        public static readonly BitmapImage SignOut = ToBitmapImage(ImageResource.Sign_Out);

        public static readonly BitmapImage FeatureDefault = ToBitmapImage(ImageResource.feature_default);

        public static readonly BitmapImage BlackFeatureList = ToBitmapImage(ImageResource.BlackFeatureList);

        public static readonly BitmapImage Warning = ToBitmapImage(ImageResource.Warning);

        public static readonly BitmapImage WarningCircle = ToBitmapImage(ImageResource.WarningCircle);

        public static readonly BitmapImage Availability = ToBitmapImage(ImageResource.Availability);

        public static readonly BitmapImage RedLight = ToBitmapImage(ImageResource.RedLight);

        public static readonly BitmapImage GreenLight = ToBitmapImage(ImageResource.GreenLight);

        public static readonly BitmapImage UpdateAvailable = ToBitmapImage(ImageResource.UpdateAvailable);

        public static readonly BitmapImage QuickSearch = ToBitmapImage(ImageResource.QuickSearch);

        public static readonly BitmapImage ToolList = ToBitmapImage(ImageResource.ToolList);

        /// <summary>
        /// This reads BlackMyToolsList, not a resource named BlackToolList, while ToolList above
        /// reads ToolList.
        /// </summary>
        public static readonly BitmapImage BlackToolList = ToBitmapImage(ImageResource.BlackMyToolsList);

        public static readonly BitmapImage ExportJob = ToBitmapImage(ImageResource.ExportToFile);

        public static readonly BitmapImage MiviNorIcon = ToBitmapImage(ImageResource.MiviNorIcon);

        public static readonly BitmapImage InventorySystem = ToBitmapImage(ImageResource.InventorySystem);

        public static readonly BitmapImage BlackInventorySystem = ToBitmapImage(ImageResource.BlackInventorySystem);

        /// <summary>
        /// Machine reads MyMachineIcon, and MachineParameters below reads EditMachine. The names on
        /// each side have to be matched by hand.
        /// </summary>
        public static readonly BitmapImage Machine = ToBitmapImage(ImageResource.MyMachineIcon);
        
        public static readonly BitmapImage BlackMachine = ToBitmapImage(ImageResource.BlackMachine);

        public static readonly BitmapImage MachineParameters = ToBitmapImage(ImageResource.EditMachine);

        public static readonly BitmapImage ToolManufacturer = ToBitmapImage(ImageResource.ToolManufacturer);

        /// <summary>
        /// Start-menu logos follow, one field per brand prefix. Each one is converted when the
        /// class initializes, whichever brand is actually shown, so every logo costs a PNG encode
        /// and decode at that point. For example, 40 logo fields mean 40 encodes and 40 decodes
        /// before any of them is used.
        /// </summary>
        public static readonly BitmapImage IxrivikLogoStartMenu = ToBitmapImage(ImageResource.KMT_Logo_StartMenu);

        public static readonly BitmapImage DalnovelLogoStartMenu = ToBitmapImage(ImageResource.Dalnovel_Logo_StartMenu);

        public static readonly BitmapImage CommandToolingLogoStartMenu = ToBitmapImage(ImageResource.CommandTooling_Logo_StartMenu);

        public static readonly BitmapImage ZenneLiaLogoStartMenu = ToBitmapImage(ImageResource.ZenneLia_Logo_StartMenu);

        public static readonly BitmapImage TalrodexLogoStartMenu = ToBitmapImage(ImageResource.Talrodex_Logo_StartMenu);

        public static readonly BitmapImage EldatixLogoStartMenu = ToBitmapImage(ImageResource.Eldatix_Logo_StartMenu);

        public static readonly BitmapImage MelvirixLogoStartMenu = ToBitmapImage(ImageResource.Melvirix_Logo_StartMenu);

        public static readonly BitmapImage RaptorLogoStartMenu = ToBitmapImage(ImageResource.Raptor_Logo_StartMenu);

        /// <summary>
        /// This reads _5thAxis_Logo_StartMenu, the same resource used by Axis5thLogoStartMenu
        /// further down. The two fields hold separately converted objects, so reference comparisons
        /// between them are false.
        /// </summary>
        public static readonly BitmapImage QuaroFenStartMenu = ToBitmapImage(ImageResource._5thAxis_Logo_StartMenu);

        public static readonly BitmapImage DestinyToolLogoStartMenu = ToBitmapImage(ImageResource.DestinyTool_Logo_StartMenu);

        public static readonly BitmapImage EwsLogoStartMenu = ToBitmapImage(ImageResource.EWS_Logo_StartMenu);

        public static readonly BitmapImage FenvitoToolLogoStartMenu = ToBitmapImage(ImageResource.FENVITOTool_Logo_StartMenu);

        public static readonly BitmapImage AlviriaLogoStartMenu = ToBitmapImage(ImageResource.Alviria_Logo_StartMenu);
        
        public static readonly BitmapImage TalviVanToolLogoStartMenu = ToBitmapImage(ImageResource.TalviVanTool_Logo_StartMenu);

        public static readonly BitmapImage CyteToLogoStartMenu = ToBitmapImage(ImageResource.CyteTo_Logo_StartMenu);

        public static readonly BitmapImage QuavarixLogoStartMenu = ToBitmapImage(ImageResource.Quavarix_Logo_StartMenu);

        public static readonly BitmapImage DalnoVioLogoStartMenu = ToBitmapImage(ImageResource.DalnoVio_Logo_StartMenu);

        public static readonly BitmapImage RedLineLogoStartMenu = ToBitmapImage(ImageResource.RedLine_Logo_StartMenu);

        public static readonly BitmapImage BribeRixLogoStartMenu = ToBitmapImage(ImageResource.BribeRix_Logo_StartMenu);

        public static readonly BitmapImage CalteLorLogoStartMenu = ToBitmapImage(ImageResource.CalteLor_Logo_StartMenu);

        public static readonly BitmapImage GarvarixLogoStartMenu = ToBitmapImage(ImageResource.Garvarix_Logo_StartMenu);

        public static readonly BitmapImage IxbeLiaLogoStartMenu = ToBitmapImage(ImageResource.IxbeLia_Logo_StartMenu);

        public static readonly BitmapImage TapLogoStartMenu = ToBitmapImage(ImageResource.Tap_Logo_StartMenu);

        public static readonly BitmapImage ELVIFENAlbefenToolLogoStartMenu = ToBitmapImage(ImageResource.ELVIFENAlbefenTool_Logo_StartMenu);

        public static readonly BitmapImage MeltazoLogoStartMenu = ToBitmapImage(ImageResource.Meltazo_Logo_StartMenu);

        public static readonly BitmapImage SelratiaLogoStartMenu = ToBitmapImage(ImageResource.Selratia_Logo_StartMenu);

        public static readonly BitmapImage JalrovikLogoStartMenu = ToBitmapImage(ImageResource.Jalrovik_Logo_StartMenu);

        public static readonly BitmapImage SOLRIRIALogoStartMenu = ToBitmapImage(ImageResource.SOLRIRIA_Logo_StartMenu);

        public static readonly BitmapImage CyvinorLogoStartMenu = ToBitmapImage(ImageResource.Cyvinor_Logo_StartMenu);

        public static readonly BitmapImage CaltelinLogoStartMenu = ToBitmapImage(ImageResource.Caltelin_Logo_StartMenu);

        public static readonly BitmapImage AlliedLogoStartMenu = ToBitmapImage(ImageResource.Allied_Logo_StartMenu);

        public static readonly BitmapImage TotemLogoStartMenu = ToBitmapImage(ImageResource.Totem_Logo_StartMenu);

        public static readonly BitmapImage ElrenorToolLogoStartMenu = ToBitmapImage(ImageResource.ElrenorTool_Logo_StartMenu);

        public static readonly BitmapImage SelbenoLogoStartMenu = ToBitmapImage(ImageResource.Selbeno_Logo_StartMenu);

        public static readonly BitmapImage PelvavelLogoStartMenu = ToBitmapImage(ImageResource.Pelvavel_Logo_StartMenu);

        public static readonly BitmapImage DraviriaLogoStartMenu = ToBitmapImage(ImageResource.Draviria_Logo_StartMenu);

        public static readonly BitmapImage SoltezoLogoStartMenu = ToBitmapImage(ImageResource.Soltezo_Logo_StartMenu);

        public static readonly BitmapImage VelrazoLogoStartMenu = ToBitmapImage(ImageResource.Velrazo_Logo_StartMenu);

        public static readonly BitmapImage BraririoLogoStartMenu = ToBitmapImage(ImageResource.Braririo_Logo_StartMenu);

        public static readonly BitmapImage NorvaViaLogoStartMenu = ToBitmapImage(ImageResource.NorvaVia_Logo_StartMenu);

        public static readonly BitmapImage TalraRioLogoStartMenu = ToBitmapImage(ImageResource.TalraRio_Logo_StartMenu);

        public static readonly BitmapImage ZalteLioLogoStartMenu = ToBitmapImage(ImageResource.ZalteLio_Logo_StartMenu);

        public static readonly BitmapImage LanmetorLogoStartMenu = ToBitmapImage(ImageResource.Lanmetor_Logo_StartMenu);

        public static readonly BitmapImage ZenleViaLogoStartMenu = ToBitmapImage(ImageResource.ZenleVia_Logo_StartMenu);

        public static readonly BitmapImage CyrinoLogoStartMenu = ToBitmapImage(ImageResource.Cyrino_Logo_StartMenu);

        public static readonly BitmapImage BridaZoLogoStartMenu = ToBitmapImage(ImageResource.BridaZo_Logo_StartMenu);

        /// <summary>
        /// Several icon fields carry an Icon suffix that their resource names lack, for example
        /// MyGroupIcon and Group, or NoNotificationIcon and Bell.
        /// </summary>
        public static readonly BitmapImage MyGroupIcon = ToBitmapImage(ImageResource.Group);

        public static readonly BitmapImage BlackMyGroupIcon = ToBitmapImage(ImageResource.BlackGroup);

        public static readonly BitmapImage PurchasingAccountIcon = ToBitmapImage(ImageResource.PurchasingAccount);

        public static readonly BitmapImage ShippingAccountIcon = ToBitmapImage(ImageResource.Shipping_Account);

        public static readonly BitmapImage BlackShippingAccountIcon = ToBitmapImage(ImageResource.BlackShipping_Account);

        public static readonly BitmapImage SharedOkIcon = ToBitmapImage(ImageResource.SharedOK);

        public static readonly BitmapImage PadLockIcon = ToBitmapImage(ImageResource.Padlock);

        public static readonly BitmapImage NoNotificationIcon = ToBitmapImage(ImageResource.Bell);

        public static readonly BitmapImage NewNotificationIcon = ToBitmapImage(ImageResource.BellNewNotification);

        public static readonly BitmapImage YouTube = ToBitmapImage(ImageResource.YouTube);

        public static readonly BitmapImage PlayIcon = ToBitmapImage(ImageResource.Play_Icon);

        /// <summary>
        /// A resource with an underscore in its name is exposed by ImageResource with that
        /// underscore, so the property name must match it exactly, as in Live_Chat.
        /// </summary>
        public static readonly BitmapImage LiveChat = ToBitmapImage(ImageResource.Live_Chat); 
        
        public static readonly BitmapImage CustomExportPartner = ToBitmapImage(ImageResource.CustomExportPartner);

        public static readonly BitmapImage BriefcaseOpen = ToBitmapImage(ImageResource.BriefcaseOpen);

        public static readonly BitmapImage MyToolsLibraryIcon = ToBitmapImage(ImageResource.MyTools);

        public static readonly BitmapImage BlackMyToolsLibraryIcon = ToBitmapImage(ImageResource.BlackMyTools);

        public static readonly BitmapImage ReturnToMyToolsIcon = ToBitmapImage(ImageResource.MyToolsReturn);

        /// <summary>
        /// The resource property is the lowercase plus. The field casing differs and has to be kept
        /// as is in the ImageResource reference.
        /// </summary>
        public static readonly BitmapImage PlusIcon = ToBitmapImage(ImageResource.plus);

        public static readonly BitmapImage IndustrySolutionIcon = ToBitmapImage(ImageResource.IndustrySolution);

        public static readonly BitmapImage FeatureCustomToolIcon = ToBitmapImage(ImageResource.FeatureCustomTool);

        public static readonly BitmapImage ConfigureCustomToolIcon = ToBitmapImage(ImageResource.ConfigureCustomTool);

        public static readonly BitmapImage MyWorkholdingsIcon = ToBitmapImage(ImageResource.MyWorkholdings);

        public static readonly BitmapImage BlackMyWorkholdingsIcon = ToBitmapImage(ImageResource.BlackMyWorkholdings);

        public static readonly BitmapImage ReturnToMyWorkholdingsIcon = ToBitmapImage(ImageResource.MyWorkholdingsReturn);

        public static readonly BitmapImage PlaceQuoteIcon = ToBitmapImage(ImageResource.PlaceQuote);

        public static readonly BitmapImage PlaceOrderIcon = ToBitmapImage(ImageResource.PlaceOrder);

        public static readonly BitmapImage HistoryIcon = ToBitmapImage(ImageResource.HistoryCart);

        public static readonly BitmapImage BlackHistoryIcon = ToBitmapImage(ImageResource.BlackHistoryCart);

        public static readonly BitmapImage ShoppingCartReturnIcon = ToBitmapImage(ImageResource.ShoppingCartReturn);

        /// <summary>
        /// This reads the same resource as QuaroFenStartMenu, as a separate instance.
        /// </summary>
        public static readonly BitmapImage Axis5thLogoStartMenu = ToBitmapImage(ImageResource._5thAxis_Logo_StartMenu);

        /// <summary>
        /// This logo is declared apart from the other start-menu logos. Its position only changes
        /// when it is initialized within the textual sequence, not how it is read.
        /// </summary>
        public static readonly BitmapImage ZalviviaLogoStartMenu = ToBitmapImage(ImageResource.Zalvivia_Logo_StartMenu);

        /// <summary>
        /// Inch and metric unit icons come in pairs per name prefix. The Talrodex pair reads
        /// cms_inch_white_icon and cms_metric_blue_icon, whose names share no part with the field
        /// names.
        /// </summary>
        public static readonly BitmapImage TalrodexInchIcon = ToBitmapImage(ImageResource.cms_inch_white_icon);

        public static readonly BitmapImage TalrodexMetricIcon = ToBitmapImage(ImageResource.cms_metric_blue_icon);

        public static readonly BitmapImage MelvirixInchIcon = ToBitmapImage(ImageResource.MelvirixInchUnit);

        public static readonly BitmapImage MelvirixMetricIcon = ToBitmapImage(ImageResource.MelvirixMetricUnit);

        public static readonly BitmapImage JaltalinInchIcon = ToBitmapImage(ImageResource.JaltalinInchUnit);

        public static readonly BitmapImage JaltalinMetricIcon = ToBitmapImage(ImageResource.JaltalinMetricUnit);

        /// <summary>
        /// TechnicalInformationIcon reads Tips, while TechnicalGuideSmallIcon below reads
        /// TechnicalInformationSmall. The similar names point to different resources.
        /// </summary>
        public static readonly BitmapImage TechnicalInformationIcon = ToBitmapImage(ImageResource.Tips);

        public static readonly BitmapImage MyShopIcon = ToBitmapImage(ImageResource.MyShop);

        public static readonly BitmapImage TechnicalGuideSmallIcon = ToBitmapImage(ImageResource.TechnicalInformationSmall);

        public static readonly BitmapImage FilterGrayIcon = ToBitmapImage(ImageResource.FilterGray);

        public static readonly BitmapImage CustomToolIcon = ToBitmapImage(ImageResource.CustomTool);

        public static readonly BitmapImage InviteUserIcon = ToBitmapImage(ImageResource.InviteUser);

        public static readonly BitmapImage ContactListIcon = ToBitmapImage(ImageResource.ContactList);

        /// <summary>
        /// From here on, fields are taken from the WPF application's resources instead of
        /// ImageResource. If Application.Current is null when the class initializes, for example
        /// under a test runner or a non-WPF host, the null-conditional skips FindResource and the
        /// field stays null permanently. If an application exists but the key is found neither in
        /// its resources nor in system resources, FindResource throws
        /// ResourceReferenceKeyNotFoundException, which aborts type initialization. If the key
        /// resolves to something other than a BitmapImage, the as cast yields null.
        /// </summary>
        public static readonly BitmapImage TaskMenuBarAssembly = System.Windows.Application.Current?.FindResource("TaskMenuBarAssembly") as BitmapImage;

        /// <summary>
        /// The lookup runs only once, at type initialization. Resource dictionaries merged or
        /// replaced later, such as a theme loaded after startup, are not reflected in these fields.
        /// </summary>
        public static readonly BitmapImage TaskMenuBarHelp = System.Windows.Application.Current?.FindResource("TaskMenuBarHelp") as BitmapImage;

        public static readonly BitmapImage TaskMenuBarHome = System.Windows.Application.Current?.FindResource("TaskMenuBarHome") as BitmapImage;

        public static readonly BitmapImage TaskMenuBarIndustrySolution = System.Windows.Application.Current?.FindResource("TaskMenuBarIndustrySolution") as BitmapImage;

        public static readonly BitmapImage TaskMenuBarJob = System.Windows.Application.Current?.FindResource("TaskMenuBarJob") as BitmapImage;

        public static readonly BitmapImage TaskMenuBarJobExit = System.Windows.Application.Current?.FindResource("TaskMenuBarJobExit") as BitmapImage;

        /// <summary>
        /// These objects are whatever instances the resource dictionary holds. Unlike the converted
        /// images above, this code does not freeze them, and they are shared with any other user of
        /// the same resource key.
        /// </summary>
        public static readonly BitmapImage TaskMenuBarJobReturn = System.Windows.Application.Current?.FindResource("TaskMenuBarJobReturn") as BitmapImage;

        public static readonly BitmapImage TaskMenuBarMyShop = System.Windows.Application.Current?.FindResource("TaskMenuBarMyShop") as BitmapImage;

        public static readonly BitmapImage TaskMenuBarQuickSearch = System.Windows.Application.Current?.FindResource("TaskMenuBarQuickSearch") as BitmapImage;

        public static readonly BitmapImage TaskMenuBarSearch = System.Windows.Application.Current?.FindResource("TaskMenuBarSearch") as BitmapImage;

        public static readonly BitmapImage TaskMenuBarSearchByProduct = System.Windows.Application.Current?.FindResource("TaskMenuBarSearchByProduct") as BitmapImage;

        public static readonly BitmapImage TaskMenuBarSearchWithGenius = System.Windows.Application.Current?.FindResource("TaskMenuBarSearchWithGenius") as BitmapImage;

        /// <summary>
        /// Each key string must match a resource key in the application exactly, including case.
        /// Renaming a key in XAML without changing it here either throws during initialization or,
        /// if another resource with that key exists, picks up that one instead.
        /// </summary>
        public static readonly BitmapImage TaskMenuBarShoppingCartReturn = System.Windows.Application.Current?.FindResource("TaskMenuBarShoppingCartReturn") as BitmapImage;

        public static readonly BitmapImage TaskMenuBarShoppingCart = System.Windows.Application.Current?.FindResource("TaskMenuBarShoppingCart") as BitmapImage;

        public static readonly BitmapImage TaskMenuBarSupport = System.Windows.Application.Current?.FindResource("TaskMenuBarSupport") as BitmapImage;

        public static readonly BitmapImage TaskMenuBarTips = System.Windows.Application.Current?.FindResource("TaskMenuBarTips") as BitmapImage;

        public static readonly BitmapImage TaskMenuBarVideo = System.Windows.Application.Current?.FindResource("TaskMenuBarVideo") as BitmapImage;

        public static readonly BitmapImage TaskMenuBarCancelAssembly = System.Windows.Application.Current?.FindResource("TaskMenuBarCancelAssembly") as BitmapImage;

        /// <summary>
        /// Because all the lookups share one initializer sequence, a single missing key anywhere in
        /// this group stops every remaining field from being assigned. After that, any member of
        /// the class becomes unusable.
        /// </summary>
        public static readonly BitmapImage TaskMenuBarAddToJobAssembly = System.Windows.Application.Current?.FindResource("TaskMenuBarAddToJobAssembly") as BitmapImage;

        public static readonly BitmapImage TaskMenuBarReturnToMyTools = System.Windows.Application.Current?.FindResource("TaskMenuBarReturnToMyTools") as BitmapImage;

        public static readonly BitmapImage TaskMenuBarReturnToJob = System.Windows.Application.Current?.FindResource("TaskMenuBarReturnToJob") as BitmapImage;

        public static readonly BitmapImage TaskMenuBarReturnToMyWorkholdings = System.Windows.Application.Current?.FindResource("TaskMenuBarReturnToMyWorkholdings") as BitmapImage;

        /// <summary>
        /// This is the last initializer. A field added after it runs only after every lookup above
        /// has succeeded, and it also depends on Application.Current being set by then if it uses
        /// FindResource.
        /// </summary>
        public static readonly BitmapImage TaskMenuBarChat = System.Windows.Application.Current?.FindResource("TaskMenuBarChat") as BitmapImage;
    }
}
