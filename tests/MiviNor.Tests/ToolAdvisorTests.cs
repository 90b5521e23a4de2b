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

namespace MiviNor.Tests
{
    /// <summary>
    /// The tool advisor's rule engine calls (038's RuleEngineServiceClient) against the web services stand-in:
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
