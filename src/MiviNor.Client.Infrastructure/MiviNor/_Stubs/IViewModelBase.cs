using System.ComponentModel;
using System.Threading.Tasks;

namespace MiviNor._Stubs
{
    /// <summary>
    /// Base interface for all view models
    /// </summary>
    public interface IViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Completed when the popup closes, so callers can await the close.
        /// </summary>
        TaskCompletionSource<bool> ClosePopupWindowTaskCompletionSource { get; }
    }
}
