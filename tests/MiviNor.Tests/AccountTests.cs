using MiviNor.API;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.UI.Views;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using MiviNor.Client.Services.Remote;
using Xunit;

namespace MiviNor.Tests
{
    /// <summary>
    /// The account jobs' rules and error paths: password change, e-mail change, password reset and contacts, through
    /// the app's view models, session handler and service clients against the stand-in (SessionTests' server and user).
    /// </summary>
    public partial class SessionTests
    {
        /// <summary>A proxy's 407 has not let the request reach the server: the HTTP layer reports a connection failure.</summary>
        [Fact]
        public void ProxyRefusalIsAConnectionFailure()
        {
            // The factory is a static shared by the whole process, so it is saved here and
            // restored in finally; otherwise every later test would keep getting the refusing
            // handler, even after a failed assertion.
            var factory = HttpClientWebHandler.HttpClientFactoryFunction;
            // The lambda ignores its argument, so every client built from now on sends through
            // ProxyRefusing and no request reaches the network.
            HttpClientWebHandler.HttpClientFactoryFunction = ms => new HttpClient(new ProxyRefusing());
            try
            {
                var request = new HttpWebRequestPortable("http://localhost/Base.svc/Version") { Timeout = 4407 };
                // GetResponseSync surfaces the failure wrapped in an AggregateException; the check
                // needs a WebException as its inner exception with status ConnectFailure, not a
                // protocol error carrying the 407.
                var ex = Assert.Throws<AggregateException>(() => HttpClientWebHandler.GetResponseSync(request));
                Assert.Equal(WebExceptionStatus.ConnectFailure, Assert.IsType<WebException>(ex.InnerException).Status);
            }
            finally
            {
                HttpClientWebHandler.HttpClientFactoryFunction = factory;
            }
        }

        /// <summary>
        /// Answers every request at once with 407 and a short text body, whatever its URL or
        /// method.
        /// </summary>
        private class ProxyRefusing : HttpMessageHandler
        {
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.ProxyAuthenticationRequired) { Content = new StringContent("Proxy Authentication Required") });
            }
        }

        [Fact]
        public void ChangePasswordNeedsTheCurrentPasswordAndMatchingNewOnes()
        {
            // The form validates as properties are set: "n3w-pasz" differs from "n3w-pass", so the
            // indexer, keyed by property name, returns the mismatch text for the confirmation
            // field.
            var form = new ChangePasswordViewModel(new ChangePasswordWindowView(null), null)
            {
                OldPassword = Password, NewPassword = "n3w-pass", ConfirmNewPassword = "n3w-pasz"
            };
            Assert.Equal(Common.ClientLocalizableResources.Resource.PasswordsDonotMatch, form["ConfirmNewPassword"]);
            Assert.False(form.ChangePasswordCommand.CanExecute(null));
            // Fixing the confirmation while emptying the current password must still leave the
            // command disabled, so each rule blocks it on its own.
            form.ConfirmNewPassword = "n3w-pass";
            form.OldPassword = "";
            Assert.False(form.ChangePasswordCommand.CanExecute(null));

            SignUp();
            SignIn(Password);
            // On the server side, a wrong current password gives InvalidValue and changes nothing,
            // so the right one still works on the next call and the new password then opens a
            // session.
            Assert.Equal(UserOperationResult.InvalidValue, _sessionHandler.ChangeUserPassword("wrong", "n3w-pass").UserOperationResult);
            Assert.Equal(UserOperationResult.Success, _sessionHandler.ChangeUserPassword(Password, "n3w-pass").UserOperationResult);
            Assert.Equal(SessionStatus.Open, SignIn("n3w-pass").Status);
        }

        [Fact]
        public void ChangeEmailAddressNeedsThePasswordAndAFreeAddress()
        {
            SignUp();
            var session = SignIn(Password);
            // A wrong password gives WrongPassword. The user's own current address counts as taken
            // and gives DuplicateEmail. Only a free address with the right password succeeds and
            // replaces the stored one.
            Assert.Equal(UserOperationResult.WrongPassword, session.ChangeUserEmailAddress("ann.lee@example.com", "wrong").UserOperationResult);
            Assert.Equal(UserOperationResult.DuplicateEmail, session.ChangeUserEmailAddress(Email, Password).UserOperationResult);
            Assert.Equal(UserOperationResult.Success, session.ChangeUserEmailAddress("ann.lee@example.com", Password).UserOperationResult);
            Assert.Equal("ann.lee@example.com", _server.State.Users.Single().Info.EmailAddress);
        }

        [Fact]
        public void PasswordResetIsRefusedForAnUnknownAddress()
        {
            SignUp();
            // A reset goes through the client that needs no session, which is why this test signs
            // up but never signs in.
            var client = ((SessionHandler)_sessionHandler).MiviNorClient.BaseServiceNoSessionClient;
            Assert.Equal(UserOperationResult.Failed, client.ResetUserPassword("nobody@example.com").UserOperationResult);
            Assert.Equal(UserOperationResult.Success, client.ResetUserPassword(Email).UserOperationResult);
            // The unknown address gives Failed and records nothing, so the server holds exactly
            // one reset, for the known address.
            Assert.Equal(new[] { Email }, _server.State.PasswordResets);
        }

        [Fact]
        public void ContactsAreAddedOnceAndDeleted()
        {
            SignUp();
            SignIn(Password);
            var client = ((SessionHandler)_sessionHandler).MiviNorClient.BaseServiceClient;
            // The user's own address is accepted as a contact. The third call differs from the
            // first only in letter case and still gives DuplicateEmail.
            Assert.Equal(UserOperationResult.Success, client.AddCurrentUserContact("bob@example.com").UserOperationResult);
            Assert.Equal(UserOperationResult.Success, client.AddCurrentUserContact(Email).UserOperationResult);
            Assert.Equal(UserOperationResult.DuplicateEmail, client.AddCurrentUserContact("BOB@example.com").UserOperationResult);
            var contacts = client.GetCurrentUserContacts();
            Assert.Equal(new[] { ("bob@example.com", false), (Email, true) }, contacts.Select(c => (c.EmailAddress, c.IsRegistered)));
            Assert.Equal(UserOperationResult.Success, client.DeleteCurrentUserContact(contacts[0].ContactId).UserOperationResult);
            Assert.Equal(new[] { Email }, client.GetCurrentUserContacts().Select(c => c.EmailAddress));
        }
    }
}
