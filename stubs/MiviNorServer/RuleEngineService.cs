// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// RuleEngine.svc — the tool advisor: a brand's machining features, their parameters, the sequences whose every
// operation finds a tool, and each operation's tools; the machine adapter advisor's parameters and ranked adapters;
// all from the <toolAdvisor> part of catalogue.xml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using MiviNor.DataContracts;
using MiviNor.DataContracts.MachiningFeature;
using MiviNor.DataContracts.RuleEngine;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Constants;
using Args = MiviNor.Common.Core.ArgumentNames;

namespace MiviNorServer
{
    public static class RuleEngineService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            var advisor = catalogue.Root.Element("toolAdvisor");
            router.Add("RuleEngine", "GetFeatureTreeByFeatureType", call =>
            {
                state.RequireSession(call);
                Enum.TryParse<MiviNor.Enumerations.Enum.Brand>((call.Arg(Args.BrandList) ?? "").Split(',')[0], out var brand);
                var root = advisor.Elements("features").FirstOrDefault(f => (string)f.Attribute("brand") == brand.ToString())
                    ?? throw ServiceFault.Argument(Args.BrandList, "The brand '" + brand + "' has no machining features.");
                return Node(root);
            });
            router.Add("RuleEngine", "ListFeaturePropertyGroupsByFeatureId", call =>
            {
                state.RequireSession(call);
                var units = Units(call);
                return Feature(advisor, call, Args.FeatureId).Elements("group").Select(g => Group(g, units)).ToList();
            });
            router.Add("RuleEngine", "ListDataForSequenceWithAllOperationsHaveAtLeastOneHit", call =>
            {
                state.RequireSession(call);
                var feature = Feature(advisor, call, Args.FeatureId);
                var parameters = Parameters(call, Units(call));
                return new RuleEvaluationSequenceSearchResult
                {
                    RuleSequences = feature.Elements("sequence")
                        .Where(s => s.Elements("operation").All(o => Tools(catalogue, o, parameters).Any()))
                        .Select((s, i) => (IToolSelectorSequence)new ToolSelectorSequence
                        {
                            ObjectId = (long)s.Attribute("id"),
                            OwnerRuleId = (long)feature.Attribute("id"),
                            SequenceName = (string)s.Attribute("name"),
                            SequenceDescription = (string)s.Attribute("description"),
                            OrderOfCreation = i + 1,
                            SequenceGroupInfo = new KeyValuePair<int, string>((int)feature.Attribute("id"), (string)feature.Attribute("name"))
                        }).ToList()
                };
            });
            router.Add("RuleEngine", "ListOperations", call =>
            {
                state.RequireSession(call);
                return Element(advisor, "sequence", call, Args.OwnerSeqId).Elements("operation")
                    .Select(o => new EntityIdNamePair { EntityId = (long)o.Attribute("id"), EntityName = (string)o.Attribute("name") }).ToList();
            });
            router.Add("RuleEngine", "GetOperationData", call =>
            {
                state.RequireSession(call);
                var operation = Element(advisor, "operation", call, Args.OperationId);
                return new ToolSelectorOperation
                {
                    ObjectId = (long)operation.Attribute("id"),
                    OwnerSeqId = (long)operation.Parent.Attribute("id"),
                    OperationName = (string)operation.Attribute("name"),
                    OperationDescription = (string)operation.Attribute("description"),
                    OrderOfCreation = operation.ElementsBeforeSelf("operation").Count() + 1
                };
            });
            router.Add("RuleEngine", "EvaluateRuleComponent", call =>
            {
                state.RequireSession(call);
                var operation = Element(advisor, "operation", call, Args.RuleComponentIds);
                var tools = Tools(catalogue, operation, Parameters(call, Units(call))).ToList();
                return new List<RuleEvaluationResultRecord>
                {
                    new RuleEvaluationResultRecord
                    {
                        OperationId = (long)operation.Attribute("id"),
                        SequenceId = (long)operation.Parent.Attribute("id"),
                        ResultToolAssemblies = Ranked(catalogue, tools)
                    }
                };
            });
            // The machine adapter advisor of a tool with a shank: the adapter's parameters, then the adapters under the
            // advisor's product node whose bore takes the shank and whose gauge length is at most the one entered, shortest first.
            var adapterAdvisor = advisor.Element("adapterAdvisor");
            router.Add("RuleEngine", "ListFeaturePropertyGroupsForAdapterAdvisor", call =>
            {
                state.RequireSession(call);
                Shank(catalogue, call);
                return new List<MachiningFeaturePropertyGroup> { Group(adapterAdvisor, Units(call)) };
            });
            router.Add("RuleEngine", "EvaluateAndRankAdapters", call =>
            {
                state.RequireSession(call);
                var shank = Shank(catalogue, call);
                var parameters = Parameters(call, Units(call));
                var adapters = ToolProductService.ItemsUnder(catalogue, (long)adapterAdvisor.Attribute("node"))
                    .Where(i => i.Values.TryGetValue("bore", out var bore) && decimal.Parse(bore, CultureInfo.InvariantCulture) == shank)
                    .Select(i => (item: i, length: decimal.Parse(i.Values["length"], CultureInfo.InvariantCulture)))
                    .Where(a => parameters.TryGetValue("UseLength", out var most) && a.length <= most)
                    .OrderBy(a => a.length).Select(a => a.item).ToList();
                return new List<RuleEvaluationResultRecord> { new RuleEvaluationResultRecord { ResultToolAssemblies = Ranked(catalogue, adapters) } };
            });
        }

        /// <summary>The items ranked in the order given, each a result assembly of its own.</summary>
        private static List<IRuleEvaluationResultToolAssembly> Ranked(Catalogue catalogue, List<CatalogueEntry> items) =>
            items.Select(t => (IRuleEvaluationResultToolAssembly)new RuleEvaluationResultToolAssembly
            {
                ResultToolItems = new List<IRuleEvaluationResultToolItem> { new RuleEvaluationResultToolItem { ObjectPropertyValues = Values(catalogue, t) } },
                ResultRankingInformation = new RankingResultRecord { ObjectIds = new List<long> { t.Id }, RankingScore = items.Count - items.IndexOf(t), RowSourceBrand = t.Brand }
            }).ToList();

        /// <summary>The shank diameter (mm) of the catalogue item that the adapter advisor is asked about.</summary>
        private static decimal Shank(Catalogue catalogue, Call call)
        {
            long.TryParse(call.Arg(Args.MsObjectId), out var id);
            var item = catalogue.Items.FirstOrDefault(i => i.Id == id && i.Values.ContainsKey("shank"))
                ?? throw ServiceFault.Argument(Args.MsObjectId, "The item " + call.Arg(Args.MsObjectId) + " has no shank to take an adapter.");
            return decimal.Parse(item.Values["shank"], CultureInfo.InvariantCulture);
        }

        /// <summary>A group of numeric parameters (lengths in mm in the catalogue), in the units asked for.</summary>
        private static MachiningFeaturePropertyGroup Group(XElement g, Units units) => new MachiningFeaturePropertyGroupOfProperties
        {
            FeaturePropertyGroupId = (int)g.Attribute("id"),
            FeaturePropertyGroupName = (string)g.Attribute("name"),
            FeatureProperties = g.Elements("numeric").Select(p => (IMachiningFeatureProperty)new MachiningFeatureNumericProperty
            {
                PropertyId = (int)p.Attribute("property"),
                Caption = (string)p.Attribute("caption"),
                ShortDescription = (string)p.Attribute("caption"),
                DisplaySymbol = (string)p.Attribute("symbol"),
                IsMandatory = true,
                ValidRange = new MachiningNumericRange { LowRangeLimit = Length(p, "min", units), HighRangeLimit = Length(p, "max", units), IsLowRangeInclusive = true, IsHighRangeInclusive = true },
                DefaultValue = new MachiningNumericDefaultValue { Value = Length(p, "default", units) }
            }).ToList()
        };

        /// <summary>A feature node and the features below it; a feature with none below it is a leaf.</summary>
        private static MachiningFeatureNode Node(XElement feature) => new MachiningFeatureNode
        {
            FeatureInformation = new MachiningFeature
            {
                ObjectId = (long)feature.Attribute("id"),
                FeatureClass = (string)feature.Attribute("name"),
                FeatureClassEnglish = (string)feature.Attribute("name"),
                FeatureDescription = (string)feature.Attribute("description"),
                FeatureType = FeatureType.MainClassificationArea,
                IsActive = true
            },
            SequenceCount = feature.Elements("sequence").Count(),
            FeatureSubClassNodes = feature.Elements("feature").Select(f => (IMachiningFeatureNodeBase)Node(f)).ToList()
        };

        private static XElement Element(XElement advisor, string name, Call call, string argument)
        {
            long.TryParse(call.Arg(argument), out var id);
            return advisor.Descendants(name).FirstOrDefault(e => (long)e.Attribute("id") == id)
                ?? throw ServiceFault.Argument(argument, "There is no " + name + " " + call.Arg(argument) + ".");
        }

        /// <summary>A feature that parameters are entered for: one with no features below it.</summary>
        private static XElement Feature(XElement advisor, Call call, string argument)
        {
            var feature = Element(advisor, "feature", call, argument);
            return feature.Element("feature") == null ? feature
                : throw ServiceFault.Argument(argument, "The feature " + feature.Attribute("name").Value + " is a group of features.");
        }

        private static Units Units(Call call) => Enum.TryParse<Units>(call.Arg(Args.Units), out var units) ? units : MiviNor.Enumerations.Constants.Units.Metric;

        /// <summary>A length in millimetres in the catalogue, in the units asked for.</summary>
        private static decimal? Length(XElement element, string attribute, Units units)
        {
            var mm = (decimal?)element.Attribute(attribute);
            return units == MiviNor.Enumerations.Constants.Units.Imperial ? Math.Round(mm.Value / 25.4m, 4) : mm;
        }

        /// <summary>
        /// The feature's numeric parameter values by symbol, in millimetres (others, such as the material, choose no tool here);
        /// inches, which Length gives to 4 places, are read back to 0.01 mm, so that a length given in inches matches its own.
        /// </summary>
        private static Dictionary<string, decimal> Parameters(Call call, Units units)
        {
            var names = (call.Arg(Args.FeatureParameters) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
            var values = (call.Arg(Args.FeatureValues) ?? "").Split(',');
            var parameters = new Dictionary<string, decimal>();
            for (int i = 0; i < names.Length && i < values.Length; i++)
                if (decimal.TryParse(values[i], NumberStyles.Number, CultureInfo.InvariantCulture, out var value))
                    parameters[names[i]] = units == MiviNor.Enumerations.Constants.Units.Imperial ? Math.Round(value * 25.4m, 2) : value;
            return parameters;
        }

        /// <summary>
        /// The items under the operation's product node whose value (e.g. diameter) fits the parameter of that
        /// symbol: equal to it, or at most it; the closest first.
        /// </summary>
        private static IEnumerable<CatalogueEntry> Tools(Catalogue catalogue, XElement operation, Dictionary<string, decimal> parameters)
        {
            var value = (string)operation.Attribute("value");
            if (!parameters.TryGetValue((string)operation.Attribute("symbol"), out var wanted))
                return Enumerable.Empty<CatalogueEntry>();
            var atMost = (string)operation.Attribute("fit") == "atMost";
            return ToolProductService.ItemsUnder(catalogue, (long)operation.Attribute("node"))
                .Where(i => i.Values.ContainsKey(value))
                .Select(i => (item: i, size: decimal.Parse(i.Values[value], CultureInfo.InvariantCulture)))
                .Where(t => atMost ? t.size <= wanted : t.size == wanted)
                .OrderBy(t => wanted - t.size)
                .Select(t => t.item);
        }

        /// <summary>
        /// An item's result values: every value is a result column, which the client's result grid reads
        /// as the result row's property of that name, so only the catalogue number is sent.
        /// </summary>
        public static List<IObjectPropertyValue> Values(Catalogue catalogue, CatalogueEntry item) => new List<IObjectPropertyValue>
        {
            new ObjectPropertyValue { ObjectId = item.Id, PropertyId = PropId.CatalogNumber, StringValue = item.Values["partNumber"] }
        };
    }
}
