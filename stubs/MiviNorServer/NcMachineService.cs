// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// NcMachine.svc — the signed-in user's machines and their data, kept with the user in ServerState.
using System.Collections.Generic;
using System.Linq;
using MiviNor.DataContracts.NcMachine;

namespace MiviNorServer
{
    public static class NcMachineService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("NcMachine", "ListUserNcMachinesForCurrentUser", call => Machines(state, call)
                .Select(m => new UserNcMachine { ObjectId = m.ObjectId, NcMachineName = m.NcMachineName, ImageId = m.ImageId, IsOwnedByCurrentUser = true }).ToList());
            router.Add("NcMachine", "ListUserNcMachineDataForCurrentUser", call => Machines(state, call));
        }

        private static List<UserNcMachineData> Machines(ServerState state, Call call)
        {
            lock (state)
                return ServerState.Copy(state.RequireUser(call).Machines);
        }
    }
}
