// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// Workgroup.svc — the signed-in user's workgroup; no workgroup is ever made here, so every user is in none.
using MiviNor.DataContracts;
using MiviNor.Enumerations.Constants;

namespace MiviNorServer
{
    public static class WorkgroupService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("Workgroup", "GetCurrentUserWorkgroup", call => JobService.Locked(state, call, user =>
                new WorkgroupServiceResult { WorkgroupOperationResult = WorkgroupOperationResult.WorkgroupNotFound }));
        }
    }
}
