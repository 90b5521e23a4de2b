// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// Report.svc — the signed-in user's server tasks (the job exports ExportJobService queues): listed, cancelled or dismissed;
// a job's report, as a plain PDF or Excel file (PlainFiles) of the job the stand-in holds.
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.Enumerations.User;

namespace MiviNorServer
{
    public static class ReportService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            // A queued task is worked off by the time the client asks about it.
            router.Add("Report", "GetUserTasks", call => JobService.Locked(state, call, user => user.Tasks.Where(t => t.TaskStatus != McTaskStatus.Dismissed).Select(t =>
            {
                if (t.TaskStatus == McTaskStatus.Queued)
                {
                    t.TaskStatus = McTaskStatus.Completed;
                    t.CompletedUtc = DateTime.UtcNow;
                }
                return ServerState.Copy(t);
            }).ToList()));
            router.Add("Report", "UpdateTask", call => JobService.Locked(state, call, user =>
            {
                var id = call.Long(ArgumentNames.TaskId);
                var task = user.Tasks.FirstOrDefault(t => t.TaskId == id) ?? throw ServiceFault.Argument(ArgumentNames.TaskId, "The task " + id + " is not one of yours.");
                if (call.Bool(ArgumentNames.Cancel) && task.TaskStatus == McTaskStatus.Queued)
                    task.TaskStatus = McTaskStatus.Cancelled;
                if (call.Bool(ArgumentNames.Dismiss))
                    task.TaskStatus = McTaskStatus.Dismissed;
                return ServerState.Copy(task);
            }));
            // The job's name and material, then a row for each item of each of its tool assemblies.
            router.Add("Report", "GenerateJobReport", call => JobService.Locked(state, call, user =>
            {
                var job = JobService.FindJob(state, user, call.Long(ArgumentNames.JobId));
                var rows = new List<string[]>
                {
                    new[] { job.Info.Title },
                    new[] { "Material", string.IsNullOrEmpty(job.Info.MaterialGroup) ? "None" : job.Info.MaterialGroup + " " + job.Info.MaterialDescription },
                    new[] { "Tool assembly", "Catalog number", "Description" }
                };
                rows.AddRange(JobService.Assemblies(state, job).SelectMany(a => a.Items.Select(i => new[] { a.Info.Title, i.ProductInfo.CatalogNumber, i.ProductInfo.Description })));
                return string.Equals(call.Arg(ArgumentNames.Format), "pdf", StringComparison.OrdinalIgnoreCase) ? PlainFiles.Pdf(rows) : PlainFiles.Xlsx(rows);
            }));
        }
    }
}
