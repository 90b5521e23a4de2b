using System.Linq;
using Xunit;

namespace MiviNor.Tests
{
    [Collection("WebServices")]
    public class StartAndAccountTests
    {
        /// <summary>
        /// Through the host: a wrong password is refused in the sign-in dialog, the right one signs in, the brand is
        /// chosen, and the start screen, navigation bar and task bar (with its Help menu) show the signed-in user's app.
        /// </summary>
        [HostFact]
        public void SignInRefusesAWrongPasswordThenReachesTheStartScreenAndTaskBar()
        {
            using var host = new Host();
            host.Run(Host.SignUp);
            host.Server.State.GrantSubscription("ada@example.com");
            var screens = host.Run("wait 3", "type edit_email ada@example.com", "type edit_password wrong", "tap android:button_1", "wait 3",
                "type edit_password secret1", "tap android:button_1", "wait 5", "choose PartnersGrid 0", "wait 5", "choose taskbarList 5");

            var refused = screens.Substring(screens.IndexOf("> tap android:button_1"));
            Assert.Contains("[textView_errorMessage] TextView \"" + Common.ClientLocalizableResources.Resource.IncorrectPassword + "\"", refused);
            Assert.Contains("-- dialog AlertDialog \"Welcome\"", screens.Substring(0, screens.IndexOf("> choose PartnersGrid 0")));
            var start = screens.Substring(screens.LastIndexOf("> wait 5"));
            Assert.Contains("[nav_bar_new_ui_text] TextView \"Welcome Ada Lovelace\"", start);
            Assert.Contains("[mainText] TextView \"Job System\"", start);
            Assert.Contains("[android:text1] TextView \"My workshop\"", start);
            Assert.DoesNotContain("-- dialog AlertDialog \"Sign in\"", start);
            var help = screens.Substring(screens.LastIndexOf("> choose taskbarList 5"));
            Assert.Contains("[headerTitleText] TextView \"About tool selector menu title\"", help);
        }
    
        /// <summary>
        /// Through the host: the user button's menu opens My account; a changed name, job, company, address, phone, fax,
        /// country and industry (the drop-downs show their names; the language list offers the app's English) are saved
        /// on leaving its tab and shown again on return, two contacts are added, the password is refused once with a wrong
        /// old one and then changed, the e-mail address is changed, and Sign Out from the same menu brings back the sign-in
        /// dialog with the new address.
        /// </summary>
        [HostFact]
        public void MyAccountSavesPreferencesContactsPasswordAndEmailThenSignsOut()
        {
            using var host = new Host();
            // A picture from the gallery for General information, then the account's fields.
            var picture = host.Picture("ada.png", 40, 30);
            var screens = host.SignedIn("tap main_userButton", "choose taskbarSubmenu 0", "wait 4", "tap chooseImageLayout", "pick " + picture, "wait 3",
                "type accountEmailOrSignInField Augusta", "type jobField Analyst", "type companyField Engines Ltd", "type addressField 12 St James Square",
                "type cityField London", "type zipField SW1Y 4LE", "type phoneField 555-0100", "type faxField 555-0101", "choose countryValue 1",
                "choose industryValue 1", "choose languageValue 0", "choose tab_layout 4", "wait 3",
                "tap MenuElement", "wait 2", "type popup_input_txt_value charles@example.com", "tap android:button_1", "wait 3",
                "tap MenuElement", "wait 2", "type popup_input_txt_value mary@example.com", "tap android:button_1", "wait 3",
                "choose tab_layout 0", "wait 3", "tap changePasswordButton", "wait 2", "type edit_oldPassword wrong1",
                "type edit_newPassword secret2", "type edit_confirmNewPassword secret2", "tap android:button_1", "wait 3",
                "type edit_oldPassword secret1", "tap android:button_1", "wait 3", "tap android:button_2", "wait 2",
                "tap changeEmailButton", "wait 2", "type UserPreferences_ChangeEmail_NewEmailAddress ada2@example.com",
                "type edit_password secret2", "tap android:button_1", "wait 3", "tap android:button_2", "wait 2",
                "tap main_userButton", "choose taskbarSubmenu 1", "wait 5");

            var menu = screens.Substring(screens.IndexOf("> tap main_userButton"));
            Assert.Contains("[headerTitleText] TextView \"" + Common.ClientLocalizableResources.Resource.MyAccount + "\"", menu);
            Assert.Contains("[subTitleText] TextView \"Ada Lovelace\"", menu);
            var contacts = screens.Substring(screens.LastIndexOf("> choose tab_layout 0"));
            Assert.Contains("[Title] TextView \"mary@example.com\"", screens.Substring(0, screens.Length - contacts.Length));
            Assert.Contains("[accountEmailOrSignInField] EditText \"Augusta\"", contacts);
            Assert.Contains("[jobField] EditText \"Analyst\"", contacts);
            Assert.Contains("[faxField] EditText \"555-0101\"", contacts);
            var details = screens.Substring(screens.IndexOf("> choose languageValue 0"));
            Assert.Contains("[industryValue] MvxSpinner (3 items, #1 chosen)\n    [android:text1] TextView \"Automotive\"", details);
            Assert.Contains("[countryValue] MvxSpinner (3 items, #1 chosen)\n    [android:text1] TextView \"Germany\"", details);
            Assert.Contains("[languageValue] MvxSpinner (1 items, #0 chosen)\n    TextView \"en\"", details);
            var password = screens.Substring(screens.IndexOf("> type edit_oldPassword secret1"));
            Assert.Contains("[textView_errorMessage] TextView \"" + Common.ClientLocalizableResources.Resource.IncorrectPasswordChange + "\"",
                screens.Substring(screens.IndexOf("> tap android:button_1", screens.IndexOf("> type edit_confirmNewPassword"))));
            Assert.Contains("[textView_successMessage] TextView \"" + Common.ClientLocalizableResources.Resource.PasswordChangeSuccessful + "\"", password);
            var signedOut = screens.Substring(screens.LastIndexOf("> wait 5"));
            Assert.Contains("-- dialog AlertDialog \"Sign in\"", signedOut);
            Assert.Contains("[edit_email] EditText \"ada2@example.com\"", signedOut);

            var ada = host.Server.State.FindByEmail("ada2@example.com");
            Assert.Equal(("Augusta", "Analyst", "Engines Ltd", "Automotive"), (ada.Info.FirstName, ada.Info.JobTitle, ada.Info.CompanyName, ada.Info.Industry.Name));
            var address = ada.Info.PrimaryAddress;
            Assert.Equal(("12 St James Square", "London", "SW1Y 4LE", "Germany", "555-0100", "555-0101"),
                (address.StreetAddress, address.City, address.Zip, address.Country.Name, address.PhoneNumber, address.FaxNumber));
            Assert.Equal(new[] { "charles@example.com", "mary@example.com" }, ada.Contacts.Select(c => c.EmailAddress));
            Assert.True(ada.PasswordMatches("secret2"));

            // The picked picture shows at once; after a restart General information shows the picture the server keeps for Ada (its JPEG, as big).
            Assert.Contains("[userProfileImage] ImageViewEx bitmap 40x30", screens.Substring(screens.IndexOf("> pick ")));
            var restarted = host.Run("wait 3", "type edit_email ada2@example.com", "type edit_password secret2", "tap android:button_1", "wait 5", "choose PartnersGrid 0", "wait 5",
                "tap main_userButton", "choose taskbarSubmenu 0", "wait 4");
            Assert.Matches("\\[userProfileImage\\] ImageViewEx image \"" + host.Server.BaseUri + "WebServices/File.svc/\\w+/" + ada.Info.ImageId + "\\?", restarted.Substring(restarted.LastIndexOf("> wait 4")));
            var kept = Android.Graphics.BitmapFactory.DecodeByteArray(host.Server.State.Files[ada.Info.ImageId].Content, 0, host.Server.State.Files[ada.Info.ImageId].Content.Length);
            Assert.Equal((40, 30), (kept.Width, kept.Height));
        }

        /// <summary>
        /// Through the host: Forgot password in the sign-in dialog opens its dialog with the typed address; an unknown
        /// address is refused there, Ada's gets the reset (the keyboard's action key sends it), the success message,
        /// and the sign-in dialog back with her address.
        /// </summary>
        [HostFact]
        public void ForgotPasswordRefusesAnUnknownAddressThenResetsAdas()
        {
            using var host = new Host();
            var screens = host.Run(Host.SignUp.Concat(new[] { "type edit_email nobody@example.com", "tap button_forgotPassword", "wait 2",
                "key editbox_email done", "wait 3", "type editbox_email ada@example.com", "key editbox_email done", "wait 4" }).ToArray());

            var dialog = screens.Substring(screens.IndexOf("> tap button_forgotPassword"));
            Assert.Contains("-- dialog AlertDialog \"" + Common.ClientLocalizableResources.Resource.ForgotPassword + "\"", dialog);
            Assert.Contains("[editbox_email] EditText \"nobody@example.com\"", dialog);
            var refused = screens.Substring(screens.IndexOf("> key editbox_email done"));
            Assert.Contains("[textView_errorMessage] TextView \"" + Common.ClientLocalizableResources.Resource.UserNotFoundToResetPassword + "\"", refused);
            var reset = screens.Substring(screens.LastIndexOf("> wait 4"));
            Assert.Contains("[tv_NotificationMessage] TextView \"" + Common.ClientLocalizableResources.Resource.PasswordResetSuccessful + "\"", reset);
            Assert.DoesNotContain("-- dialog AlertDialog \"" + Common.ClientLocalizableResources.Resource.ForgotPassword + "\"", reset);
            Assert.Contains("[edit_email] EditText \"ada@example.com\"", reset);
            Assert.Equal(new[] { "ada@example.com" }, host.Server.State.PasswordResets);
        }

        /// <summary>
        /// Through the host, with the device's proxy asking for a user name and password: the app's start brings the
        /// proxy authentication dialog; Cancel shows that the server cannot be reached, and Retry asks again; a wrong
        /// password is refused by the proxy and the dialog comes back empty; the right one lets the app reach the
        /// server, which offers sign-in and takes Ada's sign-up through the proxy.
        /// (The HTTP layer picks up changed proxy credentials at most every 10 seconds, hence the waits.)
        /// </summary>
        [HostFact]
        public void ProxyAuthenticationRefusesAWrongPasswordThenTheRightOneReachesTheServer()
        {
            using var host = new Host();
            using var proxy = new MiviNorServer.ProxyStandIn(0, host.Server.BaseUri) { User = "proxyuser", Password = "proxypass" };
            proxy.Start();
            host.Proxy = proxy.Address;
            var screens = host.Run(Host.AcceptLicence.Concat(new[] { "tap android:button_2", "wait 2", "tap android:button_1", "wait 4",
                "type ProxyUserTextBox proxyuser", "type ProxyPasswordTextBox wrong", "wait 10", "tap android:button_1", "wait 5", "type ProxyUserTextBox proxyuser", "type ProxyPasswordTextBox proxypass",
                "wait 10", "tap android:button_1", "wait 5" }).Concat(Host.SignUp.Skip(Host.AcceptLicence.Length)).ToArray());

            var dialog = "-- dialog AlertDialog \"" + Common.ClientLocalizableResources.Resource.ProxyAuthenticationRequired + "\"";
            var asked = screens.Substring(screens.IndexOf("> tap okButton"));
            Assert.Contains(dialog, asked);
            Assert.Contains("[ProxyAuthenticationMessage] TextView \"" + string.Format(Common.ClientLocalizableResources.Resource.ProxyAuthRequired, proxy.Address) + "\"", asked);
            Assert.DoesNotContain("\"Sign in\"", asked.Substring(0, asked.IndexOf("> type ProxyUserTextBox")));
            var canceled = screens.Substring(screens.IndexOf("> tap android:button_2"));
            canceled = canceled.Substring(0, canceled.IndexOf("> tap android:button_1"));
            Assert.DoesNotContain(dialog, canceled);
            Assert.Contains("[tv_NotificationMessage] TextView \"" + Common.ClientLocalizableResources.Resource.CannotConnectToServer, canceled);
            Assert.Contains("[android:button_1] Button \"Retry\"", canceled);
            Assert.Contains(dialog, screens.Substring(screens.IndexOf("> wait 4", screens.IndexOf("> tap android:button_2"))));
            var refused = screens.Substring(screens.IndexOf("> tap android:button_1", screens.IndexOf("> type ProxyPasswordTextBox wrong")));
            Assert.Contains(dialog, refused.Substring(0, refused.IndexOf("> type ProxyPasswordTextBox proxypass")));
            Assert.Contains("[ProxyPasswordTextBox] EditText \"\"", refused);
            Assert.Contains("proxyuser", proxy.Refused);
            var through = screens.Substring(screens.IndexOf("> wait 5", screens.IndexOf("> type ProxyPasswordTextBox proxypass")));
            Assert.DoesNotContain(dialog, through);
            Assert.Contains("-- dialog AlertDialog \"Sign in\"", through);
            Assert.Contains("-- dialog AlertDialog \"Create a new account\"", through);
            Assert.Contains("[spinner_countryValue] MvxSpinner (3 items, #0 chosen)\n    [android:text1] TextView \"United States\"", through);
            Assert.Equal("Lovelace", host.Server.State.FindByEmail("ada@example.com").Info.LastName);
        }
}
}
