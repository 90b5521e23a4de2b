using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using MiviNor.Client.Services.Compatibility;
using MiviNor.Client.Services.Remote;
using MiviNor.Common.DrateDex;
using MiviNor.DataContracts;
using MiviNor.DataContracts.User;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using Xunit;

namespace MiviNor.Tests
{
    /// <summary>
    /// My tools' tool library calls (ToolLibraryServiceClient) against the web services stand-in: a signed-in
    /// user's tools made from catalogue items, copied into one of her jobs, removed.
    /// </summary>
    [Collection("WebServices")]
    public sealed class MyToolsTests : IDisposable
    {
        private readonly MiviNorServer.StandInServer _server;
        private readonly ToolLibraryServiceClient _library;
        /// <summary>
        /// Brand Ixrivik is the only brand in this query context, and AddToMyTools files its items
        /// under that same brand.
        /// </summary>
        private readonly QueryContextWrapper _settings = new QueryContextWrapper(new QueryContext(new List<Brand> { Brand.Ixrivik }));

        public MyToolsTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new MiviNorServer.StandInServer(port);
            _server.Start();
            var client = new MiviNorClient(_settings, new List<Uri> { new Uri(_server.BaseUri + "WebServices") });
            // The web session is begun before CreateUser runs, and the library client below wraps
            // this same client.
            client.Session.BeginWebSession(new BeginWebSession { MachineAttributes = new Dictionary<string, string>() });
            new BaseServiceClient(client).CreateUser(new CreateUser
            {
                UserInformation = new UserInfo { EmailAddress = "ada@example.com", FirstName = "Ada", LastName = "Lovelace" },
                UserPassword = "secret1"
            });
            _library = new ToolLibraryServiceClient(client);
        }

        public void Dispose() => _server.Dispose();

        /// <summary>
        /// Builds a nested map from brand Ixrivik to key 1100 to the given object ids. The test
        /// then treats the returned list as the new tools' ids, in the order the items were given.
        /// </summary>
        private List<long> AddToMyTools(params long[] objectIds) => _library.CreateToolsWithEachItem(ToolLibraryType.ToolLibrary,
            new Dictionary<Brand, Dictionary<long, List<long>>> { { Brand.Ixrivik, new Dictionary<long, List<long>> { { 1100, objectIds.ToList() } } } },
            _settings, null, Units.Metric);

        [Fact]
        public void ToolsMadeFromItemsAreListedCopiedToAJobAndRemoved()
        {
            var tools = AddToMyTools(110001, 110002);
            var info = _library.GetToolLibraryInfo(_settings, ToolLibraryType.ToolLibrary);
            // Assert.Equal on sequences also checks order, so the listed tools must come back in
            // the order they were created.
            Assert.Equal(tools, info.Tools.Select(t => t.Id));
            Assert.Equal(new long[] { 110001, 110002 }, _library.GetToolLibraryItemsForCurrentUser(_settings).BrandToObjectIds[Brand.Ixrivik]);

            // Job 4242 is not one of this user's jobs, so the result code is JobNotFound rather
            // than an exception.
            Assert.Equal(CollaborationOperationResult.JobNotFound, _library.CopyToolToJob(tools[0], 4242, _settings).CollaborationOperationResult);

            var removed = _library.RemoveTools(new List<long> { tools[0] }, _settings);
            // Single() also checks that removing one id yields exactly one result.
            Assert.Equal(CollaborationOperationResult.Success, removed.Single().CollaborationOperationResult);
            Assert.Equal(new[] { tools[1] }, _library.GetToolLibraryInfo(_settings, ToolLibraryType.ToolLibrary).Tools.Select(t => t.Id));
            // The tool was already removed above, so a second removal reports Failure instead of
            // throwing.
            Assert.Equal(CollaborationOperationResult.Failure, _library.RemoveTool(tools[0], _settings).CollaborationOperationResult);
        }

        /// <summary>
        /// An assembly's Add to menu (its copy view model) offers My tools when it copies into the tools library
        /// (as the assembly page does), and not for a job's tools.
        /// </summary>
        [Fact]
        public void AddToOffersMyToolsOnlyForTheToolsLibrary()
        {
            // Builds the view model with a faked context and nulls for the other arguments, and
            // returns only the menu items' UniqueIds, in order.
            string[] Menu(ToolLibraryType type) => new MiviNor.Client.Infrastructure.View_Models.Assemblies.CopyToolFromJobViewModel(
                JobViewModelsTests.Fake.Create<MiviNor.Interface.IContext>(new()), null, type, null).MenuItems.Select(m => m.UniqueId).ToArray();

            Assert.Equal(new[] { "NewJobId", "MyToolsId", "OtherJobsId" }, Menu(ToolLibraryType.ToolLibrary));
            // A job's tool library (Tool) leaves out MyToolsId, while the order of the other two
            // ids stays the same.
            Assert.Equal(new[] { "NewJobId", "OtherJobsId" }, Menu(ToolLibraryType.Tool));
        }
    }
}
