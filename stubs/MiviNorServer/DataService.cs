// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// Data.svc — the property definitions of catalogue.xml.
using System.Collections.Generic;
using System.Linq;

namespace MiviNorServer
{
    public static class DataService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("Data", "Properties", call =>
            {
                state.RequireSession(call);
                return catalogue.Properties.ToList();
            });
        }
    }
}
