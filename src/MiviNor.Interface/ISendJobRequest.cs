/*
 * Read-only request to email a job to a list of addresses, with a user message and a flag to
 * include the job thread.
 */
using System.Collections.Generic;
namespace MiviNor.Interface
{
    public interface ISendJobRequest
    {
        IJobInfoExtended JobInfo { get; }
        List<string> EmailAddressesList { get; }
        string EmailUserMessage { get; }
        bool IncludeJobThread { get; }
    }
}
