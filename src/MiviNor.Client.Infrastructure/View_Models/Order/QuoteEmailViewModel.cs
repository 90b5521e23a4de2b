/*
 * A dialog view model that collects an email address for a quote, checks it on every change and
 * offers the user's contacts as a filterable list. The constructor sets the title and starting
 * address, then starts a background task that loads the contacts into ContactsSource while
 * IsOverlayVisible is true. The Email setter recomputes IsEmailInvalid through
 * ValidateConfirmationEmail. CanOk uses the same check, so it returns true only for a non-empty
 * address that passes IsValidEmail.
 */
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    public class QuoteEmailViewModel : OkCancelDialogViewModel
    {
        private string _email;
        private bool _isEmailInvalid;
        private bool _isOverlayVisible;
        private List<string> _contactsSource;

        public string Email
        {
            get { return _email; }
            set
            {
                if (_email == value)
                {
                    return;
                }

                _email = value;

                // The field is assigned first because ValidateConfirmationEmail reads the Email
                // property, not the incoming value.
                IsEmailInvalid = !ValidateConfirmationEmail();

                RaisePropertyChanged(() => Email);
            }
        }


        public bool IsEmailInvalid
        {
            get { return _isEmailInvalid; }
            set
            {
                if (_isEmailInvalid == value)
                {
                    return;
                }

                _isEmailInvalid = value;
                RaisePropertyChanged(() => IsEmailInvalid);
            }
        }

        public string Title { get; private set; }

        public string QuoteMessage
        {
            get { return Resource.PleaseEnterQuoteEmailMessage; }
        }

        public QuoteEmailViewModel(string email)
        {
            Title = Resource.EnterAnEmailAddress;
            // Writing the field skips the setter, so IsEmailInvalid stays false for the starting
            // address even if that address would fail the check.
            _email = email;


            GetUserContactsAsync();
        }

        public override bool CanOk(object param)
        {
           return  ValidateConfirmationEmail();
        }

        public List<string> ContactsSource
        {
            get { return _contactsSource; }
            set { SetProperty(ref _contactsSource, value, () => ContactsSource); }
        }

        public Func<object, string, bool> FilterCriteria
        {
            get
            {
                return
                    ((obj, searchText) =>
                    {
                        var customerContactFirstName = obj as string;
                      
                        return customerContactFirstName.ContainsIgnoreCaseOpt<char>(searchText);
                    });
            }
        }

        public bool IsOverlayVisible
        {
            get
            {
                return _isOverlayVisible;
            }

            set
            {
                SetProperty(ref _isOverlayVisible, value, () => IsOverlayVisible);
            }
        }

        #region private Methods

        private bool ValidateConfirmationEmail()
        {

            // A null or empty address returns false here without changing IsEmailInvalid; the
            // Email setter then sets the flag to true itself.
            if (string.IsNullOrEmpty(Email))
                return false;

            var isValid = false;

            // Only the failing case sets the flag here; the caller's assignment also clears it
            // when the address is valid.
            if (!Email.IsValidEmail())
                IsEmailInvalid = true;
            else
            {
                isValid = true;
            }

            return isValid;
        }

      
      
        private void GetUserContactsAsync()
        {
            var scheduler = TaskScheduler.Default;
            // The task is created unstarted so the continuation and exception handling are
            // attached before it runs on the default scheduler.
            var task = new Task(() =>
            {
                IsOverlayVisible = true;

                ContactsSource = ApplicationObjectsProvider.Instance.Get<ISession>().Info.User.DataProvider
                    .UserContactsProvider.UserContactsAll;
            });
            // With no continuation options this runs whether the task finishes or faults, so the
            // overlay is hidden in both cases.
            task.ContinueWith(
                (task1) =>
                {
                    IsOverlayVisible = false;
                });
            task.LogExceptions(() => { IsOverlayVisible = false; });
            task.Start(scheduler);

        }
        #endregion
    }
}
