// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// the insert calls of ToolProduct.svc (the inserts that fit an assembly's tool item, offered as its insert group)
// and of RuleEngine.svc (ranking those inserts), from the items of catalogue.xml whose fits names the tool body.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using MiviNor.DataContracts;
using MiviNor.DataContracts.MachiningFeature;
using MiviNor.DataContracts.RuleEngine;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using Args = MiviNor.Common.Core.ArgumentNames;

namespace MiviNorServer
{
    public static class InsertRankingService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("ToolProduct", "GetWorkpieceConnectableItemsInformationExt", call =>
            {
                var context = call.Read<GetConnectableItemsContext>();
                lock (state)
                {
                    var user = state.RequireUser(call);
                    // The assembly item's catalogue item; an id that is no assembly item of the user's is a catalogue item's.
                    var item = state.ToolAssemblies.Where(a => a.Owner == user).SelectMany(a => a.Items).FirstOrDefault(i => i.Id == context.AssemblyToolItemId);
                    return InsertGroup(catalogue, item?.ObjectId ?? context.AssemblyToolItemId)
                        ?? new ConnectableItemsGroupInformation { ConnectableItems = new Dictionary<IRelatedItemsGroupKey, IItemsInformation>() };
                }
            });
            var ranking = catalogue.Root.Element("insertRanking");
            // The ranking inputs of a body's inserts, in the units asked for; a cutter no insert fits has none.
            router.Add("RuleEngine", "GetSmartSearchPropertyGroups", call =>
            {
                state.RequireSession(call);
                long.TryParse(call.Arg(Args.CutterObjectId), out var cutter);
                if (InsertGroup(catalogue, cutter) == null)
                    throw ServiceFault.Argument(Args.CutterObjectId, "No insert fits the item " + cutter + ".");
                var inch = call.Arg(Args.Units) == Units.Imperial.ToString();
                decimal? Size(XElement p, string name) => inch ? Math.Round((decimal)p.Attribute(name) / 25.4m, 4) : (decimal)p.Attribute(name);
                return new SmartSearchData
                {
                    MandatoryFilters = new List<int>(),
                    RankingPropertyGroups = ranking.Elements("group").Select(g => (IMachiningFeaturePropertyGroup)new MachiningFeaturePropertyGroupOfProperties
                    {
                        FeaturePropertyGroupId = (int)g.Attribute("id"), FeaturePropertyGroupName = (string)g.Attribute("name"),
                        FeatureProperties = g.Elements("numeric").Select(p => (IMachiningFeatureProperty)new MachiningFeatureNumericProperty
                        {
                            PropertyId = (int)p.Attribute("property"), Caption = (string)p.Attribute("caption"), ShortDescription = (string)p.Attribute("caption"), IsMandatory = true,
                            ValidRange = new MachiningNumericRange { LowRangeLimit = Size(p, "min"), HighRangeLimit = Size(p, "max"), IsLowRangeInclusive = true, IsHighRangeInclusive = true },
                            DefaultValue = new MachiningNumericDefaultValue { Value = Size(p, "default") }
                        }).ToList()
                    }).ToList()
                };
            });
            // The cutter with each of the given inserts, best first: an insert whose range holds the value asked for
            // comes before one whose range does not, and the nearer the value is to the middle of its range, the better.
            router.Add("RuleEngine", "RankInserts", call =>
            {
                var input = call.Read<SmartSearchRankingInput>();
                state.RequireSession(call);
                var cutter = catalogue.Items.FirstOrDefault(i => i.Id == input.CutterObjectId)
                    ?? throw ServiceFault.Argument("CutterObjectId", "There is no catalogue item " + input.CutterObjectId + ".");
                var inch = input.QueryContextFields?.Unit == Units.Imperial;
                var inserts = catalogue.Items.Where(i => (input.InsertObjectIds ?? new List<long>()).Contains(i.Id)).ToList();
                foreach (var p in ranking.Elements("group").Elements("numeric"))
                {
                    if (!(input.RankingInputParameters ?? new Dictionary<string, string>()).TryGetValue(((PropId)(int)p.Attribute("property")).ToString(), out var text)
                        || !decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var value))
                        throw ServiceFault.Argument("RankingInputParameters", "No value is given for " + (string)p.Attribute("caption") + ".");
                    value = inch ? value * 25.4m : value;
                    decimal Limit(CatalogueEntry i, string name) => decimal.Parse(i.Values[(string)p.Attribute(name)], CultureInfo.InvariantCulture);
                    inserts = inserts.OrderBy(i => Limit(i, "rangeMin") <= value && value <= Limit(i, "rangeMax") ? 0 : 1)
                        .ThenBy(i => Math.Abs(value - (Limit(i, "rangeMin") + Limit(i, "rangeMax")) / 2)).ToList();
                }
                return new List<RuleEvaluationResultRecord>
                {
                    new RuleEvaluationResultRecord
                    {
                        ResultToolAssemblies = inserts.Select((insert, n) => (IRuleEvaluationResultToolAssembly)new RuleEvaluationResultToolAssembly
                        {
                            ResultToolItems = new[] { cutter, insert }.Select(i => (IRuleEvaluationResultToolItem)new RuleEvaluationResultToolItem { ObjectPropertyValues = RuleEngineService.Values(catalogue, i) }).ToList(),
                            ResultRankingInformation = new RankingResultRecord { ObjectIds = new List<long> { cutter.Id, insert.Id }, RankingScore = inserts.Count - n, RowSourceBrand = insert.Brand }
                        }).ToList()
                    }
                };
            });
        }

        /// <summary>The inserts that fit a catalogue item, as its insert group (ranked); null when none fits it.</summary>
        public static ConnectableItemsGroupInformation InsertGroup(Catalogue catalogue, long objectId)
        {
            var inserts = catalogue.Items.Where(i => ToolProductService.Ids(i.Values.GetValueOrDefault("fits")).Contains(objectId)).ToList();
            if (inserts.Count == 0)
                return null;
            var key = new RelatedItemsGroupKey { Brand = inserts[0].Brand, GroupId = (int)AssemblyItemGroup.Insert, GroupDescription = "Insert", PortNumber = 1 };
            return new ConnectableItemsGroupInformation
            {
                ConnectableItems = new Dictionary<IRelatedItemsGroupKey, IItemsInformation>
                {
                    [key] = new ItemsInformation { Items = inserts.Select(i => (IParentChildObject)new ParentChildObject { ObjectId = i.Id, ParentObjId = i.ParentId }).ToList() }
                },
                SupportInsertRanking = true, MandatoryFiltersToSupportRanking = new List<PropId>()
            };
        }
    }
}
