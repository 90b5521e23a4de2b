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
        [Fact]
        public void SignInRefusesAWrongPasswordThenReachesTheStartScreenAndTaskBar()
        {
            using var host = new Host();
            host.Run(Host.SignUp);
            host.Server.State.GrantSubscription("ada@example.com");
            var screens = host.Run("wait 3", "type edit_email ada@example.com", "type edit_password wrong", "tap android:button_1", "wait 3",
                "type edit_password secret1", "tap android:button_1", "wait 5", "choose PartnersGrid 0", "wait 5", "choose taskbarList 5");

            var refused = screens.Substring(screens.IndexOf("> tap android:button_1"));
            Assert.Contains("[textView_errorMessage] TextView \"" + Common.ClientLocalizableResources.Resource.IncorrectPassword + "\"", refused);
            var start = screens.Substring(screens.LastIndexOf("> wait 5"));
            Assert.Contains("[nav_bar_new_ui_text] TextView \"Welcome Ada Lovelace\"", start);
            Assert.Contains("[mainText] TextView \"Job System\"", start);
            Assert.Contains("[android:text1] TextView \"My workshop\"", start);
            Assert.DoesNotContain("-- dialog AlertDialog \"Sign in\"", start);
            var help = screens.Substring(screens.LastIndexOf("> choose taskbarList 5"));
            Assert.Contains("[headerTitleText] TextView \"About tool selector menu title\"", help);
        }
    }
}
