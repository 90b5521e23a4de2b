// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// the feeds-and-speeds web methods of Material.svc. Cutting data of the assembly's cutting tool (its catalogue
// item: diameter, flutes, feed/speed group) and of the material's ISO group (catalogue.xml <cuttingData>) give the
// ranges; spindle speed, feed rate and removal rate are computed from the values the client sends.
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.DataContracts;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;

namespace MiviNorServer
{
    public static class FeedsAndSpeedsService
    {
        /// <summary>Property id of a column that catalogue.xml defines.</summary>
        private static PropId PropertyIdOf(Catalogue catalogue, string column) =>
            catalogue.Properties.Single(p => p.ColumnName == column).PropertyId;

        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("Material", "ListFeedAndSpeedMaterialDescription", call =>
            {
                lock (state) state.RequireUser(call);
                return catalogue.Materials.Select(m => Material(catalogue, m, Brand(call))).ToList();
            });
            router.Add("Material", "GetFeedAndSpeedCalculationInfo", call =>
            {
                var request = call.Read<GetFeedAndSpeedCalculationInfoAndDefaultContext>();
                var info = CalculationInfo(catalogue, Tool(state, catalogue, call, request.ToolAssemblyId), request.OverrideFeedSpeedBrand);
                lock (state) info.SavedInputFromPreviousCalculation = state.SavedFeedsAndSpeeds.GetValueOrDefault(request.ToolAssemblyId);
                return new Reply(info, typeof(FeedAndSpeedCalculationInfo));
            });
            router.Add("Material", "GetDefaultsForFeedAndSpeed", call =>
            {
                var request = call.Read<GetFeedAndSpeedCalculationInfoAndDefaultContext>();
                var tool = Tool(state, catalogue, call, request.ToolAssemblyId);
                // A tool of the generic calculation (a feed/speed class of its own) gets the generic defaults.
                var defaults = tool != null && tool.Values.ContainsKey("feedSpeedClass") ? new GenericFeedAndSpeedDefaults() : new FeedAndSpeedDefaults();
                // The general level; the indexable mills' calculation names its levels by operation (roughing and finishing),
                // the taps' and solid thread mills' by duty (normal).
                var style = Group(tool) == ProductGroup.IndexableEndMill ? MachiningStyle.RoughingAndFinishing
                    : Group(tool) is ProductGroup.Tap3Flute or ProductGroup.SolidThreadMill ? MachiningStyle.Normal : MachiningStyle.General;
                defaults.DefaultCuttingSpeedMachiningStyle = style;
                defaults.DefaultFeedPerToothMachiningStyle = style;
                defaults.IsDryMachiningAvailable = Group(tool) != ProductGroup.Tap;
                defaults.WorkpieceDiameter = Value(tool, "workpieceDiameter");
                defaults.ObjectPropertyValues = PropertyValues(catalogue, tool, CutDepths(tool, request.QueryContextFields?.Unit == Units.Inch ? 1m / 25.4m : 1m));
                // One Coolant row for each coolant the tool is made for, one TAP_APPLICATION row for each application, its code as the value.
                foreach (var (names, column, codes) in new[] { ("coolants", "Coolant", typeof(Coolant)), ("applications", "TAP_APPLICATION", typeof(FeedSpeedApplicationType)) })
                    foreach (var name in tool != null && tool.Values.TryGetValue(names, out var list) ? list.Split(',') : Array.Empty<string>())
                        defaults.ObjectPropertyValues.Add(new ObjectPropertyValue { ObjectId = tool.Id, PropertyId = PropertyIdOf(catalogue, column),
                            NumericValue = (int)Enum.Parse(codes, name), StringValue = ((int)Enum.Parse(codes, name)).ToString() });
                return new Reply(defaults, typeof(FeedAndSpeedDefaults));
            });
            router.Add("Material", "ListFeedAndSpeedInfoForToolAssembly", call => Compute(state, catalogue, call, false) is FeedAndSpeedInfo info
                ? new List<FeedAndSpeedInfo> { info } : new List<FeedAndSpeedInfo>());
            router.Add("Material", "ComputeSpeedAndMrrInfo", call => Compute(state, catalogue, call, false));
            router.Add("Material", "ComputeSpeedAndMrrInfoWithSave", call => Compute(state, catalogue, call, true));
        }

        private static Brand Brand(Call call) =>
            Enum.TryParse<Brand>(call.Arg(MiviNor.Common.Core.ArgumentNames.BrandList)?.Split(',')[0], out var brand) ? brand : MiviNor.Enumerations.Enum.Brand.Undefined;

        /// <summary>A material with cutting data: its minor group and description, as the material groups carry them (no MaterialId).</summary>
        public static MaterialDescription Material(Catalogue catalogue, CatalogueEntry m, Brand brand) => new MaterialDescription
        {
            MaterialGroup = MinorGroup(catalogue, m), MajorMaterialGroup = m.Values["isoGroup"],
            MaterialName = m.Name, MaterialStandard = "ISO", Description = m.Name + ", " + m.Values["hardness"], Brand = brand,
        };

        /// <summary>A material's minor group as Material.svc numbers them: its ISO group and its place among that group's materials (P1, P2 ...).</summary>
        private static string MinorGroup(Catalogue catalogue, CatalogueEntry m) =>
            m.Values["isoGroup"] + (catalogue.Materials.Where(o => o.Values["isoGroup"] == m.Values["isoGroup"]).ToList().IndexOf(m) + 1);

        /// <summary>The cutting tool of the caller's assembly.</summary>
        private static CatalogueEntry Tool(ServerState state, Catalogue catalogue, Call call, long assemblyId)
        {
            lock (state)
            {
                var user = state.RequireUser(call);
                var assembly = state.ToolAssemblies.FirstOrDefault(a => a.Info.Id == assemblyId && a.Owner == user && !a.Purged)
                    ?? throw ServiceFault.Argument("ToolAssemblyId", "There is no tool assembly " + assemblyId + ".");
                return ToolOf(catalogue, assembly);
            }
        }

        /// <summary>The cutting tool of an assembly: its first item whose catalogue entry has a feed/speed group; null when none has.</summary>
        public static CatalogueEntry ToolOf(Catalogue catalogue, SavedToolAssembly assembly) =>
            assembly.Items.Select(i => catalogue.Items.FirstOrDefault(e => e.Id == i.ObjectId)).FirstOrDefault(e => e != null && e.Values.ContainsKey("feedSpeedGroup"));

        /// <summary>
        /// Side milling: ap 1.5*D (at most the cutting length), ae 0.3*D (at most D/2); slotting: ap D/2 (at most D), ae D;
        /// the least depth and width one hundredth of the most.
        /// </summary>
        private static Dictionary<string, decimal> CutDepths(CatalogueEntry tool, decimal toUnit)
        {
            decimal d = Value(tool, "diameter") * toUnit, length = Value(tool, "cuttingLength") * toUnit;
            length = length > 0 ? length : 2 * d;
            return new Dictionary<string, decimal>
            {
                ["AxialDocSideDefault"] = Math.Min(1.5m * d, length), ["AxialDocSideMax"] = length,
                ["RadialDocSideDefault"] = 0.3m * d, ["RadialDocSideMax"] = d / 2,
                ["AxialDocSlotDefault"] = d / 2, ["AxialDocSlotMax"] = Math.Min(d, length),
                ["RadialDocSlotDefault"] = d, ["RadialDocSlotMax"] = d,
                ["AxialDocMin"] = length / 100, ["AxialDocMax"] = length, ["RadialDocMin"] = d / 100, ["RadialDocMax"] = d,
            };
        }

        private static List<IObjectPropertyValue> PropertyValues(Catalogue catalogue, CatalogueEntry tool, Dictionary<string, decimal> values) =>
            values.Select(v => (IObjectPropertyValue)new ObjectPropertyValue
                { ObjectId = tool?.Id ?? 0, PropertyId = PropertyIdOf(catalogue, v.Key), NumericValue = Math.Round(v.Value, 4),
                  StringValue = Math.Round(v.Value, 4).ToString(System.Globalization.CultureInfo.InvariantCulture) }).ToList();

        private static ProductGroup Group(CatalogueEntry tool) =>
            tool == null ? ProductGroup.NotSet : Enum.Parse<ProductGroup>(tool.Values["feedSpeedGroup"]);

        private static decimal Value(CatalogueEntry entry, string name) =>
            entry != null && entry.Values.TryGetValue(name, out var text) ? decimal.Parse(text, System.Globalization.CultureInfo.InvariantCulture) : 0m;

        /// <summary>What the assembly's calculation is: the tool's group and brand, the material groups with cutting data for it.</summary>
        public static FeedAndSpeedCalculationInfo CalculationInfo(Catalogue catalogue, CatalogueEntry tool, Brand overrideBrand = MiviNor.Enumerations.Enum.Brand.Undefined)
        {
            var group = Group(tool);
            var groups = catalogue.Materials.Where(m => CuttingData(catalogue, group, m.Values["isoGroup"]) != null)
                .Select(m => MinorGroup(catalogue, m)).ToList();
            // A tool with a feed/speed class of its own is calculated by the generic calculation.
            var info = tool != null && tool.Values.TryGetValue("feedSpeedClass", out var feedSpeedClass)
                ? new GenericFeedAndSpeedCalculationInfo { FeedSpeedClass = Enum.Parse<FeedSpeedClass>(feedSpeedClass), CutterObjectId = tool.Id }
                : new FeedAndSpeedCalculationInfo();
            info.FeedAndSpeedType = group;
            info.FeedAndSpeedSubType = tool != null && tool.Values.TryGetValue("feedSpeedSubGroup", out var sub) ? Enum.Parse<ProductSubGroup>(sub) : ProductSubGroup.NA;
            info.FeedSpeedBrand = overrideBrand != MiviNor.Enumerations.Enum.Brand.Undefined ? overrideBrand
                : tool != null && tool.Values.TryGetValue("feedSpeedBrand", out var brand) ? Enum.Parse<Brand>(brand) : tool?.Brand ?? MiviNor.Enumerations.Enum.Brand.Undefined;
            info.FeedSpeedToolItemId = tool?.Id ?? 0;
            info.SupportedWorkpieceMaterialGroups = groups;
            info.DefaultMaterialGroup = groups.FirstOrDefault();
            return info;
        }

        private static CatalogueEntry CuttingData(Catalogue catalogue, ProductGroup group, string isoGroup) =>
            catalogue.CuttingData.FirstOrDefault(c => c.Values["group"] == group.ToString() && c.Values["isoGroup"] == isoGroup);

        private static decimal[] Triple(CatalogueEntry data, string name) =>
            data.Values[name].Split(',').Select(v => decimal.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();

        /// <summary>
        /// n = vc*1000/(pi*D) (inch: vc*12/(pi*D)); milling and reaming: vf = fz*z*n, MRR = ap*ae*vf (slotting: ae = D);
        /// drilling, tapping and thread cutting: vf = fn*n; turning (D the workpiece): MRR = vc*ap*fn.
        /// A diameter below zero is refused; a speed or feed outside the material's range gives way to the recommended one.
        /// </summary>
        private static FeedAndSpeedInfo Compute(ServerState state, Catalogue catalogue, Call call, bool save)
        {
            var request = call.Read<FeedAndSpeedDataInput>();
            var input = request.FeedAndSpeedCalculationInput as FeedAndSpeedCalculationInput
                        ?? throw ServiceFault.Argument("FeedAndSpeedCalculationInput", "The request carries no calculation input.");
            var tool = Tool(state, catalogue, call, input.ToolAssemblyId);
            var group = Group(tool);
            var material = catalogue.Materials.FirstOrDefault(m => MinorGroup(catalogue, m) == input.MaterialGroup)
                           ?? catalogue.Materials.First();
            var data = CuttingData(catalogue, group, material.Values["isoGroup"]);
            if (tool == null || data == null)
                return null;
            bool inch = (request.QueryContextFields?.Unit ?? input.Units) == Units.Inch;
            decimal toUnit = inch ? 1m / 25.4m : 1m, speedToUnit = inch ? 3.2808m : 1m;
            var vcs = Triple(data, "vc").Select(v => v * speedToUnit).ToArray();
            var fs = Triple(data, "f").Select(v => v * toUnit).ToArray();
            bool perTooth = group == ProductGroup.Reamer || group.ToString().Contains("Mill");
            bool turning = input is FeedAndSpeedCalculationInputForTurningBase;

            decimal diameter = DiameterOf(input) ?? 0m;
            if (diameter < 0)
                throw ServiceFault.Argument("CuttingDiameter", "The diameter cannot be below zero.");
            if (diameter == 0)
                diameter = (turning ? Value(tool, "workpieceDiameter") : Value(tool, "diameter")) * toUnit;
            decimal flutes = FlutesOf(input) is short z && z > 0 ? z : Math.Max(1m, Value(tool, "fluteCount"));
            decimal vc = InRangeElseRecommended(input.CuttingSpeed, vcs);
            decimal f = InRangeElseRecommended(input.Feed, fs);
            decimal perRev = perTooth ? flutes : 1m;

            decimal rpm = diameter == 0 ? 0 : vc * (inch ? 12m : 1000m) / ((decimal)Math.PI * diameter);
            decimal feedRate = f * perRev * rpm;
            var milling = input as FeedAndSpeedCalculationInputForMilling;
            decimal ap = milling?.AxialDepthOfCut ?? (input as FeedAndSpeedCalculationInputForTurning)?.AxialDepthOfCut ?? 0m;
            decimal ae = milling?.OperationType == MillOperationType.Slotting ? diameter : milling?.RadialDepthOfCut ?? 0m;
            decimal mrr = turning ? vc * ap * f * (inch ? 12m : 1m)
                : milling != null ? ap * ae * feedRate / (inch ? 1m : 1000m)
                : (decimal)Math.PI * diameter * diameter / 4m * feedRate / (inch ? 1m : 1000m);

            var values = new Dictionary<string, decimal>
            {
                ["CuttingSpeedLight"] = vcs[0], ["CuttingSpeedGeneral"] = vcs[1], ["CuttingSpeedHeavy"] = vcs[2], ["CuttingSpeedDefault"] = vc,
                ["FeedPerToothLight"] = fs[0], ["FeedPerToothGeneral"] = fs[1], ["FeedPerToothHeavy"] = fs[2], ["FeedPerTooth"] = f,
                ["AdvanceLight"] = fs[0] * perRev, ["AdvanceGeneral"] = fs[1] * perRev, ["AdvanceHeavy"] = fs[2] * perRev, ["AdvanceDefault"] = feedRate,
                ["FeedRateMin"] = fs[0] * perRev * rpm, ["FeedRateDefault"] = feedRate, ["FeedRateMax"] = fs[2] * perRev * rpm,
                ["PenetrationRateDefault"] = feedRate, ["SpindleSpeedDefault"] = rpm, ["MRRDefault"] = mrr,
                ["CuttingDiameter"] = diameter, ["WorkingDiameter"] = diameter, ["NoOfFlutes"] = flutes, ["NoOfEffectiveCuttingEdge"] = flutes,
                ["AxialDocDefault"] = ap, ["RadialDocDefault"] = ae,
            };
            if (milling != null)
                foreach (var depth in CutDepths(tool, toUnit))
                    values[depth.Key] = depth.Value;
            if (save)
                lock (state) state.SavedFeedsAndSpeeds[input.ToolAssemblyId] = input;
            return new FeedAndSpeedInfo
            {
                CutterObjectId = tool.Id,
                ObjectPropertyValues = PropertyValues(catalogue, tool, values),
            };
        }

        /// <summary>
        /// The value sent when it lies in the material's light..heavy range, else the recommended one, as the
        /// client's range resets a value outside it (0 asks for the recommended one).
        /// </summary>
        private static decimal InRangeElseRecommended(decimal value, decimal[] range) =>
            value >= range[0] && value <= range[2] ? value : range[1];

        private static decimal? DiameterOf(FeedAndSpeedCalculationInput input) => input switch
        {
            FeedAndSpeedCalculationInputForDrilling d => d.CuttingDiameter,
            FeedAndSpeedCalculationInputForMilling m => m.CuttingDiameter,
            FeedAndSpeedCalculationInputForTap t => t.CuttingDiameter,
            FeedAndSpeedCalculationInputForSolidThreadMill s => s.CuttingDiameter,
            FeedAndSpeedCalculationInputForTurningBase b => b.FeatureDiameter,
            GenericFeedAndSpeedCalculationInput g => g.CuttingDiameter,
            _ => null,
        };

        private static short? FlutesOf(FeedAndSpeedCalculationInput input) => input switch
        {
            FeedAndSpeedCalculationInputForDrilling d => d.NumOfFlutes,
            FeedAndSpeedCalculationInputForMilling m => m.NumberOfCuttingEdges,
            FeedAndSpeedCalculationInputForSolidThreadMill s => s.NumOfFlutes,
            GenericFeedAndSpeedCalculationInput g => g.NumberOfFlutes,
            _ => null,
        };
    }
}
