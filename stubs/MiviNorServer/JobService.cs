// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// Job.svc — the signed-in user's jobs (create, list, read, update, copy, delete, send, made from what Send copy to sends) and the lists of a job's
// assemblies (deleted, reordered) and features (added, linked to assemblies, renamed, copied, deleted), kept in ServerState (the assemblies themselves: ToolAssemblyService).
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
                return Send(state, user, (call.Arg(ArgumentNames.EmailAddressesCsv) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries),
                    job.Info.Id, receiver => Copy(state, job, user, receiver));
            }));
            // Send copy to (a job's assembly rows and tool rows, an assembly page, the product table's rows): a new job for each receiver.
            router.Add("Job", "CreateAndSendJob", call => CreateAndSend(state, catalogue, call));
            router.Add("Job", "ListJobsToolAssemblies", call => Locked(state, call, user =>
            {
                var job = FindJobOrTemp(state, user, call.Long(ArgumentNames.JobId));
                return Assemblies(state, job).Select(a => ServerState.Copy(a.Info)).ToList();
            }));
            // The Tools tab's Delete: the assemblies are kept purged, as PurgeToolAssembly keeps one.
            router.Add("Job", "DeleteToolAssemblies", call => Locked(state, call, user => call.Longs(ArgumentNames.ToolAssembliesIds).Select(id =>
            {
                var assembly = state.ToolAssemblies.FirstOrDefault(a => a.Info.Id == id && a.Owner == user && a.Library == null && !a.Purged);
                if (assembly != null)
                    assembly.Purged = true;
                return Deleted(id, assembly != null);
            }).ToList()));
            // The Tools tab's Up, Down and drag: the assemblies take the places of the state's list that they held, in the order given, which ListJobsToolAssemblies follows.
            router.Add("Job", "ReorderToolAssemblies", call => Locked(state, call, user =>
            {
                var ordered = call.Longs(ArgumentNames.ToolAssemblyIdsInOrder).Select(id => state.ToolAssemblies.FirstOrDefault(a => a.Info.Id == id && a.Owner == user && a.Library == null))
                    .Where(a => a != null).ToList();
                var places = ordered.Select(a => state.ToolAssemblies.IndexOf(a)).OrderBy(i => i).ToList();
                for (var i = 0; i < ordered.Count; i++)
                    state.ToolAssemblies[places[i]] = ordered[i];
                return true;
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
            router.Add("Job", "DeleteJobFeatures", call => Locked(state, call, user => call.Longs(ArgumentNames.JobFeatureIds)
                .Select(id => Deleted(id, DeleteFeature(state, user, id, call.Bool(ArgumentNames.DeleteToolAssemblies)))).ToList()));
            // The Features tab's Copy: a copy of each feature in the job given, with copies of its assemblies linked to it; the copies' ids.
            router.Add("Job", "CopyJobFeatures", call => Locked(state, call, user =>
            {
                var target = FindJob(state, user, call.Long(ArgumentNames.CopyToJobId));
                return call.Longs(ArgumentNames.CopyFromJobFeatureIds).Select(id =>
                {
                    var job = Jobs(state, user).FirstOrDefault(j => j.Features.Any(f => f.JobFeatureId == id))
                              ?? throw ServiceFault.Argument(ArgumentNames.CopyFromJobFeatureIds, "There is no feature " + id + " in your jobs.");
                    var copy = ServerState.Copy(job.Features.Single(f => f.JobFeatureId == id));
                    copy.JobFeatureId = state.NextId();
                    target.Features.Add(copy);
                    foreach (var assembly in Assemblies(state, job).Where(a => job.FeatureOfAssembly.TryGetValue(a.Info.Id, out var linked) && linked == id).ToList())
                        target.FeatureOfAssembly[ToolLibraryService.Copy(state, assembly, user, target.Info.Id, null).Info.Id] = copy.JobFeatureId;
                    Touch(target.Info, user);
                    return copy.JobFeatureId;
                }).ToList();
            }));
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
            var job = NewJob(state, user, user, call.Arg(ArgumentNames.Title));
            job.IsTemp = call.Bool(ArgumentNames.IsTemp);
            job.Info.Number = call.Arg(ArgumentNames.Number);
            job.Info.Description = call.Arg(ArgumentNames.Description);
            job.Info.MaterialGroup = call.Arg(ArgumentNames.MaterialGroup);
            job.Info.MaterialDescription = call.Arg(ArgumentNames.MaterialDescription);
            job.Info.ParentFolderId = (int)(long.TryParse(call.Arg(ArgumentNames.ParentFolderId), out var folder) ? folder : 0);
            return call.Bool(ArgumentNames.ReturnJobIdOnly) ? new JobInfo { Id = job.Info.Id } : ServerState.Copy(job.Info);
        }

        /// <summary>A new job of the owner's, made by the creator (the owner, or the sender of what it holds).</summary>
        private static SavedJob NewJob(ServerState state, UserAccount owner, UserAccount creator, string title)
        {
            var job = new SavedJob
            {
                Owner = owner,
                Info = new JobInfo
                {
                    Id = state.NextId(),
                    Title = title,
                    IsActive = true,
                    IsShared = false,
                    IsOwnedByCurrentUser = true,
                    CompatibilityVersion = MiviNor.Enumerations.Constants.Constants.ClientServerCompatibilityVersion,
                    SendJobMessages = new List<ISendJobMessage>(),
                    CreatedBy = creator.Info.EmailAddress,
                    DateCreated = DateTime.UtcNow
                }
            };
            Touch(job.Info, creator);
            state.Jobs.Add(job);
            return job;
        }

        /// <summary>
        /// A job for each receiver, named after what it holds: copies of the sender's assemblies that the request names, and a tool
        /// for each item it names (an item of the sender's assemblies, or a catalogue item: My tools' items, the product table's rows).
        /// </summary>
        public static List<SendJobResult> CreateAndSend(ServerState state, Catalogue catalogue, Call call)
        {
            var request = call.Read<CreateAndSendJobContext>();
            lock (state)
            {
                var user = state.RequireUser(call);
                var owned = state.ToolAssemblies.Where(a => a.Owner == user && !a.Purged).ToList();
                var assemblies = (request.ToolAssemblyIds ?? new List<long>()).Select(id => owned.FirstOrDefault(a => a.Info.Id == id)
                    ?? throw ServiceFault.Argument("ToolAssemblyIds", "There is no tool assembly " + id + ".")).ToList();
                // Item ids that are no item of the sender's assemblies (the product table sends its rows' catalogue ids) go by their contexts.
                var entries = (request.ToolItemIds ?? new List<long>()).Select(id => owned.SelectMany(a => a.Items).FirstOrDefault(i => i.Id == id)?.ObjectId).OfType<long>()
                    .Concat((request.ClientAddToolItemContexts ?? new List<ClientAddToolItemContext>()).Select(c => c.ObjectId))
                    .Select(id => catalogue.Items.FirstOrDefault(e => e.Id == id) ?? throw ServiceFault.Argument("ObjectId", "There is no catalogue item " + id + ".")).ToList();
                var title = string.Join(", ", assemblies.Select(a => a.Info.Title).Concat(entries.Select(e => e.Name)).Where(t => !string.IsNullOrEmpty(t)));
                return Send(state, user, request.EmailAddresses ?? new List<string>(), 0, receiver =>
                {
                    var job = NewJob(state, receiver, user, title);
                    assemblies.ForEach(a => ToolLibraryService.Copy(state, a, receiver, job.Info.Id, null));
                    entries.ForEach(e => ToolLibraryService.NewTool(state, receiver, job.Info.Id, null, e));
                    return job;
                });
            }
        }

        /// <summary>
        /// For each address, a job made for the registered user of it (not the sender), confirmed as the client counts it
        /// delivered; an address of no user is "user not found", as the client sorts it into its invite list.
        /// </summary>
        private static List<SendJobResult> Send(ServerState state, UserAccount user, IEnumerable<string> emails, long jobId, Func<UserAccount, SavedJob> makeFor)
        {
            return emails.Select(email =>
            {
                var receiver = state.FindByEmail(email);
                var sent = receiver != null && receiver != user ? makeFor(receiver) : null;
                if (sent != null)
                    sent.Info.ParentFolderId = 0;
                return new SendJobResult
                {
                    SendJobToEmailAddress = email, JobId = sent?.Info.Id ?? jobId,
                    JobOperationResult = sent != null ? JobOperationResult.Confirmed : JobOperationResult.UserNotFoundError
                };
            }).ToList();
        }

        private static DeleteOperationResult Deleted(long id, bool done) =>
            new DeleteOperationResult { Id = id, OperationResultEnum = done ? DeleteOperationResultEnum.Success : DeleteOperationResultEnum.Failed };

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

        /// <summary>The user's job of that id, or the app's temporary job of that id (the one a new assembly starts in, which the app takes as its current job).</summary>
        public static SavedJob FindJobOrTemp(ServerState state, UserAccount user, long jobId)
        {
            return state.Jobs.FirstOrDefault(j => j.Owner == user && j.IsTemp && !j.Purged && j.Info.Id == jobId) ?? FindJob(state, user, jobId);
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
