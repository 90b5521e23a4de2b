// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// Job.svc — the signed-in user's jobs (create, list, read, update, copy, delete, send), kept in ServerState.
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
                JobInfos = user.Jobs.Select(j => (IJobInfo)ServerState.Copy(j)).ToList(),
                FolderInfos = user.JobFolders.Select(f => (MiviNor.DataContractsInterface.FolderOrganization.IFolderInfo)ServerState.Copy(f)).ToList(),
                PrivateLabelViolatingJobIds = new List<long>()
            }));
            router.Add("Job", "GetJobInfo", call => Locked(state, call, user => ServerState.Copy(FindJob(user, call, call.Long(ArgumentNames.JobId)))));
            router.Add("Job", "UpdateJobExt", call => Locked(state, call, user =>
            {
                var update = call.Read<UpdateJobContext>();
                var job = FindJob(user, call, update.JobId);
                job.Number = update.Number;
                job.Title = update.Title ?? job.Title;
                job.Description = update.Description;
                job.MaterialGroup = update.MaterialGroup;
                job.MaterialDescription = update.MaterialDescription;
                job.MaterialId = update.MaterialId;
                job.MaterialStandard = update.MaterialStandard;
                job.MaterialBrand = update.MaterialBrand;
                Touch(job, user);
                return true;
            }));
            router.Add("Job", "CopyJob", call => Locked(state, call, user =>
            {
                var copy = ServerState.Copy(FindJob(user, call, call.Long(ArgumentNames.JobId)));
                copy.Id = state.NextId();
                copy.DateCreated = DateTime.UtcNow;
                Touch(copy, user);
                user.Jobs.Add(copy);
                return copy.Id;
            }));
            router.Add("Job", "DeleteJob", call => Locked(state, call, user => DeleteJob(user, call.Long(ArgumentNames.JobId))));
            router.Add("Job", "DeleteJobs", call => Locked(state, call, user => call.Longs(ArgumentNames.JobIds).Select(id => DeleteJob(user, id)).ToList()));
            router.Add("Job", "SendJob", call => Locked(state, call, user =>
            {
                var job = FindJob(user, call, call.Long(ArgumentNames.JobId));
                return call.Text(ArgumentNames.EmailAddressesCsv).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                    .Select(email => SendJob(state, job, user, email)).ToList();
            }));
            // This server keeps no tool assemblies or features in jobs: a job's lists are empty.
            router.Add("Job", "ListJobsToolAssemblies", call => Locked(state, call, user =>
            {
                FindJob(user, call, call.Long(ArgumentNames.JobId));
                return new List<ToolAssemblyInfo>();
            }));
            router.Add("Job", "ListJobsFeatures", call => Locked(state, call, user =>
            {
                FindJob(user, call, call.Long(ArgumentNames.JobId));
                return new List<JobFeatureInfo>();
            }));
        }

        /// <summary>Runs the handler for the signed-in user with the state locked.</summary>
        public static object Locked(ServerState state, Call call, Func<UserAccount, object> handler)
        {
            lock (state)
            {
                return handler(state.RequireUser(call));
            }
        }

        private static JobInfo CreateJob(ServerState state, UserAccount user, Call call)
        {
            var job = new JobInfo
            {
                Id = state.NextId(),
                Number = call.Text(ArgumentNames.Number),
                Title = call.Text(ArgumentNames.Title),
                Description = call.Text(ArgumentNames.Description),
                MaterialGroup = call.Text(ArgumentNames.MaterialGroup),
                MaterialDescription = call.Text(ArgumentNames.MaterialDescription),
                ParentFolderId = (int)call.Long(ArgumentNames.ParentFolderId),
                IsActive = !call.Bool(ArgumentNames.IsTemp),
                IsShared = false,
                IsOwnedByCurrentUser = true,
                CompatibilityVersion = MiviNor.Enumerations.Constants.Constants.ClientServerCompatibilityVersion,
                SendJobMessages = new List<ISendJobMessage>(),
                CreatedBy = user.Info.EmailAddress,
                DateCreated = DateTime.UtcNow
            };
            Touch(job, user);
            user.Jobs.Add(job);
            return call.Bool(ArgumentNames.ReturnJobIdOnly) ? new JobInfo { Id = job.Id } : ServerState.Copy(job);
        }

        private static void Touch(JobInfo job, UserAccount user)
        {
            job.ModifiedBy = user.Info.EmailAddress;
            job.DateModified = DateTime.UtcNow;
        }

        /// <summary>The user's job of that id; an argument fault naming jobId when the user has none.</summary>
        public static JobInfo FindJob(UserAccount user, Call call, long jobId)
        {
            return user.Jobs.FirstOrDefault(j => j.Id == jobId)
                   ?? throw ServiceFault.Argument(ArgumentNames.JobId, "The job " + jobId + " is not one of your jobs.");
        }

        public static CollaborationServiceResult DeleteJob(UserAccount user, long jobId)
        {
            bool removed = user.Jobs.RemoveAll(j => j.Id == jobId) > 0;
            user.MachineOfJob.Remove(jobId);
            return new CollaborationServiceResult
            {
                JobId = jobId,
                CollaborationOperationResult = removed ? CollaborationOperationResult.Success : CollaborationOperationResult.JobNotFound
            };
        }

        /// <summary>A copy of the job goes to the registered user of that address (not to the sender).</summary>
        private static SendJobResult SendJob(ServerState state, JobInfo job, UserAccount sender, string email)
        {
            var result = new SendJobResult { SendJobToEmailAddress = email, JobId = job.Id };
            var receiver = state.FindByEmail(email);
            if (receiver == null || receiver == sender)
            {
                result.JobOperationResult = JobOperationResult.UserNotFound;
                return result;
            }
            var copy = ServerState.Copy(job);
            copy.Id = state.NextId();
            copy.ParentFolderId = 0;
            copy.CreatedBy = sender.Info.EmailAddress;
            receiver.Jobs.Add(copy);
            result.JobOperationResult = JobOperationResult.Success;
            return result;
        }
    }

    /// <summary>Reads the query string values as the client's QueryStringBuilder writes them ('quoted' text, bare numbers, 'a,b' lists).</summary>
    public static class QueryValues
    {
        public static string Text(this Call call, string name)
        {
            var value = call.Query[name];
            if (value == null)
                return null;
            if (value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\'')
                value = value.Substring(1, value.Length - 2).Replace("''", "'");
            return value;
        }

        public static long Long(this Call call, string name)
        {
            var text = call.Text(name);
            long value;
            if (text == null || !long.TryParse(text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out value))
                throw ServiceFault.Argument(name, "The request carries no number " + name + ".");
            return value;
        }

        public static bool Bool(this Call call, string name)
        {
            return string.Equals(call.Text(name), "True", StringComparison.OrdinalIgnoreCase);
        }

        public static List<long> Longs(this Call call, string name)
        {
            return (call.Text(name) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList();
        }
    }
}
