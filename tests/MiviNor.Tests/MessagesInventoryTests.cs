using System.Collections.ObjectModel;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Services.Compatibility;
using MiviNor.Client.Services.Remote;
using MiviNor.Common.DrateDex;
using MiviNor.Client.Infrastructure.View_Models.Inventory;
using MiviNor.Client.Infrastructure.View_Models.MyShop;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Data;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;
using MiviNor.Interface.Provider;
using Microsoft.AppCenter.Crashes;
using Xunit;
using static MiviNor.Tests.Host;

namespace MiviNor.Tests
{
    /// <summary>
    /// About, the task manager, the messaging centre, My workshop's inventory with its
    /// management pane, a product table in inches and a product added to an inventory from it, and the crash reports' log attachment.
    /// </summary>
    [Collection("WebServices")]
    public class MessagesInventoryTests
    {
        /// <summary>The app through the host, in a collection of its own (see AssemblyInfo.cs).</summary>
        public class ThroughTheHost
        {
            [HostFact]
            public void AboutTaskManagerMessagesAndInventoryThroughTheHost()
            {
                using var host = new Host();
                host.Run(Host.SignUp);
                host.Server.State.GrantSubscription("ada@example.com");
                var adasInventories = new InventoryServiceClient(SignedInClient(host, "ada@example.com"));
                Assert.Equal(2, adasInventories.AddProductsToInventory(new long[] { 110002, 210001 }.Select(id => (IToolProductInfo)new ToolProductInfo { ObjectId = id }).ToList(),
                    adasInventories.GetCurrentUserInventories(Settings).Single().UserInventoryId, Settings));
                // On her desktop Ada had two jobs exported; the server keeps the tasks, which the tablet's task manager lists.
                var adasDesktop = SignedInClient(host, "ada@example.com");
                foreach (var (title, settingsId) in new[] { ("Bracket", 1L), ("Housing", 2L) })
                    new ExportJobServiceClient(adasDesktop).QueueExportJob(new JobServiceClient(adasDesktop).CreateJob("", title, "", null, null, Settings),
                        new MiviNor.Data.Export.ExportOptions(MiviNor.Enumerations.Shop.ExportJobOptionEnumValueDefinition.SingleToolFile, null, false, null, false, null, false,
                            null, null, false, false, false, settingsId), Settings);
                // Alan, then Grace, each on a device of their own, sign up; Alan invites Ada to his workgroup.
                foreach (var (first, last) in new[] { ("Alan", "Turing"), ("Grace", "Hopper") })
                {
                    var email = first.ToLowerInvariant() + "@example.com";
                    new BaseServiceClient(SignedInClient(host, null)).CreateUser(new CreateUser
                    {
                        UserInformation = new MiviNor.DataContracts.User.UserInfo { EmailAddress = email, FirstName = first, LastName = last }, UserPassword = "secret1"
                    });
                    host.Server.State.GrantSubscription(email);
                }
                Assert.True(new WorkgroupServiceClient(SignedInClient(host, "alan@example.com")).InviteUserToCurrentUserWorkgroup("ada@example.com", "Join us!", Settings).Success);
                // On the tablet Grace invites Ada and Alan from her account's Workgroup tab (an address nobody signed up with is
                // refused there) and signs out; Alan signs in and declines her request; then Ada signs in.
                var invites = new[]
                {
                    "wait 3", "type edit_email grace@example.com", "type edit_password secret1", "tap android:button_1", "wait 5", "choose PartnersGrid 0", "wait 5",
                    "tap main_userButton", "choose taskbarSubmenu 0", "wait 4", "choose tab_layout 2", "wait 3", "tap MenuElement", "type email nobody@example.com",
                    "tap android:button_1", "wait 2", "type email ada@example.com", "tap android:button_1", "wait 2", "tap MenuElement", "type email alan@example.com",
                    "tap android:button_1", "wait 2", "tap main_userButton", "choose taskbarSubmenu 1", "wait 5",
                    "type edit_email alan@example.com", "type edit_password secret1", "tap android:button_1", "wait 5",
                    "tap main_activityNotificationsImageButton", "wait 4", "tap system_message_decline_button", "wait 3", "back", "tap main_userButton", "choose taskbarSubmenu 1", "wait 5"
                };
                var commands = new[]
                {
                    "wait 3", "type edit_email ada@example.com", "type edit_password secret1", "tap android:button_1", "wait 5",
                    "choose taskbarList 5", "choose taskbarSubmenu 0", "wait 2", "tap aboutOkButton",
                    "tap main_taskManagerButton", "wait 2", "tap RemoveTaskButton 0", "wait 2", "back",
                    // The messaging centre opens on the requests while one is unread: accept Grace's, then Alan's (refused while in
                    // Grace's workgroup), remove the refusal, decline Alan's; then the notifications: remove one, mark all read.
                    "tap main_activityNotificationsImageButton", "wait 4", "tap system_message_acceptbutton", "wait 3",
                    "tap system_message_acceptbutton 0", "wait 2", "tap system_message_remove_button", "wait 2", "tap system_message_decline_button", "wait 3",
                    "tap text 0", "wait 3", "tap system_message_remove_button 0", "wait 2", "tap markAllAsReadBtn", "wait 3", "back", "wait 2",
                    // My machines: a machine saved, then (as a workgroup member, given its lock) edited with a new cost.
                    "choose taskbarList 2", "wait 5", "choose MenuLayoutTop 0", "wait 7", "type 900000 Haas ST-20Y", "type 900002 80", "tap MenuButtonText 1", "wait 7",
                    "tap MenuElement 1", "wait 7", "type 900002 95", "tap MenuButtonText 1", "wait 7", "screen",
                    // My workshop's inventory: delete answered No; a quantity and a customer part number edited, a quantity that is no number.
                    "choose tab_layout 3", "wait 5", "choose MenuLayout 2", "tap android:button_2", "wait 2",
                    "type android:text1#5 7", "key android:text1#5 done", "type android:text1#4 PN-77", "key android:text1#4 done",
                    "type android:text1#7 abc", "key android:text1#7 done", "wait 2",
                    // Managing the inventories: a ToolBOSS and a Matrix inventory added, validated once the ToolBOSS user id is typed.
                    "choose MenuLayout 6", "wait 5", "tap UserPreferences_Inventories_AddLayout", "choose taskbarSubmenu 0",
                    "tap UserPreferences_Inventories_AddLayout", "choose taskbarSubmenu 1", "type UserIdEdit shop:abc123", "tap ValidateButton", "wait 4",
                    // The Matrix inventory deleted: asked first, kept on No, gone on Yes.
                    "tap DeleteButton 0", "wait 1", "tap android:button_2", "wait 1", "tap DeleteButton 0", "wait 1", "tap android:button_1", "wait 6",
                    // A MiviNor DB inventory added (kept once she leaves the tab).
                    "tap UserPreferences_Inventories_AddLayout", "choose taskbarSubmenu 2", "wait 2",
                    // Her account's Workgroup tab: she is in Grace's, and leaves it (asked first).
                    "choose tab_layout 2", "wait 4", "tap MenuButtonText 1", "wait 1", "tap android:button_1", "wait 4",
                    // The reamers' table switched to inches; the 10 mm reamer added to the MiviNor DB inventory with "Add to"; then, in a
                    // new assembly, to a new job, opened from the Job System: its Tools tab's Check availability, the local tab.
                    "choose taskbarList 0", "wait 3", "choose listView 0", "wait 5", "choose GridView 1", "wait 5", "choose GridView 5", "wait 5",
                    "tap UnitsSwitch", "wait 6", "tap SpreadSheetViewRowText 0", "tap MenuElement 1", "wait 2", "choose taskbarSubmenu 0", "wait 5",
                    "tap android:button_1", "wait 1", "tap MenuElement", "wait 10", "tap MenuElement 0", "wait 2", "choose taskbarSubmenu 1", "wait 5",
                    "choose taskbarList 1", "choose taskbarSubmenu 0", "wait 2", "tap android:button_1", "wait 6", "tap SpreadSheetViewRowOffset 0", "wait 2",
                    "tap MenuButtonText 2", "wait 8", "tap android:text1 1", "wait 8", "tap SpreadSheetViewRowText 0", "wait 2", "tap MenuElement 10", "wait 8", "tap available_tab_layout.1", "wait 4"
                };
                // The availability dialog closed, Housing opened from the job list; in the inventory the reamer (the first row) is added to it (Add to, Current job), to a new
                // job and to another job (the new one: Housing, open, is not offered), and opened on an assembly page, which leaves for Housing's Tools tab.
                var addTo = new[]
                {
                    "tap android:button_1", "choose taskbarList 1", "choose taskbarSubmenu 0", "wait 4", "tap SpreadSheetViewRowText 0", "tap MenuButtonText 2", "wait 4",
                    "choose taskbarList 2", "wait 1", "choose tab_layout 3", "wait 4", "tap SpreadSheetViewRowText 0", "wait 1",
                    "choose MenuLayout 4", "choose taskbarSubmenu 0", "wait 3", "tap android:button_1",
                    "choose MenuLayout 4", "choose taskbarSubmenu 1", "wait 3", "tap android:button_1",
                    "choose MenuLayout 4", "choose taskbarSubmenu 3", "wait 2", "tap SpreadSheetViewRowImage 0", "wait 1", "tap android:button_1", "wait 3", "tap android:button_1",
                    "choose MenuLayout 0", "wait 5", "choose taskbarList 1", "choose taskbarSubmenu 1", "wait 2", "tap android:button_1", "wait 4"
                };
                var log = new StringWriter();
                host.Server.Router.Log = TextWriter.Synchronized(log);
                var output = host.Run(invites.Concat(commands).Concat(addTo).ToArray());
                var shown = output.Split("\n> ");
                // After a restart the new job (first in the job list) is opened on its Tools tab.
                var restarted = host.Run("wait 3", "type edit_email ada@example.com", "type edit_password secret1", "tap android:button_1", "wait 5",
                    "choose taskbarList 1", "choose taskbarSubmenu 0", "wait 4", "tap SpreadSheetViewRowOffset 0", "tap MenuButtonText 2", "wait 4", "tap android:text1 1", "wait 3");
                // What the screens showed after the nth use (from 0) of a command of Ada's (At) or of the invites (Invites).
                string In(string[] part, int skip, string command, int nth) => shown[1 + skip + Enumerable.Range(0, part.Length).Where(i => part[i] == command).ElementAt(nth)];
                string At(string command, int nth = 0) => In(commands, invites.Length, command, nth);
                string Invites(string command, int nth = 0) => In(invites, 0, command, nth);

                string Member(string name, bool pending = false) => "[accountPrefs_pcaccount_listitem_header] TextView \"" + name + (pending ? Common.ClientLocalizableResources.Resource.Pending : "") + "\"";
                Assert.Contains("[android:text1] TextView \"" + Common.ClientLocalizableResources.Resource.Workgroup + "\"", Invites("wait 4"));
                Assert.Contains("[UserPreferences_Workgroup_ListView] MvxListView (0 items)", Invites("wait 3", 1));
                Assert.Contains("-- dialog AlertDialog \"" + Common.ClientLocalizableResources.Resource.InviteNewContactToMyWorkGroup + "\"", Invites("tap MenuElement"));
                var unknown = Invites("wait 2");
                Assert.Contains("[error] TextView \"" + Common.ClientLocalizableResources.Resource.UserNotRegistered + "\"", unknown);
                Assert.Contains("[InviteUserToWorkgroup_InviteToRegister] Button", unknown);
                var invited = Invites("wait 2", 2);
                Assert.DoesNotContain("-- dialog", invited);
                Assert.Contains("[UserPreferences_Workgroup_ListView] MvxListView (3 items)", invited);
                Assert.Contains(Member("Grace Hopper (grace@example.com)"), invited);
                Assert.Contains(Member("Ada Lovelace (ada@example.com)", true), invited);
                Assert.Contains(Member("Alan Turing (alan@example.com)", true), invited);
                Assert.DoesNotContain("[MenuButtonText] TextView \"Leave", invited);
                Assert.Contains("[system_message_text] TextView \"Grace Hopper invites you to join Grace Hopper's workgroup.\"", Invites("wait 4", 1));
                Assert.DoesNotContain("Grace Hopper invites", Invites("wait 3", 2));

                Assert.Contains("-- dialog Dialog \"About tool selector\"", At("wait 2"));
                Assert.Contains("[aboutOkButton] Button \"OK\"", At("wait 2"));
                Assert.DoesNotContain("About tool selector", At("tap aboutOkButton"));
                // The task manager: Ada's two exports, the newest first; the Housing one removed.
                var tasks = At("wait 2", 1);
                Assert.Contains("[ListView] MvxListView (2 items)", tasks);
                Assert.Matches("\\[TaskTitle\\] TextView \"Housing\"\\n\\s+\\[TaskMessage\\] TextView \"CAM programming: 0 tool assemblies, SingleToolFile\"[^>]*\\[TaskTitle\\] TextView \"Bracket\"\\n\\s+\\[TaskMessage\\] TextView \"Shop floor viewer: 0 tool assemblies, SingleToolFile\"", tasks);
                var removedTask = At("wait 2", 2);
                Assert.Contains("[ListView] MvxListView (1 items)", removedTask);
                Assert.DoesNotContain("Housing", removedTask);

                // Two unread notifications (the welcome of the sign-up and the subscription the test granted) and the two requests.
                var requests = At("wait 4");
                Assert.Contains("[main_activityNotificationEllipse] TextView \"4\"", requests);
                Assert.Contains("[system_message_text] TextView \"Grace Hopper invites you to join Grace Hopper's workgroup.\"", requests);
                Assert.Contains("[system_message_text] TextView \"Alan Turing invites you to join Alan Turing's workgroup. Join us!\"", requests);
                Assert.Contains("[system_message_decline_button] Button \"Decline\"", requests);
                var accepted = At("wait 3", 1);
                Assert.DoesNotContain("Grace Hopper invites", accepted);
                Assert.Contains("[system_message_acceptbutton] Button \"Accept\"", accepted);
                var refused = At("wait 2", 3);
                Assert.Contains("[system_message_text] TextView \"You are already a member of Grace Hopper's workgroup.\"", refused);
                Assert.DoesNotContain("system_message_acceptbutton", refused);
                Assert.Contains("Alan Turing invites you", At("wait 2", 4));
                Assert.DoesNotContain("system_message_text", At("wait 3", 2));
                var notifications = At("wait 3", 3);
                Assert.Contains("[system_message_text] TextView \"Your subscription is active.\"", notifications);
                Assert.Contains("[system_message_text] TextView \"Welcome, Ada! Watch the tutorials\"", notifications);
                var removed = At("wait 2", 5);
                Assert.DoesNotContain("Your subscription is active.", removed);
                Assert.Contains("Welcome, Ada!", removed);
                // Once all are read and the requests answered, the count is gone from the header.
                Assert.DoesNotContain("main_activityNotificationEllipse", At("wait 2", 6));
                lock (host.Server.State)
                {
                    var ada = host.Server.State.FindByEmail("ada@example.com");
                    Assert.Equal(new[] { ("Bracket", MiviNor.Enumerations.User.McTaskStatus.Completed), ("Housing", MiviNor.Enumerations.User.McTaskStatus.Dismissed) },
                        ada.Tasks.Select(t => (t.TaskTitle, t.TaskStatus)));
                    var kept = Assert.Single(ada.Messages);
                    Assert.Equal(MiviNor.Enumerations.User.NotificationType.Welcome, kept.NotificationType);
                    Assert.True(kept.IsRead);
                    Assert.Null(ada.Workgroup);
                    Assert.Equal(new[] { "Grace Hopper" }, host.Server.State.FindByEmail("grace@example.com").Workgroup.Members.Select(m => m.DisplayName));
                    Assert.Null(host.Server.State.FindByEmail("alan@example.com").Workgroup.Members.SingleOrDefault(m => m.DisplayName == "Ada Lovelace"));
                }
                // Grace's workgroup as Ada sees it: Alan, who declined, is gone; Ada, a member who does not own it, may leave it.
                var workgroup = At("wait 4", 2);
                Assert.Contains("[UserPreferences_Workgroup_ListView] MvxListView (2 items)", workgroup);
                Assert.Contains(Member("Grace Hopper (grace@example.com)"), workgroup);
                Assert.Contains(Member("Ada Lovelace (ada@example.com)"), workgroup);
                Assert.Contains("[MenuButtonText] TextView \"Leave", workgroup);
                Assert.Contains("-- dialog AlertDialog \"" + Common.ClientLocalizableResources.Resource.Workgroup + "\"", At("wait 1", 3));
                var left = At("wait 4", 3);
                Assert.Contains("[UserPreferences_Workgroup_ListView] MvxListView (0 items)", left);
                Assert.DoesNotContain("[MenuButtonText] TextView \"Leave", left);

                // Edit opens her machine's editor, and the machine is listed with its new cost.
                Assert.Contains("[900002] EditText \"80\"", At("wait 7", 2));
                Assert.Contains("TextView \" Machine Hourly Cost:\"\n  TextView \"95\"", At("screen"));

                // The two products Ada put in her inventory elsewhere, one row each.
                var inventory = At("wait 5", 2);
                Assert.Contains("[android:text1] TextView \"Inventory\"", inventory);
                Assert.Contains("[MenuButtonText] TextView \"ManageMyInventory\"", inventory);
                Assert.Contains("[HeaderText] TextView \"Quantity\"", inventory);
                Assert.Contains("TextView \"IX-EM-1000-4\"", inventory);
                Assert.Contains("TextView \"IX-SD-0850-5D\"", inventory);
                // Its Inventory column shows the inventory's name, read-only.
                Assert.Contains("#9 TextView \"My inventory\"", inventory);
                // Delete asks first; answering No keeps both.
                Assert.Contains("-- dialog AlertDialog \"Delete inventory items\"", At("choose MenuLayout 2"));
                var afterNo = At("wait 2", 7);
                Assert.Contains("IX-EM-1000-4", afterNo);
                Assert.Contains("IX-SD-0850-5D", afterNo);
                // The drill's quantity and part number are saved; the end mill's "abc" is no quantity and stays on screen only.
                var edited = At("wait 2", 8);
                Assert.Contains("[android:text1] EditText \"7\"", edited);
                Assert.Contains("[android:text1] EditText \"PN-77\"", edited);
                Assert.Contains("[android:text1] EditText \"abc\"", edited);
                Assert.Contains("#9 TextView \"My inventory\"", edited);
                lock (host.Server.State)
                {
                    var items = host.Server.State.FindByEmail("ada@example.com").InventoryItems.Where(i => i.InventoryName == "My inventory").ToList();
                    Assert.Equal(2, items.Count);
                    var drill = items.Single(i => i.CatalogNumber == "IX-SD-0850-5D");
                    Assert.Equal((7, "PN-77"), (drill.Quantity, drill.ItemNumber));
                    Assert.Null(items.Single(i => i.CatalogNumber == "IX-EM-1000-4").Quantity);
                }

                // The inventory systems: Ada's own; the add menu offers ToolBOSS, Matrix and MiviNor DB.
                var manage = At("wait 5", 3);
                Assert.Contains("[nav_bar_new_ui_text] TextView \"User account\"", manage);
                Assert.Contains("[Title] TextView \"Add new inventory system\"", manage);
                Assert.Contains("[InventoryName] TextView \"My inventory\"", manage);
                Assert.Matches("\\[taskbarSubmenu\\] ListView \\(3 items\\)[^>]*\"ToolBoss\"[^>]*\"Matrix\"[^>]*\"MiviNor DB\"", At("tap UserPreferences_Inventories_AddLayout"));
                // A ToolBOSS one can be validated only once its user id is given.
                var added = At("choose taskbarSubmenu 0", 1);
                Assert.Contains("[InventoryName] EditText \"Tool BOSS\"", added);
                Assert.Contains("[ValidateButton] Button \"\" (disabled)", added);
                Assert.Contains("[ValidationStatus] TextView \"Not connected\"", added);
                Assert.Contains("[InventoryName] TextView \"Matrix\"", At("choose taskbarSubmenu 1"));
                var validated = At("wait 4", 1);
                Assert.Contains("[UserIdEdit] EditText \"shop:abc123\"", validated);
                Assert.Contains("[ValidationStatus] TextView \"Not connected\"", validated);
                // Validating saves both; the app's Matrix agent then finds no program to run for the Matrix inventory (the server names none to the tablet).
                Assert.Contains("[ValidationStatus] TextView \"Not connected: Matrix installation path empty\"", validated);
                Assert.Contains("-- dialog AlertDialog \"Delete inventory system configuration\"", At("wait 1"));
                Assert.Contains("[InventoryName] TextView \"Matrix\"", At("wait 1", 1));
                Assert.DoesNotContain("-- dialog", At("wait 1", 1));
                var deleted = At("wait 6");
                Assert.Contains("[UserPreferences_Inventories_ListView] MvxListView (2 items)", deleted);
                Assert.DoesNotContain("[InventoryName] TextView \"Matrix\"", deleted);
                Assert.Contains("[InventoryName] EditText \"Tool BOSS\"", deleted);
                // The MiviNor DB inventory is named after the system's first free name.
                Assert.Contains("[InventoryName] TextView \"Inventory\"", At("wait 2", 9));

                // The reamers' diameters in millimetres, then in inches (calculated from them); "Add to" offers the MiviNor DB inventory.
                Assert.Contains("#4 TextView \"10\"", At("wait 5", 6));
                var inches = At("wait 6", 1);
                Assert.Contains("[CalculatedWarning] TextView \"Calculated values\"", inches);
                Assert.Contains("#4 TextView \"0.3937\"", inches);
                Assert.Contains("#10 TextView \"0.6299\"", inches);
                Assert.Matches("-- popup\\n\\s+\\[taskbarSubmenu\\] ListView \\(1 items\\)[^>]*\\[headerTitleText\\] TextView \"Inventory\"", At("wait 2", 10));
                Assert.Contains("-- dialog AlertDialog \"Add to inventory\"\n  [android:title] TextView \"Add to inventory\"\n  TextViewFixingLinks \"Added items to inventory Inventory.\"", At("wait 5", 7));
                lock (host.Server.State)
                {
                    var ada = host.Server.State.FindByEmail("ada@example.com");
                    Assert.Equal(new[] { "My inventory", "Tool BOSS", "Inventory" }, ada.Inventories.Select(i => i.InventoryName));
                    Assert.Equal(("shop", "abc123"), (ada.Inventories[1].UserName, ada.Inventories[1].UserToken));
                    Assert.Equal("IX-RM-1000-6", Assert.Single(ada.InventoryItems, i => i.InventoryName == "Inventory").CatalogNumber);
                }
                // With her ToolBOSS inventory the availability dialog has local tabs; the first lists the reamer under the inventory that holds it.
                var availability = At("tap available_tab_layout.1");
                var local = availability.Substring(availability.LastIndexOf("-- dialog AlertDialog \"Availability header\""));
                Assert.Contains("Button \"Global availability\"\n  Button \"" + Common.ClientLocalizableResources.Resource.LocalAvailability + "\"", local);
                Assert.Contains("[available_dialog_text_header] TextView \"" + Common.ClientLocalizableResources.Resource.LocalAvailability + "\"", local);
                foreach (var header in new[] { "Order number", "Customer part number", "Inventory" })
                    Assert.Contains("[HeaderText] TextView \"" + header + "\"", local);
                Assert.Contains("#0 TextView \"IX-RM-1000-6\"", local);

                // Add to, Current job puts the reamer into Housing, named in the message; New job into a new job; Other jobs (offering
                // Bracket and the new jobs, not Housing) into the one just made; Open shows it on an assembly page, which leaves for Housing's Tools tab.
                var jobs = "> " + string.Join("\n> ", shown.Skip(1 + invites.Length + commands.Length));
                Assert.Contains("-- dialog AlertDialog \"Add to\"\n  [android:title] TextView \"Add to\"\n  TextViewFixingLinks \"Added to current job messageHousing.\"", Shown(jobs, "wait 3", 0));
                Assert.Contains("TextViewFixingLinks \"Added to new job message.\"", Shown(jobs, "wait 3", 1));
                var others = Shown(jobs, "choose taskbarSubmenu 3");
                Assert.Contains("[SpreadSheetViewRowText] TextView \"Bracket\"", others);
                Assert.DoesNotContain("Housing", others.Substring(others.IndexOf("-- dialog AlertDialog")));
                Assert.Contains("TextViewFixingLinks \"Added to other job message.\"", Shown(jobs, "wait 3", 2));
                Assert.Contains("[SpreadSheetViewRowText] TextView \"IX-RM-1000-6\"", Shown(jobs, "wait 5"));
                Assert.Single(Shown(jobs, "wait 4", 3).Split("[SpreadSheetViewRowText] TextView \"Reamer 10 mm H7, 6 flutes\"").Skip(1));
                Assert.Equal(2, Shown(restarted, "wait 3", 1).Split("[SpreadSheetViewRowText] TextView \"Reamer 10 mm H7, 6 flutes\"").Length - 1);
                lock (host.Server.State)
                {
                    string[] Assemblies(string job) => host.Server.State.ToolAssemblies.Where(a => !a.IsTemp && a.JobId == host.Server.State.Jobs.Last(j => !j.IsTemp && (j.Info.Title ?? "") == job).Info.Id)
                        .Select(a => string.Join(",", a.Items.Select(i => i.ProductInfo.CatalogNumber))).ToArray();
                    Assert.Equal(new[] { "IX-RM-1000-6" }, Assemblies("Housing"));
                    Assert.Equal(new[] { "IX-RM-1000-6", "IX-RM-1000-6" }, Assemblies(""));
                    Assert.Empty(Assemblies("Bracket"));
                }
                Assert.DoesNotContain("404 ", log.ToString());
                Assert.DoesNotContain("400 ", log.ToString());
            }
        }

        private static readonly QueryContextWrapper Settings = new QueryContextWrapper(new QueryContext(new List<MiviNor.Enumerations.Enum.Brand> { MiviNor.Enumerations.Enum.Brand.Ixrivik }));

        /// <summary>The app's own client on another device, signed in as that user (in a session only, for null).</summary>
        private static MiviNorClient SignedInClient(Host host, string email)
        {
            var client = new MiviNorClient(Settings, new List<Uri> { new Uri(host.Server.BaseUri + "WebServices") });
            ((ServicesSession)client.Session).BeginWebSession(new BeginWebSession());
            if (email != null)
                ((BaseServiceClient)client.BaseServiceClient).AuthenticateUser(new AuthenticateUser { EmailAddressOpt = email, PasswordOpt = "secret1" });
            return client;
        }

        [Fact]
        public void MarkingAllNotificationsReadSendsTheHighestMessageIdAndIsOfferedOnlyWhileOneIsUnread()
        {
            var sent = new List<int>();
            var provider = DataTests.Fake<IUserNotificationMessageDataProvider>.Of((m, a) =>
            {
                if (m.Name == nameof(IUserNotificationMessageDataProvider.MarkAllNonRequestMessagesAsReadForCurrentUser)) sent.Add((int)a[0]);
                return m.ReturnType == typeof(bool) ? true : null;
            });
            var context = JobViewModelsTests.Fake.Create<IContext>(new() { ["GetProvider"] = provider });
            UserInformationMessageViewModel Message(int id, bool read) => new UserInformationMessageViewModel(new UserNotificationInformationMessage(
                new UserNotificationMessage { MessageId = id, IsRead = read, NotificationTexts = new List<INotificationText> { new NotificationText("m" + id) } }), _ => { });
            var tab = new UserInformationMessagesTabViewModel(context, "Notifications")
            {
                Messages = new ObservableCollection<UserInformationMessageViewModel> { Message(4, true), Message(9, false), Message(7, false) }
            };

            Assert.True(tab.CanMarkAllAsRead);
            Assert.True(tab.MarkAllAsRead());
            Assert.Equal(new[] { 9 }, sent);

            tab.Messages = new ObservableCollection<UserInformationMessageViewModel> { Message(4, true), Message(9, true) };
            Assert.False(tab.CanMarkAllAsRead);
        }

        [Fact]
        public void TheNotificationsTableOffersMarkAllReadForAnUnreadMessageAndEmptiesWhenTheMessagesAreCleared()
        {
            var provider = DataTests.Fake<IUserNotificationMessageDataProvider>.Of((m, a) => m.ReturnType == typeof(bool) ? true : null);
            MiviNor.Common.Core.ApplicationObjectsProvider.Instance.Set<MiviNor.Client.Infrastructure.Controllers.IDispatcherContext>(new InlineDispatcher());
            var context = JobViewModelsTests.Fake.Create<IContext>(new() { ["GetProvider"] = provider });
            UserInformationMessageViewModel Message(int id, bool read) => new UserInformationMessageViewModel(new UserNotificationInformationMessage(
                new UserNotificationMessage { MessageId = id, IsRead = read, NotificationTexts = new List<INotificationText> { new NotificationText("m" + id) } }), _ => { });
            var tab = new UserInformationMessagesTabViewModel(context, "Notifications")
            {
                Messages = new ObservableCollection<UserInformationMessageViewModel> { Message(4, true), Message(9, false) },
                IsSelected = true
            };

            // The tab is shown already selected, so no requery comes after the table is made.
            var table = new MiviNor.MobilePresenters.Presenters.User.MessagingCenter.NotificationTabModel(tab);
            Assert.True(table.CanMarkAllAsRead);
            Assert.Equal(2, table.SpreadSheet.AllRowsIncludingHidden.Count);

            tab.Messages.Clear();
            Assert.Empty(table.SpreadSheet.AllRowsIncludingHidden);
        }

        [Fact]
        public void MyWorkshopsInventoryTabOpensMyInventoryOverTheApplicationContext()
        {
            var values = new Dictionary<string, object>();
            var context = JobViewModelsTests.Fake.Create<IApplicationContext>(values);
            var shop = new MyShopDetailsViewModel(context, null);

            shop.Enter(new MyShopDisplayParams(MyShopDetailsPane.MyInventory));

            Assert.IsType<MyInventoryViewModel>(shop.CurrentViewModel);
            Assert.Equal(new[] { false, false, false, true }, shop.MenuBarItems.Select(t => t.IsSelected));
            Assert.All(shop.MenuBarItems, t => Assert.NotNull(t.Image));
        }

        [Fact]
        public void TheInventorySystemsPageHasAViewModelForEachInventoryTheServerNamesAndFailsOnAnUnknownSystem()
        {
            MiviNor.DataContracts.InventoryServices.InventoryInfo Inventory(MiviNor.Enumerations.User.InventorySystemType type, string name) =>
                new() { InventorySystemInfo = new MiviNor.DataContracts.InventoryServices.InventorySystemInfo { Type = type }, InventoryName = name, UserName = "shop", UserToken = "abc", IsValid = true };
            var inventories = new List<MiviNor.DataContractsInterface.InventoryServices.IInventoryInfo>
            {
                Inventory(MiviNor.Enumerations.User.InventorySystemType.MiviNor, "My inventory"), Inventory(MiviNor.Enumerations.User.InventorySystemType.ToolBoss, "Tool BOSS")
            };
            var provider = DataTests.Fake<IInventoryDataProvider>.Of((m, a) => m.Name == nameof(IInventoryDataProvider.GetCurrentUserInventories) ? inventories : null);
            MiviNor.Common.Core.ApplicationObjectsProvider.Instance.Set<MiviNor.Client.Infrastructure.Controllers.IDispatcherContext>(new InlineDispatcher());
            var controller = new MiviNor.Client.Infrastructure.Controllers.InventorySystemController(JobViewModelsTests.Fake.Create<IApplicationContext>(new() { ["GetProvider"] = provider }));

            var models = controller.GetInventoryViewModels(true).ToList();
            Assert.IsType<MiviNorDbInventoryViewModel>(models[0]);
            var toolBoss = Assert.IsType<MiviNor.Client.Infrastructure.ViewModels.User.ToolBossViewModel>(models[1]);
            Assert.Equal(("Tool BOSS", "shop:abc", true), (toolBoss.InventoryName, toolBoss.ToolBossId, toolBoss.IsConnected));

            inventories.Add(Inventory(MiviNor.Enumerations.User.InventorySystemType.Ldc, "Crib"));
            Assert.Throws<ArgumentOutOfRangeException>(() => controller.GetInventoryViewModels(true).ToList());
        }

        [Fact]
        public void TheMatrixSystemTheAppTurnsOffIsStillListedOnTheSecondRead()
        {
            var matrix = new InventorySystemModel(3, MiviNor.Enumerations.User.InventorySystemType.MatrixControl, "Matrix", true);
            var client = DataTests.Fake<MiviNor.Client.ServicesInterface.RemoteWrapper.IInventoryServiceClientWrapper>.Of((m, a) =>
                new List<MiviNor.DataContractsInterface.InventoryServices.IInventorySystemInfo> { matrix });
            var provider = new MiviNor.API.Provider.InventoryDataProvider(null, client, null);
            var before = MiviNor.API.Provider.InventoryDataProvider.IsMatrixInventorySystemEnabled;
            MiviNor.API.Provider.InventoryDataProvider.IsMatrixInventorySystemEnabled = false;
            try
            {
                provider.GetInventorySystemTypes();
                Assert.False(Assert.Single(provider.GetInventorySystemTypes()).IsEnabled);
            }
            finally
            {
                MiviNor.API.Provider.InventoryDataProvider.IsMatrixInventorySystemEnabled = before;
            }
        }

        private class InlineDispatcher : MiviNor.MobilePresenters.DalOverrides.DispatcherContextBase
        {
            protected override void DoInvoke(Action method) => method();
            protected override void DoBeginInvoke(Action method) => method();
            public override bool CheckAccess() => true;
        }

        [Fact]
        public void AnExceptionNoCodeCaughtShowsTheErrorScreenUntilItIsClosed()
        {
            Android.Runtime.StandInDevice.BecomeUiThread();
            Android.Content.Res.ResourceRegistry.ResourceDirectory ??= Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../src/MiviNor.UI.Droid/Resources"));
            var app = new MiviNor.UI.Droid.MainApplication();
            app.OnCreate();
            // The app's container as Setup makes it (the error handler registered) and a screen of the app on show.
            var container = new MiviNor.CommonMobile.TinyIocWrapper();
            container.Register<MiviNor.UI.Droid.IErrorHandler, MiviNor.UI.Droid.ErrorHandler>();
            var previous = MiviNor.CommonMobile.Bootstrapper.Container;
            MiviNor.CommonMobile.Bootstrapper.Container = container;
            try
            {
                app.StartActivity(new Android.Content.Intent(app, typeof(MiviNor.UI.Droid.Infrastructure.BaseActivity)));
                Android.Runtime.StandInDevice.PumpUntilIdle();

                Assert.True(Android.Runtime.AndroidEnvironment.RaiseUnhandled(new InvalidOperationException("The tool list is gone.")));
                Android.Runtime.StandInDevice.PumpUntilIdle();
                var screen = Assert.IsType<MiviNor.UI.Droid.ExceptionActivity>(Android.Runtime.StandInDevice.CurrentActivity);
                Assert.Equal(MiviNor.Common.ClientLocalizableResources.Resource.ExceptionTitle, screen.FindViewById<Android.Widget.TextView>(MiviNor.UI.Droid.Resource.Id.title).Text);
                var details = screen.FindViewById<Android.Widget.TextView>(MiviNor.UI.Droid.Resource.Id.exceptionDetails).Text;
                Assert.StartsWith("System.InvalidOperationException: The tool list is gone.", details);
                Assert.EndsWith("\n\n" + MiviNor.Common.ClientLocalizableResources.Resource.CrashReportSentAutomatically, details);

                screen.FindViewById(MiviNor.UI.Droid.Resource.Id.closeMiviNor).PerformClick();
                Android.Runtime.StandInDevice.PumpUntilIdle();
                Assert.DoesNotContain(screen, Android.Runtime.StandInDevice.Activities);

                // Before the app has its container, an exception is left to crash the app.
                MiviNor.CommonMobile.Bootstrapper.Container = null;
                Assert.False(Android.Runtime.AndroidEnvironment.RaiseUnhandled(new InvalidOperationException()));
            }
            finally
            {
                MiviNor.CommonMobile.Bootstrapper.Container = previous;
            }
        }

        [Fact]
        public void ACrashReportCarriesTheAppCenterLogWhenTheAppKeptOne()
        {
            // Where the app keeps the log: its private files folder.
            var log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "appcentercrash.log");
            Assert.False(File.Exists(log));
            new MiviNor.UI.Droid.MainApplication().OnCreate();
            var report = new ErrorReport(new InvalidOperationException("boom"), null, new ErrorAttachmentLog[0]);
            Assert.Empty(Crashes.GetErrorAttachments(report));
            try
            {
                File.WriteAllText(log, "last screen: My workshop");
                var attachment = Assert.Single(Crashes.GetErrorAttachments(report));
                Assert.Equal(log, attachment.FileName);
                Assert.Equal("last screen: My workshop", System.Text.Encoding.UTF8.GetString(attachment.Data));
            }
            finally
            {
                File.Delete(log);
            }
        }
    }
}
