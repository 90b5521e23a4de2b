using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using MiviNor.API;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Client.Services.Branding;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.Services.Types;
using MiviNor.Client.Services.Utility;
using MiviNor.Client.UI.Views;
using MiviNor.Common;
using MiviNor.CommonMobile;
using MiviNor.Data;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.MobilePresenters.DalOverrides;
using Xunit;

namespace MiviNor.Tests
{
    /// <summary>
    /// Jobs and machines: through the host as a person uses them, and through the app's data layer (the user's jobs,
    /// the machines data provider) against the web services stand-in on a free 127.0.0.1 port.
    /// </summary>
    [Collection("WebServices")]
    public class JobTests : IDisposable
    {
        private const string Email = "joan@example.com";
        private readonly MiviNorServer.StandInServer _server;
        private readonly string _folder = Directory.CreateTempSubdirectory("mivinor-jobs").FullName;
        private readonly IUser _user;
        private readonly IToolSelectionClient _client;

        public JobTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new MiviNorServer.StandInServer(port);
            _server.Start();

            var files = new LocalFilePathHandler(_folder, _folder, _folder);
            Bootstrapper.SetFilePathHandler(files);
            MiviNor.Common.Core.ApplicationObjectsProvider.Instance.Set<IAppIdGenerator>(new AppIdGenerator());
            MiviNor.Common.Core.ApplicationObjectsProvider.Instance.Set<IDispatcherContext>(new InlineDispatcher());
            var config = ServiceWrapper.CreateNewConfiguration();
            config.OverrideServerUriBases = new List<Uri> { new Uri(_server.BaseUri + "WebServices") };
            config.SetPrivateLabelAndBrand(null, null);
            config.CurrentSettings = new ApplicationSettings(ClientBranding.Instance, config);
            var container = new TinyIocWrapper();
            typeof(Bootstrapper).GetMethod("RegisterBrandPlugins", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { container });
            var plugins = new BrandPluginManager(container);
            plugins.LoadBrandPlugins("Brands");
            var objects = new MiviNor.Common.Core.ApplicationObjectsProvider();
            var sessionHandler = SessionHandler.CreateSessionHandler(
                UriBaseNames.ServerConnectionUris(config.ConnectToServerType, config.OverrideServerSslFlagOpt, config.OverrideServerUriBases),
                objects, () => { }, false,
                config.DefaultServerRequestRetryCount, config.DefaultSecondsBetweenServerRequestRetries,
                config.RuleDatabaseSourceOverride, config.CurrentSettings,
                config.AppIdentity.PrivateLabel, config.AppIdentity.ApplicationType, plugins);
            var form = new CreateAccountViewModel(new CreateAccountWindowView(null), true, null, () => null)
            {
                UserName = Email, RetypedUserName = Email, Password = "s3cret!", RetypedPassword = "s3cret!", FirstName = "Joan", LastName = "Clarke"
            };
            new SessionManager(sessionHandler).OpenSession(form);
            var signIn = new SignInViewModel(new SignInWindowView(null)) { UserName = Email, Password = "s3cret!" };
            _user = new SessionManager(sessionHandler).OpenSession(signIn).Info.User;
            // As UserAccountController does once a user is signed in, without loading the catalogue data.
            _client = objects.Get<IToolSelectionClient>();
            _client.Initialize(config.CurrentSettings, true, skipInitforTest: true);
        }

        public void Dispose()
        {
            _server.Dispose();
            Directory.Delete(_folder, true);
        }

        private static readonly MiviNor.Client.Services.Compatibility.QueryContextWrapper Settings =
            new MiviNor.Client.Services.Compatibility.QueryContextWrapper(new MiviNor.Common.DrateDex.QueryContext(new List<MiviNor.Enumerations.Enum.Brand> { MiviNor.Enumerations.Enum.Brand.Ixrivik }));

        private class InlineDispatcher : DispatcherContextBase
        {
            protected override void DoInvoke(Action method) => method();
            protected override void DoBeginInvoke(Action method) => method();
            public override bool CheckAccess() => true;
        }

        /// <summary>The app through the host, in a collection of its own (see AssemblyInfo.cs).</summary>
        public class ThroughTheHost
        {
            [HostFact]
            public void JobsAreMadeSentRenamedCopiedDeletedMachinesNamedAndAJobGetsAMaterialAMachineFeaturesAndExportsThroughTheHost()
            {
                using var host = new Host();
                // Grace signs up on a device of her own, so that a copy of a job can be sent to her.
                var grace = new MiviNor.Client.Services.Remote.MiviNorClient(Settings, new List<Uri> { new Uri(host.Server.BaseUri + "WebServices") });
                ((MiviNor.Client.Services.Remote.ServicesSession)grace.Session).BeginWebSession(new MiviNor.DataContracts.BeginWebSession());
                new MiviNor.Client.Services.Remote.BaseServiceClient(grace).CreateUser(new MiviNor.DataContracts.CreateUser
                {
                    UserInformation = new MiviNor.DataContracts.User.UserInfo { EmailAddress = "grace@example.com", FirstName = "Grace", LastName = "Hopper" }, UserPassword = "secret1"
                });
                host.Server.State.GrantSubscription("grace@example.com");
                // The picture the person picks in the camera/gallery chooser (a gallery's image file, made here).
                var picture = host.Picture("bracket.png", 64, 48);
                var log = new StringWriter();
                host.Server.Router.Log = TextWriter.Synchronized(log);
                var output = host.SignedIn(
                    "choose taskbarList 1", "choose taskbarSubmenu 0", "wait 6",
                    // Bracket gets a picture from the gallery; Housing a material by its standard: DIN's C15.
                    "choose MenuLayoutTop 0", "wait 8", "type JobNameEdit Bracket", "type NotesEdit Steel flange", "tap ImageSelectorLayout", "pick " + picture, "wait 3",
                    "tap layout_nav_bar_back", "wait 6",
                    "choose MenuLayoutTop 0", "wait 8", "type JobNameEdit Housing", "tap MaterialSpinner", "wait 2", "choose dropdownlist 6", "wait 2", "tap StandardTabButton", "wait 2",
                    "choose StandardsSpinner 0", "wait 2", "tap MaterialsSpinner", "wait 2", "choose dropdownlist 1", "wait 2", "tap android:button_1", "wait 2",
                    "tap layout_nav_bar_back", "wait 6", "screen",
                    // Bracket (the second row) is opened, its tabs shown, and a copy sent to an address of no user and to Grace.
                    "tap SpreadSheetViewRowText 1", "wait 2", "tap MenuButtonText 2", "wait 8", "screen",
                    "tap android:text1 1", "wait 6", "screen", "tap android:text1 2", "wait 6", "screen",
                    "tap android:text1 0", "wait 5", "tap MenuButtonText 0", "wait 5", "type email nobody@example.com;grace@example.com", "tap android:button_1", "wait 6", "screen",
                    "tap android:button_2", "choose taskbarList 1", "choose taskbarSubmenu 0", "wait 6",
                    // The open job comes first: Housing (second) is renamed and copied, the copy (first) deleted, a folder made.
                    "tap SpreadSheetViewRowText 1", "wait 2", "tap MenuButtonText 3", "wait 4", "type editText Flange", "tap android:button_1", "wait 5",
                    "tap SpreadSheetViewRowText 1", "wait 2", "tap MenuButtonText 5", "wait 6", "screen",
                    "tap SpreadSheetViewRowText 0", "wait 2", "tap MenuButtonText 8", "wait 6",
                    "tap MenuButtonText 1", "wait 5", "type popup_input_txt_value Fixtures", "tap android:button_1", "wait 6", "screen",
                    "choose taskbarList 2", "wait 6", "choose MenuLayoutTop 0", "wait 8", "screen",
                    // The machine's inputs are numbered by FeatureGroupsController (900000 the name, 900002 the cost per hour).
                    "type 900000 Mill 5-axis", "type 900002 80", "tap ChooseImageLayout", "pick " + picture, "wait 3", "tap MenuButtonText 1", "wait 8",
                    // The Lathe's units switched to inch, which makes inch the user's base unit.
                    "choose MenuLayoutTop 0", "wait 8", "tap UnitsSwitch", "type 900000 Lathe", "tap MenuButtonText 1", "wait 8", "screen",
                    // The selected machine sent to an address of no user and to Grace.
                    "tap MenuElement 4", "wait 1", "type email nobody@example.com;grace@example.com", "tap android:button_1", "wait 2", "screen", "tap android:button_2",
                    // Bracket (the third row, after the folder and Flange) gets a material of group P and a machine.
                    "choose taskbarList 1", "choose taskbarSubmenu 0", "wait 6", "tap SpreadSheetViewRowText 2", "wait 2", "tap MenuButtonText 2", "wait 8",
                    "tap MaterialSpinner", "wait 3", "tap android:icon 0", "wait 2", "screen",
                    "tap Material 2", "wait 2", "tap SelectMachineSpinner", "wait 3", "tap android:text1 2", "wait 4", "screen");
                // A second start (one run would outlast the host's time): Ada signs in again, opens Mill 5-axis in My machines, then Flange and Bracket.
                var restarted = host.Run("wait 3", "type edit_email ada@example.com", "type edit_password secret1", "tap android:button_1", "wait 5", "choose PartnersGrid 0", "wait 5",
                    "choose taskbarList 2", "wait 5", "choose GridView 1", "wait 2", "tap MenuElement 1", "wait 7",
                    "choose taskbarList 1", "choose taskbarSubmenu 0", "wait 6", "tap SpreadSheetViewRowText 1", "wait 2", "tap MenuButtonText 2", "wait 8",
                    "choose taskbarList 1", "choose taskbarSubmenu 0", "wait 6", "tap SpreadSheetViewRowText 2", "wait 2", "tap MenuButtonText 2", "wait 8",
                    // The tool advisor (in inches now) adds the through hole's solid drilling, then its helical milling, to the open job (Bracket):
                    // its Features tab lists both; the second is renamed (an empty name is not taken); its Tools tab lists both assemblies.
                    "choose taskbarList 0", "wait 3", "choose listView 2", "wait 3", "choose GridView 0", "wait 3", "choose GridView 0", "wait 3", "tap MenuElement", "wait 4",
                    "choose GridView 0", "wait 5", "tap MenuElement 0", "wait 2", "choose taskbarSubmenu 0", "wait 8",
                    "choose taskbarList 0", "wait 3", "choose listView 2", "wait 3", "choose GridView 0", "wait 3", "choose GridView 0", "wait 3", "tap MenuElement", "wait 4",
                    "choose GridView 1", "wait 5", "tap MenuElement 0", "wait 2", "choose taskbarSubmenu 0", "wait 8", "screen",
                    "tap SpreadSheetViewRowText 2", "wait 2", "tap MenuButtonText 2", "wait 3", "type editText", "screen",
                    "type editText Helical bore", "tap android:button_1", "wait 5", "screen",
                    // Copy makes a second Helical bore, with a copy of its assembly.
                    "tap SpreadSheetViewRowText 2", "wait 1", "tap MenuButtonText 1", "wait 5", "screen", "tap android:text1 1", "wait 8", "screen",
                    // The helical milling assembly (its row's name) is renamed: an empty name is not taken.
                    "tap SpreadSheetViewRowText 3", "wait 2", "tap MenuButtonText 2", "wait 4", "type editText", "screen",
                    "type editText Helical finishing", "tap android:button_1", "wait 5", "screen",
                    // Drilling one down; the copy dragged onto the top row, then deleted; Helical finishing sent to Grace from its row (Send copy to).
                    "tap SpreadSheetViewRowText 1", "wait 1", "tap JobToolAssembliesDownButton", "wait 3", "screen",
                    "tap SpreadSheetViewRowText 5", "wait 1", "drag SpreadSheetViewRowText#5 SpreadSheetViewRowText#1", "wait 3", "screen",
                    "tap SpreadSheetViewRowText 1", "wait 1", "tap MenuButtonText 4", "wait 2", "tap android:button_1", "wait 5", "screen",
                    "tap SpreadSheetViewRowText 1", "wait 1", "tap MenuButtonText 11", "wait 3", "type email grace@example.com", "tap android:button_1", "wait 3", "screen",
                    // Drilling opened sends itself to Grace (Send assembly to) and returns to the job, whose Features tab deletes the second Helical bore.
                    "tap SpreadSheetViewRowText 3", "wait 1", "tap MenuButtonText 0", "wait 10", "tap MenuElement 10", "wait 3", "type email grace@example.com", "tap android:button_1", "wait 3", "screen",
                    "tap MenuElement 0", "wait 6", "tap android:text1 2", "wait 6", "tap SpreadSheetViewRowText 4", "wait 1", "tap MenuButtonText 4", "wait 2", "tap android:button_1", "wait 5", "screen",
                    "tap android:text1 0", "wait 5",
                    // A copy of Bracket, now with its features, sent to Grace; its report downloaded as pdf, then as excel.
                    "tap MenuButtonText 0", "wait 5", "type email grace@example.com", "tap android:button_1", "wait 6", "tap android:button_2",
                    "tap MenuButtonText 1", "choose taskbarSubmenu 0", "tap MenuButtonText 1", "choose taskbarSubmenu 1",
                    // Exported with the custom settings (STL models); the custom settings are then offered as recent.
                    "tap MenuButtonText 2", "wait 8", "screen",
                    "choose partnersGrid 2", "wait 6", "choose jobExport_assemblies3DCollisionSpinner 1", "screen",
                    "tap export", "wait 8", "tap main_taskManagerButton", "wait 4", "screen",
                    "back", "tap MenuButtonText 2", "wait 8", "screen",
                    // Then with a partner's tile (the shop floor viewer's), which queues the export at once.
                    "choose partnersGrid 0", "wait 6",
                    // The base unit kept over the restart: the reamers' table opens in inches.
                    "choose taskbarList 0", "wait 3", "choose listView 0", "wait 5", "choose GridView 1", "wait 5", "choose GridView 5", "wait 5", "screen",
                    // The 10 mm reamer's row sent to Grace (Send copy to); its assembly page: its feeds and speeds offer Ada's machines by name.
                    "tap SpreadSheetViewRowText 0", "wait 3", "tap MenuElement 5", "wait 3", "type email grace@example.com", "tap android:button_1", "wait 3", "screen",
                    "tap MenuElement", "wait 10", "tap MenuElement 6", "wait 10", "choose MachineSpinner 1", "screen",
                    // The dialog closed, the assembly added to My tools and the page left (Yes); there, named Reamer kit and sent to Grace (Send copy to).
                    "back", "tap MenuElement 0", "wait 2", "choose taskbarSubmenu 2", "wait 5", "choose taskbarList 2", "wait 2", "tap android:button_1", "wait 4", "choose tab_layout 1", "wait 8",
                    "tap SpreadSheetViewRowOffset 0", "wait 2", "tap MenuElement 4", "wait 3", "type editText Reamer kit", "tap android:button_1", "wait 5",
                    "tap MenuElement 12", "wait 3", "type email grace@example.com", "tap android:button_1", "wait 3", "screen",
                    // Bracket (the open job, first after the folder) copied; the copy (now first after the folder, the original second) opened shows Bracket's machine.
                    "choose taskbarList 1", "choose taskbarSubmenu 0", "wait 6", "tap SpreadSheetViewRowText 1", "wait 2", "tap MenuButtonText 5", "wait 6",
                    "tap SpreadSheetViewRowText 1", "wait 2", "tap MenuButtonText 2", "wait 8", "screen");
                output += restarted;
                // Grace signs in on that device. With no job open, the 10 mm end mill's new assembly, named, goes to the current job
                // (Add to > Current job); the page left (Yes), Job > Go to current job shows it on its Tools tab.
                output += host.Run("wait 3", "type edit_email grace@example.com", "type edit_password secret1", "tap android:button_1", "wait 5", "choose PartnersGrid 0", "wait 5",
                    "choose listView 0", "wait 5", "choose GridView 0", "wait 5", "choose GridView 0", "wait 5", "tap SpreadSheetViewRowText 1", "wait 3", "tap MenuElement", "wait 10",
                    "type edittext_name Rud D10", "key edittext_name done", "wait 3", "tap MenuElement 0", "wait 2", "choose taskbarSubmenu 0", "wait 5",
                    "choose taskbarList 1", "choose taskbarSubmenu 1", "wait 3", "tap android:button_1", "wait 6", "tap android:text1 1", "wait 6", "screen",
                    // Her job list: what Ada sent, newest first; her newest copy of Bracket (the third row) on its Features tab, its Tools tab, then its Drilling assembly from there.
                    "choose taskbarList 1", "choose taskbarSubmenu 0", "wait 6", "screen",
                    "tap SpreadSheetViewRowText 2", "wait 2", "tap MenuButtonText 2", "wait 8", "tap android:text1 2", "wait 6", "screen",
                    "tap android:text1 1", "wait 8", "screen", "tap SpreadSheetViewRowText 3", "wait 2", "tap MenuButtonText 0", "wait 10", "screen",
                    // In My machines she picks the machine Ada sent her and edits it: its cost saved, she is its last modifier.
                    "choose taskbarList 2", "wait 4", "choose GridView 0", "tap MenuElement 1", "wait 2", "type 900002 95", "tap MenuButtonText 1", "wait 3", "screen",
                    // With that copy open, the tap's new assembly, named, goes to it (Add to > Current job); the page left (Yes), Job > Go to current job.
                    "choose taskbarList 0", "wait 3", "choose listView 0", "wait 5", "choose GridView 1", "wait 3", "choose GridView 4", "wait 3", "tap SpreadSheetViewRowText 0", "wait 2", "tap MenuElement", "wait 8",
                    "type edittext_name Kvamme M10 tapping", "key edittext_name done", "wait 3", "tap MenuElement 0", "wait 2", "choose taskbarSubmenu 0", "wait 5",
                    "choose taskbarList 1", "choose taskbarSubmenu 1", "wait 3", "tap android:button_1", "wait 6", "tap android:text1 1", "wait 6", "screen");
                // After a restart, the copy opened from her job list: its Tools tab.
                output += host.Run("wait 3", "type edit_email grace@example.com", "type edit_password secret1", "tap android:button_1", "wait 5", "choose PartnersGrid 0", "wait 5",
                    "choose taskbarList 1", "choose taskbarSubmenu 0", "wait 6", "tap SpreadSheetViewRowText 2", "wait 2", "tap MenuButtonText 2", "wait 8", "tap android:text1 1", "wait 6", "screen");
                // What each "screen" printed, up to the next command.
                var screens = output.Split("> screen").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();

                Assert.Contains("[SpreadSheetViewRowText] TextView \"Bracket\"", screens[0]);
                Assert.Contains("[SpreadSheetViewRowText] TextView \"Housing\"", screens[0]);
                Assert.Contains("TextView \"Steel flange\"", screens[0]);
                Assert.Contains("[android:text1] TextView \"Information\"", screens[1]);
                Assert.Contains("[JobNameEdit] EditText \"Bracket\"", screens[1]);
                Assert.Contains("[NotesEdit] EditText \"Steel flange\"", screens[1]);
                Assert.Contains("[SelectMachineSpinner] DropDownList", screens[1]);
                Assert.Contains("[MenuButtonText] TextView \"Add additional\nitems\"", screens[2]);
                Assert.Contains("[MenuButtonText] TextView \"Details\"", screens[3]);
                Assert.Contains("[tv_UserNotFound]", screens[4]);
                Assert.Contains("TextView \"nobody@example.com\"", screens[4]);
                // The copy Grace received counts as delivered, and no error is shown.
                Assert.Contains("[lv_suceeded] ListView (1 items)\n    #0 LinearLayout\n      [android:icon1] ImageViewEx\n      [android:text1] TextView \"grace@example.com: ", screens[4]);
                Assert.DoesNotContain("Errors occurred", screens[4]);
                Assert.Equal(2, screens[5].Split("[SpreadSheetViewRowText] TextView \"Flange\"").Length - 1);
                Assert.DoesNotContain("\"Housing\"", screens[5]);
                Assert.Contains("[SpreadSheetViewRowText] TextView \"Fixtures\"", screens[6]);
                Assert.Single(screens[6].Split("[SpreadSheetViewRowText] TextView \"Flange\"").Skip(1));
                Assert.Contains("[SpreadSheetViewRowText] TextView \"Bracket\"", screens[6]);
                var user = host.Server.State.FindByEmail("ada@example.com");
                Assert.Equal(new[] { "Bracket", "Bracket", "Flange" }, host.Server.State.Jobs.Where(j => !j.IsTemp && j.Owner == user).Select(j => j.Info.Title).OrderBy(t => t));
                Assert.Equal("Fixtures", user.JobFolders.Single().Name);
                // Grace's jobs: her copies of Bracket and a job for each thing sent to her, named after it and holding it.
                var received = host.Server.State.Jobs.Where(j => j.Owner == host.Server.State.FindByEmail("grace@example.com") && !j.IsTemp).ToList();
                Assert.Equal(new[] { "Bracket", "Helical finishing", "Drilling", "Bracket", "Reamer 10 mm H7, 6 flutes", "Reamer kit" }, received.Select(j => j.Info.Title));
                Assert.Equal(new long[] { 220001 }, host.Server.State.ToolAssemblies.Where(a => a.JobId == received[4].Info.Id).SelectMany(a => a.Items).Select(i => i.ObjectId));

                var machine = screens[7];
                Assert.Contains("[headerTextView] TextView \"General machine information\"", machine);
                Assert.Contains("[ErrorTextView] TextView \"Name is mandatory\"", machine);
                Assert.Contains("tag \"1\" (disabled)\n    [MenuButtonImage] ImageViewEx\n    [MenuButtonText] TextView \"Save\"", machine);

                Assert.Contains("[treeViewTitle] TextView \"Lathe\"", screens[8]);
                Assert.Contains("[treeViewTitle] TextView \"Mill 5-axis\"", screens[8]);
                // The machine reaches Grace and counts as delivered; the address of no user is offered an invitation, and no error is shown.
                Assert.Contains("[lv_suceeded] ListView (1 items)\n    #0 LinearLayout\n      [android:icon1] ImageViewEx\n      [android:text1] TextView \"grace@example.com: ", screens[9]);
                Assert.Contains("TextView \"nobody@example.com\"", screens[9]);
                Assert.DoesNotContain("Errors occurred", screens[9]);
                Assert.Contains("[Material] TextView \"P1\"\n      [android:text1] TextView \"Low carbon steel, 125 HB\"", screens[10]);
                Assert.Contains("[Material] TextView \"P2\"\n      [android:text1] TextView \"Alloy steel, hardened and tempered, 300 HB\"", screens[10]);
                Assert.Contains("[MaterialSpinner] DropDownList (1 items, #0 chosen)\n    LinearLayout\n      [Material] TextView \"P2\"", screens[11]);
                Assert.Contains("[SelectMachineSpinner] DropDownList (3 items, #2 chosen)\n    [android:text1] TextView \"Mill 5-axis\"", screens[11]);
                Assert.Contains("TextView \" Machine Hourly Cost:\"\n  TextView \"80\"", screens[11]);
                // Each feature's row, then its assembly's.
                Assert.Equal(new[] { "Through hole", "Drilling", "Through hole", "Helical milling" }, Rows(screens[12]));
                Assert.Contains("-- dialog AlertDialog \"Rename\"\n  [android:title] TextView \"Rename\"\n  [captionText] TextView \"Feature name\"\n  [editText] EditText \"\"", screens[13]);
                Assert.Contains("[android:button_1] Button \"OK\" (disabled)", screens[13]);
                Assert.Contains("[SpreadSheetViewRowText] TextView \"Helical bore\"", screens[14]);
                Assert.Single(screens[14].Split("[SpreadSheetViewRowText] TextView \"Through hole\"").Skip(1));
                // The Features tab's Copy: a second Helical bore with its assembly's copy.
                Assert.Equal(new[] { "Through hole", "Drilling", "Helical bore", "Helical milling", "Helical bore", "Helical milling" }, Rows(screens[15]));
                Assert.Contains("TextView \"Tool list\"", screens[16]);
                Assert.Contains("[SpreadSheetViewRowText] TextView \"1\"\n  #2 LinearLayout\n    [SpreadSheetViewRowOffset] View\n    [SpreadSheetViewRowText] TextView \"Drilling\"", screens[16]);
                Assert.Contains("[SpreadSheetViewRowText] TextView \"2\"\n  #11 LinearLayout\n    [SpreadSheetViewRowOffset] View\n    [SpreadSheetViewRowText] TextView \"Helical milling\"", screens[16]);
                Assert.Contains("-- dialog AlertDialog \"Rename\"\n  [android:title] TextView \"Rename\"\n  [captionText] TextView \"Assembly name\"\n  [editText] EditText \"\"", screens[17]);
                Assert.Contains("[android:button_1] Button \"OK\" (disabled)", screens[17]);
                Assert.Contains("[SpreadSheetViewRowText] TextView \"2\"\n  #11 LinearLayout\n    [SpreadSheetViewRowOffset] View\n    [SpreadSheetViewRowText] TextView \"Helical finishing\"", screens[18]);
                Assert.Single(screens[18].Split("\"Helical milling\"").Skip(1));
                // Down, drag and Delete on the Tools tab, each shown in the stored order with its numbers; a row's Send copy to closes its dialog there.
                Assert.Equal(new[] { "1", "Helical finishing", "2", "Drilling", "3", "Helical milling" }, Rows(screens[19]));
                Assert.Equal(new[] { "1", "Helical milling", "2", "Helical finishing", "3", "Drilling" }, Rows(screens[20]));
                Assert.Equal(new[] { "1", "Helical finishing", "2", "Drilling" }, Rows(screens[21]));
                Assert.Equal(new[] { "1", "Helical finishing", "2", "Drilling" }, Rows(screens[22]));
                Assert.DoesNotContain("-- dialog AlertDialog \"Send copy to\"", screens[22]);
                // The assembly page's Send assembly to, Drilling's, closes its dialog and the page stays; the Features tab's Delete takes the second Helical bore.
                Assert.Contains("[edittext_name] EditText \"Drilling\"", screens[23]);
                Assert.DoesNotContain("-- dialog AlertDialog \"Send copy to\"", screens[23]);
                Assert.Equal(new[] { "Through hole", "Drilling", "Helical bore", "Helical finishing" }, Rows(screens[24]));
                Assert.Contains("-- dialog Dialog \"Export - Bracket\"", screens[25]);
                Assert.Contains("LinearLayout tag \"901\"\n    [itemIsNew] ImageView", screens[25]);
                Assert.Contains("LinearLayout tag \"Request new software\"", screens[25]);
                Assert.Contains("[outputFormat_Header] TextView \"Package format\"\n  [outputFormat_Spinner] MvxSpinner (2 items, #0 chosen)\n    TextView \"One file per tool\"", screens[26]);
                Assert.Contains("[jobExport_assemblies3DCollisionSpinner] MvxSpinner (2 items, #1 chosen)\n    TextView \"STL\"", screens[26]);
                Assert.Contains("[jobExport_assemblies3DCollisionCheckbox] CheckBox \"3D anti-collision model\" (on)", screens[26]);
                Assert.Contains("[jobExport_itemsDrawing] CheckBox \"2D drawing\" (off)", screens[26]);
                // The task manager lists the export and the two reports, each downloaded under the job's name: the files the stand-in wrote of Bracket.
                Assert.Contains("[ListView] MvxListView (3 items)", screens[27]);
                foreach (var report in new[] { "Bracket.pdf", "Bracket.xlsx" })
                    Assert.Contains("TextView \"" + report + "\"\n      TextView \"" + string.Format(MiviNor.Common.ClientLocalizableResources.Resource.JobReportDownloadSuccess, "Bracket") + "\"", screens[27]);
                var pdf = File.ReadAllText(Path.Combine(host.Home, "Documents", "Bracket.pdf"));
                Assert.StartsWith("%PDF-", pdf);
                Assert.Contains("(Bracket) '", pdf);
                using (var workbook = System.IO.Compression.ZipFile.OpenRead(Path.Combine(host.Home, "Documents", "Bracket.xlsx")))
                using (var sheet = new StreamReader(workbook.GetEntry("xl/worksheets/sheet1.xml").Open()))
                    Assert.Contains("<t>Helical finishing</t>", sheet.ReadToEnd());
                Assert.Contains("[titleRecent] TextView \"Export job recent partners\"\n  LinearLayout tag \"903\"", screens[28]);
                Assert.Contains("#4 TextView \"0.3937\"", screens[29]);
                Assert.Contains("#10 TextView \"0.6299\"", screens[29]);
                // The product table's Send copy to leaves the table as it was; so does My tools' for the reamer's tool, named Reamer kit.
                Assert.Contains("== MainActivity", screens[30]);
                Assert.Contains("[Title] TextView \"Reamers\"", screens[30]);
                Assert.DoesNotContain("-- dialog AlertDialog \"Send copy to\"", screens[30]);
                Assert.Contains("[MachineSpinner] MvxSpinner (3 items, #1 chosen)\n    [android:text1] TextView \"Lathe\"", screens[31]);
                Assert.Equal(new[] { "Reamer kit" }, Rows(screens[32]));
                Assert.DoesNotContain("-- dialog AlertDialog \"Send copy to\"", screens[32]);
                Assert.Contains("[SelectMachineSpinner] DropDownList (3 items, #2 chosen)\n    [android:text1] TextView \"Mill 5-axis\"", screens[33]);
                // Grace's current job (the app's temporary one, no job being open) holds the assembly added to it once; her job
                // list holds what Ada sent, newest first; her copy of Bracket has its assemblies in the order Ada left them.
                Assert.Equal(new[] { "1", "Rud D10" }, Rows(screens[34]));
                Assert.Equal(new[] { "Reamer kit", "Reamer 10 mm H7, 6 flutes", "Bracket", "Drilling", "Helical finishing", "Bracket" }, Rows(screens[35]));
                Assert.Equal(new[] { "1", "Helical finishing", "2", "Drilling" }, Rows(screens[37]));
                // Grace's copy holds Bracket's features, each with its copied assembly, and no machine (Ada's is not hers); its Features tab,
                // opened right after the job, is not the error screen, nor is any other screen of these runs.
                Assert.Empty(host.Server.State.FindByEmail("grace@example.com").MachineOfJob);
                Assert.Equal(new[] { "Through hole", "Drilling", "Helical bore", "Helical finishing" }, Rows(screens[36]));
                Assert.DoesNotContain("== ExceptionActivity", output);
                // No call on these paths is refused or unknown to the stand-in.
                Assert.DoesNotMatch(@"\n4\d\d ", "\n" + log);
                // A job's assembly returns to its job, not to My tools.
                Assert.Contains("[MenuElement] LinearLayout tag \"0\"\n    [MenuButtonImage] ImageViewEx\n    [MenuButtonText] TextView \"Return\nto job\"", screens[38]);
                // Her copy of Ada's machine, its new cost saved, was made by Ada and last modified by her.
                Assert.Contains("TextView \" Machine Hourly Cost:\"\n  TextView \"95\"", screens[39]);
                Assert.Contains("TextView \"Created by:\"\n  TextView \"ada@example.com\"\n  TextView \"Last Modified By:\"\n  TextView \"grace@example.com\"", screens[39]);
                // Her copy of Bracket, open, holds the tap's assembly added to it once, also after a restart.
                Assert.All(screens[40..], tools => Assert.Equal(new[] { "1", "Helical finishing", "2", "Drilling", "3", "Kvamme M10 tapping" }, Rows(tools)));

                // Housing's material by standard: DIN (of two standards) lists its four materials; C15 is P1's, of 125 HB; it is
                // the job's material, and Flange's (Housing renamed) after the restart.
                var standard = output.Substring(output.IndexOf("> choose StandardsSpinner 0"));
                Assert.Contains("[StandardsSpinner] Spinner (2 items, #0 chosen)\n    [android:text1] TextView \"DIN\"", standard);
                var designations = standard.Substring(standard.IndexOf("> tap MaterialsSpinner"));
                var list = designations.Substring(designations.IndexOf("[dropdownlist] ListView (4 items)"));
                Assert.Equal(new[] { "42CrMo4", "C15", "GG-25", "X5CrNi18-10" }, Regex.Matches(list.Substring(0, list.IndexOf("\n> ")),
                    "#\\d LinearLayout\n      \\[android:text1\\] TextView \"([^\"]*)\"").Select(m => m.Groups[1].Value));
                var specified = designations.Substring(designations.IndexOf("> choose dropdownlist 1"));
                Assert.Contains("[HardnessSpinner] Spinner (1 items, #0 chosen)\n    [android:text1] TextView \"125 - 125\"", specified);
                Assert.Contains("[MaterialGroup] TextView \"P\"", specified);
                Assert.Contains("[MaterialSubGroup] TextView \"P1\"", specified);
                const string c15 = "[MaterialSpinner] DropDownList (1 items, #0 chosen)\n    LinearLayout\n      [Material] TextView \"P1\"\n      [android:text1] TextView \"DIN - C15\"";
                Assert.Contains(c15, specified.Substring(specified.IndexOf("> tap android:button_1")));
                var flange = restarted.Substring(restarted.IndexOf("> tap MenuButtonText 2"));
                flange = flange.Substring(0, flange.IndexOf("> choose taskbarList 1"));
                Assert.Contains("[JobNameEdit] EditText \"Flange\"", flange);
                Assert.Contains(c15, flange);
                Assert.Equal(("DIN", 1), (host.Server.State.Jobs.Single(j => j.Info.Title == "Flange" && j.Owner == user).Info.MaterialStandard, host.Server.State.Jobs.Single(j => j.Info.Title == "Flange" && j.Owner == user).Info.MaterialId));

                // The pictures picked from the gallery: Bracket's shows at once, and after the restart as the picture the server keeps
                // for it (its JPEG, as big); Mill 5-axis shows the one kept for it in its editor, also after the restart.
                var job = host.Server.State.Jobs.First(j => j.Info.Title == "Bracket" && j.Owner == user);
                var bracket = job.Info;
                Assert.Contains("[JobImage] ImageViewEx bitmap 64x48", output.Substring(output.IndexOf("> pick ")));
                var reopened = restarted.Substring(restarted.LastIndexOf("> tap MenuButtonText 2", restarted.IndexOf("> choose taskbarList 0")));
                Assert.Contains("[JobImage] ImageViewEx image \"" + host.Server.BaseUri + "WebServices/File.svc/User/" + bracket.ImageId + "\"", reopened);
                var kept = host.Server.State.Files[bracket.ImageId].Content;
                Assert.Equal((64, 48), (Android.Graphics.BitmapFactory.DecodeByteArray(kept, 0, kept.Length).Width, Android.Graphics.BitmapFactory.DecodeByteArray(kept, 0, kept.Length).Height));
                var mill = user.Machines.Single(m => m.NcMachineName == "Mill 5-axis").ImageId;
                var machineImage = "\\[Image\\] ImageViewEx image \"" + host.Server.BaseUri + "WebServices/File.svc/\\w+/" + mill + "\\?";
                Assert.Matches(machineImage, output.Substring(output.LastIndexOf("> pick ")));
                Assert.Matches(machineImage, restarted.Substring(restarted.IndexOf("> tap MenuElement 1"), restarted.IndexOf("> choose taskbarList 1") - restarted.IndexOf("> tap MenuElement 1")));
                Assert.Equal(new[] { bracket.ImageId, mill.Value }, host.Server.State.Files.Keys.Take(2));
                Assert.Equal(new[] { "Through hole", "Helical bore" }, job.Features.OrderBy(f => f.Sequence).ThenBy(f => f.JobFeatureId).Select(f => f.FeatureName));
                Assert.Equal(new[] { "Drilling", "Helical finishing" }, host.Server.State.ToolAssemblies.Where(a => a.JobId == bracket.Id && !a.Purged && !a.IsTemp).Select(a => a.Info.Title).OrderBy(t => t));
                Assert.Equal("Mill 5-axis", user.Machines.Single(m => m.ObjectId == user.MachineOfJob[bracket.Id]).NcMachineName);
                Assert.Equal(2, user.Tasks.Count);
                Assert.Equal("Custom: 2 tool assemblies, SingleToolFile (STL, DXF)", user.Tasks[0].TaskMessage);
                Assert.StartsWith("Shop floor viewer: 2 tool assemblies, ", user.Tasks[1].TaskMessage);
                Assert.All(user.Tasks, t => Assert.Equal(("Bracket", "Bracket.zip"), (t.TaskTitle, t.Filename)));
            }
        }

        /// <summary>The texts of a screen's rows (SpreadSheetViewRowText), top to bottom.</summary>
        private static string[] Rows(string screen) =>
            screen.Split("[SpreadSheetViewRowText] TextView \"").Skip(1).Select(r => r.Substring(0, r.IndexOf('"'))).ToArray();

        [Fact]
        public void OneFileForAllToolsTurnsTheCustomExportsOptionsOffAndAnotherUsersJobIsNotExported()
        {
            var exports = _client.MiviNorClient.ExportJobServiceClient;
            var custom = new MiviNor.Client.Infrastructure.ViewModels.Export.ExportCustomSettingsViewModel(null,
                exports.GetExportJobSettings(_client.ApplicationSettings).ToDictionary(s => s.SettingsId), new MiviNor.Data.Export.ExportJobModel(null));
            custom.InitializeView();
            Assert.True(custom.ToolAssemblySettings.EngineeringDrawing.IsEnabled);
            custom.ExportPackageFormatSettings.ExportPackageFormat.Control.SelectItemByKey(MiviNor.Enumerations.Shop.ExportJobOptionEnumValueDefinition.MultiToolFile);
            Assert.False(custom.ToolAssemblySettings.EngineeringDrawing.IsEnabled);
            Assert.False(custom.ToolItemSettings.ProductImageAndArtwork.IsEnabled);

            custom.OnExport = () => { };
            custom.ExportCommand.Execute(null);
            Assert.Equal(MiviNor.Enumerations.Shop.ExportJobOptionEnumValueDefinition.MultiToolFile, custom.CurrentExportModel.Options.ExportPackageFormat);
            var job = _user.AddJob(new JobInfo("Bracket", "", "", null));
            Assert.ThrowsAny<Exception>(() => exports.QueueExportJob(job.Info.Id + 1000, custom.CurrentExportModel.Options, _client.ApplicationSettings));
            Assert.Equal(MiviNor.Enumerations.User.McTaskStatus.Queued, exports.QueueExportJob(job.Info.Id, custom.CurrentExportModel.Options, _client.ApplicationSettings).TaskStatus);
        }

        [Fact]
        public void AJobsToolAssembliesScreenWhoseLoadFailedIsDestroyedWithoutACrash()
        {
            var failed = Task.FromException<MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob.AssemblySummaryMobileViewModel>(new WebException("down"));
            new MiviNor.UI.Droid.FinalScreens.Jobs.JobToolAssembliesFragment(failed).OnDestroy();
        }

        [Fact]
        public void JobsAreTheUsersOwnAndAnotherJobIsRefused()
        {
            _user.AddJob(new JobInfo("Bracket", "W-17", "Steel flange", null));
            var housing = _user.AddJob(new JobInfo("Housing", "", "", null));
            _user.RefreshJobs();
            Assert.Equal(new[] { "Bracket", "Housing" }, _user.Jobs.Select(j => j.Info.Title).OrderBy(t => t));

            Assert.ThrowsAny<Exception>(() => _user.RefreshJobInfo(housing.Info.Id + 1000));
            var sent = _user.SendJob(new SendJobRequest { JobInfo = housing.Info, EmailAddressesList = new List<string> { "nobody@example.com" } });
            Assert.Equal(JobOperationResult.UserNotFoundError, sent.Single().JobOperationResult);
            // The client offers an address of no user an invitation, as the send dialog's results show.
            Assert.Equal("nobody@example.com", DataHelpers.ConvertToOperationResults(sent).UserNotFoundEmailList.Single().EmailAddress);

            _user.DeleteJob(housing.Info);
            _user.RefreshJobs();
            Assert.Equal("Bracket", _user.Jobs.Single().Info.Title);
        }

        [Fact]
        public void MachineIsReadBackUnderItsNameAndANamelessOneIsNotValid()
        {
            var machines = _user.DataProvider.MachinesDataProvider;
            var machine = machines.AddNcMachineForCurrentUser();
            machine.MachineInfo.Name = "Mill 5-axis";
            machine.MachineInfo.CostPerHour = 80;
            machines.UpdateNcMachine(machine);

            var saved = machines.GetMachinesForCurrentUser().Single();
            Assert.Equal("Mill 5-axis", saved.MachineInfo.Name);
            Assert.Equal(80, saved.MachineInfo.CostPerHour);

            // The machine group's name input, as the edit screen builds it from the saved values.
            var group = new MiviNor.DataContracts.MachiningFeature.MachiningFeaturePropertyGroupOfProperties { FeatureProperties = new List<IMachiningFeatureProperty>
                { new MiviNor.DataContracts.MachiningFeature.MachiningFeatureStringProperty { PropertyId = (int)PropId.NcMachineName, Caption = "Name", IsMandatory = true } } };
            var name = (MachiningFeatureStringPropertyViewModel)MachineHelper.CreateBlockProperties(group, saved.MachineInfo.Properties, Units.Metric).Single();
            Assert.Equal("Mill 5-axis", name.Value);
            Assert.True(name.IsValid);
            name.Value = "";
            Assert.False(name.IsValid);
        }
    }
}
