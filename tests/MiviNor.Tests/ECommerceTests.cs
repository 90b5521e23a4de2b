using System.Net;
using System.Net.Sockets;
using System.Reflection;
using MiviNor.API;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Services.Branding;
using MiviNor.Client.Services.Types;
using MiviNor.Client.Services.Utility;
using MiviNor.Client.UI.Views;
using MiviNor.Common;
using MiviNor.CommonMobile;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.Provider;
using MiviNor.MobilePresenters.DalOverrides;
using Xunit;

namespace MiviNor.Tests
{
    /// <summary>
    /// Carts as the app keeps them (UserECommerce over the OrderManager, the e-commerce data provider and
    /// ECommerceHelper, as OrderManagementHelper and the free-form item dialog call them), for a user signed
    /// in through SessionManager against the web services stand-in.
    /// </summary>
    [Collection("WebServices")]
    public class ECommerceTests : IDisposable
    {
        private readonly MiviNorServer.StandInServer _server;
        private readonly string _folder = Directory.CreateTempSubdirectory("mivinor-ecommerce").FullName;
        private readonly IUser _user;

        public ECommerceTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new MiviNorServer.StandInServer(port);
            _server.Start();
            _user = SignUpAndIn(_server, _folder, "eve@example.com").Info.User;
        }

        /// <summary>Signs a new user up and in as the app's SessionManager does, and makes the session the app's own.</summary>
        public static ISession SignUpAndIn(MiviNorServer.StandInServer server, string folder, string email, string firstName = "Eve", string lastName = "Ng")
        {
            Bootstrapper.SetFilePathHandler(new LocalFilePathHandler(folder, folder, folder));
            Common.Core.ApplicationObjectsProvider.Instance.Set<IAppIdGenerator>(new AppIdGenerator());
            Common.Core.ApplicationObjectsProvider.Instance.Set<MiviNor.Client.Infrastructure.Controllers.IDispatcherContext>(new InlineDispatcher());
            var config = ServiceWrapper.CreateNewConfiguration();
            config.OverrideServerUriBases = new List<Uri> { new Uri(server.BaseUri + "WebServices") };
            config.SetPrivateLabelAndBrand(null, null);
            config.CurrentSettings = new ApplicationSettings(ClientBranding.Instance, config);
            var container = new TinyIocWrapper();
            typeof(Bootstrapper).GetMethod("RegisterBrandPlugins", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { container });
            var plugins = new BrandPluginManager(container);
            plugins.LoadBrandPlugins("Brands");
            var handler = SessionHandler.CreateSessionHandler(
                UriBaseNames.ServerConnectionUris(config.ConnectToServerType, config.OverrideServerSslFlagOpt, config.OverrideServerUriBases),
                new Common.Core.ApplicationObjectsProvider(), () => { }, false, config.DefaultServerRequestRetryCount,
                config.DefaultSecondsBetweenServerRequestRetries, config.RuleDatabaseSourceOverride, config.CurrentSettings,
                config.AppIdentity.PrivateLabel, config.AppIdentity.ApplicationType, plugins);
            var form = new CreateAccountViewModel(new CreateAccountWindowView(null), true, null, () => null)
                { UserName = email, RetypedUserName = email, Password = "secret1", RetypedPassword = "secret1", FirstName = firstName, LastName = lastName };
            new SessionManager(handler).OpenSession(form);
            var session = new SessionManager(handler).OpenSession(new SignInViewModel(new SignInWindowView(null)) { UserName = email, Password = "secret1" });
            Common.Core.ApplicationObjectsProvider.Instance.Set<ISession>(session);
            return session;
        }

        private class InlineDispatcher : DispatcherContextBase
        {
            protected override void DoInvoke(Action method) => method();
            protected override void DoBeginInvoke(Action method) => method();
            public override bool CheckAccess() => true;
        }

        public void Dispose()
        {
            _server.Dispose();
            Directory.Delete(_folder, true);
        }

        /// <summary>Signs Eve in (the licence accepted) and chooses the first brand.</summary>
        private static readonly string[] SignIn = { "type edit_email eve@example.com", "type edit_password secret1", "tap android:button_1", "wait 5", "choose PartnersGrid 0", "wait 5" };
        /// <summary>A purchasing account row's name field, default check box and Validate button in the account preferences.</summary>
        private const string NameField = "accountPrefs_pacccount_mvxlistitem_universalidfield_edit", DefaultBox = "accountPrefs_pacccount_mvxlistitem_useasdefault_chk",
            ValidateButton = "accountPrefs_pacccount_mvxlistitem_validatestatus_btnRefresh";

        private IECommerceDataProvider Provider => _user.DataProvider.GetProvider<IECommerceDataProvider>(Brand.Ixrivik);

        [Fact]
        public void NewCartTakesTwoItemsAndIsPricedFromTheCatalogue()
        {
            var cart = OrderManagementHelper.CreateNewOrder(_user);
            ECommerceHelper.AddItemToOrderUsingMaterialNumber(Provider, cart, "IX-EM-0600-4", Brand.Ixrivik, null, 2);
            ECommerceHelper.AddItemToOrderUsingMaterialNumber(Provider, cart, "OTHER-7", Brand.Other, "Collet 6 mm", 1);

            var info = _user.UserECommerce.GetOrderInfo(cart).Model;
            Assert.Equal(2, _user.UserECommerce.GetOrderItemsCount(cart));
            Assert.Equal(new[] { "Solid end mill 6 mm, 4 flutes", "Collet 6 mm" }, info.OrderItems.Select(i => i.Name));
            Assert.Equal(85.00m, info.Total);
            Assert.Equal("Eve Ng", info.CreatedBy);
            Assert.Single(_user.UserECommerce.Orders, o => o.Info.OrderId == cart.Info.OrderId && o.Info.Status == OrderStatus.Open);
        }

        [Fact]
        public void ItemWithoutQuantityOrMaterialNumberIsRefused()
        {
            var cart = OrderManagementHelper.CreateNewOrder(_user);

            Assert.ThrowsAny<Exception>(() => ECommerceHelper.AddItemToOrderUsingMaterialNumber(Provider, cart, "IX-EM-0600-4", Brand.Ixrivik, null, 0));
            Assert.ThrowsAny<Exception>(() => ECommerceHelper.AddItemToOrderUsingMaterialNumber(Provider, cart, " ", Brand.Ixrivik, null, 1));
            Assert.Equal(0, _user.UserECommerce.GetOrderItemsCount(cart));
        }

        [Fact]
        public void CartIsNeverPlacedForPaymentButAQuoteMayBeRequested()
        {
            var cart = OrderManagementHelper.CreateNewOrder(_user);
            var quoteOfEmptyCart = _user.UserECommerce.RequestQuoteForOrder(cart, "eve@example.com", new List<Brand> { Brand.Ixrivik });
            Assert.False(quoteOfEmptyCart.Success);

            ECommerceHelper.AddItemToOrderUsingMaterialNumber(Provider, cart, "IX-EM-1000-4", Brand.Ixrivik, null, 1);
            var submitted = cart.SubmitOrder(cart.Info.OrderId);
            Assert.False(submitted.Success);
            Assert.Equal(OrderStatus.Open, _server.State.Orders.Single().Status);

            Assert.True(_user.UserECommerce.RequestQuoteForOrder(cart, "eve@example.com", new List<Brand> { Brand.Ixrivik }).Success);
            Assert.Equal(OrderStatus.QuoteRequested, _server.State.Orders.Single().Status);
        }

        [Fact]
        public void PurchasingAccountIsSavedButNeverValidated()
        {
            Assert.Contains(PurchasingAccountType.RalteVia, Provider.GetPurchasingAccountTypes());
            Assert.Empty(Provider.GetPurchasingAccounts());

            var account = new MiviNor.Data.PurchasingAccount.RalteViaAccountInfoExt { Id = 7, Name = "Eve's shop", Type = PurchasingAccountType.RalteVia, IsValid = true };
            Assert.False(((MiviNor.Interface.PurchasingAccount.IRalteViaAccountInfoExt)Provider.ValidatePurchasingAccount(account)).IsValid);
            Assert.False(((MiviNor.Interface.PurchasingAccount.IRalteViaAccountInfoExt)Provider.SaveAndValidatePurchasingAccount(account)).IsValid);
            Assert.Equal("Eve's shop", Assert.Single(Provider.GetPurchasingAccounts()).Name);
        }

        [Fact]
        public void CustomToolQuoteNeedsAValidatedPurchasingAccount()
        {
            var cart = OrderManagementHelper.CreateNewOrder(_user);
            var customTools = _user.DataProvider.GetProvider<ICustomSolutionDataProvider>(Brand.Ixrivik);

            var quote = customTools.RequestCustomToolQuote(null, cart.Info.OrderId, "eve@example.com", false);

            Assert.False(quote.IsSuccess);
            Assert.Equal(OrderStatus.Open, _server.State.Orders.Single().Status);
        }

        /// <summary>
        /// Through the host: Eve signs in, starts a cart from the product table ("Add item to cart", "New cart"),
        /// copies it in cart management, renames the first (Shop floor) and merges the two (both checked) into a new cart, adds two
        /// free-form items to the renamed one (one first without a material number) and types its end mill's customer part number,
        /// proceeds to checkout, signs in to her purchasing account (her two accounts added, named, one made her default and
        /// one validated in vain, in her account preferences before, the default then moved to the other after a reload;
        /// then validated by the test's own call),
        /// submits the order (first without a purchase order number) to her default sold-to account with the shipping
        /// options shown, exports the copy and asks a distributor for a quote of it (first with no distributor address); the placed
        /// order shows under "Placed orders" by its new name, where its quote file is sent to an address and it is exported.
        /// After a restart the merged cart takes a Dalnovel item, is split by brand from its page and once more from the cart
        /// list, and its Dalnovel part is transferred to Dan, who finds it among his carts; the placed order is still listed
        /// under its new name, and its details show the customer part number again.
        /// </summary>
        [Fact]
        public void CartStartedFromTheProductTableIsPlacedAndItsCopyQuotedByADistributorThroughTheHost()
        {
            using var host = new Host();
            // Dan, on a device of his own, signs up too, so that a cart can be sent to him.
            SignUpAndIn(host.Server, _folder, "dan@example.com", "Dan", "Ho");
            host.Server.State.GrantSubscription("dan@example.com");
            SignUpAndIn(host.Server, _folder, "eve@example.com");
            host.Server.State.GrantSubscription("eve@example.com");
            var prefs = host.Run(Host.AcceptLicence.Concat(SignIn).Concat(new[] { "tap main_userButton", "choose taskbarSubmenu 0", "wait 4", "choose tab_layout 3", "wait 4",
                "tap UserPreferences_PurchasingAccounts_AddLayout", "choose taskbarSubmenu 0", "tap UserPreferences_PurchasingAccounts_AddLayout", "choose taskbarSubmenu 0",
                "type " + NameField + " Eve's shop", "type " + NameField + "#1 Eve's works", "check " + DefaultBox, "check " + DefaultBox + "#1", "check " + DefaultBox,
                "tap " + ValidateButton + " 1", "wait 3", "choose tab_layout 0", "wait 4", "choose tab_layout 3", "wait 4",
                "check " + DefaultBox + "#1", "choose tab_layout 0", "wait 4", "choose tab_layout 3", "wait 4" }).ToArray());
            foreach (var name in new[] { "Eve's shop", "Eve's works" })
                host.Server.State.ValidatePurchasingAccount("eve@example.com", name);

            var log = new StringWriter();
            host.Server.Router.Log = TextWriter.Synchronized(log);
            var screens = host.Run(new[] { "wait 3" }.Concat(SignIn).Concat(new[] { "choose listView 0", "wait 5", "choose GridView 0", "wait 5", "choose GridView 0", "wait 5",
                "tap SpreadSheetViewRowText 1", "wait 3", "tap MenuElement 2", "wait 3", "choose taskbarSubmenu 0", "wait 6", "tap android:button_1",
                "choose taskbarList 4", "wait 2", "choose taskbarSubmenu 0", "wait 5",
                "choose SpreadSheetLayout 0.1.0", "wait 1", "tap MenuElement 6", "wait 6", "screen",
                "choose SpreadSheetLayout 0.1.0", "wait 1", "tap MenuElement 1", "wait 2", "type editText Shop floor", "tap android:button_1", "wait 4", "screen",
                "check HeaderCheck", "tap MenuElement 5", "wait 6",
                "choose SpreadSheetLayout 0.1.6", "wait 1", "tap MenuElement", "wait 6",
                "tap MenuElement", "wait 3", "type edit_quantity 2", "tap android:button_1", "type edit_materialNumber IX-EM-0600-4", "tap android:button_1", "wait 4",
                "tap MenuElement", "wait 3", "type edit_materialNumber IX-SD-0850-5D", "tap android:button_1", "wait 4", "screen", "type android:text1#1 2", "key android:text1#1 done", "wait 4",
                "type android:text1 PN-10", "key android:text1 done", "wait 4",
                "tap MenuElement 3", "wait 6", "screen", "choose ListView 0", "wait 4", "type PasswordEdit pw1", "tap android:button_1", "wait 8", "screen",
                "choose ListView 1", "wait 8", "screen", "tap MenuElement 4", "wait 6", "screen",
                "tap shippingOptionsButton", "wait 3", "tap android:button_1", "type purchaseOrderEdit PO-77", "tap MenuElement 4", "wait 10", "screen",
                "tap MenuElement 1", "wait 6", "screen", "choose SpreadSheetLayout 0.1.6", "wait 1", "tap MenuElement 3", "wait 2", "tap MenuElement", "wait 6",
                "tap MenuElement 3", "wait 6", "choose ListView 2", "wait 6", "screen", "tap MenuElement",
                "type DistributorEmail dist@example.com", "wait 1", "tap MenuElement", "wait 6",
                "choose taskbarList 4", "wait 2", "choose taskbarSubmenu 0", "wait 5", "tap android:text1 1", "wait 5", "screen",
                "choose SpreadSheetLayout 0.1.0", "wait 1", "tap MenuElement 1", "wait 2", "screen", "type popup_input_txt_value buyer@example.com", "tap android:button_1", "wait 3", "screen",
                "tap MenuElement 2", "wait 2", "tap main_taskManagerButton", "wait 2", "screen", "back",
                "tap MenuElement", "wait 6" }).ToArray());
            // After a restart: Eve's merged cart takes a Dalnovel item by its number, and the cart page splits it by brand; the
            // Dalnovel part is transferred to Dan; the cart list splits the merged cart once more; the placed order's details
            // are opened again (the order listed under its new name). Then Dan signs in on the tablet and opens his carts.
            var restarted = host.Run(new[] { "wait 3" }.Concat(SignIn).Concat(new[] { "choose taskbarList 4", "wait 2", "choose taskbarSubmenu 0", "wait 5",
                "choose SpreadSheetLayout 0.1.0", "wait 1", "tap MenuElement", "wait 6", "tap MenuElement", "wait 3", "type edit_materialNumber DN-EM-0800-3",
                "tap android:button_1", "wait 5", "tap MenuElement 3", "wait 6",
                "choose SpreadSheetLayout 0.1.0", "wait 1", "tap MenuElement 4", "wait 3", "type email dan@example.com", "tap android:button_1", "wait 6",
                "choose SpreadSheetLayout 0.1.6", "wait 1", "tap MenuElement 7", "wait 6",
                "tap android:text1 1", "wait 5", "choose SpreadSheetLayout 0.1.0", "wait 1", "tap MenuElement", "wait 6",
                "tap main_userButton", "choose taskbarSubmenu 1", "wait 5", "type edit_email dan@example.com", "type edit_password secret1", "tap android:button_1", "wait 5",
                "choose taskbarList 4", "wait 2", "choose taskbarSubmenu 0", "wait 5" }).ToArray());

            // Eve names two Soltetor accounts in her account preferences and makes the first her default (the second's box
            // takes it, and gives it back); the second's Validate saves it (the server's first id) and has it validated, which
            // the server does not; leaving the tab saves the first. Reloaded, the rows keep their names and default; there the
            // second's box takes the default from the first, and after leaving and reloading again only the second is default.
            Assert.Contains("[ProgressBar_LoadingMessage] TextView \"" + Common.ClientLocalizableResources.Resource.ValidatingPurchasingAccount + "\"",
                prefs.Substring(prefs.IndexOf("> tap " + ValidateButton)));
            Assert.Equal(new[] { (1, "Eve's works", true), (2, "Eve's shop", false) },
                host.Server.State.FindByEmail("eve@example.com").PurchasingAccounts.JaldetiaUserAccounts.Select(a => (a.Id, a.Name, a.IsDefault)).OrderBy(a => a.Id));
            var moved = prefs.LastIndexOf("> check ");
            var reloaded = prefs.Substring(prefs.LastIndexOf("> wait 4", moved), moved - prefs.LastIndexOf("> wait 4", moved));
            Assert.Contains("#0 PurchasingAccountView\n      [accountPrefs_pcaccount_listitem_header] TextView \"Eve's shop\"", reloaded);
            foreach (var (screen, shop, works) in new[] { (reloaded, "on", "off"), (prefs.Substring(moved, prefs.IndexOf("> choose", moved) - moved), "off", "on"),
                (prefs.Substring(prefs.LastIndexOf("> wait 4")), "off", "on") })
                foreach (var (name, box) in new[] { ("Eve's shop", shop), ("Eve's works", works) })
                    Assert.Contains("[" + NameField + "] EditText \"" + name + "\"\n      [" + ValidateButton + "] Button \"Validate\"\n      [" + DefaultBox
                        + "] CheckBox \"Use as my default account\" (" + box + ")", screen);

            string Between(string from, string to) => screens.Substring(screens.IndexOf(from), screens.IndexOf(to, screens.IndexOf(from)) - screens.IndexOf(from));
            var table = screens.Substring(0, screens.IndexOf("> choose taskbarSubmenu 0"));
            Assert.Contains("[MenuButtonText] TextView \"Add item\nto cart\"", table);
            Assert.Contains("[headerTitleText] TextView \"New cart\"", table);
            var management = Between("> tap MenuElement 6", "> choose SpreadSheetLayout 0.1.0");
            Assert.Contains("[SpreadSheetViewRowText] TextView \"Cart 1\"", management);
            Assert.Contains("[SpreadSheetViewRowText] TextView \"Cart 1 (copy)\"", management);
            // The first is renamed in its dialog, which offers its name; the list shows the new one.
            Assert.Contains("-- dialog AlertDialog \"Rename\"\n  [android:title] TextView \"Rename\"\n  [captionText] TextView \"Name\"\n  [editText] EditText \"Cart 1\"",
                Between("> tap MenuElement 1", "> type editText Shop floor"));
            var renamed = Between("> type editText Shop floor", "> check HeaderCheck");
            renamed = renamed.Substring(renamed.IndexOf("> screen"));
            Assert.Contains("[SpreadSheetViewRowText] TextView \"Shop floor\"", renamed);
            Assert.Contains("[SpreadSheetViewRowText] TextView \"Cart 1 (copy)\"", renamed);
            Assert.DoesNotContain("[SpreadSheetViewRowText] TextView \"Cart 1\"", renamed);
            // The cart opens; an item without a material number cannot be confirmed, two items are added.
            Assert.Contains("'android:button_1' is disabled", screens);
            var cart = Between("> type edit_materialNumber IX-SD-0850-5D", "> tap MenuElement 3");
            Assert.Contains("[SpreadSheetViewRowText] TextView \"Solid end mill 10 mm, 4 flutes\"", cart);
            Assert.Contains("TextView \"IX-SD-0850-5D\"", cart);
            Assert.Contains("[MenuButtonText] TextView \"Proceed to\ncheckout\"", cart);
            Assert.Contains("[descriptionTitle] TextView \"Description:\"", cart);
            // A row's quantity typed and sent with the keyboard's done key: the row shows it; the checkout's total follows it.
            Assert.Contains("#5 TextView \"IX-EM-1000-4\"\n  #6 LinearLayout\n    [android:text1] EditText \"2\"", Between("> key android:text1#1 done", "> tap MenuElement 3"));
            // Checkout: Eve's two purchasing accounts, validated by the test's own call, and the quote by e-mail; an account
            // asks for its password, then offers the checkout methods.
            var accounts = Between("> tap MenuElement 3", "> type PasswordEdit");
            Assert.Contains("[ListView] MvxGridView (3 items)", accounts);
            Assert.Contains("[MainCaption] TextView \"Eve's works\"", accounts);
            Assert.Contains("[MainCaption] TextView \"Request for quote by email\"", accounts);
            Assert.Contains("-- dialog AlertDialog \"Login\"", accounts);
            var methods = Between("> type PasswordEdit", "> choose ListView 1");
            Assert.Contains("[MainCaption] TextView \"Place quote\"", methods);
            Assert.Contains("[MainCaption] TextView \"Submit the order\"", methods);
            // Submitting: sold-to accounts and their ship-to addresses from the accounts; without a purchase order number nothing is sent.
            var checkout = Between("> choose ListView 1", "> tap MenuElement 4");
            Assert.Contains("[soldToAccountSpinner] DropDownList (2 items, #1 chosen)\n    [android:text1] TextView \"1  Eve's works\"", checkout);
            Assert.Contains("[shipToAddressSpinner] DropDownList (1 items, #0 chosen)\n    [android:text1] TextView \"1-1 Eve Ng", checkout);
            var unsent = Between("> tap MenuElement 4", "> tap shippingOptionsButton");
            Assert.Contains("[purchaseOrderEdit] EditText \"\"", unsent);
            Assert.DoesNotContain("Return to\ncart manager", unsent);
            var placed = Between("> tap shippingOptionsButton", "> tap MenuElement 1");
            Assert.Contains("-- dialog AlertDialog \"Shipping options\"", placed);
            Assert.Contains("[displayCarrierShippingOptionTextView] TextView \"Road freight\"", placed);
            Assert.Contains("[android:text1] TextView \"1  Eve's works\"", placed);
            Assert.Contains("[MenuButtonText] TextView \"Return to\ncart manager\"", placed);
            Assert.Contains("[totalPriceValue] TextView \"265.90 \"", placed);
            // The placed cart has left the open carts, the copy is there (after the merged Cart 3); its distributor quote needs the distributor's address.
            var returned = screens.IndexOf("> tap MenuElement 1", screens.IndexOf("> tap shippingOptionsButton"));
            var open = screens.Substring(returned, screens.IndexOf("> choose SpreadSheetLayout 0.1.6", returned) - returned);
            Assert.DoesNotContain("[SpreadSheetViewRowText] TextView \"Shop floor\"", open);
            Assert.Contains("[SpreadSheetViewRowText] TextView \"Cart 1 (copy)\"", open);
            var quote = Between("> choose ListView 2", "> type DistributorEmail");
            Assert.Contains("[DistributorEmail] MultiAutoCompleteTextView \"\"", quote);
            Assert.Contains("'MenuElement' is disabled", quote);
            var placedOrders = screens.Substring(screens.LastIndexOf("> tap android:text1 1"));
            Assert.Contains("[SpreadSheetViewRowText] TextView \"Shop floor\"\n  #2 TextView \"Order submitted\"", placedOrders);
            Assert.Contains("#4 TextView \"PO-77\"", placedOrders);
            // Its quote file is sent to the address given in its dialog (Eve's offered first); the dialog closes and nothing else shows.
            var address = placedOrders.Substring(0, placedOrders.IndexOf("> type popup_input_txt_value"));
            Assert.Contains("-- dialog AlertDialog \"Enter an email address\"", address);
            Assert.Contains("[popup_input_txt_caption] TextView \"" + Common.ClientLocalizableResources.Resource.PleaseEnterQuoteEmailMessage
                + "\"\n  [popup_input_txt_value] AutoCompleteTextView \"eve@example.com\"", address);
            Assert.DoesNotContain("-- dialog", placedOrders.Substring(placedOrders.IndexOf("> wait 3"), placedOrders.IndexOf("> tap MenuElement 2") - placedOrders.IndexOf("> wait 3")));
            var mail = Assert.Single(host.Server.State.Mail);
            Assert.Equal(("buyer@example.com", "Quote Shop floor"), (mail.To, mail.Subject));
            Assert.StartsWith("%PDF-", System.Text.Encoding.Latin1.GetString(mail.Attachment));
            Assert.Contains("(Shop floor  IX-SD-0850-5D  Solid drill 8.5 mm, 5xD  1  ", System.Text.Encoding.Latin1.GetString(mail.Attachment));
            // The open copy (exported before its quote) and the placed order are exported: the task manager reports each file, written from the cart's items.
            var exports = placedOrders.Substring(placedOrders.IndexOf("> tap main_taskManagerButton"));
            foreach (var (file, item) in new[] { ("Cart 1 (copy).xlsx", "IX-EM-1000-4"), ("Shop floor.xlsx", "IX-SD-0850-5D") })
            {
                Assert.Contains("TextView \"" + file + "\"\n      TextView \"" + Common.ClientLocalizableResources.Resource.ExportCartsSuccess + "\"", exports);
                using var workbook = System.IO.Compression.ZipFile.OpenRead(Path.Combine(host.Home, "Documents", file));
                using var sheet = new StreamReader(workbook.GetEntry("xl/worksheets/sheet1.xml").Open());
                Assert.Contains("<t>" + item + "</t>", sheet.ReadToEnd());
            }
            // Its details show, as text (a placed order is not changed), the sold-to account, ship-to address and total it was placed with.
            var details = screens.Substring(screens.LastIndexOf("> tap MenuElement"));
            Assert.Contains("[soldToAccountValueLabel] TextView \"1  Eve's works\"", details);
            Assert.Contains("[shipToAddressValueLabel] TextView \"1-1 Eve Ng", details);
            Assert.DoesNotContain("[soldToAccountSpinner]", details);
            Assert.Contains("[totalPriceValue] TextView \"265.90 \"", details);
            var orders = host.Server.State.Orders;
            Assert.Equal(new[] { ("IX-EM-1000-4", 2.0, "PN-10"), ("IX-EM-0600-4", 2.0, null), ("IX-SD-0850-5D", 1.0, null) }, orders[0].OrderItems.Select(i => (i.CatalogNumber, i.Quantity, i.PartNo)));
            Assert.Equal((OrderStatus.Submitted, "PO-77", "Eve's works", "1-1"), (orders[0].Status, orders[0].PurchaseOrderNo, orders[0].RecipientInfo.Name, orders[0].ShippingAddress.ShippingAddressId));
            Assert.Equal("Road freight", orders[0].CarrierInfo.Name);
            Assert.Equal(OrderStatus.QuoteRequested, orders[1].Status);

            // Both open carts checked and merged: a new cart, Cart 3, holds the end mill of each.
            Assert.Contains("[SpreadSheetViewRowText] TextView \"Cart 3\"", Between("> tap MenuElement 5", "> choose SpreadSheetLayout 0.1.6"));
            // The end mill's customer part number, typed on its row and sent with the done key, is there when the placed order's
            // details open, and after the restart.
            const string partNumber = "[android:text1] EditText \"PN-10\"\n  #1 LinearLayout\n    [SpreadSheetViewRowOffset] View\n    [SpreadSheetViewRowText] TextView \"Solid end mill 10 mm, 4 flutes\"";
            Assert.Contains(partNumber, details);
            string After(string from, string to, int start = 0) => restarted.Substring(restarted.IndexOf(from, start), restarted.IndexOf(to, restarted.IndexOf(from, start)) - restarted.IndexOf(from, start));
            Assert.Contains(partNumber, restarted.Substring(restarted.LastIndexOf("> tap MenuElement\n"), restarted.IndexOf("> tap main_userButton") - restarted.LastIndexOf("> tap MenuElement\n")));
            // After the restart Cart 3 is open; its page offers Split carts once a Dalnovel item joins its end mills.
            Assert.Contains("[SpreadSheetViewRowText] TextView \"Cart 3\"", After("> choose taskbarSubmenu 0", "> choose SpreadSheetLayout 0.1.0"));
            var opened = restarted.IndexOf("> tap MenuElement\n", restarted.IndexOf("> tap MenuElement\n") + 1);
            Assert.DoesNotContain("Split\ncarts", restarted.Substring(opened, restarted.IndexOf("> type edit_materialNumber") - opened));
            var twoBrands = After("> type edit_materialNumber DN-EM-0800-3", "> tap MenuElement 3");
            Assert.Contains("[SpreadSheetViewRowText] TextView \"End mill 8 mm, 3 flutes\"\n  #11 TextView \"DN-EM-0800-3\"", twoBrands);
            Assert.Contains("[MenuButtonText] TextView \"Split\ncarts\"", twoBrands);
            // The page's Split carts puts each brand's items into a cart of its own, listed beside Cart 3.
            var split = After("> tap MenuElement 3", "> tap MenuElement 4");
            foreach (var title in new[] { "Cart 3 (Dalnovel)", "Cart 3 (Ixrivik)", "Cart 3" })
                Assert.Contains("[SpreadSheetViewRowText] TextView \"" + title + "\"\n", split);
            // Transfer asks for the address and moves the Dalnovel cart to Dan: it leaves Eve's open carts.
            Assert.Contains("-- dialog AlertDialog \"" + Common.ClientLocalizableResources.Resource.SendCartTo + "\"", After("> tap MenuElement 4", "> type email"));
            // What the screen showed once the wait after that command was over, up to the next command given.
            string Settled(string command, string next) => After("> wait 6", next, restarted.IndexOf(command));
            var transferred = Settled("> type email dan@example.com", "> choose SpreadSheetLayout 0.1.6");
            Assert.DoesNotContain("Cart 3 (Dalnovel)", transferred);
            Assert.Contains("[SpreadSheetViewRowText] TextView \"Cart 3 (Ixrivik)\"", transferred);
            // The list's Split carts on Cart 3 makes its brands' carts once more.
            var splitAgain = Settled("> tap MenuElement 7", "> tap android:text1 1");
            Assert.Equal(2, splitAgain.Split("[SpreadSheetViewRowText] TextView \"Cart 3 (Ixrivik)\"").Length - 1);
            Assert.Contains("[SpreadSheetViewRowText] TextView \"Cart 3 (Dalnovel)\"", splitAgain);
            // The placed order is listed under its new name after the restart too.
            Assert.Contains("[SpreadSheetViewRowText] TextView \"Shop floor\"\n  #2 TextView \"Order submitted\"", After("> tap android:text1 1", "> choose SpreadSheetLayout 0.1.0"));
            // Dan signs in and finds the transferred cart among his open carts.
            var dans = restarted.Substring(restarted.LastIndexOf("> choose taskbarSubmenu 0"));
            Assert.Contains("[SpreadSheetViewRowText] TextView \"Cart 3 (Dalnovel)\"", dans);
            Assert.DoesNotContain("TextView \"Cart 3 (Ixrivik)\"", dans);
            lock (host.Server.State)
            {
                var carts = host.Server.State.Orders.Where(o => o.Status == OrderStatus.Open).ToList();
                var dan = Assert.Single(carts, o => o.OwnedBy == "dan@example.com");
                Assert.Equal(("Cart 3 (Dalnovel)", "DN-EM-0800-3"), (dan.Title, string.Join(",", dan.OrderItems.Select(i => i.CatalogNumber))));
                Assert.Equal(new[] { "IX-EM-1000-4,IX-EM-1000-4,DN-EM-0800-3" }, carts.Where(o => o.Title == "Cart 3").Select(o => string.Join(",", o.OrderItems.Select(i => i.CatalogNumber))));
            }
            Assert.DoesNotContain("404 ", log.ToString());
        }

        /// <summary>
        /// Through the host: a reamer the catalogue marks as a custom tool's base offers "Configure" in the product
        /// table; with no purchasing account yet, its login offers to add one in the account preferences, where Eve adds and
        /// names two, the second her default; next time she picks it from the login's list and signs in to it (both validated
        /// by the test's own call), keeps the sold-to account preselected, her default (not the server's first), and its
        /// ship-to address, and the custom tool configurator opens with the request's characteristics; it
        /// refuses a value not allowed, takes the changed one, and its transfer sends the configuration as a custom tool
        /// request (kept by the stand-in as a cart without a price), which opens the request dialog: the reamer's list
        /// price for one, not in stock.
        /// </summary>
        [Fact]
        public void CustomToolIsConfiguredFromTheProductTableThroughTheHost()
        {
            using var host = new Host();
            SignUpAndIn(host.Server, _folder, "eve@example.com");
            host.Server.State.GrantSubscription("eve@example.com");
            var reamer = new[] { "choose listView 0", "wait 5", "choose GridView 1", "wait 5", "choose GridView 5", "wait 5", "tap SpreadSheetViewRowText 1", "wait 3", "tap MenuElement 2", "wait 8" };
            var added = host.Run(Host.AcceptLicence.Concat(SignIn).Concat(reamer).Concat(new[] { "tap addAccount", "wait 5",
                "tap UserPreferences_PurchasingAccounts_AddLayout", "choose taskbarSubmenu 0", "tap UserPreferences_PurchasingAccounts_AddLayout", "choose taskbarSubmenu 0",
                "type " + NameField + " Eve's shop", "type " + NameField + "#1 Eve's works", "check " + DefaultBox + "#1", "choose tab_layout 0", "wait 4" }).ToArray());
            foreach (var name in new[] { "Eve's shop", "Eve's works" })
                host.Server.State.ValidatePurchasingAccount("eve@example.com", name);

            var screens = host.Run(new[] { "wait 3" }.Concat(SignIn).Concat(reamer).Concat(new[] { "tap accountDropDown.1", "choose dropdownlist 1",
                "type passwordEdit pw1", "tap android:button_1", "wait 8", "screen", "tap android:button_1", "wait 8", "screen",
                "type WebView.6 maybe", "tap WebView.9", "wait 5", "type WebView.7 Y", "tap WebView.10", "wait 5", "tap WebView.1", "wait 10", "screen" }).ToArray());

            var table = screens.Substring(0, screens.IndexOf("> tap MenuElement 2"));
            Assert.Contains("[SpreadSheetViewRowText] TextView \"Reamer 16 mm H7, 6 flutes\"\n  #9 TextView \"CSREAMER\"", table);
            Assert.Contains("[MenuButtonText] TextView \"Configure\"", table);
            // With no purchasing account yet, the login offers to add one, which opens the account preferences' purchasing
            // accounts; there Eve adds her default account.
            var none = added.Substring(added.IndexOf("> wait 8"), added.IndexOf("> tap addAccount") - added.IndexOf("> wait 8"));
            Assert.Contains("-- dialog AlertDialog \"Please login\"", none);
            Assert.Contains("[addAccount] Button \"" + Common.ClientLocalizableResources.Resource.ClickToAddPurchasingAccount + "\"", none);
            Assert.DoesNotContain("[passwordEdit]", none);
            Assert.Contains("[Title] TextView \"" + Common.ClientLocalizableResources.Resource.PurchasingAccountCaption + "\"", added.Substring(added.IndexOf("> tap addAccount")));
            var login = screens.Substring(screens.IndexOf("> tap MenuElement 2"), screens.IndexOf("> type passwordEdit") - screens.IndexOf("> tap MenuElement 2"));
            Assert.Contains("-- dialog AlertDialog \"Please login\"", login);
            Assert.Contains("[android:title] TextView \"Please login\"\n  EditText \"Eve's works\"", login);
            Assert.Contains("[dropdownlist] ListView (2 items)\n    #0 [android:text1] TextView \"Eve's shop\"\n    #1 [android:text1] TextView \"Eve's works\"", login);
            Assert.DoesNotContain("[addAccount]", login);
            var soldTo = screens.Substring(screens.IndexOf("> type passwordEdit"), screens.LastIndexOf("> tap android:button_1") - screens.IndexOf("> type passwordEdit"));
            Assert.Contains("-- dialog AlertDialog \"Select sold to ship to\"", soldTo);
            Assert.Contains("[RecipientSpinner] DropDownList (2 items, #1 chosen)\n    [android:text1] TextView \"2  Eve's works\"", soldTo);
            Assert.Contains("[ShippingSpinner] DropDownList (1 items, #0 chosen)\n    [android:text1] TextView \"2-1 Eve Ng", soldTo);
            var configurator = screens.Substring(screens.LastIndexOf("> tap android:button_1"), screens.IndexOf("> type WebView.6") - screens.LastIndexOf("> tap android:button_1"));
            Assert.DoesNotContain("Select sold to ship to", configurator);
            Assert.Contains("[alertTitle] TextView \"Configure custom tool\"\n  TextView \"Configure CSREAMER\"\n  TextView \"CS_MATL_CREATE\"\n  EditText \"Y\"\n"
                + "  TextView \"CS_PROPOSAL_DWG\"\n  EditText \"Y\"\n  TextView \"CS_WORKFLOW_REQ\"\n  EditText \"N\"\n  TextView \"XX_JALDETIA\"\n  EditText \"X\"\n  Button \"Done\"", configurator);
            var refused = screens.Substring(screens.IndexOf("> wait 5", screens.IndexOf("> tap WebView.9")), screens.IndexOf("> type WebView.7") - screens.IndexOf("> wait 5", screens.IndexOf("> tap WebView.9")));
            Assert.Contains("TextView \"CS_WORKFLOW_REQ: maybe is not one of Y, N.\"", refused);
            Assert.Contains("TextView \"CSREAMER is configured.\"\n  Button \"Transfer\"", screens.Substring(screens.IndexOf("> tap WebView.10")));
            var request = screens.Substring(screens.IndexOf("> tap WebView.1\n"));
            Assert.DoesNotContain("Configure custom tool", request);
            Assert.Contains("-- dialog FocusRevokingAlertDialog \"Request custom solution caption\"", request);
            foreach (var header in new[] { "Custom tool", "Quantity", "Net price", "Total price", "Available on" })
                Assert.Contains("[HeaderText] TextView \"" + header + "\"", request);
            Assert.Contains("  #0 TextView \"CSREAMER IX-RM-1600-6\"\n  #1 TextView \"1\"\n  #2 TextView \"128.00 USD\"\n  #3 TextView \"128.00 USD\"\n  #4 TextView \"0  \"", request);
            var cart = Assert.Single(host.Server.State.Orders);
            Assert.Equal("Eve's works", cart.RecipientInfo.Name);
            Assert.Equal(OrderItemType.CustomTool, Assert.Single(cart.OrderItems).OrderItemType);
            Assert.Null(cart.OrderItems.Single().PriceAndAvailability);
            Assert.Equal("CFG-KBNAME[1]=CSREAMER\nCFG-CONSISTENT[1]=T\nCFG-COMPLETE[1]=T\nVAL-CHARC[1]=CS_MATL_CREATE\nVAL-VALUE[1]=Y\nVAL-CHARC[2]=CS_PROPOSAL_DWG\n"
                + "VAL-VALUE[2]=Y\nVAL-CHARC[3]=CS_WORKFLOW_REQ\nVAL-VALUE[3]=Y\nVAL-CHARC[4]=XX_JALDETIA\nVAL-VALUE[4]=X\n", host.Server.State.CustomToolConfigurations[cart.OrderId]);
        }
    }
}
