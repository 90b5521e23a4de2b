/*
 * Lists the current user's contacts and lets the user add or delete them. Each operation passes
 * the base ExecuteAsync a new cancellation token, a function returning whether the list changed, a
 * completion callback and a progress message. The add and delete callbacks rebuild ContactsSource
 * from the provider's UserContacts only when that result is true, while the reload callback
 * rebuilds it unconditionally. Enter clears the shown list and starts that reload.
 */
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Interface;
using MiviNor.Interface.Provider;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    public class UserContactListViewModel : AsyncEnabledViewModel, IViewEnterOrLeave
    {
        private readonly IContext _context;
        private ICommand _addContactCommand;
        private ICommand _deleteContactCommand;
        private ObservableCollection<UserContactViewModel> _contactsSource;
        /// <summary>
        /// Replaced by each operation; nothing in this class cancels it.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        public UserContactListViewModel(IContext context)
        {
            _context = context;
        }

        public ObservableCollection<UserContactViewModel> ContactsSource
        {
            get { return _contactsSource; }
            set { SetProperty(ref _contactsSource, value, () => ContactsSource); }
        }

        public ICommand AddContactCommand
        {
            get { return _addContactCommand ?? (_addContactCommand = new SimpleCommand(AddContact)); }
        }

        public ICommand DeleteContactCommand
        {
            get { return _deleteContactCommand ?? (_deleteContactCommand = new SimpleCommand(DeleteContact)); }
        }

        public void Enter(object obj)
        {
            // Stale entries disappear while the reload runs; the collection is null before the
            // first load.
            _contactsSource?.Clear();
            RefreshContactsSourceAsync();
        }

        /// <summary>
        /// Leaving the view does not cancel a running operation.
        /// </summary>
        public void Leave()
        {

        }

        private void DeleteContact(object obj)
        {
            var contactToRemove = obj as UserContactViewModel;
            // A parameter that is not a UserContactViewModel is ignored.
            if (contactToRemove == null)
                return;

            // Nothing is deleted unless the user confirms the prompt naming the contact's address.
            if (!MessageHelper.ConfirmUserRequest(string.Format(Resource.AreYouSureContactDelete, contactToRemove.EmailAddress), Resource.Warning))
                return;
            var contactProvider = _context.GetProvider<IUserContactsProvider>();
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token, () =>
            {
                var result = _context.GetProvider<IUserContactsProvider>().DeleteCurrentUserContact(contactToRemove.ContactId);
                // A failed delete returns false, so the callback leaves the list unchanged and no
                // error is shown here.
                if (result.UserOperationResult != Enumerations.Constants.UserOperationResult.Success)
                    return false;
                // The provider's cache is refreshed before the callback rebuilds ContactsSource
                // from it.
                contactProvider.RefreshCurrentUserContacts();
                return true;
            }, 
            (tok, res) =>
            {
                if (res)
                {
                    RefreshContactsSource();
                }
            }, Resource.DeletingContact);

        }

        private void AddContact(object obj)
        {
            var provider = _context.GetProvider<IUserContactsProvider>();
            // Limit of 50: with 50 contacts already stored, the warning shows and no dialog opens.
            if (provider.UserContacts.Count >= 50)
            {
                MessageHelper.ShowWarning(Resource.UserContactsExceedLimitMessage, Resource.Warning);
                return;
            }
            _cancellationTokenSource = new CancellationTokenSource();
            var dispatcherCtx = _context.Get<IDispatcherContext>();
            ExecuteAsync(_cancellationTokenSource.Token, () =>
            {
                var contactViewModel = new AddUserContactViewModel(Resource.AddNewContact, Resource.NewContactEmailAddress, ContactsSource, _context);

                var needRefreshContacts = false;

                // ShowModal is dispatched through the dispatcher context; needRefreshContacts is
                // read right after Invoke returns and is true when ShowModal returned true.
                dispatcherCtx.Invoke(false, () => { needRefreshContacts = contactViewModel.ShowModal(); });

                if (needRefreshContacts)
                {
                    provider.RefreshCurrentUserContacts();
                }

                return needRefreshContacts;
            },
                (tok, res) =>
                {
                    if (res)
                    {
                        RefreshContactsSource();
                    }
                }, Resource.LoadingData);
        }

        private void RefreshContactsSourceAsync()
        { 
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token, () =>
                             {
                                 _context.GetProvider<IUserContactsProvider>().RefreshCurrentUserContacts();
                                 return true;
                             },
                         (tok, res) => RefreshContactsSource(), Resource.LoadingUserContactList);
        }

        private void RefreshContactsSource()
        {
            // A new collection replaces the old one whole, each contact becoming a
            // UserContactViewModel with its id and address.
            ContactsSource =
                new ObservableCollection<UserContactViewModel>(_context.GetProvider<IUserContactsProvider>().UserContacts.SelectOpt(c => new UserContactViewModel(c.ContactId, c.EmailAddress)));
        }
    }
}
