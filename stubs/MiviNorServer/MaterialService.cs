// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// Material.svc — the workpiece materials of catalogue.xml.
using System.Collections.Generic;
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
                        .Concat(iso.Select((m, i) => new MaterialDescription
                        {
                            MaterialName = m.Name,
                            MaterialGroup = iso.Key + (i + 1),
                            MajorMaterialGroup = iso.Key,
                            Description = m.Name + ", " + m.Values["hardness"]
                        })))
                    .Select((m, i) => { m.SequenceNumber = i; return m; }).ToList();
            });
        }
    }
}
