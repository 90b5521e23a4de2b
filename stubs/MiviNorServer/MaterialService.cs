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
            // groupIdFilterOrNull: only the materials of that ISO group, when given.
            router.Add("Material", "ListMaterialDescription", call =>
            {
                state.RequireSession(call);
                var group = call.Arg("groupIdFilterOrNull");
                return catalogue.Materials.Where(m => string.IsNullOrEmpty(group) || m.Values["isoGroup"] == group)
                    .Select((m, i) => new MaterialDescription
                    {
                        MaterialId = m.Id.ToString(),
                        MaterialName = m.Name,
                        MaterialGroup = m.Values["isoGroup"],
                        Description = m.Name + ", " + m.Values["hardness"],
                        SequenceNumber = i
                    }).ToList();
            });
        }
    }
}
