using MiviNor.Client.Infrastructure.Services;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Dialogs
{
    /// <summary>
    /// Asks the user for a new name. The dialog edits NewName and ends with Ok or Cancel; the
    /// popup's close task then holds true for Ok.
    /// </summary>
    public class RenameViewModel : AsyncEnabledViewModel
    {
        private string _newName;

        public RenameViewModel(string title, string label, string name)
        {
            Title = title;
            Label = label;
            _newName = name;
        }

        public string Title { get; }

        public string Label { get; }

        public string NewName
        {
            get { return _newName; }
            set { SetProperty(ref _newName, value, nameof(NewName)); }
        }

        public void Ok()
        {
            ClosePopupWindowTaskCompletionSource.TrySetResult(true);
        }

        public void Cancel()
        {
            ClosePopupWindowTaskCompletionSource.TrySetResult(false);
        }

        /// <summary>
        /// Shows the dialog and waits for it to close; true when a non-blank name other than the
        /// first one was confirmed.
        /// </summary>
        public bool ShowModal(IContext context)
        {
            var originalName = _newName;
            context.Get<IWindowPopupService>().ShowDialog(this);
            var closeTask = ClosePopupWindowTaskCompletionSource.Task;
            return closeTask.IsCompleted && closeTask.Result && !string.IsNullOrWhiteSpace(NewName) && NewName != originalName;
        }
    }
}
