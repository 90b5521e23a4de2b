// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// Job.svc — the signed-in user's jobs (create, list, read, update, copy, delete, send) and the lists of a job's
// assemblies and features (added, linked to assemblies, renamed, deleted), kept in ServerState (the assemblies themselves: ToolAssemblyService).
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNorServer
{
    public static class JobService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("Job", "CreateJob", call => Locked(state, call, user => CreateJob(state, user, call)));
            router.Add("Job", "ListCurrentUserJobs", call => Locked(state, call, user => new JobsInformation
            {
                JobInfos = Jobs(state, user).Select(j => (IJobInfo)ServerState.Copy(j.Info)).ToList(),
                FolderInfos = user.JobFolders.Select(f => (MiviNor.DataContractsInterface.FolderOrganization.IFolderInfo)ServerState.Copy(f)).ToList(),
                PrivateLabelViolatingJobIds = new List<long>()
            }));
            // The picture the user uploaded (File.svc) becomes the job's.
            router.Add("Job", "SetJobImage", call => Locked(state, call, user =>
            {
                var job = FindJob(state, user, call.Long(ArgumentNames.JobId)).Info;
                job.ImageId = UploadedImage(state, user, call);
                Touch(job, user);
                return true;
            }));
            router.Add("Job", "GetJobInfo", call => Locked(state, call, user => ServerState.Copy(FindJob(state, user, call.Long(ArgumentNames.JobId)).Info)));
            router.Add("Job", "UpdateJobExt", call => Locked(state, call, user =>
            {
                var update = call.Read<UpdateJobContext>();
                var job = FindJob(state, user, update.JobId).Info;
                job.Number = update.Number;
                job.Title = update.Title ?? job.Title;
                job.Description = update.Description;
                job.MaterialGroup = update.MaterialGroup;
                job.MaterialDescription = update.MaterialDescription;
                job.MaterialId = update.MaterialId;
                job.MaterialStandard = update.MaterialStandard;
                // A material of a standard is named by its designation under it, as the catalogue gives it.
                job.MaterialName = catalogue.Materials.FirstOrDefault(m => m.Id == update.MaterialId)?.Values.GetValueOrDefault(update.MaterialStandard ?? "");
                job.MaterialBrand = update.MaterialBrand;
                Touch(job, user);
                return true;
            }));
            router.Add("Job", "CopyJob", call => Locked(state, call, user => Copy(state, FindJob(state, user, call.Long(ArgumentNames.JobId)), user, user).Info.Id));
            router.Add("Job", "DeleteJob", call => Locked(state, call, user => DeleteJob(state, user, call.Long(ArgumentNames.JobId))));
            router.Add("Job", "DeleteJobs", call => Locked(state, call, user => call.Longs(ArgumentNames.JobIds).Select(id => DeleteJob(state, user, id)).ToList()));
            router.Add("Job", "SendJob", call => Locked(state, call, user =>
            {
                var job = FindJob(state, user, call.Long(ArgumentNames.JobId));
                return (call.Arg(ArgumentNames.EmailAddressesCsv) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(email =>
                {
                    // A copy goes to the registered user of that address (not back to the sender), confirmed as the client counts it delivered; an address of no user is "user not found", as the client sorts it into its invite list.
                    var receiver = state.FindByEmail(email);
                    if (receiver != null && receiver != user)
                        Copy(state, job, user, receiver).Info.ParentFolderId = 0;
                    return new SendJobResult
                    {
                        SendJobToEmailAddress = email, JobId = job.Info.Id,
                        JobOperationResult = receiver != null && receiver != user ? JobOperationResult.Confirmed : JobOperationResult.UserNotFoundError
                    };
                }).ToList();
            }));
            router.Add("Job", "ListJobsToolAssemblies", call => Locked(state, call, user =>
            {
                // The app's temporary job (the one a new assembly starts in) is listed as well.
                var job = state.Jobs.FirstOrDefault(j => j.Owner == user && j.IsTemp && !j.Purged && j.Info.Id == call.Long(ArgumentNames.JobId))
                          ?? FindJob(state, user, call.Long(ArgumentNames.JobId));
                return Assemblies(state, job).Select(a => ServerState.Copy(a.Info)).ToList();
            }));
            // A job's features (as the tool advisor adds them), each with the assemblies linked to it.
            router.Add("Job", "ListJobsFeatures", call => Locked(state, call, user =>
            {
                var job = FindJob(state, user, call.Long(ArgumentNames.JobId));
                return job.Features.OrderBy(f => f.Sequence).Select(f =>
                {
                    var copy = ServerState.Copy(f);
                    copy.ToolAssemblyInfos = Assemblies(state, job).Where(a => job.FeatureOfAssembly.TryGetValue(a.Info.Id, out var id) && id == f.JobFeatureId)
                        .Select(a => (IToolAssemblyInfo)ServerState.Copy(a.Info)).ToList();
                    return copy;
                }).ToList();
            }));
            router.Add("Job", "AddFeatureToJob", call => Locked(state, call, user =>
            {
                var job = FindJob(state, user, call.Long(ArgumentNames.JobId));
                var feature = new JobFeatureInfo
                {
                    JobFeatureId = state.NextId(), FeatureId = (int)call.Long(ArgumentNames.FeatureId), FeatureName = call.Arg(ArgumentNames.FeatureName),
                    FeatureParameters = call.Arg(ArgumentNames.FeatureParameters), FeatureValues = call.Arg(ArgumentNames.FeatureValues),
                    FeatureSequenceId = (int)call.Long(ArgumentNames.FeatureSequenceId), Sequence = (int)call.Long(ArgumentNames.Sequence),
                    UnitSystem = Enum.TryParse<Units>(call.Arg(ArgumentNames.FeatureUnits), out var units) ? units : Units.Metric,
                    IsActive = true, DateCreated = DateTime.UtcNow, DateModified = DateTime.UtcNow
                };
                job.Features.Add(feature);
                Touch(job.Info, user);
                return feature.JobFeatureId;
            }));
            router.Add("Job", "LinkToolAssembliesToJobFeature", call => Locked(state, call, user =>
            {
                var id = call.Long(ArgumentNames.JobFeatureId);
                var job = Jobs(state, user).FirstOrDefault(j => j.Features.Any(f => f.JobFeatureId == id))
                          ?? throw ServiceFault.Argument(ArgumentNames.JobFeatureId, "There is no feature " + id + " in your jobs.");
                foreach (var assemblyId in call.Longs(ArgumentNames.ToolAssemblyIdsInOrder))
                    job.FeatureOfAssembly[assemblyId] = id;
                return true;
            }));
            router.Add("Job", "UpdateJobFeature", call => Locked(state, call, user =>
            {
                var id = call.Long(ArgumentNames.JobFeatureId);
                var job = Jobs(state, user).FirstOrDefault(j => j.Features.Any(f => f.JobFeatureId == id))
                          ?? throw ServiceFault.Argument(ArgumentNames.JobFeatureId, "There is no feature " + id + " in your jobs.");
                var feature = job.Features.Single(f => f.JobFeatureId == id);
                if (string.IsNullOrWhiteSpace(call.Arg(ArgumentNames.FeatureName)))
                    throw ServiceFault.Argument(ArgumentNames.FeatureName, "A feature needs a name.");
                feature.FeatureName = call.Arg(ArgumentNames.FeatureName);
                feature.FeatureId = (int)call.Long(ArgumentNames.FeatureId);
                feature.FeatureSequenceId = (int)call.Long(ArgumentNames.FeatureSequenceId);
                if (call.Arg(ArgumentNames.FeatureParameters) != null)
                    (feature.FeatureParameters, feature.FeatureValues) = (call.Arg(ArgumentNames.FeatureParameters), call.Arg(ArgumentNames.FeatureValues));
                feature.DateModified = DateTime.UtcNow;
                Touch(job.Info, user);
                return true;
            }));
            router.Add("Job", "DeleteJobFeature", call => Locked(state, call, user => DeleteFeature(state, user, call.Long(ArgumentNames.JobFeatureId), call.Bool(ArgumentNames.DeleteToolAssemblies))));
            // The items of an assembly that take another on their workpiece side (a bore) and have none there.
            router.Add("Job", "GetToolItemsWithOpenWorkpieceSidePorts", call => Locked(state, call, user =>
            {
                var id = call.Long(ArgumentNames.ToolAssemblyId);
                var assembly = state.ToolAssemblies.FirstOrDefault(a => a.Info.Id == id && a.Owner == user)
                               ?? throw ServiceFault.Argument(ArgumentNames.ToolAssemblyId, "There is no tool assembly " + id + ".");
                return assembly.Items.Where(i => catalogue.Items.Any(e => e.Id == i.ObjectId && e.Values.ContainsKey("bore")) && assembly.Items.All(c => c.MsToolItemId != i.Id))
                    .Select(i => i.Id).ToList();
            }));
        }

        /// <summary>Runs the handler for the signed-in user with the state locked.</summary>
        /// <summary>The call's imageId: a file the user uploaded.</summary>
        public static int UploadedImage(ServerState state, UserAccount user, Call call)
        {
            var id = (int)call.Long(ArgumentNames.ImageId);
            return state.Files.TryGetValue(id, out var file) && file.Owner == user ? id
                : throw ServiceFault.Argument(ArgumentNames.ImageId, "You uploaded no file " + id + ".");
        }

        public static object Locked(ServerState state, Call call, Func<UserAccount, object> handler)
        {
            lock (state)
            {
                return handler(state.RequireUser(call));
            }
        }

        /// <summary>The user's jobs in the job list (not the app's temporary ones, not purged).</summary>
        private static IEnumerable<SavedJob> Jobs(ServerState state, UserAccount user)
        {
            return state.Jobs.Where(j => j.Owner == user && !j.IsTemp && !j.Purged);
        }

        internal static IEnumerable<SavedToolAssembly> Assemblies(ServerState state, SavedJob job)
        {
            return state.ToolAssemblies.Where(a => a.JobId == job.Info.Id && !a.IsTemp && !a.Purged);
        }

        private static JobInfo CreateJob(ServerState state, UserAccount user, Call call)
        {
            var job = new SavedJob
            {
                Owner = user,
                IsTemp = call.Bool(ArgumentNames.IsTemp),
                Info = new JobInfo
                {
                    Id = state.NextId(),
                    Number = call.Arg(ArgumentNames.Number),
                    Title = call.Arg(ArgumentNames.Title),
                    Description = call.Arg(ArgumentNames.Description),
                    MaterialGroup = call.Arg(ArgumentNames.MaterialGroup),
                    MaterialDescription = call.Arg(ArgumentNames.MaterialDescription),
                    ParentFolderId = (int)(long.TryParse(call.Arg(ArgumentNames.ParentFolderId), out var folder) ? folder : 0),
                    IsActive = true,
                    IsShared = false,
                    IsOwnedByCurrentUser = true,
                    CompatibilityVersion = MiviNor.Enumerations.Constants.Constants.ClientServerCompatibilityVersion,
                    SendJobMessages = new List<ISendJobMessage>(),
                    CreatedBy = user.Info.EmailAddress,
                    DateCreated = DateTime.UtcNow
                }
            };
            Touch(job.Info, user);
            state.Jobs.Add(job);
            return call.Bool(ArgumentNames.ReturnJobIdOnly) ? new JobInfo { Id = job.Info.Id } : ServerState.Copy(job.Info);
        }

        private static void Touch(JobInfo job, UserAccount user)
        {
            job.ModifiedBy = user.Info.EmailAddress;
            job.DateModified = DateTime.UtcNow;
        }

        /// <summary>The user's job of that id; an argument fault naming jobId when the user has none.</summary>
        public static SavedJob FindJob(ServerState state, UserAccount user, long jobId)
        {
            return Jobs(state, user).FirstOrDefault(j => j.Info.Id == jobId)
                   ?? throw ServiceFault.Argument(ArgumentNames.JobId, "The job " + jobId + " is not one of your jobs.");
        }

        /// <summary>A copy of the job, with copies of its features and assemblies (each linked to its feature's copy, with its saved feeds-and-speeds input), for the receiver; a copy the user keeps keeps the job's machine.</summary>
        public static SavedJob Copy(ServerState state, SavedJob job, UserAccount sender, UserAccount receiver)
        {
            var copy = new SavedJob { Owner = receiver, Info = ServerState.Copy(job.Info) };
            copy.Info.Id = state.NextId();
            copy.Info.CreatedBy = sender.Info.EmailAddress;
            copy.Info.DateCreated = DateTime.UtcNow;
            Touch(copy.Info, sender);
            copy.Features = job.Features.Select(ServerState.Copy).ToList();
            var featureCopies = new Dictionary<long, long>();
            foreach (var feature in copy.Features)
                featureCopies[feature.JobFeatureId] = feature.JobFeatureId = state.NextId();
            foreach (var assembly in Assemblies(state, job).ToList())
            {
                var assemblyCopy = new SavedToolAssembly { JobId = copy.Info.Id, Owner = receiver, Info = ServerState.Copy(assembly.Info), Items = assembly.Items.Select(ServerState.Copy).ToList(), Deltas = new Dictionary<long, decimal>(assembly.Deltas) };
                assemblyCopy.Info.Id = state.NextId();
                state.CopyFeedsAndSpeeds(assembly.Info.Id, assemblyCopy.Info.Id);
                if (job.FeatureOfAssembly.TryGetValue(assembly.Info.Id, out var featureId))
                    copy.FeatureOfAssembly[assemblyCopy.Info.Id] = featureCopies[featureId];
                state.ToolAssemblies.Add(assemblyCopy);
            }
            if (receiver == sender && sender.MachineOfJob.TryGetValue(job.Info.Id, out var machineId))
                sender.MachineOfJob[copy.Info.Id] = machineId;
            state.Jobs.Add(copy);
            return copy;
        }

        /// <summary>Removes the feature from its job, and the assemblies linked to it when asked.</summary>
        private static bool DeleteFeature(ServerState state, UserAccount user, long id, bool deleteToolAssemblies)
        {
            var job = Jobs(state, user).FirstOrDefault(j => j.Features.Any(f => f.JobFeatureId == id));
            if (job == null)
                return false;
            job.Features.RemoveAll(f => f.JobFeatureId == id);
            foreach (var assemblyId in job.FeatureOfAssembly.Where(l => l.Value == id).Select(l => l.Key).ToList())
            {
                job.FeatureOfAssembly.Remove(assemblyId);
                if (deleteToolAssemblies)
                    state.ToolAssemblies.RemoveAll(a => a.Info.Id == assemblyId);
            }
            Touch(job.Info, user);
            return true;
        }

        /// <summary>Removes the user's job with its assemblies and machine link.</summary>
        public static CollaborationServiceResult DeleteJob(ServerState state, UserAccount user, long jobId)
        {
            var job = Jobs(state, user).FirstOrDefault(j => j.Info.Id == jobId);
            if (job != null)
            {
                state.Jobs.Remove(job);
                state.ToolAssemblies.RemoveAll(a => a.JobId == jobId);
                user.MachineOfJob.Remove(jobId);
            }
            return new CollaborationServiceResult
            {
                JobId = jobId,
                CollaborationOperationResult = job != null ? CollaborationOperationResult.Success : CollaborationOperationResult.JobNotFound
            };
        }
    }

    /// <summary>Reads the query string's numbers, flags and 'a,b' lists as the client's QueryStringBuilder writes them.</summary>
    public static class QueryValues
    {
        public static long Long(this Call call, string name)
        {
            var text = call.Arg(name);
            long value;
            if (text == null || !long.TryParse(text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out value))
                throw ServiceFault.Argument(name, "The request carries no number " + name + ".");
            return value;
        }

        public static bool Bool(this Call call, string name)
        {
            return string.Equals(call.Arg(name), "True", StringComparison.OrdinalIgnoreCase);
        }

        public static List<long> Longs(this Call call, string name)
        {
            return (call.Arg(name) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList();
        }
    }
}
