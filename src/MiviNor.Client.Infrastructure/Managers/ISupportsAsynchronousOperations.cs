/*
 * Lets a component hold a TaskScheduler together with a read-write busy flag and wait message.
 */
using System.Threading.Tasks;

namespace MiviNor.Client.Infrastructure.Managers
{
    public interface ISupportsAsynchronousOperations
    {
        TaskScheduler TaskScheduler { get; set; }

        bool IsBusy { get; set; }

        string WaitMessage { get; set; }
    }
}
