using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using MiviNor.Client.Services.Compatibility;
using MiviNor.Client.Services.Remote;
using MiviNor.Common.DrateDex;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using Xunit;
using static MiviNor.Tests.Host;

namespace MiviNor.Tests
{
    /// <summary>
    /// The tool advisor's rule engine calls (RuleEngineServiceClient) against the web services stand-in:
    /// the sequences offered are those whose every operation finds a tool for the entered parameters.
    /// </summary>
    [Collection("WebServices")]
    public sealed class ToolAdvisorTests : IDisposable
    {
        private readonly MiviNorServer.StandInServer _server;
        private readonly RuleEngineServiceClient _rules;
        private readonly QueryContextWrapper _settings = new QueryContextWrapper(new QueryContext(new List<Brand> { Brand.Ixrivik }));

        public ToolAdvisorTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new MiviNorServer.StandInServer(port);
            _server.Start();
            var client = new MiviNorClient(_settings, new List<Uri> { new Uri(_server.BaseUri + "WebServices") });
            client.Session.BeginWebSession(new MiviNor.DataContracts.BeginWebSession { MachineAttributes = new Dictionary<string, string>() });
            _rules = new RuleEngineServiceClient(client);
        }

        public void Dispose() => _server.Dispose();

        private string[] Sequences(string diameter) =>
            _rules.ListDataForSequenceWithAllOperationsHaveAtLeastOneHit(5110, new Dictionary<string, string> { { "D", diameter }, { "L", "20" } }, _settings, Units.Metric)
                .RuleSequences.Select(s => s.SequenceName).ToArray();

        /// <summary>The app through the host, in a collection of its own (see AssemblyInfo.cs).</summary>
        public class ThroughTheHost
        {
            /// <summary>
            /// Through the host: the tool advisor's features, a feature's parameters, the strategies offered for them, a
            /// strategy's page with its ranked result; then My workshop's My tools tab, over the user's (empty) library.
            /// </summary>
            [HostFact]
            public void ToolAdvisorLeadsToASequenceAndItsResultsThroughTheHost()
            {
                using var host = new Host();
                var screens = host.SignedIn("choose listView 2", "wait 3", "choose GridView 0", "wait 3", "choose GridView 0", "wait 3",
                    "type 900000 50", "wait 1", "tap MenuElement", "type 900000 8.5", "wait 1", "tap MenuElement", "wait 4", "choose GridView 0", "wait 5", "choose taskbarList 2", "wait 4", "choose tab_layout 1", "wait 5");

                Assert.Contains("[treeViewTitle] TextView \"Holes\"", screens);
                Assert.Contains("[featureTitle] TextView \"Through hole\"", screens);
                // The hole's group: the workpiece material (from the selected brand's materials), D and L with their defaults.
                Assert.Contains("[headerTextView] TextView \"Hole\"\n  [featureTitle] TextView \"Material\"", screens);
                Assert.Contains("[Material] TextView \"P1\"\n      [android:text1] TextView \"Low carbon steel, 125 HB\"", screens);
                Assert.Matches(@"\[featureTitle\] TextView ""Hole diameter \(D\)""\n  (\[\d+\] )?EditText ""8\.5""", screens);  // the field goes by the number the app gives it
                Assert.Matches(@"\[featureTitle\] TextView ""Hole depth \(L\)""\n  (\[\d+\] )?EditText ""20""", screens);  // the field goes by the number the app gives it
                // D beyond its range keeps Continue off with the range message; D corrected lets it on at once.
                var beyond = screens.Substring(screens.IndexOf("> type 900000 50"), screens.IndexOf("> type 900000 8.5") - screens.IndexOf("> type 900000 50"));
                Assert.Contains("[errorTextView] TextView \"Hole diameter is out of the min/max range.\"", beyond);
                Assert.Contains("'MenuElement' is disabled", beyond);
                Assert.Contains("[Title] TextView \"Select machining strategy\"", screens);
                Assert.Contains("[treeViewTitle] TextView \"Solid drilling\"", screens);
                Assert.Contains("[treeViewTitle] TextView \"Helical milling\"", screens);
                Assert.Contains("[StrategyTitle] TextView \"Solid drilling\"", screens);
                Assert.Contains("Button \"Drilling (1)\"", screens);
                Assert.Contains("[HeaderText] TextView \"Rank\"", screens);
                Assert.Contains("[android:text1] TextView \"My tools library caption\"", screens);
                Assert.Contains("[MenuButtonText] TextView \"Create new\nassembly\"", screens);
            }

            /// <summary>
            /// Through the host: a new assembly (the 10 mm end mill), named, is added to a new job and to My tools; My tools
            /// lists it; its Details dialog keeps the notes typed and shows them when opened again; Export writes its package; Copy
            /// to, Other jobs opens the Add to dialog with Ada's job, whose Confirm waits for a job to be picked; confirming copies the
            /// library tool into that job; Add item to cart offers no other carts yet (Confirm waits for one) and puts the tool's end
            /// mill into a new cart, named in a message over My tools. With the brand switched to Dalnovel (which sells nothing
            /// through e-commerce) the tool, opened, returns to My tools, and opened again takes a Dalnovel insert; a second new
            /// cart takes only the end mill, and the result messages name the insert. A second copy of the tool in My tools is deleted
            /// (asked first). With Ada's job opened, Copy to puts the tool into it (Current job) and into a new job; a new folder,
            /// renamed, takes the tool dragged onto it; the end mill's customer part number is typed. After a restart My tools keeps
            /// them (the part number, cleared, is gone), and the two jobs' Tools tabs list the copies.
            /// </summary>
            [HostFact]
            public void AnAssemblyGoesIntoMyToolsAndFromThereIntoAnotherJobThroughTheHost()
            {
                using var host = new Host();
                var log = new StringWriter();
                host.Server.Router.Log = TextWriter.Synchronized(log);
                var all = host.SignedIn("choose listView 0", "wait 5", "choose GridView 0", "wait 5", "choose GridView 0", "wait 5",
                    "tap SpreadSheetViewRowText 1", "wait 3", "tap MenuElement", "wait 10", "type edittext_name Finishing 10 mm", "key edittext_name done", "wait 3",
                    // Add to: New job, then Add to: My tools, twice.
                    "tap MenuElement 0", "wait 2", "choose taskbarSubmenu 1", "wait 5", "tap MenuElement 0", "wait 2", "choose taskbarSubmenu 2", "wait 5",
                    "tap MenuElement 0", "wait 1", "choose taskbarSubmenu 2", "wait 4",
                    // My workshop (leaving the assembly page), My tools: the second tool deleted (No keeps it, Yes deletes it); the tool's row picked, Copy to, Other jobs.
                    "choose taskbarList 2", "wait 2", "tap android:button_1", "wait 4", "choose tab_layout 1", "wait 8",
                    "tap SpreadSheetViewRowOffset 0", "wait 1", "tap MenuElement 6", "wait 1", "tap android:button_2", "wait 1", "tap MenuElement 6", "wait 1", "tap android:button_1", "wait 4",
                    "tap SpreadSheetViewRowOffset 0", "wait 2",
                    // Details: the tool's notes typed and kept, opened again; Export: its dialog, a partner's settings, exported.
                    "tap MenuElement 5", "wait 3", "type notesValue Roughing, 2 flutes", "tap android:button_1", "wait 5", "tap MenuElement 5", "wait 3", "back",
                    "tap MenuElement 8", "wait 6", "choose partnersGrid 2", "wait 6", "tap export", "wait 8",
                    "tap MenuElement 3", "wait 2", "choose taskbarSubmenu 3", "wait 5",
                    "tap android:button_1", "wait 2", "tap SpreadSheetViewRowImage 0", "wait 2", "tap android:button_1", "wait 5",
                    // Add item to cart: Other carts (Ada has none yet), then a new cart, whose message OK closes.
                    "tap MenuElement 10", "wait 2", "choose taskbarSubmenu 1", "wait 5", "tap android:button_1", "tap android:button_2", "wait 2",
                    "tap MenuElement 10", "wait 2", "choose taskbarSubmenu 0", "wait 6", "tap android:button_1", "wait 1",
                    // The brand switched to Dalnovel (no e-commerce) from the catalogue; the tool opened from My tools returns there,
                    // opened again takes a Dalnovel insert; Add item to cart, New cart: the result messages name the insert; OK closes them.
                    "choose taskbarList 0", "wait 2", "choose listView 0", "wait 5", "tap main_brandButton", "wait 2", "choose PartnersGrid 1", "wait 8",
                    "choose taskbarList 2", "wait 2", "tap android:button_1", "wait 4", "choose tab_layout 1", "wait 8",
                    "tap SpreadSheetViewRowOffset 0", "wait 2", "tap MenuElement 2", "wait 10", "tap MenuElement 0", "wait 8", "tap MenuElement 2", "wait 10",
                    "tap MenuElement 5", "wait 5", "choose GridView 0", "wait 6", "tap SpreadSheetViewRowText 0", "wait 2", "tap MenuElement", "wait 8",
                    "choose taskbarList 2", "wait 2", "choose tab_layout 1", "wait 8", "tap SpreadSheetViewRowOffset 0", "wait 2", "tap MenuElement 10", "wait 2", "choose taskbarSubmenu 1", "wait 8", "tap android:button_1", "wait 2",
                    // Ada's job opened from the job list; back in My tools the tool copied to it (Copy to, Current job) and to a new job;
                    // a new folder renamed, the tool dragged onto it; its end mill's customer part number typed.
                    "choose taskbarList 1", "choose taskbarSubmenu 0", "wait 4", "tap SpreadSheetViewRowOffset 0", "tap MenuButtonText 2", "wait 4",
                    "choose taskbarList 2", "wait 1", "choose tab_layout 1", "wait 5", "tap SpreadSheetViewRowOffset 0", "wait 1",
                    "tap MenuElement 3", "choose taskbarSubmenu 0", "wait 3", "tap MenuElement 3", "choose taskbarSubmenu 1", "wait 3",
                    "tap MenuElement 1", "wait 3", "tap SpreadSheetViewRowOffset 0", "tap MenuElement 4", "wait 1", "type editText End mills", "tap android:button_1", "wait 2",
                    "drag SpreadSheetViewRowText#1 SpreadSheetViewRowText#0", "wait 3", "type android:text1#4 PN-10", "key android:text1#4 done", "wait 2");
                var screens = all.Substring(0, all.IndexOf("> choose taskbarList 1"));
                var mine = all.Substring(screens.Length);
                // After a restart: My tools (its folder, the part number, which is cleared, the folder collapsed), then the new job's and Ada's job's Tools tabs.
                var restarted = host.Run("wait 3", "type edit_email ada@example.com", "type edit_password secret1", "tap android:button_1", "wait 5", "choose PartnersGrid 0", "wait 5",
                    "choose taskbarList 2", "wait 1", "choose tab_layout 1", "wait 5",
                    "type android:text1#4", "key android:text1#4 done", "wait 2", "tap SpreadSheetViewRowExpandable 0", "wait 1",
                    "choose taskbarList 1", "choose taskbarSubmenu 0", "wait 4", "tap SpreadSheetViewRowOffset 0", "tap MenuButtonText 2", "wait 4", "tap android:text1 1", "wait 3",
                    "choose taskbarList 1", "choose taskbarSubmenu 0", "wait 4", "tap SpreadSheetViewRowOffset 1", "tap MenuButtonText 2", "wait 4", "tap android:text1 1", "wait 3");

                var addTo = screens.Substring(screens.IndexOf("> tap MenuElement 0"));
                Assert.Contains("[headerTitleText] TextView \"New job\"\n    #2 LinearLayout\n      [icon] ImageViewEx\n      [headerTitleText] TextView \"My tools library caption\"", addTo);
                var state = host.Server.State;
                var job = state.Jobs.First(j => !j.IsTemp);
                var library = state.ToolAssemblies.Single(a => a.Library == MiviNor.Enumerations.User.ToolLibraryType.ToolLibrary && !a.Purged);

                // My tools lists the two tools; Delete asks first: No keeps both, Yes deletes the one picked.
                Assert.Equal(2, Shown(screens, "wait 8").Split("[SpreadSheetViewRowText] TextView \"Finishing 10 mm\"").Length - 1);
                Assert.Contains("-- dialog AlertDialog \"Delete assembly\"", Shown(screens, "tap MenuElement 6"));
                Assert.Equal(2, Shown(screens, "tap android:button_2").Split("[SpreadSheetViewRowText] TextView \"Finishing 10 mm\"").Length - 1);
                Assert.Equal(1, Shown(screens, "wait 4", 2).Split("[SpreadSheetViewRowText] TextView \"Finishing 10 mm\"").Length - 1);
                // My tools lists the tool (its row with today's date); the Copy to dialog lists Ada's job.
                var myTools = addTo.Substring(addTo.IndexOf("> choose tab_layout 1"));
                Assert.Contains("[HeaderText] TextView \"Last Modified Date\"", myTools);
                Assert.Contains("#7 TextView \"" + DateTime.Now.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture) + "\"", myTools);
                Assert.Contains("[SpreadSheetViewRowText] TextView \"Finishing 10 mm\"", myTools);
                // Its details: the library's caption, who made and changed it, the notes as typed, which the library keeps and the dialog opened again shows.
                var details = myTools.Substring(myTools.IndexOf("> tap MenuElement 5"), myTools.IndexOf("> tap MenuElement 8") - myTools.IndexOf("> tap MenuElement 5"));
                Assert.Contains("-- dialog AlertDialog \"Tool assembly detail caption\"", details);
                Assert.Contains("[createdByValue] TextView \"ada@example.com\"\n  [lastModifiedByLabel] TextView \"Last Modified By :\"\n  [lastModifiedByValue] TextView \"ada@example.com\"", details);
                Assert.Contains("[notesValue] EditText \"Roughing, 2 flutes\"", details.Substring(details.LastIndexOf("> tap MenuElement 5")));
                Assert.Equal(("Finishing 10 mm", "Roughing, 2 flutes"), (library.Info.Title, library.Info.Description));
                // Export: the dialog for the tool, then the chosen partner's settings.
                var export = myTools.Substring(myTools.IndexOf("> tap MenuElement 8"), myTools.IndexOf("> tap export") - myTools.IndexOf("> tap MenuElement 8"));
                Assert.Contains("-- dialog Dialog \"Export - Finishing 10 mm\"", export);
                Assert.Contains("[outputFormat_Spinner] MvxSpinner (2 items, #0 chosen)\n    TextView \"One file per tool\"", export);
                Assert.Contains("[assemblyEngineeredDrawingCheckbox] CheckBox \"Engineering drawing\" (on)", export);
                // The package the library export wrote into the device's documents, with that partner's settings.
                using (var package = System.IO.Compression.ZipFile.OpenRead(System.IO.Path.Combine(host.Home, "Documents", "Finishing 10 mm.zip")))
                    Assert.Equal("Custom: SingleToolFile (STP, DXF)\nIX-EM-1000-4\n", new System.IO.StreamReader(package.GetEntry("Finishing 10 mm.txt").Open()).ReadToEnd());
                var dialog = myTools.Substring(myTools.IndexOf("> choose taskbarSubmenu 3"));
                Assert.Contains("-- dialog AlertDialog \"Copy to\"", dialog);
                Assert.Contains("[AddToolTo_Header] TextView \"Copy tool user message\"", dialog);
                Assert.Contains("#3 TextView \"ada@example.com\"", dialog);
                // Confirm before a job is picked does nothing; once the job's row is picked it copies the tool into the job.
                var early = dialog.Substring(dialog.IndexOf("> tap android:button_1"));
                Assert.Contains("'android:button_1' is disabled", early.Substring(0, early.IndexOf("> wait")));
                // (Copy to, Current job adds a third at the end, with the Dalnovel insert the tool has by then.)
                Assert.Equal(3, state.ToolAssemblies.Count(a => a.JobId == job.Info.Id && !a.Purged));
                Assert.Equal(new long[] { 110002, 110002, 110002, 310001 }, state.ToolAssemblies.Where(a => a.JobId == job.Info.Id).SelectMany(a => a.Items).Select(i => i.ObjectId));
                // Other carts lists none, and its Confirm waits for a cart; a new cart takes the library tool's end mill.
                var carts = dialog.Substring(dialog.IndexOf("> tap MenuElement 10"));
                Assert.Contains("-- dialog AlertDialog \"Add item to other orders caption\"", carts);
                Assert.Contains("[AddToolTo_Header] TextView \"Add item to other order user message\"", carts);
                Assert.Contains("'android:button_1' is disabled", carts);
                Assert.Equal(new long[] { 110002 }, state.Orders.First().OrderItems.Select(i => i.AssemblyToolItemId));
                // The message names the new cart over My tools, which stays once OK closes it.
                var added = carts.Substring(carts.IndexOf("> choose taskbarSubmenu 0"), carts.IndexOf("> choose taskbarList 0") - carts.IndexOf("> choose taskbarSubmenu 0"));
                Assert.Contains("-- dialog AlertDialog \"Add item to cart\"\n  [android:title] TextView \"Add item to cart\"\n  TextViewFixingLinks \"Added item to cart Cart 1.\"", added);
                var closed = added.Substring(added.IndexOf("> tap android:button_1"));
                Assert.Contains("[SpreadSheetViewRowText] TextView \"Finishing 10 mm\"", closed);
                Assert.DoesNotContain("-- dialog AlertDialog", closed);
                Assert.Contains("#2 TextView \"Solid end mill 10 mm, 4 flutes\"\n  #3 LinearLayout\n    [SpreadSheetViewRowOffset] View\n    [SpreadSheetViewRowExpandable] ImageViewEx\n    [SpreadSheetViewRowText] TextView \"DN-CN-120408\"", carts);
                // Return to my tools leaves the tool's page for My tools.
                Assert.Contains("[MenuButtonText] TextView \"Return to\nmy tools\"", carts);
                var returned = carts.Substring(carts.LastIndexOf("> tap MenuElement 0"));
                returned = returned.Substring(0, returned.IndexOf("> tap MenuElement 2"));
                Assert.Contains("[nav_bar_new_ui_text] TextView \"My workshop\"", returned);
                Assert.Contains("[SpreadSheetViewRowText] TextView \"Finishing 10 mm\"", returned);
                var result = carts.Substring(carts.LastIndexOf("> choose taskbarSubmenu 1"));
                Assert.Contains("-- dialog AlertDialog \"Operation result messages\"\n  [android:title] TextView \"Operation result messages\"\n  [listView] ListView (1 items)", result);
                Assert.Contains("[android:text1] TextView \"Finishing 10 mm -> Turning insert 80 degrees, corner radius 0.8 mm - E commerce not supported\"", result);
                Assert.DoesNotContain("Operation result messages", result.Substring(result.IndexOf("> tap android:button_1")));
                Assert.Equal(new long[] { 110002, 310001 }, library.Items.Select(i => i.ObjectId));
                Assert.Equal(new long[] { 110002 }, state.Orders.Last().OrderItems.Select(i => i.AssemblyToolItemId));

                // The new folder, renamed, is listed first; the tool dragged onto it stands in it; the end mill takes the customer part number.
                Assert.Matches("\\[SpreadSheetViewRowText\\] TextView \"New folder\"[^>]*\\[SpreadSheetViewRowText\\] TextView \"Finishing 10 mm\"", Shown(mine, "wait 3", 2));
                Assert.Contains("-- dialog AlertDialog \"Rename\"\n  [android:title] TextView \"Rename\"\n  [captionText] TextView \"Name\"\n  [editText] EditText \"New folder\"", Shown(mine, "wait 1", 2));
                Assert.Matches("\\[SpreadSheetViewRowText\\] TextView \"End mills\"[^>]*\\[SpreadSheetViewRowText\\] TextView \"Finishing 10 mm\"", Shown(mine, "wait 2", 0));
                Assert.Contains("[SpreadSheetViewRowText] TextView \"Solid end mill 10 mm, 4 flutes\"", Shown(mine, "wait 3", 3));
                Assert.Contains("[android:text1] EditText \"PN-10\"", Shown(mine, "wait 2", 1));
                // After the restart My tools keeps the folder with the tool in it (the deleted tool is gone) and the part number;
                // cleared, it is gone from the inventory; the folder collapsed hides the tool.
                var kept = Shown(restarted, "wait 5", 2);
                Assert.Matches("\\[SpreadSheetViewRowText\\] TextView \"End mills\"[^>]*\\[SpreadSheetViewRowText\\] TextView \"Finishing 10 mm\"[^>]*\\[SpreadSheetViewRowText\\] TextView \"Solid end mill 10 mm, 4 flutes\"[^>]*\\[android:text1\\] EditText \"PN-10\"", kept);
                Assert.Single(kept.Split("[SpreadSheetViewRowText] TextView \"Finishing 10 mm\"").Skip(1));
                Assert.DoesNotContain("PN-10", Shown(restarted, "wait 2", 0));
                var collapsed = Shown(restarted, "wait 1", 1);
                Assert.Contains("[SpreadSheetViewRowText] TextView \"End mills\"", collapsed);
                Assert.DoesNotContain("Finishing 10 mm", collapsed);
                // The new job (first in the list) holds the tool's copy; Ada's job its three.
                Assert.Single(Shown(restarted, "wait 3", 1).Split("[SpreadSheetViewRowText] TextView \"Finishing 10 mm\"").Skip(1));
                Assert.Equal(3, Shown(restarted, "wait 3", 2).Split("[SpreadSheetViewRowText] TextView \"Finishing 10 mm\"").Length - 1);
                lock (state)
                {
                    var folder = state.FindByEmail("ada@example.com").LibraryFolders[MiviNor.Enumerations.Shop.FolderLocationType.MyTools].Single();
                    Assert.Equal(("End mills", folder.FolderId, true), (folder.Name, library.Info.ParentFolderId, folder.IsCollapsed));
                    Assert.Empty(state.FindByEmail("ada@example.com").InventoryItems);
                    Assert.Equal(new long[] { 110002, 310001 }, state.ToolAssemblies.Single(a => a.JobId == state.Jobs.Last(j => !j.IsTemp).Info.Id).Items.Select(i => i.ObjectId));
                }
                Assert.DoesNotContain("404 ", log.ToString());
                Assert.DoesNotContain("400 ", log.ToString());
            }

            /// <summary>
            /// Through the host: the 6 mm end mill's assembly page offers the machine adapter advisor; its gauge length beyond
            /// the range keeps Continue off, one no adapter reaches shows the no-results message, and the default one ranks
            /// the shortest chuck that takes the shank first, which Add to tool assembly puts into the assembly.
            /// </summary>
            [HostFact]
            public void TheAdapterAdvisorRanksTheChucksForTheToolsShankAndAddsOneThroughTheHost()
            {
                using var host = new Host();
                var screens = host.SignedIn("choose listView 0", "wait 5", "choose GridView 0", "wait 5", "choose GridView 0", "wait 5",
                    "tap SpreadSheetViewRowText 0", "wait 3", "tap MenuElement", "wait 10", "tap MenuElement 6", "wait 8",
                    "type groupfeaturesLayout.0.1.0 500", "wait 1", "tap MenuElement 0", "wait 2",
                    "type groupfeaturesLayout.0.1.0 60", "wait 1", "tap MenuElement 0", "wait 8", "back", "wait 3",
                    "type groupfeaturesLayout.0.1.0 150", "wait 1", "tap MenuElement 0", "wait 8", "tap MenuElement 0", "wait 10");

                var page = screens.Substring(screens.IndexOf("> tap MenuElement\n"));
                Assert.Contains("[MenuButtonText] TextView \"Machine to Assembly\nAdapter Advisor\"", page);
                var advisor = page.Substring(page.IndexOf("> tap MenuElement 6"));
                Assert.Matches(@"\[headerTextView\] TextView ""Adapter""\n  \[featureTitle\] TextView ""Gauge length, maximum \(LU\)""\n  (\[\d+\] )?EditText ""150""", advisor);  // the field goes by the number the app gives it
                // 500 mm lies beyond the advisor's range: Continue stays off.
                var beyond = advisor.Substring(advisor.IndexOf("> type groupfeaturesLayout.0.1.0 500"));
                Assert.Contains("'MenuElement' is disabled", beyond.Substring(0, beyond.IndexOf("> type groupfeaturesLayout.0.1.0 60")));
                // No 6 mm chuck is as short as 60 mm: the results page says there are none.
                var none = beyond.Substring(beyond.IndexOf("> type groupfeaturesLayout.0.1.0 60"));
                Assert.Contains("[tv_NotificationMessage] TextView \"Notify of available notification\"", none.Substring(0, none.IndexOf("> back")));
                // Up to 150 mm both chucks of 6 mm bore fit; the shorter one ranks first and goes into the assembly.
                var results = none.Substring(none.IndexOf("> type groupfeaturesLayout.0.1.0 150"));
                var ranked = results.Substring(0, results.LastIndexOf("> tap MenuElement 0"));
                Assert.Contains("[HeaderText] TextView \"Rank\"", ranked);
                Assert.Contains("#1 TextView \"1\"", ranked);
                Assert.Contains("TextView \"IX-SF-HSK63-06\"", ranked);
                Assert.DoesNotContain("IX-SF-HSK63-06L", ranked);
                var added = results.Substring(results.LastIndexOf("> tap MenuElement 0"));
                Assert.Contains("[SpreadSheetViewRowText] TextView \"IX-SF-HSK63-06\"", added);
                Assert.Equal(new long[] { 110001, 130001 }, host.Server.State.ToolAssemblies.Single().Items.Select(i => i.ObjectId));
            }
        }

        [Fact]
        public void ASequenceIsOfferedOnlyWhenEveryOperationFindsATool()
        {
            // The 8.5 mm drill fits an 8.5 mm hole; no drill fits a 10 mm one, but end mills of at most 10 mm do.
            Assert.Equal(new[] { "Solid drilling", "Helical milling" }, Sequences("8.5"));
            Assert.Equal(new[] { "Helical milling" }, Sequences("10"));
            Assert.Empty(Sequences("4"));

            var tools = _rules.EvaluateRuleComponent("51121", "Operation", 5110, new Dictionary<string, string> { { "D", "10" } }, _settings, Units.Metric,
                null, RuleEngineEvaluationMode.OperationRuleComponentEvaluation, RuleTypeSelectionMode.StandardAndPostProcessingStage, null, 50000);
            Assert.Equal(new long[] { 110002, 110001 }, tools.Single().ResultToolAssemblies.Select(a => a.ResultRankingInformation.ObjectIds.Single()));
        }

        private long[] Adapters(long tool, string gaugeLength) =>
            _rules.EvaluateAndRankAdapters(_settings, Units.Metric, tool, new List<long>(), null, new Dictionary<string, string> { { "UseLength", gaugeLength } }, new Dictionary<string, string>(), 100)
                .Single().ResultToolAssemblies.Select(a => a.ResultRankingInformation.ObjectIds.Single()).ToArray();

        [Fact]
        public void AdaptersTakeTheToolsShankUpToTheGaugeLengthShortestFirst()
        {
            // The 6 mm end mill's shank: the 80 mm and the 120 mm chucks of 6 mm bore, not the 10 mm one.
            Assert.Equal(new long[] { 130001, 130003 }, Adapters(110001, "150"));
            Assert.Equal(new long[] { 130001 }, Adapters(110001, "100"));
            Assert.Empty(Adapters(110001, "60"));
            // The drill has no shank an adapter takes: the advisor has no parameters for it.
            var ex = Assert.Throws<ClientWebServiceException>(() => _rules.ListFeaturePropertyGroupsForAdapterAdvisor(_settings, Units.Metric, 210001, new Dictionary<string, string>()));
            Assert.Contains("ListFeaturePropertyGroupsForAdapterAdvisor", ex.Message);
        }

        [Fact]
        public void FeatureParametersComeInTheUnitsAskedFor()
        {
            var metric = (IMachiningFeaturePropertyGroupOfProperties)_rules.ListFeaturePropertyGroupsByFeatureId(_settings, 5110, Units.Metric).Single();
            var imperial = (IMachiningFeaturePropertyGroupOfProperties)_rules.ListFeaturePropertyGroupsByFeatureId(_settings, 5110, Units.Imperial).Single();
            Assert.Equal(new[] { "D", "L" }, metric.FeatureProperties.Select(p => p.DisplaySymbol));
            Assert.Equal(8.5m, ((IMachiningFeatureNumericProperty)metric.FeatureProperties[0]).DefaultValue.Value);
            Assert.Equal(0.3346m, ((IMachiningFeatureNumericProperty)imperial.FeatureProperties[0]).DefaultValue.Value);
        }

        [Fact]
        public void AGroupOfFeaturesHasNoParametersAndAMissingDiameterFindsNoTool()
        {
            var ex = Assert.Throws<ClientWebServiceException>(() => _rules.ListFeaturePropertyGroupsByFeatureId(_settings, 5100, Units.Metric));
            Assert.Contains("ListFeaturePropertyGroupsByFeatureId", ex.Message);
            Assert.Empty(Sequences(""));
        }
    }
}
