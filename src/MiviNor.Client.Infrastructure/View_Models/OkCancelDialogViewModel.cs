using System;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.Client.Infrastructure.View_Models
{
    /// <summary>
    /// Base of the dialogs closed by OK or Cancel. The commands raise OkRequested and
    /// CancelRequested; the view closes the dialog, and CloseWithOk / CloseWithCancel complete
    /// ClosePopupWindowTaskCompletionSource with the answer.
    /// </summary>
    public abstract class OkCancelDialogViewModel : NotifyObject
    {
        private SimpleCommand _okCommand;
        private SimpleCommand _cancelCommand;

        public event EventHandler OkRequested;
        public event EventHandler CancelRequested;

        public TaskCompletionSource<bool> ClosePopupWindowTaskCompletionSource { get; private set; } = new TaskCompletionSource<bool>();

        public SimpleCommand OkCommand
        {
            get { return _okCommand ?? (_okCommand = new SimpleCommand(p => OkRequested?.Invoke(this, EventArgs.Empty), CanOk)); }
        }

        public SimpleCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new SimpleCommand(p => CancelRequested?.Invoke(this, EventArgs.Empty))); }
        }

        /// <summary>Whether OK may be pressed; every dialog allows it unless it says otherwise.</summary>
        public virtual bool CanOk(object param)
        {
            return true;
        }

        public void CloseWithOk()
        {
            ClosePopupWindowTaskCompletionSource.TrySetResult(true);
        }

        public void CloseWithCancel()
        {
            ClosePopupWindowTaskCompletionSource.TrySetResult(false);
        }
    }
}
