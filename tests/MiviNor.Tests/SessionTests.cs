using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Authentication;
using MiviNor.API;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Services.Branding;
using MiviNor.Client.Services.Types;
using MiviNor.Client.Services.Utility;
using MiviNor.Client.UI.Views;
using MiviNor.Common;
using MiviNor.CommonMobile;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.MobilePresenters.DalOverrides;
using Xunit;

namespace MiviNor.Tests
{
    /// <summary>
    /// Sign-up, sign-in and session end as the app's UserAccountController drives them (a session
    /// handler built from the app's configuration, SessionManager, the dialogs' view models as
    /// credentials), against the web services stand-in on a free 127.0.0.1 port.
    /// </summary>
    [Collection("WebServices")]
    public partial class SessionTests : IDisposable
    {
        /// <summary>
        /// Shared by SignUp and SignIn so that signing in finds the account just created.
        /// </summary>
        private const string Email = "ann@example.com";
        private const string Password = "s3cret!";
        private readonly MiviNorServer.StandInServer _server;
        internal MiviNorServer.StandInServer Server => _server;
        /// <summary>
        /// A fresh temporary folder per test instance, removed with its contents in Dispose.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory("mivinor-session").FullName;
        private readonly ISessionHandler _sessionHandler;

        public SessionTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new MiviNorServer.StandInServer(port);
            _server.Start();

            // Where the app keeps its machine and user tokens.
            var files = new LocalFilePathHandler(_folder, _folder, _folder);
            // These objects are set process-wide, so each new test instance replaces the previous
            // instance's objects.
            Bootstrapper.SetFilePathHandler(files);
            MiviNor.Common.Core.ApplicationObjectsProvider.Instance.Set<IAppIdGenerator>(new AppIdGenerator());
            MiviNor.Common.Core.ApplicationObjectsProvider.Instance.Set<IDispatcherContext>(new InlineDispatcher());

            // The server setting points the app at the stand-in, as MIVINOR_SERVER_URI does in the Android app.
            var config = ServiceWrapper.CreateNewConfiguration();
            // The override URI base replaces whatever server the connection type would pick.
            config.OverrideServerUriBases = new List<Uri> { new Uri(_server.BaseUri + "WebServices") };
            config.SetPrivateLabelAndBrand(null, null);
            // The settings are built after the private label and brand are set, and they read the
            // configuration passed in.
            config.CurrentSettings = new ApplicationSettings(ClientBranding.Instance, config);

            var container = new TinyIocWrapper();
            // RegisterBrandPlugins is private and static, so it is called through reflection. If
            // the method is not found, GetMethod returns null and Invoke throws a
            // NullReferenceException.
            typeof(Bootstrapper).GetMethod("RegisterBrandPlugins", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { container });
            var plugins = new BrandPluginManager(container);
            plugins.LoadBrandPlugins("Brands");

            // As UserAccountController.CreateSessionHandler builds it.
            _sessionHandler = SessionHandler.CreateSessionHandler(
                UriBaseNames.ServerConnectionUris(config.ConnectToServerType, config.OverrideServerSslFlagOpt, config.OverrideServerUriBases),
                new MiviNor.Common.Core.ApplicationObjectsProvider(), () => { }, false,
                config.DefaultServerRequestRetryCount, config.DefaultSecondsBetweenServerRequestRetries,
                config.RuleDatabaseSourceOverride, config.CurrentSettings,
                config.AppIdentity.PrivateLabel, config.AppIdentity.ApplicationType, plugins);
        }

        public void Dispose()
        {
            _server.Dispose();
            Directory.Delete(_folder, true);
        }

        /// <summary>The host's main thread, as the Android app's dispatcher context supplies it.</summary>
        private class InlineDispatcher : DispatcherContextBase
        {
            /// <summary>
            /// Every invoke, synchronous or not, runs the action right away on the calling thread,
            /// and CheckAccess always reports the caller as the right thread.
            /// </summary>
            protected override void DoInvoke(Action method) => method();
            protected override void DoBeginInvoke(Action method) => method();
            public override bool CheckAccess() => true;
        }

        /// <summary>
        /// Each retyped field matches its original, and the filled view model serves as the
        /// credentials for OpenSession.
        /// </summary>
        internal ISession SignUp()
        {
            var form = new CreateAccountViewModel(new CreateAccountWindowView(null), true, null, () => null)
            {
                UserName = Email, RetypedUserName = Email, Password = Password, RetypedPassword = Password,
                FirstName = "Ann", LastName = "Lee"
            };
            return new SessionManager(_sessionHandler).OpenSession(form);
        }

        internal ISession SignIn(string password)
        {
            // The email is fixed; only the password varies, so a test can try a wrong one.
            var dialog = new SignInViewModel(new SignInWindowView(null)) { UserName = Email, Password = password };
            return new SessionManager(_sessionHandler).OpenSession(dialog);
        }

        [Fact]
        public void NewUserSignsUpThenSignsIn()
        {
            Assert.Single(_server.State.Sessions);

            var signedUp = SignUp();
            Assert.Equal(SessionStatus.Open, signedUp.Status);
            Assert.Equal(Email, signedUp.Info.User.Info.EmailAddress);

            var session = SignIn(Password);
            Assert.Equal(SessionStatus.Open, session.Status);
            // The server reports the same client-server compatibility version as the client's
            // constant.
            Assert.Equal(Constants.ClientServerCompatibilityVersion, session.Info.VersionInformation.ClientServerCompatibilityVersion);
            Assert.Equal("Ann Lee", session.Info.User.Info.DisplayName);
            Assert.Equal(_server.State.Users.Single().Info.Id, session.Info.User.Info.Id);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            SignUp();

            // A wrong password surfaces as an AuthenticationException whose messages equal the
            // localized IncorrectPassword text.
            var ex = Assert.Throws<AuthenticationException>(() => SignIn("wrong"));
            Assert.Equal(Common.ClientLocalizableResources.Resource.IncorrectPassword, ex.GetAuthenticationExceptionMessages());
        }

        [Fact]
        public void CloseSessionEndsTheWebSession()
        {
            SignUp();
            var session = SignIn(Password);

            new SessionManager(_sessionHandler).CloseSession(session);

            Assert.Equal(SessionStatus.Closed, session.Status);
            Assert.NotNull(_server.State.Sessions[session.Info.SessionId].EndedUtc);
        }
    }
}
