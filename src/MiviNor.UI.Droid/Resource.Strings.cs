// The app's own texts that code in MiviNor.UI.Droid reads as Resource.X: there Resource names the generated Android
// resource class, so each forwards to the shared client texts (MiviNor.Common.ClientLocalizableResources).
namespace MiviNor.UI.Droid
{
    public partial class Resource
    {
        /// <summary>
        /// Each of these properties reads the shared client text again on every access, and nothing
        /// is cached in this class, so a caller always gets whatever the shared resource class
        /// returns at that moment.
        /// </summary>
        public static string AddItemsToShoppingCartPart1 => MiviNor.Common.ClientLocalizableResources.Resource.AddItemsToShoppingCartPart1;
        public static string AddItemsToShoppingCartPart2 => MiviNor.Common.ClientLocalizableResources.Resource.AddItemsToShoppingCartPart2;
        public static string AddItemsToShoppingCartPart3 => MiviNor.Common.ClientLocalizableResources.Resource.AddItemsToShoppingCartPart3;
        /// <summary>
        /// Every property keeps the same name as its shared counterpart, so code in this project
        /// reads Resource.X exactly as it would read the shared class.
        /// </summary>
        public static string AlreadyRegistered => MiviNor.Common.ClientLocalizableResources.Resource.AlreadyRegistered;
        /// <summary>
        /// Resource is a partial class, so a property here that had the same name as a generated
        /// Android member would stop the project from compiling; any new text added to this list
        /// must avoid the generated names.
        /// </summary>
        public static string Application => MiviNor.Common.ClientLocalizableResources.Resource.Application;
        public static string AxialDepthOfCut => MiviNor.Common.ClientLocalizableResources.Resource.AxialDepthOfCut;
        public static string BoringDiameter => MiviNor.Common.ClientLocalizableResources.Resource.BoringDiameter;
        public static string CalculatingFeedsAndSpeeds => MiviNor.Common.ClientLocalizableResources.Resource.CalculatingFeedsAndSpeeds;
        public static string Cancel => MiviNor.Common.ClientLocalizableResources.Resource.Cancel;
        public static string ClickHereForDetails => MiviNor.Common.ClientLocalizableResources.Resource.ClickHereForDetails;
        /// <summary>
        /// Even a single punctuation text comes from the shared resources, so it follows the same
        /// language as the labels it is placed next to.
        /// </summary>
        public static string Colon => MiviNor.Common.ClientLocalizableResources.Resource.Colon;
        public static string Continue => MiviNor.Common.ClientLocalizableResources.Resource.Continue;
        public static string Coolant => MiviNor.Common.ClientLocalizableResources.Resource.Coolant;
        public static string Country => MiviNor.Common.ClientLocalizableResources.Resource.Country;
        public static string CrashReportSentAutomatically => MiviNor.Common.ClientLocalizableResources.Resource.CrashReportSentAutomatically;
        public static string CuttingParameters => MiviNor.Common.ClientLocalizableResources.Resource.CuttingParameters;
        public static string DepthOfCutAp => MiviNor.Common.ClientLocalizableResources.Resource.DepthOfCutAp;
        public static string Description => MiviNor.Common.ClientLocalizableResources.Resource.Description;
        public static string Details => MiviNor.Common.ClientLocalizableResources.Resource.Details;
        public static string DocumentNumber => MiviNor.Common.ClientLocalizableResources.Resource.DocumentNumber;
        public static string DownloadError => MiviNor.Common.ClientLocalizableResources.Resource.DownloadError;
        public static string DryMachining => MiviNor.Common.ClientLocalizableResources.Resource.DryMachining;
        public static string ErrorRetrievingData => MiviNor.Common.ClientLocalizableResources.Resource.ErrorRetrievingData;
        public static string ExceptionMessage => MiviNor.Common.ClientLocalizableResources.Resource.ExceptionMessage;
        public static string ExceptionTitle => MiviNor.Common.ClientLocalizableResources.Resource.ExceptionTitle;
        public static string Export => MiviNor.Common.ClientLocalizableResources.Resource.Export;
        public static string FeedSpeedOperation => MiviNor.Common.ClientLocalizableResources.Resource.FeedSpeedOperation;
        public static string FeedsAndSpeeds => MiviNor.Common.ClientLocalizableResources.Resource.FeedsAndSpeeds;
        public static string FeedsAndSpeedsDefault => MiviNor.Common.ClientLocalizableResources.Resource.FeedsAndSpeedsDefault;
        public static string FirstName => MiviNor.Common.ClientLocalizableResources.Resource.FirstName;
        public static string FormatHeader => MiviNor.Common.ClientLocalizableResources.Resource.FormatHeader;
        public static string FreeFormToolWarning => MiviNor.Common.ClientLocalizableResources.Resource.FreeFormToolWarning;
        public static string GeneralMachineInformation => MiviNor.Common.ClientLocalizableResources.Resource.GeneralMachineInformation;
        public static string GuestPrompt1 => MiviNor.Common.ClientLocalizableResources.Resource.GuestPrompt1;
        public static string GuestPrompt2 => MiviNor.Common.ClientLocalizableResources.Resource.GuestPrompt2;
        public static string Hardness => MiviNor.Common.ClientLocalizableResources.Resource.Hardness;
        public static string Heavy_3D_Models => MiviNor.Common.ClientLocalizableResources.Resource.Heavy_3D_Models;
        public static string ItemsAreNotIncluded => MiviNor.Common.ClientLocalizableResources.Resource.ItemsAreNotIncluded;
        public static string LastName => MiviNor.Common.ClientLocalizableResources.Resource.LastName;
        public static string LastRefreshed => MiviNor.Common.ClientLocalizableResources.Resource.LastRefreshed;
        public static string Light_Simulation_3D_Models => MiviNor.Common.ClientLocalizableResources.Resource.Light_Simulation_3D_Models;
        public static string LoadImage => MiviNor.Common.ClientLocalizableResources.Resource.LoadImage;
        public static string LoadingAssembly => MiviNor.Common.ClientLocalizableResources.Resource.LoadingAssembly;
        public static string LoadingData => MiviNor.Common.ClientLocalizableResources.Resource.LoadingData;
        public static string LoadingJobFeatures => MiviNor.Common.ClientLocalizableResources.Resource.LoadingJobFeatures;
        public static string LoadingJobs => MiviNor.Common.ClientLocalizableResources.Resource.LoadingJobs;
        public static string LoadingMachines => MiviNor.Common.ClientLocalizableResources.Resource.LoadingMachines;
        public static string LoadingShoppingCart => MiviNor.Common.ClientLocalizableResources.Resource.LoadingShoppingCart;
        public static string Machine => MiviNor.Common.ClientLocalizableResources.Resource.Machine;
        public static string MachinesLoginPrompt => MiviNor.Common.ClientLocalizableResources.Resource.MachinesLoginPrompt;
        public static string MandatoryField => MiviNor.Common.ClientLocalizableResources.Resource.MandatoryField;
        public static string Material => MiviNor.Common.ClientLocalizableResources.Resource.Material;
        /// <summary>
        /// OK and Cancel are forwarded like every other text, so dialog buttons built from them
        /// show the shared client wording.
        /// </summary>
        public static string OK => MiviNor.Common.ClientLocalizableResources.Resource.OK;
        public static string OutputFormat => MiviNor.Common.ClientLocalizableResources.Resource.OutputFormat;
        public static string PurchaseOrder => MiviNor.Common.ClientLocalizableResources.Resource.PurchaseOrder;
        public static string RadialWidthOfCut => MiviNor.Common.ClientLocalizableResources.Resource.RadialWidthOfCut;
        public static string Recommendation => MiviNor.Common.ClientLocalizableResources.Resource.Recommendation;
        public static string ReorderingAssemblies => MiviNor.Common.ClientLocalizableResources.Resource.ReorderingAssemblies;
        public static string RetypeEmail => MiviNor.Common.ClientLocalizableResources.Resource.RetypeEmail;
        public static string SelectYourMachine => MiviNor.Common.ClientLocalizableResources.Resource.SelectYourMachine;
        public static string Send => MiviNor.Common.ClientLocalizableResources.Resource.Send;
        public static string SendCopyTo => MiviNor.Common.ClientLocalizableResources.Resource.SendCopyTo;
        public static string ShipToAddressCannotBeEmpty => MiviNor.Common.ClientLocalizableResources.Resource.ShipToAddressCannotBeEmpty;
        public static string SideMilling => MiviNor.Common.ClientLocalizableResources.Resource.SideMilling;
        public static string SignIn => MiviNor.Common.ClientLocalizableResources.Resource.SignIn;
        public static string SignUpForAnAccount => MiviNor.Common.ClientLocalizableResources.Resource.SignUpForAnAccount;
        public static string Slotting => MiviNor.Common.ClientLocalizableResources.Resource.Slotting;
        public static string SoldToAccountCannotBeEmpty => MiviNor.Common.ClientLocalizableResources.Resource.SoldToAccountCannotBeEmpty;
        public static string Standard => MiviNor.Common.ClientLocalizableResources.Resource.Standard;
        public static string SubmittedOrder => MiviNor.Common.ClientLocalizableResources.Resource.SubmittedOrder;
        public static string ToolAssembliesHeader => MiviNor.Common.ClientLocalizableResources.Resource.ToolAssembliesHeader;
        public static string ToolAssemblyUnavailable => MiviNor.Common.ClientLocalizableResources.Resource.ToolAssemblyUnavailable;
        public static string ToolItemsIndividual => MiviNor.Common.ClientLocalizableResources.Resource.ToolItemsIndividual;
        public static string TurretSpindle => MiviNor.Common.ClientLocalizableResources.Resource.TurretSpindle;
        public static string Viewer3D => MiviNor.Common.ClientLocalizableResources.Resource.Viewer3D;
        public static string WaitMessageFor3DViewer => MiviNor.Common.ClientLocalizableResources.Resource.WaitMessageFor3DViewer;
        public static string WorkpieceDiameterD => MiviNor.Common.ClientLocalizableResources.Resource.WorkpieceDiameterD;
        /// <summary>
        /// A new text is added by writing one more forwarding property in the same form; a member
        /// that is not listed here is not reachable as Resource.X in this project.
        /// </summary>
        public static string YourEmail => MiviNor.Common.ClientLocalizableResources.Resource.YourEmail;
    }
}
