/*
 * Adds three things to the base view model: a read-only wait message, a settable busy flag and a
 * settable slot that holds the task running in the background.
 */
using System.Threading.Tasks;

namespace MiviNor._Stubs
{
    public interface IAsyncEnabledViewModel : IViewModelBase
    {
        string WaitMessage { get; }
        Task ExecuteAsyncTask { get; set; }
        bool IsBusy { get; set; }

    }
}
