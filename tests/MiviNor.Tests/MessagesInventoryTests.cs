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

namespace MiviNor.Tests
{
    /// <summary>
    /// Issue 22's screens: About, the task manager, the messaging centre, My workshop's inventory with its
    /// management pane, and the crash reports' log attachment.
    /// </summary>
    [Collection("WebServices")]
    public class MessagesInventoryTests
    {
        /// <summary>What the screens showed from a command to the first given next command after it (the command's last use before that).</summary>
        private static string Between(string screens, string command, string nextCommand)
        {
            var end = screens.IndexOf("> " + nextCommand + "\n");
            var start = screens.LastIndexOf("> " + command + "\n", end);
            return screens.Substring(start, end - start);
        }

        [Fact]
        public void AboutTaskManagerMessagesAndInventoryThroughTheHost()
        {
            using var host = new Host();
            host.Run(Host.SignUp);
            host.Server.State.GrantSubscription("ada@example.com");
            Assert.Equal(2, AddToAdasInventory(host, 110002, 210001));
            var screens = host.Run(
                "wait 3", "type edit_email ada@example.com", "type edit_password secret1", "tap android:button_1", "wait 5", "choose PartnersGrid 0", "wait 5",
                "choose taskbarList 5", "choose taskbarSubmenu 0", "wait 2", "tap aboutOkButton",
                "tap main_taskManagerButton", "wait 2", "back",
                "tap main_activityNotificationsImageButton", "wait 3", "tap system_message_remove_button", "wait 2",
                "tap markAllAsReadBtn", "wait 3", "back", "wait 2",
                "choose taskbarList 2", "wait 5", "choose tab_layout 3", "wait 5", "choose MenuLayout 2", "tap android:button_2", "wait 2",
                "choose MenuLayout 6", "wait 5");

            var about = Between(screens, "wait 2", "tap aboutOkButton");
            Assert.Contains("-- dialog Dialog \"About tool selector\"", about);
            Assert.Contains("[aboutOkButton] Button \"OK\"", about);
            Assert.DoesNotContain("About tool selector", Between(screens, "tap aboutOkButton", "tap main_taskManagerButton"));

            Assert.Contains("[NoDownloads] TextView \"No downloads\"", Between(screens, "tap main_taskManagerButton", "back"));

            // Two unread notifications: the welcome of the sign-up and the subscription the test granted.
            var messages = Between(screens, "wait 3", "tap system_message_remove_button");
            Assert.Contains("[main_activityNotificationEllipse] TextView \"2\"", messages);
            Assert.Contains("[system_message_text] TextView \"Your subscription is active.\"", messages);
            Assert.Contains("[system_message_text] TextView \"Welcome, Ada! Watch the tutorials\"", messages);
            var removed = Between(screens, "tap system_message_remove_button", "tap markAllAsReadBtn");
            Assert.DoesNotContain("Your subscription is active.", removed);
            Assert.Contains("Welcome, Ada!", removed);
            // Once all are read, the count is gone from the header.
            Assert.DoesNotContain("main_activityNotificationEllipse", Between(screens, "wait 2", "choose taskbarList 2"));
            lock (host.Server.State)
            {
                var kept = Assert.Single(host.Server.State.FindByEmail("ada@example.com").Messages);
                Assert.Equal(MiviNor.Enumerations.User.NotificationType.Welcome, kept.NotificationType);
                Assert.True(kept.IsRead);
            }

            // The two products Ada put in her inventory elsewhere, one row each.
            var inventory = Between(screens, "choose tab_layout 3", "choose MenuLayout 2");
            Assert.Contains("[android:text1] TextView \"Inventory\"", inventory);
            Assert.Contains("[MenuButtonText] TextView \"ManageMyInventory\"", inventory);
            Assert.Contains("[HeaderText] TextView \"Quantity\"", inventory);
            Assert.Contains("TextView \"IX-EM-1000-4\"", inventory);
            Assert.Contains("TextView \"IX-SD-0850-5D\"", inventory);
            // Delete asks first; answering No keeps both.
            Assert.Contains("-- dialog AlertDialog \"Delete inventory items\"", Between(screens, "choose MenuLayout 2", "tap android:button_2"));
            var afterNo = Between(screens, "tap android:button_2", "choose MenuLayout 6");
            Assert.Contains("IX-EM-1000-4", afterNo);
            Assert.Contains("IX-SD-0850-5D", afterNo);
            lock (host.Server.State)
                Assert.Equal(2, host.Server.State.FindByEmail("ada@example.com").InventoryItems.Count);
            var manage = screens.Substring(screens.LastIndexOf("> choose MenuLayout 6"));
            Assert.Contains("[nav_bar_new_ui_text] TextView \"User account\"", manage);
            Assert.Contains("[Title] TextView \"Add new inventory system\"", manage);
            lock (host.Server.State)
                Assert.Equal("My inventory", Assert.Single(host.Server.State.FindByEmail("ada@example.com").Inventories).InventoryName);
        }

        /// <summary>Ada, on another device, puts catalogue products in her own inventory through the app's inventory client.</summary>
        private static int AddToAdasInventory(Host host, params long[] objectIds)
        {
            var settings = new QueryContextWrapper(new QueryContext(new List<MiviNor.Enumerations.Enum.Brand> { MiviNor.Enumerations.Enum.Brand.Ixrivik }));
            var client = new MiviNorClient(settings, new List<Uri> { new Uri(host.Server.BaseUri + "WebServices") });
            ((ServicesSession)client.Session).BeginWebSession(new BeginWebSession());
            ((BaseServiceClient)client.BaseServiceClient).AuthenticateUser(new AuthenticateUser { EmailAddressOpt = "ada@example.com", PasswordOpt = "secret1" });
            var inventories = new InventoryServiceClient(client);
            var mine = inventories.GetCurrentUserInventories(settings).Single();
            return inventories.AddProductsToInventory(objectIds.Select(id => (IToolProductInfo)new ToolProductInfo { ObjectId = id }).ToList(), mine.UserInventoryId, settings);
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
