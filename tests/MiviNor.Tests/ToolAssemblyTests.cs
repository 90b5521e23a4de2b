using System.Net;
using System.Net.Sockets;
using System.Reflection;
using MiviNor.API;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Model3D;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Services.Branding;
using MiviNor.Client.Services.Types;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.Services.Utility;
using MiviNor.Client.UI.Views;
using MiviNor.Common;
using MiviNor.CommonMobile;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.MobilePresenters.DalOverrides;
using Xunit;

namespace MiviNor.Tests
{
    /// <summary>
    /// Tool assemblies as the app's data layer builds them (the signed-in user's job, its assembly, catalogue items
    /// added to it, projection lengths, the name, problem reports, the 3D model through ModelStore and the
    /// mesh reader), against the web services stand-in on a free 127.0.0.1 port.
    /// </summary>
    [Collection("WebServices")]
    public class ToolAssemblyTests : IDisposable
    {
        private const string Email = "tom@example.com";
        private readonly MiviNorServer.StandInServer _server;
        private readonly string _folder = Directory.CreateTempSubdirectory("mivinor-assembly").FullName;
        private readonly IUser _user;

        public ToolAssemblyTests()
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
                UserName = Email, RetypedUserName = Email, Password = "s3cret!", RetypedPassword = "s3cret!", FirstName = "Tom", LastName = "Lee"
            };
            new SessionManager(sessionHandler).OpenSession(form);
            var signIn = new SignInViewModel(new SignInWindowView(null)) { UserName = Email, Password = "s3cret!" };
            _user = new SessionManager(sessionHandler).OpenSession(signIn).Info.User;
            // As UserAccountController does once a user is signed in, without loading the catalogue data.
            objects.Get<IToolSelectionClient>().Initialize(config.CurrentSettings, true, skipInitforTest: true);
        }

        public void Dispose()
        {
            _server.Dispose();
            Directory.Delete(_folder, true);
        }

        private class InlineDispatcher : DispatcherContextBase
        {
            protected override void DoInvoke(Action method) => method();
            protected override void DoBeginInvoke(Action method) => method();
            public override bool CheckAccess() => true;
        }

        /// <summary>As CreateToolAssemblyTask does it: a job, a new assembly in it, then the catalogue items added one by one.</summary>
        private IToolAssembly Build(params (long ObjectId, long NodeId)[] items)
        {
            var job = _user.AddJob(new JobInfo(), true);
            var assembly = job.AddToolAssembly(new ToolAssemblyInfoExtended(), true);
            foreach (var item in items)
                assembly.AddToolItem(new ToolItemInfo(item.ObjectId, item.NodeId, AssemblyToolItemSide.Workpiece, brand: Brand.Ixrivik), true, true);
            return assembly;
        }

        /// <summary>The app through the host, in a collection of its own (see AssemblyInfo.cs).</summary>
        public class ThroughTheHost
        {
            [HostFact]
            public void ProductRowIsAddedToANewAssemblyAndItsPageAndViewerShowThroughTheHost()
            {
                using var host = new Host();
                var log = new StringWriter();
                host.Server.Router.Log = TextWriter.Synchronized(log);
                var screens = host.SignedIn(
                    "choose listView 0", "wait 5", "choose GridView 0", "wait 5", "choose GridView 0", "wait 5",
                    // The 10 mm end mill's row (Ixrivik sells, so the table starts with its select column and the row texts are the descriptions).
                    "tap SpreadSheetViewRowText 1", "wait 3", "tap MenuElement", "wait 10",
                    // Free form asked for, then "Add additional items" (the sixth menu button) opens the catalogue on this
                    // assembly: the 10 mm shrink fit chuck is added and the page comes back with both; its free-form link
                    // lists the connection. The assembly is named.
                    "check switch_freeform", "wait 2", "tap MenuElement 5", "wait 5", "choose GridView 0", "wait 3", "choose GridView 1", "wait 3",
                    "tap SpreadSheetViewRowText 1", "wait 2", "tap MenuElement", "wait 6", "tap freeform_warning", "wait 2", "tap android:button_1",
                    "type edittext_name Roughing 10 mm", "key edittext_name done", "wait 3",
                    // A thread mill whose length the catalogue lacks: the viewer downloads and shows the model, the thread
                    // mill missing from it, and its problem is reported (Send stays off until a subject is chosen).
                    "tap MenuElement 5", "wait 5", "choose GridView 0", "wait 3", "choose GridView 2", "wait 3",
                    "tap SpreadSheetViewRowText 0", "wait 2", "tap MenuElement", "wait 6", "tap viewerSeparator", "wait 8",
                    "tap viewerReportProblem", "wait 3", "tap android:button_1", "tap EnumDialog_DropDown", "wait 2", "tap android:text1 2", "wait 1",
                    "tap android:button_1", "wait 4",
                    // The end mill's row selected, Edit projection length (the fifth menu button): 40 mm is saved,
                    // then 80 mm, beyond the 46 mm the clamp allows, is warned of and kept.
                    "tap SpreadSheetViewRowText 0", "wait 2",
                    // Its model downloaded from the row's "Download model" (the ninth menu button): OK stays off until a file is chosen.
                    "tap MenuElement 8", "wait 4", "tap android:button_1", "choose OptionListView 0", "tap android:button_1", "wait 5",
                    "tap main_taskManagerButton", "wait 2", "back", "wait 2",
                    "tap MenuElement 4", "wait 5", "type ProjectionEdit 40", "tap android:button_1", "wait 8",
                    "tap MenuElement 4", "wait 5", "type ProjectionEdit 80", "tap android:button_1", "wait 8",
                    // Left with the back key (Yes to leaving the page), a second assembly is built from the product table.
                    "back", "wait 2", "tap android:button_1", "wait 3", "choose listView 0", "wait 5", "choose GridView 0", "wait 3",
                    "choose GridView 0", "wait 3", "tap SpreadSheetViewRowText 1", "wait 2", "tap MenuElement", "wait 10",
                    // Its second item, the 10 mm chuck added with Add additional items, deleted from its row (Delete, the fourth menu button, then Yes).
                    "tap MenuElement 5", "wait 5", "choose GridView 0", "wait 3", "choose GridView 1", "wait 3", "tap SpreadSheetViewRowText 1", "wait 2", "tap MenuElement", "wait 6",
                    "tap SpreadSheetViewRowText 1", "wait 1", "tap MenuElement 3", "wait 1", "tap android:button_1", "wait 5", "screen",
                    // Then its end mill's projection length set to 40 mm, its notes typed, its feeds and speeds at 165 m/min (OK),
                    // then it is named and added to a new job (Add to, New job) and to My tools (Add to, My tools).
                    "tap MenuElement 4", "wait 2", "type ProjectionEdit 40", "tap android:button_1", "wait 1",
                    "type edittext_notes Roughing pass, flood coolant", "tap MenuElement 6", "wait 5", "type EditTextSliderValue#2 165", "key EditTextSliderValue#2 done", "wait 1",
                    "tap buttonOk", "type edittext_name Berge D10 rough", "key edittext_name done", "wait 1",
                    "tap MenuElement 0", "choose taskbarSubmenu 1", "wait 2", "tap MenuElement 0", "choose taskbarSubmenu 2", "wait 2",
                    // A third: the 10 mm chuck, the tap added; Insert above (the eleventh menu button) on the tap's row
                    // offers the extension that fits between them, which is put there.
                    "back", "wait 2", "tap android:button_1", "wait 3", "choose listView 0", "wait 5", "choose GridView 0", "wait 3", "choose GridView 1", "wait 3",
                    "tap SpreadSheetViewRowText 1", "wait 2", "tap MenuElement", "wait 8", "tap MenuElement 5", "wait 5", "choose GridView 1", "wait 3",
                    "choose GridView 4", "wait 3", "tap SpreadSheetViewRowText 0", "wait 2", "tap MenuElement", "wait 6", "tap SpreadSheetViewRowText 1", "wait 2",
                    "tap MenuElement 10", "wait 5", "choose GridView 0", "wait 3", "tap SpreadSheetViewRowText 0", "wait 2", "tap MenuElement", "wait 6",
                    // A fourth: the long 6 mm chuck, which is obsolete, the 6 mm end mill added below it; the chuck's Status cell's "Find replacement"
                    // lists the chuck that replaces it, which is put in its place; the assembly is added to My tools.
                    "back", "wait 2", "tap android:button_1", "wait 3", "choose listView 0", "wait 5", "choose GridView 0", "wait 3", "choose GridView 1", "wait 3",
                    "tap SpreadSheetViewRowText 2", "wait 2", "tap MenuElement", "wait 8", "tap MenuElement 5", "wait 5", "choose GridView 0", "wait 3", "choose GridView 0", "wait 3",
                    "tap SpreadSheetViewRowText 0", "wait 2", "tap MenuElement", "wait 8", "tap android:button_1", "wait 5", "choose GridView 0", "wait 5",
                    "tap SpreadSheetViewRowText 0", "wait 2", "tap MenuElement", "wait 8", "tap MenuElement 0", "choose taskbarSubmenu 2", "wait 2");
                var replaced = screens.Substring(screens.LastIndexOf("> back"));
                screens = screens.Substring(0, screens.Length - replaced.Length);

                // The product table shows every column of the rows; picking a row offers adding it to an assembly.
                Assert.Contains("TextView \"IX-EM-1000-4\"", screens);
                Assert.Contains("[SpreadSheetViewRowText] TextView \"Solid end mill 10 mm, 4 flutes\"", screens);
                var picked = screens.Substring(screens.IndexOf("> tap SpreadSheetViewRowText 1"));
                Assert.Contains("[MenuElement] LinearLayout tag \"0\"\n", picked.Substring(0, picked.IndexOf("> tap MenuElement")));
                // The temporary assembly gave way to one in a new job of Ada's, holding the end mill; its page opens.
                // (The stand-in's template jobs hold assemblies of no user, listed before hers.)
                var assembly = host.Server.State.ToolAssemblies.First(a => a.Owner != null);
                Assert.Equal(new long[] { 110002, 130002, 140002 }, assembly.Items.Select(i => i.ObjectId));
                var page = picked.Substring(picked.IndexOf("> tap MenuElement"));
                Assert.Contains("[MenuButtonText] TextView \"Edit projection\nlength\"", page);
                Assert.Contains("[HeaderText] TextView \"Catalog number\"", page);
                // The table shows the assembly's item.
                Assert.Contains("[SpreadSheetViewRowText] TextView \"IX-EM-1000-4\"\n  #1 TextView \"IX-EM-1000-4\"\n  #2 TextView \"Solid end mill 10 mm, 4 flutes\"", page);
                Assert.Contains("[viewerSeparatorText] TextView \"Viewer 3 d\"", page);
                // Back from the catalogue the page holds the chuck too; the free-form connection is listed.
                var added = page.Substring(page.IndexOf("> tap freeform_warning"));
                Assert.Contains("[SpreadSheetViewRowText] TextView \"IX-SF-HSK63-10\"\n  #4 TextView \"IX-SF-HSK63-10\"", added.Substring(0, added.IndexOf("-- dialog")));
                Assert.Contains("-- dialog AlertDialog \"Free form connections\"", added);
                Assert.Contains("[SpreadSheetViewRowText] TextView \"IX-EM-1000-4\"\n  #1 LinearLayout\n    [SpreadSheetViewRowOffset] View\n    [SpreadSheetViewRowText] TextView \"IX-SF-HSK63-10\"\n  [android:button_1] Button \"OK\"", added);
                Assert.Equal(ToolItemConnectionMode.FreeForm, assembly.Items[1].ToolItemConnectionMode);
                Assert.Equal("Roughing 10 mm", assembly.Info.Title);
                var renamed = added.Substring(added.IndexOf("> key edittext_name done"));
                renamed = renamed.Substring(renamed.IndexOf("> wait"));
                Assert.Contains("[edittext_name] EditText \"Roughing 10 mm\"", renamed.Substring(0, renamed.IndexOf("> tap")));
                // Opening the 3D viewer shows the downloaded model (the missing-component note shows only over a loaded model
                // file), the thread mill missing from it, and the report button.
                var viewer = page.Substring(page.IndexOf("> tap viewerSeparator"));
                Assert.Contains("[edittext_name] EditText \"Roughing 10 mm\"", viewer);
                Assert.Contains("[viewerPaintingView] PaintingView", viewer);
                Assert.Contains("[ItemMessage] TextView \"Component missing\"\n  [viewerReportProblem] Button", viewer);
                var report = viewer.Substring(viewer.IndexOf("> tap viewerReportProblem"));
                Assert.Contains("[EnumDialog_AdditionalInfo] EditText \"IX-ITM-2000-1\"", report);
                Assert.Contains("'android:button_1' is disabled", report.Substring(0, report.IndexOf("> tap EnumDialog_DropDown")));
                var problem = assembly.Problems.Single();
                Assert.Equal(ReportProblemEnum.Request3dModel, problem.ReportProblemEnumItem);
                Assert.Equal(new[] { "IX-ITM-2000-1" }, problem.AdditionalInformation);
                // The end mill's model file, as the server lists it for the item, downloaded and listed by the task manager.
                var model = viewer.Substring(viewer.IndexOf("> tap MenuElement 8"));
                Assert.Contains("-- dialog AlertDialog \"Download model\"\n  [android:title] TextView \"Download model\"\n  [OptionListView] ListView (1 items)\n    #0 TextView \"3D Model STP\"", model);
                Assert.Contains("'android:button_1' is disabled", model.Substring(0, model.IndexOf("> choose OptionListView 0")));
                Assert.Contains("TextView \"Model Solid end mill 10 mm, 4 flutes for Model downloaded successfully.\"", model.Substring(model.IndexOf("> tap main_taskManagerButton")));
                // The projection length dialog shows the end mill's range and its default; 40 mm is saved and shown on
                // reopening; 80 mm draws the range warning, and OK keeps it as 44 mm over the default.
                var edit = viewer.Substring(viewer.IndexOf("> tap MenuElement 4"));
                Assert.Contains("[ProjectionMin] TextView \"27\"\n  [ProjectionMax] TextView \"46\"", edit);
                Assert.Contains("[ProjectionEdit] EditText \"36\"", edit);
                var reopened = edit.Substring(edit.IndexOf("> tap MenuElement 4", 1));
                Assert.Contains("[ProjectionEdit] EditText \"40\"", reopened.Substring(0, reopened.IndexOf("> type ProjectionEdit 80")));
                var outOfRange = reopened.Substring(reopened.IndexOf("> type ProjectionEdit 80"));
                Assert.Contains("TextView \"Projection length is out of the min/max range.\nClamping length is out of the min/max range.", outOfRange);
                Assert.DoesNotContain("== ExceptionActivity", outOfRange);
                Assert.Equal(44m, assembly.Deltas.Values.Single());
                // The second assembly's page opens (not the catalogue's root, nor the end mill's node as a tree), holding the end mill.
                var third = outOfRange.Substring(outOfRange.LastIndexOf("> back"));
                var second = outOfRange.Substring(0, outOfRange.Length - third.Length);
                var deleted = second.Substring(second.IndexOf("> tap MenuElement 5"));
                second = second.Substring(0, second.Length - deleted.Length);
                second = second.Substring(second.LastIndexOf("> tap MenuElement"));
                deleted = deleted.Substring(0, deleted.IndexOf("> tap MenuElement 4"));
                Assert.Contains("[MenuButtonText] TextView \"Edit projection\nlength\"", second);
                Assert.Contains("[SpreadSheetViewRowText] TextView \"IX-EM-1000-4\"", second);
                Assert.DoesNotContain("== ExceptionActivity", second);
                // It is the first named Berge D10 rough: its copies, made later, are listed after it.
                Assert.Equal(new long[] { 110002 }, host.Server.State.ToolAssemblies.First(a => a.Info.Title == "Berge D10 rough").Items.Select(i => i.ObjectId));
                // The chuck added is deleted after Yes: no error screen, the page shows the end mill's row alone.
                Assert.Contains("[SpreadSheetViewRowText] TextView \"IX-SF-HSK63-10\"", deleted.Substring(0, deleted.IndexOf("> tap MenuElement 3")));
                Assert.Contains("-- dialog", deleted.Substring(deleted.IndexOf("> tap MenuElement 3"), deleted.IndexOf("> tap android:button_1") - deleted.IndexOf("> tap MenuElement 3")));
                var remaining = deleted.Substring(deleted.LastIndexOf("> screen"));
                Assert.Contains("[SpreadSheetViewRowText] TextView \"IX-EM-1000-4\"\n  #1 TextView \"IX-EM-1000-4\"", remaining);
                Assert.DoesNotContain("IX-SF-HSK63-10", remaining);
                Assert.DoesNotContain("== ExceptionActivity", deleted);
                // Insert above lists the extension's family; picked, its row stands between the chuck's and the tap's, as the stand-in keeps it.
                var inserted = third.Substring(third.IndexOf("> tap MenuElement 10"));
                Assert.Contains("[treeViewTitle] TextView \"Extensions\"", inserted);
                Assert.Contains("TextView \"Extension, shank 10 mm, bore 10 mm\"\n  #6 LinearLayout\n    [SpreadSheetViewRowOffset] View\n    [SpreadSheetViewRowExpandable] ImageViewEx\n    [SpreadSheetViewRowText] TextView \"IX-TP-M10\"",
                    inserted.Substring(inserted.LastIndexOf("> tap MenuElement")));
                Assert.DoesNotContain("== ExceptionActivity", inserted);
                var items = host.Server.State.ToolAssemblies.Single(a => a.Items.Any(i => i.ObjectId == 240001)).Items;
                Assert.Equal(new long[] { 130002, 160001, 240001 }, items.Select(i => i.ObjectId));
                Assert.Equal(new long?[] { null, items[0].Id, items[1].Id }, items.Select(i => i.MsToolItemId));
                // The obsolete chuck's page shows its status and offers its replacement; found, the replacement alone is listed
                // under its family, and picked, it stands in the assembly in the obsolete one's place, above the end mill.
                var obsolete = replaced.Substring(replaced.IndexOf("> tap MenuElement"));
                Assert.Contains("[HeaderText] TextView \"Status\"", obsolete.Substring(0, obsolete.IndexOf("> tap android:button_1")));
                Assert.Contains("#2 TextView \"Shrink fit chuck HSK63, bore 6 mm, long\"\n  #3 LinearLayout\n    [android:icon] ImageViewEx\n    [android:text1] TextView \"Product obsolete\"\n    [android:button_1] Button \"Find replacement\"", obsolete);
                var found = obsolete.Substring(obsolete.IndexOf("> tap android:button_1"));
                Assert.Contains("[treeViewTitle] TextView \"Shrink fit chucks\"\n      [treeViewCount] TextView \"1\"", found.Substring(0, found.IndexOf("> choose GridView 0")));
                var listed = found.Substring(found.IndexOf("> choose GridView 0"));
                Assert.Contains("[SpreadSheetViewRowText] TextView \"Shrink fit chuck HSK63, bore 6 mm\"", listed.Substring(0, listed.IndexOf("> tap MenuElement")));
                Assert.DoesNotContain("bore 6 mm, long", listed.Substring(0, listed.IndexOf("> tap MenuElement")));
                var replacement = listed.Substring(listed.IndexOf("> tap MenuElement"));
                var inPlace = "[SpreadSheetViewRowText] TextView \"IX-SF-HSK63-06\"\n  #1 TextView \"IX-SF-HSK63-06\"\n  #2 TextView \"Shrink fit chuck HSK63, bore 6 mm\"\n  #3 LinearLayout\n"
                    + "    [SpreadSheetViewRowOffset] View\n    [SpreadSheetViewRowExpandable] ImageViewEx\n    [SpreadSheetViewRowText] TextView \"IX-EM-0600-4\"";
                Assert.Contains(inPlace, replacement);
                Assert.DoesNotContain("Product obsolete", replacement);
                Assert.Equal(new long[] { 130001, 110001 }, host.Server.State.ToolAssemblies.First(a => a.Owner != null && a.Items.Any(i => i.ObjectId == 130001)).Items.Select(i => i.ObjectId));

                // After a restart, the second assembly's copy in the new job (Job, its row opened, Tools tab, the assembly's row opened) and its
                // copy in My tools (My workshop, My tools, its row opened) hold what it held: its name, its notes (saved when the name field took
                // the focus), free form on, 40 mm in the projection length dialog, and 165 m/min in its feeds and speeds, n = 165000/(pi*10).
                var restarted = host.Run("wait 3", "type edit_email ada@example.com", "type edit_password secret1", "tap android:button_1", "wait 5", "choose PartnersGrid 0", "wait 5",
                    "choose taskbarList 1", "choose taskbarSubmenu 0", "wait 3", "tap SpreadSheetViewRowOffset 0", "tap MenuButtonText 2", "wait 3",
                    "tap android:text1 1", "wait 3", "tap SpreadSheetViewRowText 0", "tap MenuButtonText 0", "wait 5",
                    "tap MenuElement 4", "wait 2", "tap android:button_2", "tap MenuElement 6", "wait 5", "tap buttonOk",
                    "choose taskbarList 2", "tap android:button_1", "wait 2", "choose tab_layout 1", "wait 3", "tap SpreadSheetViewRowOffset 0",
                    "tap MenuElement 2", "wait 5", "tap MenuElement 4", "wait 2", "tap android:button_2", "tap MenuElement 6", "wait 5",
                    // The fourth assembly's copy in My tools holds the replacement above the end mill.
                    "tap buttonOk", "choose taskbarList 2", "tap android:button_1", "wait 2", "choose tab_layout 1", "wait 3", "tap SpreadSheetViewRowOffset 2", "tap MenuElement 2", "wait 5");
                Assert.Contains(inPlace, restarted.Substring(restarted.LastIndexOf("> tap MenuElement 2")));
                var myTools = restarted.IndexOf("> choose tab_layout 1");
                foreach (var copy in new[] { restarted.Substring(0, myTools), restarted.Substring(myTools) })
                {
                    Assert.Contains("[edittext_name] EditText \"Berge D10 rough\"", copy);
                    Assert.Contains("[switch_freeform] Switch \"\" (on)", copy);
                    Assert.Contains("[edittext_notes] EditText \"Roughing pass, flood coolant\"", copy);
                    Assert.Contains("[ProjectionEdit] EditText \"40\"", copy);
                    Assert.Contains("[TextViewSliderTitle] TextView \"Cutting speed\"\n  [TextViewSliderTitleUnits] TextView \"[m/min]\"\n  [EditTextSliderValue] EditText \"165\"", copy);
                    Assert.Contains("(SpindleSpeedDefault)\"\n      TextView \"5252.1131\"", copy);
                }
                // The job listed is the new job, whose assembly is the copy (the second assembly's own job is the app's temporary one).
                var listedJobs = host.Server.State.Jobs.Where(j => !j.IsTemp).Select(j => j.Info.Id).ToList();
                var named = host.Server.State.ToolAssemblies.Where(a => a.Info.Title == "Berge D10 rough" && a.Library == null).OrderBy(a => a.Info.Id);
                Assert.Equal(new[] { false, true }, named.Select(a => listedJobs.Contains(a.JobId)));
                Assert.DoesNotContain("== ExceptionActivity", restarted);
                // No call of either run was refused (the notes too were taken before the assembly had a name).
                Assert.DoesNotContain("400 ", log.ToString());
                Assert.DoesNotContain("404 ", log.ToString());
            }
        }

        [Fact]
        public void ItemsAddedToAnAssemblyFormItsToolTree()
        {
            var assembly = Build((130001, 1300), (110001, 1100));

            var root = assembly.GetToolTreeRoot(false);
            Assert.Equal(130001, root.Info.ObjectId);
            Assert.Equal(110001, root.WorkpieceSideToolItemNeighbors.Single().Info.ObjectId);
            Assert.Equal(new long[] { 130001, 110001 }, _server.State.ToolAssemblies.Single(a => a.Owner != null).Items.Select(i => i.ObjectId));
        }

        [Fact]
        public void ProjectionLengthChangeIsSavedAndReadBack()
        {
            var assembly = Build((130001, 1300), (110001, 1100));
            var mill = assembly.GetToolTreeRoot(false).WorkpieceSideToolItemNeighbors.Single().Info;
            var tree = _user.DataProvider.ToolsTreeDataProvider;

            var extension = assembly.GetToolItemsExtensionInfo()[mill.Id];
            Assert.Equal(29m, extension.ProjectionLengthDefault);
            tree.SetToolItemExtensionLengthDelta(mill, 5m, Units.Metric);
            Assert.Equal(5m, tree.GetToolItemExtensionLengthDelta(mill, Units.Metric));
        }

        [Fact]
        public void AssemblyIsSavedUnderANameAndAnEmptyNameIsRefused()
        {
            var assembly = Build((110002, 1100));

            _user.UpdateToolAssembly(assembly, new ToolAssemblyInfoExtended("Roughing 10 mm", "side milling", assembly.Info.Id));
            Assert.Equal(("Roughing 10 mm", "side milling"), (assembly.Info.Title, assembly.Info.Description));
            Assert.ThrowsAny<Exception>(() => _user.UpdateToolAssembly(assembly, new ToolAssemblyInfoExtended("  ", "", assembly.Info.Id)));

            var saved = _server.State.ToolAssemblies.Single(a => a.Owner != null);
            Assert.Equal("Roughing 10 mm", saved.Info.Title);
        }

        [Fact]
        public void ProblemIsReportedOnlyWithASubject()
        {
            var assembly = Build((110001, 1100));
            var job = assembly.Info.JobOwner;

            Assert.True(job.ReportAssemblyProblem(assembly, ReportProblemEnum.Request3dModel, "no holder model", new List<string> { "IX-EM-0600-4" }));
            Assert.ThrowsAny<Exception>(() => job.ReportAssemblyProblem(assembly, ReportProblemEnum.NotSelected, "?", new List<string>()));
            Assert.Equal("no holder model", _server.State.ToolAssemblies.Single(a => a.Owner != null).Problems.Single().ProblemDescription);
        }

        [Fact]
        public void OnlyItemsAddedInFreeFormAreListedAsFreeFormConnections()
        {
            var assembly = Build((110002, 1100));
            // As the page's free-form switch sets it: the chuck is added free form, the thread mill connected.
            assembly.ToolItemConnectionMode = ToolItemConnectionMode.AlwaysFreeForm;
            assembly.AddToolItem(new ToolItemInfo(130002, 1300, AssemblyToolItemSide.Workpiece, brand: Brand.Ixrivik), true, true);
            assembly.ToolItemConnectionMode = ToolItemConnectionMode.ConnectOrFreeFormWhenNecessary;
            assembly.AddToolItem(new ToolItemInfo(140002, 1400, AssemblyToolItemSide.Workpiece, brand: Brand.Ixrivik), true, true);

            var connection = new MiviNor.Client.Infrastructure.View_Models.Assemblies.ListFreeFormConnectionsViewModel(assembly.GetToolTreeRoot(false)).FreeFormConnections.Single();
            Assert.Equal((110002L, 130002L), (connection.MachineSideToolItem.ObjectId, connection.WorkpieceSideToolItem.ObjectId));
        }

        [Fact]
        public void ProblemReportIsSentOnlyWithASubjectAndSomethingToTell()
        {
            MiviNor.Client.Infrastructure.View_Models.Workbench.ReportProblemViewModel Dialog(List<string> missing) =>
                new(missing, (kind, text, infos) => null, null, null, true);

            var report = Dialog(new List<string> { "IX-ITM-2000-1" });
            Assert.False(report.SendButtonEnabled);
            report.SelectedReportProblemEnumItem = ReportProblemEnum.Request3dModel;
            Assert.True(report.SendButtonEnabled);

            var empty = Dialog(new List<string>());
            empty.SelectedReportProblemEnumItem = ReportProblemEnum.Request3dModel;
            Assert.False(empty.SendButtonEnabled);
        }

        [Fact]
        public async Task ModelOfTheAssemblyIsDownloadedAndRead()
        {
            var assembly = Build((130001, 1300), (110001, 1100));
            var tree = _user.DataProvider.ToolsTreeDataProvider;

            // As the assembly view's model sets it up.
            assembly.ToolAssemblyVisualization = new MiviNor.Data.ModelViewer.ToolAssemblyVisualization(0.0005);
            var file = tree.GetAssemblyModelFilename(assembly, ModelComplexity.Low, false).Filename;
            tree.GetAssemblyModel(assembly, file, ModelComplexity.Low, false);
            var path = tree.GetAssemblyModelPath(assembly);

            var meshes = await new MeshReader().Read(path);
            Assert.Equal(2, meshes.Count);
            // The end mill starts where its 28 mm clamp length in the 80 mm chuck begins.
            Assert.Equal(52f, meshes[1].Vertices.Min(v => v.Z));
            Assert.Equal(109f, meshes[1].Vertices.Max(v => v.Z));
        }
    }
}
