/*
 * Collects a folder name in a popup and creates the folder through the folder data provider.
 * ShowModal opens the dialog and then reads ClosePopupWindowTaskCompletionSource. OK runs
 * CreateFolder in the background, and a non-null folder completes that source with true. Cancel
 * completes it with false. A failed creation leaves the popup open and shows the error in
 * MobileError, and the next edit to the text clears that error and refreshes OK's enabled state.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Input;
using MiviNor._Partials;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.Provider;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// Popup asking for the name of a new folder. OK creates the folder on the server and closes
    /// the popup with true; Cancel closes it with false.
    /// </summary>
    public class NewFolderViewModel : AsyncEnabledViewModel, IPopupWithTextfieldAndErrorModel
    {
        private readonly IContext _context;
        private readonly FolderLocationType _location;
        /// <summary>
        /// The location and the parent id are passed unchanged to CreateFolder on the server.
        /// </summary>
        private readonly int _parentFolderId;
        private string _textField;
        private string _mobileError;
        private SimpleCommand _okCommand;
        private ICommand _cancelCommand;

        public NewFolderViewModel(IContext context, FolderLocationType location, int parentFolderId, string suggestedName)
        {
            _context = context;
            _location = location;
            _parentFolderId = parentFolderId;
            // The suggested name goes straight into the field, so construction raises no change
            // notifications.
            _textField = suggestedName;
        }

        public string Title => Resource.NewFolder;

        public string Label => Resource.Name;

        public string Hint => Resource.NewFolder;

        public string MobileError
        {
            get { return _mobileError; }
            private set { SetProperty(ref _mobileError, value, () => MobileError); }
        }

        public string TextField
        {
            get { return _textField; }
            set
            {
                SetProperty(ref _textField, value, () => TextField);
                // Clearing the error on each edit keeps an old failure message from staying next
                // to new text.
                MobileError = null;
                RaisePropertyChanged(() => OkButtonEnabled);
                // _okCommand stays null until OkCommand is first read, so the null check avoids
                // creating the command here just to notify it.
                _okCommand?.RaiseCanExecuteChanged();
            }
        }

        public string TextFieldPlaceholder { get; set; }

        public Func<List<string>> AutocompleteValues { get; set; }

        /// <summary>
        /// This is also the OK command's CanExecute, so null or whitespace-only text disables the
        /// button.
        /// </summary>
        public bool OkButtonEnabled => !string.IsNullOrWhiteSpace(TextField);

        public ICommand OkCommand => _okCommand ?? (_okCommand = new SimpleCommand(o => CreateFolder(), o => OkButtonEnabled));

        /// <summary>
        /// TrySetResult leaves an already completed source unchanged instead of throwing, for
        /// example after a successful create.
        /// </summary>
        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new SimpleCommand(o => ClosePopupWindowTaskCompletionSource.TrySetResult(false)));

        /// <summary>
        /// The folder the server created; null until OK succeeded.
        /// </summary>
        public IFolderInfo NewFolderInfo { get; private set; }

        /// <summary>
        /// Shows the popup and waits for it to close; true when a folder was created.
        /// </summary>
        public bool ShowModal()
        {
            // If the source was never completed when the dialog returns, IsCompleted is false and
            // ShowModal returns false without blocking on Result.
            _context.Get<IWindowPopupService>().ShowDialog(this);
            var closeTask = ClosePopupWindowTaskCompletionSource.Task;
            return closeTask.IsCompleted && closeTask.Result;
        }

        private void CreateFolder()
        {
            // The trimmed name is captured before the background call, so "  Reports " is sent as
            // "Reports" and later edits cannot change it.
            var name = TextField.Trim();
            ExecuteAsync(CancellationToken.None,
                () => _context.GetProvider<IFolderDataProvider>().CreateFolder(_location, name, _parentFolderId),
                (token, folderInfo) =>
                {
                    NewFolderInfo = folderInfo;
                    // A null folder keeps the popup open with the unknown-error text, so the user
                    // can try again.
                    if (folderInfo != null)
                        ClosePopupWindowTaskCompletionSource.TrySetResult(true);
                    else
                        MobileError = Resource.UnknownError;
                }, Resource.NewFolder, () => MobileError = Resource.UnknownError);
        }
    }
}
