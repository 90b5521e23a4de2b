// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// Collaboration.svc — a user's NC machine locked for editing by one session until that session unlocks it (the machine
// editor asks while its user is in a workgroup and unlocks on leaving); a machine that is not the user's is refused as not shared.
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.DataContracts;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;

namespace MiviNorServer
{
    public static class CollaborationService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            // The client takes OK as locked; a lock another open session holds is refused naming its user.
            router.Add("Collaboration", "LockUserNcMachine", call => JobService.Locked(state, call, user =>
            {
                var id = call.Long(ArgumentNames.UserNcMachineId);
                var session = state.RequireSession(call);
                if (!user.Machines.Any(m => m.ObjectId == id))
                    return Result(CollaborationOperationResult.NcMachineIsNotShared);
                if (state.MachineLocks.TryGetValue(id, out var holder) && holder != session && holder.EndedUtc == null)
                    return new CollaborationServiceResult
                    {
                        CollaborationOperationResult = CollaborationOperationResult.JobLockedBySomeOtherUserOrSession,
                        LockInfo = new LockInfo { LockedBy = WorkgroupService.Member(holder.User, WorkgroupUserStatus.Active), IsLockedByCurrentSession = false }
                    };
                state.MachineLocks[id] = session;
                return Result(CollaborationOperationResult.OK);
            }));
            router.Add("Collaboration", "UnLockUserNcMachine", call => JobService.Locked(state, call, user =>
            {
                var id = call.Long(ArgumentNames.UserNcMachineId);
                if (!user.Machines.Any(m => m.ObjectId == id))
                    return Result(CollaborationOperationResult.NcMachineIsNotShared);
                return Result(state.MachineLocks.TryGetValue(id, out var holder) && holder == state.RequireSession(call) && state.MachineLocks.Remove(id)
                    ? CollaborationOperationResult.OK : CollaborationOperationResult.UserNcMachineNotLocked);
            }));
        }

        private static CollaborationServiceResult Result(CollaborationOperationResult result) => new CollaborationServiceResult { CollaborationOperationResult = result };
    }
}
