// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// Material.svc — the workpiece materials of catalogue.xml, by ISO group and by material standard
// (a standard is a property of the MaterialStandard group; a material's designation under it is its attribute of that name).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiviNor.DataContracts;

namespace MiviNorServer
{
    public static class MaterialService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            // groupIdFilterOrNull: only the materials of that ISO group, when given. Each ISO group is a major
            // group (its own MajorMaterialGroup) listed before its materials, which are its minor groups P1, P2 ... (groups, not materials of a standard: no MaterialId)
            router.Add("Material", "ListMaterialDescription", call =>
            {
                state.RequireSession(call);
                var group = call.Arg("groupIdFilterOrNull");
                return catalogue.Materials.Where(m => string.IsNullOrEmpty(group) || m.Values["isoGroup"] == group)
                    .GroupBy(m => m.Values["isoGroup"])
                    .SelectMany(iso => new[] { new MaterialDescription { MaterialName = iso.Key, MaterialGroup = iso.Key, MajorMaterialGroup = iso.Key, Description = iso.Key } }
                        .Concat(iso.Select(m => Description(catalogue, m))))
                    .Select((m, i) => { m.SequenceNumber = i; return m; }).ToList();
            });
            // The standards some material has a designation under.
            router.Add("Material", "ListMaterialStandardNames", call =>
            {
                state.RequireSession(call);
                return Standards(catalogue).Where(s => catalogue.Materials.Any(m => m.Values.ContainsKey(s.Name))).Select(s => s.Name).ToList();
            });
            // The materials of a standard's designation (materialName), each as its minor group with its id and hardness.
            router.Add("Material", "ListMaterialDescriptionByMaterialIds", call =>
            {
                state.RequireSession(call);
                var standard = call.Arg(MiviNor.Common.Core.ArgumentNames.MaterialStandard);
                var name = call.Arg(MiviNor.Common.Core.ArgumentNames.MaterialName);
                return catalogue.Materials.Where(m => standard != null && m.Values.GetValueOrDefault(standard) == name).Select(m =>
                {
                    var description = Description(catalogue, m);
                    description.MaterialId = m.Id.ToString(CultureInfo.InvariantCulture);
                    description.MaterialName = name;
                    // Its hardness as both limits of the specification.
                    description.HBLowLimit = description.HBHighLimit = decimal.Parse(m.Values["hardness"].Split(' ')[0], CultureInfo.InvariantCulture);
                    return description;
                }).ToList();
            });
        }

        /// <summary>The material standards: the properties of the MaterialStandard group.</summary>
        public static IEnumerable<CatalogueEntry> Standards(Catalogue catalogue) =>
            catalogue.PropertyEntries.Where(p => p.Values.GetValueOrDefault("group") == "MaterialStandard");

        /// <summary>A material as its ISO group's minor group (P1, P2 ... in the file's order).</summary>
        private static MaterialDescription Description(Catalogue catalogue, CatalogueEntry material)
        {
            var iso = material.Values["isoGroup"];
            return new MaterialDescription
            {
                MaterialName = material.Name,
                MaterialGroup = iso + (catalogue.Materials.Where(m => m.Values["isoGroup"] == iso).ToList().IndexOf(material) + 1),
                MajorMaterialGroup = iso,
                Description = material.Name + ", " + material.Values["hardness"]
            };
        }
    }
}
