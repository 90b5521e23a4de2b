/*
 * Holds the job as a Task; once it completes, ScreenSwitchManager makes its result the user's
 * current job.
 */
using MiviNor.Interface;
using System.Threading.Tasks;

namespace MiviNor.MobilePresenters
{
    public class EditJobScreenArguments : IScreenArguments
    {
        public Task<IJob> Job { get; set; }

        public EditJobScreenArguments(Task<IJob> job)
        {
            Job = job;
        }
    }
}
