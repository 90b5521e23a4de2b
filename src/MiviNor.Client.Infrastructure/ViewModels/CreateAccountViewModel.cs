using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.Helpers;
using MiviNor.DataContracts.User;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// View model for the account form. It is itself the credentials handed to
    /// RequestCreateNewAccount. Given the info of a signed-in user, the form is filled with it and
    /// only asks the user to confirm the details; nothing is registered then.
    /// </summary>
    [Export]
    public class CreateAccountViewModel : ViewModel<ICreateAccountWindowView>, IDataErrorInfo, ICredentials
    {
        #region Fields

        public Action<ICredentials> RequestCreateNewAccount;
        private readonly IActivity _activity;
        private readonly IDispatcherContext _dispatcherContext;
        private readonly IUserInfo _userInfo;
        private SimpleCommand _registerAccountCommand;
        private ICommand _signInCommand;
        private ICommand _closedCommand;
        private string _userName;
        private string _retypedUserName;
        private string _password;
        private string _retypedPassword;
        private string _firstName;
        private string _lastName;
        private ICountryInfo _selectedCountry;
        private IStateRegionInfo _selectedState;
        private IIndustryInfo _selectedIndustry;
        private string _errorMessage;
        private bool _isOverlayVisible;

        #endregion

        /// <summary>
        /// The profile options (industries, countries, states) come from an earlier form when
        /// given; otherwise they are fetched in the background through getUserProfileOptions.
        /// </summary>
        [ImportingConstructor]
        public CreateAccountViewModel(ICreateAccountWindowView view, bool allowsSignIn, IUserProfileOptions userProfileOptions,
                                      Func<IUserProfileOptions> getUserProfileOptions, IUserInfo userInfo = null)
            : base(view)
        {
            _activity = ApplicationObjectsProvider.Instance.Get<IActivity>();
            _dispatcherContext = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();
            AllowsSignIn = allowsSignIn;
            _userInfo = userInfo;
            IsDialogClosedManually = true;
            if (userInfo != null)
            {
                FirstName = userInfo.FirstName;
                LastName = userInfo.LastName;
                UserName = RetypedUserName = userInfo.EmailAddress;
                CompanyName = userInfo.CompanyName;
                JobTitle = userInfo.JobTitle;
                OptInToEmailMarketing = userInfo.OptInToEmailMarketing;
                StreetAddress = userInfo.PrimaryAddress?.StreetAddress;
                City = userInfo.PrimaryAddress?.City;
                Zip = userInfo.PrimaryAddress?.Zip;
                PhoneNumber = userInfo.PrimaryAddress?.PhoneNumber;
                FaxNumber = userInfo.PrimaryAddress?.FaxNumber;
            }

            LoadingTask = Task.Run(() =>
            {
                try
                {
                    UserProfileOptions = userProfileOptions ?? getUserProfileOptions();
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                    return;
                }

                RaisePropertyChanged(nameof(Industries));
                RaisePropertyChanged(nameof(Countries));
                // The user's own choices are found again among the fetched options by id.
                SelectedIndustry = Industries?.FirstOrDefault(x => x.Id == userInfo?.Industry?.Id);
                SelectedCountry = Countries?.FirstOrDefault(x => x.Id == userInfo?.PrimaryAddress?.Country?.Id);
                SelectedState = States?.FirstOrDefault(x => x.Id == userInfo?.PrimaryAddress?.StateRegion?.Id);
            });
        }

        #region Properties

        public IUserProfileOptions UserProfileOptions { get; private set; }

        public bool AllowsSignIn { get; }

        /// <summary>Set once the server has accepted the new account or the confirmed details.</summary>
        public bool IsRegistrationSuccessful { get; private set; }

        /// <summary>The registered user, who is offered the sign-in dialog afterwards.</summary>
        public IUser NewUser { get; set; }

        public bool IsDialogClosedManually { get; set; }

        /// <summary>Confirming a signed-in user's details, or creating an account.</summary>
        public string Caption => IsRegistering ? Resource.CreateANewAccount : Resource.Confirm;

        public string ButtonCaption => IsRegistering ? Resource.CreateAnAccountForFree : Resource.Confirm;

        public List<IIndustryInfo> Industries => UserProfileOptions?.Industries;

        public List<ICountryInfo> Countries => UserProfileOptions?.Countries;

        /// <summary>The states of the selected country only.</summary>
        public List<IStateRegionInfo> States => UserProfileOptions?.States?.Where(x => x.CountryId == SelectedCountry?.Id).ToList();

        public SimpleCommand RegisterAccountCommand
        {
            get { return _registerAccountCommand ?? (_registerAccountCommand = new SimpleCommand(RegisterAccountAction, CanRegister)); }
        }

        public ICommand SignInCommand
        {
            get { return _signInCommand ?? (_signInCommand = new SimpleCommand(o => { Close(); _activity.UserAccountActions.SignIn(true); })); }
        }

        /// <summary>
        /// Run by the view when the window has closed. Closing the form by hand goes back to
        /// sign-in when the form was opened from there.
        /// </summary>
        public ICommand ClosedCommand
        {
            get
            {
                return _closedCommand ?? (_closedCommand = new SimpleCommand(o =>
                {
                    if (IsDialogClosedManually && AllowsSignIn)
                        _activity.UserAccountActions.SignIn(true);
                }));
            }
        }

        public string UserName
        {
            get { return _userName; }
            set { SetAndRevalidate(ref _userName, value, nameof(UserName)); }
        }

        public string RetypedUserName
        {
            get { return _retypedUserName; }
            set { SetAndRevalidate(ref _retypedUserName, value, nameof(RetypedUserName)); }
        }

        public string Password
        {
            get { return _password; }
            set { SetAndRevalidate(ref _password, value, nameof(Password)); }
        }

        public string RetypedPassword
        {
            get { return _retypedPassword; }
            set { SetAndRevalidate(ref _retypedPassword, value, nameof(RetypedPassword)); }
        }

        public string FirstName
        {
            get { return _firstName; }
            set { SetAndRevalidate(ref _firstName, value, nameof(FirstName)); }
        }

        public string LastName
        {
            get { return _lastName; }
            set { SetAndRevalidate(ref _lastName, value, nameof(LastName)); }
        }

        public string CompanyName { get; set; }

        public string JobTitle { get; set; }

        public string StreetAddress { get; set; }

        public string City { get; set; }

        public string Zip { get; set; }

        public string PhoneNumber { get; set; }

        public string FaxNumber { get; set; }

        public bool OptInToEmailMarketing { get; set; }

        public IIndustryInfo SelectedIndustry
        {
            get { return _selectedIndustry; }
            set
            {
                _selectedIndustry = value;
                RaisePropertyChanged(nameof(SelectedIndustry));
            }
        }

        /// <summary>A new country offers its own states, so the chosen state is cleared.</summary>
        public ICountryInfo SelectedCountry
        {
            get { return _selectedCountry; }
            set
            {
                if (_selectedCountry == value)
                    return;
                SetAndRevalidate(ref _selectedCountry, value, nameof(SelectedCountry));
                SelectedState = null;
                RaisePropertyChanged(nameof(States));
            }
        }

        public IStateRegionInfo SelectedState
        {
            get { return _selectedState; }
            set
            {
                _selectedState = value;
                RaisePropertyChanged(nameof(SelectedState));
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                RaisePropertyChanged(nameof(ErrorMessage));
            }
        }

        public bool IsOverlayVisible
        {
            get { return _isOverlayVisible; }
            set
            {
                _isOverlayVisible = value;
                RaisePropertyChanged(nameof(IsOverlayVisible));
            }
        }

        #endregion

        #region ICredentials

        /// <summary>Confirming the details of a signed-in user registers nothing.</summary>
        public bool IsRegistering => _userInfo == null;

        public long? UpgradingFromUserId => _userInfo?.Id;

        bool ICredentials.RememberMe => false;

        IIndustryInfo ICredentials.Industry => SelectedIndustry;

        IAddressInfo ICredentials.PrimaryAddress => new AddressInfo
        {
            AddressType = AddressType.Primary,
            FirstName = FirstName,
            LastName = LastName,
            CompanyName = CompanyName,
            StreetAddress = StreetAddress,
            City = City,
            Zip = Zip,
            PhoneNumber = PhoneNumber,
            FaxNumber = FaxNumber,
            Country = SelectedCountry,
            StateRegion = SelectedState
        };

        #endregion

        #region IDataErrorInfo

        /// <summary>
        /// A field that is still blank shows no error, so a half-filled form stays quiet; the
        /// register command stays disabled until the form is complete.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                switch (columnName)
                {
                    case nameof(UserName):
                        if (!string.IsNullOrWhiteSpace(UserName) && !ValidationsHandler.IsValidEmail(UserName))
                            return Resource.EnterAValidEmailAddress;
                        break;
                    case nameof(RetypedUserName):
                        if (!string.IsNullOrWhiteSpace(RetypedUserName) && !string.Equals(UserName, RetypedUserName, StringComparison.OrdinalIgnoreCase))
                            return Resource.EmailsDonotMatch;
                        break;
                    case nameof(RetypedPassword):
                        if (!string.IsNullOrWhiteSpace(RetypedPassword) && Password != RetypedPassword)
                            return Resource.PasswordsDonotMatch;
                        break;
                }

                return null;
            }
        }

        /// <summary>Summary of the field errors, kept by the view.</summary>
        public string Error { get; set; }

        #endregion

        #region Methods

        public void ShowModal()
        {
            // Must stay directly before the Invoke it applies to.
            _dispatcherContext.DoNotInvokeNextCall();
            _dispatcherContext.Invoke(() => ViewCore.ShowDialog());
        }

        public void Close()
        {
            IsDialogClosedManually = false;
            _dispatcherContext.Invoke(() => ViewCore.Close());
            IsDialogClosedManually = true;
        }

        public void RegisterAccountAction(object parameter)
        {
            IsOverlayVisible = true;
            ErrorMessage = null;
            RequestCreateNewAccount?.Invoke(this);
        }

        /// <summary>Hides the overlay so the user can correct the input and retry.</summary>
        public void HandleAuthenticationError(string errorMessage)
        {
            IsOverlayVisible = false;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Reports the server's acceptance and closes the form; a registered user is then offered
        /// the sign-in dialog once the message has been dismissed.
        /// </summary>
        public void NotifyEndUser(string message)
        {
            IsRegistrationSuccessful = true;
            IsOverlayVisible = false;
            Close();
            _activity.MessageActions.ShowNotification(Resource.CreateANewAccount, message, false);
            if (NewUser == null)
                return;
            NotificationWindowViewModel.MessageBoxTask?.Wait();
            _activity.UserAccountActions.SignIn(true, NewUser);
        }

        /// <summary>
        /// Names, a valid e-mail typed twice and a country are needed; a new account also needs a
        /// password typed twice.
        /// </summary>
        private bool CanRegister(object parameter)
        {
            return !string.IsNullOrWhiteSpace(FirstName) && !string.IsNullOrWhiteSpace(LastName)
                   && ValidationsHandler.IsValidEmail(UserName)
                   && string.Equals(UserName, RetypedUserName, StringComparison.OrdinalIgnoreCase)
                   && SelectedCountry != null
                   && (!IsRegistering || (!string.IsNullOrWhiteSpace(Password) && Password == RetypedPassword));
        }

        private void SetAndRevalidate<T>(ref T field, T value, string propertyName)
        {
            field = value;
            RaisePropertyChanged(propertyName);
            RegisterAccountCommand.RaiseCanExecuteChanged();
        }

        #endregion
    }
}
