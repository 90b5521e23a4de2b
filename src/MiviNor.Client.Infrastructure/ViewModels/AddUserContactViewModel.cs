/*
 * Drives a popup that takes an e-mail address, checks it locally and asks the server to add it as
 * a contact of the current user. The outcome travels through ClosePopupWindowTaskCompletionSource:
 * OK sets it to true after a successful add, Cancel sets it to false, and ShowModal reads it once
 * the dialog call returns. Errors appear in MobileError, which is cleared whenever the text
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using MiviNor._Partials;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Helpers;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.Provider;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// Popup asking for the e-mail address of a new contact. OK adds the contact on the server
    /// and closes the popup with true; Cancel closes it with false.
    /// </summary>
    public class AddUserContactViewModel : AsyncEnabledViewModel, IPopupWithTextfieldAndErrorModel
    {
        private readonly IEnumerable<UserContactViewModel> _existingContacts;
        private readonly IContext _context;
        private string _textField;
        private string _mobileError;
        private SimpleCommand _okCommand;
        private ICommand _cancelCommand;

        public AddUserContactViewModel(string title, string label, IEnumerable<UserContactViewModel> existingContacts, IContext context)
        {
            Title = title;
            Label = label;
            // A null list counts as having no existing contacts, so the duplicate check in
            // AddContact always has a sequence to search.
            _existingContacts = existingContacts ?? new ObservableCollection<UserContactViewModel>();
            _context = context;
        }

        public string Title { get; }

        public string Label { get; }

        public string Hint => Resource.EnterAValidEmailAddress;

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
                // Any earlier error is cleared as soon as the user edits the address.
                MobileError = null;
                RaisePropertyChanged(() => OkButtonEnabled);
                // The command is created lazily and may not exist yet; once it does, its enabled
                // state is refreshed along with OkButtonEnabled.
                _okCommand?.RaiseCanExecuteChanged();
            }
        }

        public string TextFieldPlaceholder { get; set; }

        public Func<List<string>> AutocompleteValues { get; set; }

        public bool OkButtonEnabled => !string.IsNullOrWhiteSpace(TextField);

        public ICommand OkCommand => _okCommand ?? (_okCommand = new SimpleCommand(o => AddContact(), o => OkButtonEnabled));

        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new SimpleCommand(o => ClosePopupWindowTaskCompletionSource.TrySetResult(false)));

        /// <summary>
        /// Shows the popup and waits for it to close; true when a contact was added.
        /// </summary>
        public bool ShowModal()
        {
            _context.Get<IWindowPopupService>().ShowDialog(this);
            var closeTask = ClosePopupWindowTaskCompletionSource.Task;
            // If the source was never set by the time ShowDialog returns, this yields false rather
            // than waiting on Result.
            return closeTask.IsCompleted && closeTask.Result;
        }

        private void AddContact()
        {
            // Surrounding spaces are dropped before validation and before the address is sent to
            // the server.
            var email = TextField.Trim();
            if (!ValidationsHandler.IsValidEmail(email))
            {
                MobileError = Resource.InvalidEmailAddress;
                return;
            }

            if (_existingContacts.Any(c => string.Equals(c.EmailAddress, email, StringComparison.OrdinalIgnoreCase)))
            {
                MobileError = Resource.ContactIsAlreadyInUserContactList;
                return;
            }

            ExecuteAsync(System.Threading.CancellationToken.None,
                () => _context.GetProvider<IUserContactsProvider>().AddCurrentUserContact(email),
                (token, result) =>
                {
                    // Any result other than success keeps the popup open. A duplicate reported by
                    // the server gets the same message as the local check, and every other failure
                    // is shown as an invalid address.
                    if (result.UserOperationResult == UserOperationResult.Success)
                        ClosePopupWindowTaskCompletionSource.TrySetResult(true);
                    else
                        MobileError = result.UserOperationResult == UserOperationResult.DuplicateEmailAddress ? Resource.ContactIsAlreadyInUserContactList : Resource.InvalidEmailAddress;
                }, Resource.AddContact);
        }
    }
}
