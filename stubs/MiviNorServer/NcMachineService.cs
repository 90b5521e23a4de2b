// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// NcMachine.svc — the signed-in user's NC machines (their property groups: base, spindles, turrets), clones, sends and job links, kept in ServerState.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.DataContracts;
using MiviNor.DataContracts.MachiningFeature;
using MiviNor.DataContracts.NcMachine;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.DataContractsInterface.NcMachine;
using MiviNor.Enumerations.Constants;

namespace MiviNorServer
{
    public static class NcMachineService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            // The machine edit screens build their inputs from these groups (machine, spindle, turret).
            router.Add("RuleEngine", "ListNcMachinePropertyGroups", call =>
            {
                state.RequireSession(call);
                return catalogue.NcMachineGroups.Select(g => (MachiningFeaturePropertyGroup)new MachiningFeaturePropertyGroupOfProperties
                {
                    FeaturePropertyGroupId = (int)g.Id,
                    FeaturePropertyGroupName = g.Name,
                    FeatureProperties = catalogue.NcMachineProperties.Where(p => p.ParentId == g.Id).Select(Property).ToList()
                }).ToList();
            });
            router.Add("NcMachine", "CreateUserNcMachineForCurrentUser", call => JobService.Locked(state, call, user => AddMachine(state, user, user.Info.EmailAddress).ObjectId));
            router.Add("NcMachine", "AddUserNcMachinePropertyGroupInstance", call => JobService.Locked(state, call, user =>
            {
                var context = call.Read<NcMachineDataUpdateContext>();
                var machine = FindMachine(user, context.UserNcMachineId);
                var group = new UserNcMachPropGroupInstData { ObjectId = state.NextId(), Units = context.QueryContextFields?.Unit ?? default };
                machine.NcMachinePropertyGroupInstData.Add(group);
                SetValues(catalogue, machine, group, context.GroupPropertyValues, user);
                return group.ObjectId;
            }));
            router.Add("NcMachine", "UpdateUserNcMachinePropertyGroupInstance", call => JobService.Locked(state, call, user =>
            {
                var context = call.Read<NcMachineDataUpdateContext>();
                var machine = FindMachine(user, context.UserNcMachineId);
                var group = machine.NcMachinePropertyGroupInstData.FirstOrDefault(g => g.ObjectId == context.UserNcMachinePropertyGroupInstId)
                            ?? throw ServiceFault.Argument("UserNcMachinePropertyGroupInstId", "The machine has no part " + context.UserNcMachinePropertyGroupInstId + ".");
                group.Units = context.QueryContextFields?.Unit ?? group.Units;
                SetValues(catalogue, machine, (UserNcMachPropGroupInstData)group, context.GroupPropertyValues, user);
                return Success();
            }));
            router.Add("NcMachine", "GetUserNcMachineData", call => JobService.Locked(state, call, user => ServerState.Copy(FindMachine(user, call.Long(ArgumentNames.UserNcMachineId)))));
            router.Add("NcMachine", "ListUserNcMachineDataForCurrentUser", call => JobService.Locked(state, call, user => user.Machines.Select(ServerState.Copy).ToList()));
            router.Add("NcMachine", "ListUserNcMachinesForCurrentUser", call => JobService.Locked(state, call, user => user.Machines.Select(m => new UserNcMachine
            {
                ObjectId = m.ObjectId, NcMachineName = m.NcMachineName, ImageId = m.ImageId, CompatibilityVersion = m.CompatibilityVersion, IsShared = m.IsShared,
                IsOwnedByCurrentUser = m.IsOwnedByCurrentUser, CreatedBy = m.CreatedBy, DateCreated = m.DateCreated, ModifiedBy = m.ModifiedBy, DateModified = m.DateModified
            }).ToList()));
            router.Add("NcMachine", "UpdateUserNcMachineImageId", call => JobService.Locked(state, call, user =>
            {
                FindMachine(user, call.Long(ArgumentNames.UserNcMachineId)).ImageId = (int)call.Long(ArgumentNames.ImageId);
                return Success();
            }));
            router.Add("NcMachine", "GetUserNcMachineImageId", call => JobService.Locked(state, call, user => FindMachine(user, call.Long(ArgumentNames.UserNcMachineId)).ImageId ?? 0));
            router.Add("NcMachine", "CloneUserNcMachineInst", call => JobService.Locked(state, call, user =>
            {
                // The clone goes to the user of that id, or to the caller for 0.
                long receiverId = call.Long(ArgumentNames.UserIdToReceiveTheClone);
                var receiver = receiverId == 0 ? user : state.Users.FirstOrDefault(u => u.Info.Id == receiverId)
                               ?? throw ServiceFault.Argument(ArgumentNames.UserIdToReceiveTheClone, "No user has the id " + receiverId + ".");
                return Clone(state, FindMachine(user, call.Long(ArgumentNames.UserNcMachineIdToClone)), receiver, user).ObjectId;
            }));
            router.Add("NcMachine", "SendUserNcMachine", call => JobService.Locked(state, call, user =>
            {
                var machine = FindMachine(user, call.Long(ArgumentNames.UserNcMachineIdToSend));
                return (call.Arg(ArgumentNames.EmailAddressesCsv) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(email =>
                {
                    var receiver = state.FindByEmail(email);
                    var result = new SendUserNcMachineResult { SendNcMachineToEmailAddress = email, NcMachineId = machine.ObjectId, NcMachineSendResult = UserNcMachineSendResult.UserNotFound };
                    if (receiver != null && receiver != user)
                    {
                        Clone(state, machine, receiver, user);
                        // The client counts OK (not Success) as sent (NcMachineController.ConvertToOperationResults).
                        result.NcMachineSendResult = UserNcMachineSendResult.OK;
                    }
                    return result;
                }).ToList();
            }));
            router.Add("NcMachine", "DeleteUserNcMachinePropGroupInst", call => JobService.Locked(state, call, user =>
            {
                var machine = FindMachine(user, call.Long(ArgumentNames.UserNcMachineId));
                long part = call.Long(ArgumentNames.NcPropGroupInstIdOpt);
                machine.NcMachinePropertyGroupInstData.RemoveAll(g => g.ObjectId == part);
                return Success();
            }));
            router.Add("NcMachine", "DeleteUserNcMachineForCurrentUser", call => JobService.Locked(state, call, user =>
            {
                long id = call.Long(ArgumentNames.UserNcMachineId);
                bool removed = user.Machines.RemoveAll(m => m.ObjectId == id) > 0;
                foreach (var job in user.MachineOfJob.Where(l => l.Value == id).Select(l => l.Key).ToList())
                    user.MachineOfJob.Remove(job);
                return new CollaborationServiceResult { CollaborationOperationResult = removed ? CollaborationOperationResult.Success : CollaborationOperationResult.NotAuthorized };
            }));
            router.Add("NcMachine", "LinkUserNcMachineToJobForCurrentUser", call => JobService.Locked(state, call, user =>
            {
                var job = JobService.FindJob(state, user, call.Long(ArgumentNames.JobId));
                user.MachineOfJob[job.Info.Id] = FindMachine(user, call.Long(ArgumentNames.UserNcMachineId)).ObjectId;
                return Success();
            }));
            router.Add("NcMachine", "UnLinkUserNcMachineFromJobForCurrentUser", call => JobService.Locked(state, call, user =>
            {
                user.MachineOfJob.Remove(JobService.FindJob(state, user, call.Long(ArgumentNames.JobId)).Info.Id);
                return Success();
            }));
            // The app's temporary job (Job > Go to current job while no job of the list is open) is linked to none.
            router.Add("NcMachine", "FindUserNcMachineIdLinkToJobId", call => JobService.Locked(state, call, user =>
            {
                long machineId;
                return user.MachineOfJob.TryGetValue(JobService.FindJobOrTemp(state, user, call.Long(ArgumentNames.JobId)).Info.Id, out machineId) ? machineId : 0L;
            }));
            router.Add("NcMachine", "ListJobIdsLinkToUserNcMachineId", call => JobService.Locked(state, call, user =>
            {
                long id = call.Long(ArgumentNames.UserNcMachineId);
                return user.MachineOfJob.Where(l => l.Value == id).Select(l => l.Key).ToList();
            }));
        }

        private static GenericResponse Success()
        {
            return new GenericResponse { Status = "Success" };
        }

        private static UserNcMachineData AddMachine(ServerState state, UserAccount owner, string createdBy)
        {
            var machine = new UserNcMachineData
            {
                ObjectId = state.NextId(),
                NcMachineName = "",
                CompatibilityVersion = MiviNor.Enumerations.Constants.Constants.ClientServerCompatibilityVersion,
                IsShared = false,
                IsOwnedByCurrentUser = true,
                CreatedBy = createdBy,
                DateCreated = DateTime.UtcNow,
                ModifiedBy = createdBy,
                DateModified = DateTime.UtcNow,
                NcMachinePropertyGroupInstData = new List<IUserNcMachPropGroupInstData>()
            };
            owner.Machines.Add(machine);
            return machine;
        }

        /// <summary>The user's machine of that id; an argument fault naming userNcMachineId when the user has none.</summary>
        private static UserNcMachineData FindMachine(UserAccount user, long machineId)
        {
            return user.Machines.FirstOrDefault(m => m.ObjectId == machineId)
                   ?? throw ServiceFault.Argument(ArgumentNames.UserNcMachineId, "The machine " + machineId + " is not one of your machines.");
        }

        private static IMachiningFeatureProperty Property(CatalogueEntry entry)
        {
            string value;
            var property = entry.Values["type"] == "Decimal"
                ? new MachiningFeatureNumericProperty
                {
                    Tolerance = new MachiningNumericTolerance(),
                    ValidRange = new MachiningNumericRange { LowRangeLimit = entry.Values.TryGetValue("min", out value) ? decimal.Parse(value, CultureInfo.InvariantCulture) : null, IsLowRangeInclusive = true },
                    DefaultValue = new MachiningNumericDefaultValue(),
                    IsIntegerOnly = entry.Values.ContainsKey("integer")
                }
                : (MachiningFeatureProperty)new MachiningFeatureStringProperty();
            property.PropertyId = (int)entry.Id;
            property.Caption = property.ShortDescription = entry.Values["caption"];
            property.IsMandatory = entry.Values.ContainsKey("mandatory");
            return property;
        }

        /// <summary>
        /// The part's values become the given ones (numbers read from their text), each kept under the id it was sent with
        /// and under the id of the group property that is saved as it; the base part's file name names the machine,
        /// and the saver is its last modifier.
        /// </summary>
        private static void SetValues(Catalogue catalogue, UserNcMachineData machine, UserNcMachPropGroupInstData group, IList<IClientUserNcMachGroupPropertyValue> values, UserAccount saver)
        {
            group.NcMachineGroupPropertyValues = (values ?? new List<IClientUserNcMachGroupPropertyValue>()).SelectMany(v =>
                new[] { (int)v.PropertyId }.Concat(catalogue.NcMachineProperties.Where(p => p.Values["savedAs"] == ((int)v.PropertyId).ToString(CultureInfo.InvariantCulture)).Select(p => (int)p.Id))
                .Select(id =>
                {
                    decimal number;
                    return (IUserNcMachGroupPropertyValue)new UserNcMachGroupPropertyValue
                    {
                        ObjectId = group.ObjectId,
                        NcMachinePropertyGroupId = v.NcMachinePropertyGroupId,
                        PropertyId = (PropId)id,
                        StringValue = v.StringValue,
                        NumericValue = decimal.TryParse(v.StringValue, NumberStyles.Number, CultureInfo.InvariantCulture, out number) ? number : null
                    };
                })).ToList();
            var name = group.NcMachineGroupPropertyValues.FirstOrDefault(v => v.PropertyId == PropId.MachineFileName);
            if (name != null)
                machine.NcMachineName = name.StringValue;
            machine.ModifiedBy = saver.Info.EmailAddress;
            machine.DateModified = DateTime.UtcNow;
        }

        private static UserNcMachineData Clone(ServerState state, UserNcMachineData machine, UserAccount receiver, UserAccount sender)
        {
            var clone = ServerState.Copy(machine);
            clone.ObjectId = state.NextId();
            clone.CreatedBy = sender.Info.EmailAddress;
            clone.DateCreated = DateTime.UtcNow;
            foreach (UserNcMachPropGroupInstData group in clone.NcMachinePropertyGroupInstData)
            {
                group.ObjectId = state.NextId();
                foreach (var value in group.NcMachineGroupPropertyValues.Cast<UserNcMachGroupPropertyValue>())
                    value.ObjectId = group.ObjectId;
            }
            receiver.Machines.Add(clone);
            return clone;
        }
    }
}
