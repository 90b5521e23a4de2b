/*
 * Keeps the signed-in user's profile in bindable fields between Enter and Leave. Enter copies the
 * user's info from the context into the fields and picks the matching industry, country and state
 * from the session's profile options. Leave compares the fields with the stored info and, only if
 * something differs, builds a new UserInfo and AddressInfo and sends them in the background.
 * Choosing a country re-filters States and clears the chosen state, so Enter must set the country
 * before the state. The photo upload runs in the background and ends by refreshing the image URI.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.AppSettings;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.DataContracts.User;
using MiviNor.DataContractsInterface.User;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.User
{
    /// <summary>
    /// General-information pane of user management: the signed-in user's profile, with the account's
    /// password and e-mail changes. Enter reads the user again.
    /// </summary>
    public class GeneralInformationViewModel : AsyncEnabledViewModel, IViewEnterOrLeave
    {
        private readonly IContext _context;
        private ICommand _changePasswordCommand;
        private ICommand _changeEmailAddressCommand;
        /// <summary>
        /// Edit buffers: they hold what the user typed until Leave compares them with the stored
        /// info.
        /// </summary>
        private string _firstName;
        private string _lastName;
        private string _jobTitle;
        private string _companyName;
        private string _streetAddress;
        private string _city;
        private string _zip;
        private string _phoneNumber;
        private string _faxNumber;
        private IIndustryInfo _selectedIndustry;
        private ICountryInfo _selectedCountry;
        private IStateRegionInfo _selectedState;
        private CultureInfo _selectedLanguage;
        private ICommand _uploadProfilePhotoCommand;

        public GeneralInformationViewModel(IContext context)
        {
            _context = context;
        }

        public string FirstName
        {
            get { return _firstName; }
            set { SetProperty(ref _firstName, value, nameof(FirstName)); }
        }

        public string LastName
        {
            get { return _lastName; }
            set { SetProperty(ref _lastName, value, nameof(LastName)); }
        }

        public string JobTitle
        {
            get { return _jobTitle; }
            set { SetProperty(ref _jobTitle, value, nameof(JobTitle)); }
        }

        public string CompanyName
        {
            get { return _companyName; }
            set { SetProperty(ref _companyName, value, nameof(CompanyName)); }
        }

        public string StreetAddress
        {
            get { return _streetAddress; }
            set { SetProperty(ref _streetAddress, value, nameof(StreetAddress)); }
        }

        public string City
        {
            get { return _city; }
            set { SetProperty(ref _city, value, nameof(City)); }
        }

        public string Zip
        {
            get { return _zip; }
            set { SetProperty(ref _zip, value, nameof(Zip)); }
        }

        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set { SetProperty(ref _phoneNumber, value, nameof(PhoneNumber)); }
        }

        public string FaxNumber
        {
            get { return _faxNumber; }
            set { SetProperty(ref _faxNumber, value, nameof(FaxNumber)); }
        }

        /// <summary>
        /// Read from the session on every access. When there is no session or no info, Industries
        /// and Countries are null rather than empty.
        /// </summary>
        private IUserProfileOptions ProfileOptions => _context.GetSession()?.Info?.UserProfileOptions;

        public List<IIndustryInfo> Industries => ProfileOptions?.Industries;

        public List<ICountryInfo> Countries => ProfileOptions?.Countries;

        /// <summary>The states of the selected country only.</summary>
        public List<IStateRegionInfo> States => ProfileOptions?.States?.Where(x => x.CountryId == SelectedCountry?.Id).ToList();

        /// <summary>
        /// States is rebuilt on each read, so this follows the current SelectedCountry.
        /// </summary>
        public bool IsStateChangeAllowed => States.AnyOpt();

        /// <summary>
        /// Lists the cultures for which Resource has localizations, and builds the list again on
        /// each read.
        /// </summary>
        public List<CultureInfo> Languages => CommonUtil.CulturesOfResource<Resource>();

        public IIndustryInfo SelectedIndustry
        {
            get { return _selectedIndustry; }
            set { SetProperty(ref _selectedIndustry, value, nameof(SelectedIndustry)); }
        }

        /// <summary>A new country offers its own states, so the chosen state is cleared.</summary>
        public ICountryInfo SelectedCountry
        {
            get { return _selectedCountry; }
            set
            {
                // Countries are compared by Id, not by reference. Picking a country with the same
                // Id, or going from null to null, keeps the chosen state and raises nothing.
                if (_selectedCountry?.Id == value?.Id)
                    return;
                SetProperty(ref _selectedCountry, value, nameof(SelectedCountry));
                // The state is cleared before States is raised, so the view never holds a state of
                // another country.
                SelectedState = null;
                RaisePropertyChanged(nameof(States));
                RaisePropertyChanged(nameof(IsStateChangeAllowed));
            }
        }

        public IStateRegionInfo SelectedState
        {
            get { return _selectedState; }
            set { SetProperty(ref _selectedState, value, nameof(SelectedState)); }
        }

        /// <summary>Kept in the user settings; the application starts in it next time.</summary>
        public CultureInfo SelectedLanguage
        {
            // Until a language is chosen, this reports the culture Resource is currently using.
            get { return _selectedLanguage ?? Resource.Culture; }
            set
            {
                // The setting is written even when the value is unchanged. A null culture stores a
                // null name.
                UserSettings.Language = value?.Name;
                SetProperty(ref _selectedLanguage, value, nameof(SelectedLanguage));
            }
        }

        /// <summary>
        /// An ImageId of 0 is passed when there is no user or no info.
        /// </summary>
        public Uri ProfileImageUri => ImageHelper.GetUserImageUriByImageId(_context.GetUser()?.Info?.ImageId ?? 0, _context.Get<IImageCacheService>());

        /// <summary>Uploads the picture the file dialog service names; no picture, no upload.</summary>
        public ICommand UploadProfilePhotoCommand => _uploadProfilePhotoCommand ?? (_uploadProfilePhotoCommand = new SimpleCommand(o =>
        {
            var path = _context.GetExportedService<IFileSaveAsDialogService>().GetUploadImageFilePath(Resource.UploadProfilePhoto);
            // A cancelled dialog gives an empty or blank path, and then no background work starts.
            if (path.IsNullOrEmptyOrWhiteSpace())
                return;
            // After the upload, the user information is read again so the user holds the new image
            // id. The completion callback then raises ProfileImageUri, which makes the binding
            // build the URI from that id.
            ExecuteAsync(() =>
            {
                _context.GetSession().UploadCurrentUserImage(path);
                _context.GetSession().GetUserInformation(_context.GetUser());
            }, () => RaisePropertyChanged(nameof(ProfileImageUri)));
        }));

        /// <summary>
        /// Password and e-mail changes go through the activity's account actions; this view model
        /// keeps no field for them.
        /// </summary>
        public ICommand ChangePasswordCommand => _changePasswordCommand ?? (_changePasswordCommand = new SimpleCommand(o => _context.Get<IActivity>().UserAccountActions.ChangePassword()));

        public ICommand ChangeEmailAddressCommand => _changeEmailAddressCommand ?? (_changeEmailAddressCommand = new SimpleCommand(o => _context.Get<IActivity>().UserAccountActions.ChangeEmailAddress()));

        public void Enter(object obj)
        {
            var userInfo = _context.GetUser()?.Info;
            FirstName = userInfo?.FirstName;
            LastName = userInfo?.LastName;
            JobTitle = userInfo?.JobTitle;
            CompanyName = userInfo?.CompanyName;
            StreetAddress = userInfo?.PrimaryAddress?.StreetAddress;
            City = userInfo?.PrimaryAddress?.City;
            Zip = userInfo?.PrimaryAddress?.Zip;
            PhoneNumber = userInfo?.PrimaryAddress?.PhoneNumber;
            FaxNumber = userInfo?.PrimaryAddress?.FaxNumber;
            // These are raised before selection so the view binds the session's current lists,
            // which may differ from those of an earlier Enter.
            RaisePropertyChanged(nameof(Industries));
            RaisePropertyChanged(nameof(Countries));
            SelectedIndustry = Industries?.FirstOrDefault(x => x.Id == userInfo?.Industry?.Id);
            // The country must be set before the state. Setting the country clears SelectedState
            // and re-filters States, and the state is then looked up in the filtered list. In the
            // reverse order, the state just chosen would be wiped.
            SelectedCountry = Countries?.FirstOrDefault(x => x.Id == userInfo?.PrimaryAddress?.Country?.Id);
            // If the country's Id did not change, the setter returned early without clearing the
            // state. This line still replaces it with the user's stored state, or null when none
            // matches.
            SelectedState = States?.FirstOrDefault(x => x.Id == userInfo?.PrimaryAddress?.StateRegion?.Id);
            RaisePropertyChanged(nameof(ProfileImageUri));
        }

        /// <summary>Sends the edited profile (names, job, company, industry, address with its country and state, phone and fax) to the server when any of it changed.</summary>
        public void Leave()
        {
            var user = _context.GetUser();
            var info = user?.Info;
            var primary = info?.PrimaryAddress;
            // Industry, country and state are compared by Id, and the text fields by value. For
            // example, if only Zip changes from "12345" to "12346", the condition is false and an
            // update is sent. With no info, nothing is sent.
            if (info == null || (info.FirstName == FirstName && info.LastName == LastName && info.JobTitle == JobTitle && info.CompanyName == CompanyName
                                 && info.Industry?.Id == SelectedIndustry?.Id && primary?.StreetAddress == StreetAddress && primary?.City == City && primary?.Zip == Zip
                                 && primary?.PhoneNumber == PhoneNumber && primary?.FaxNumber == FaxNumber
                                 && primary?.Country?.Id == SelectedCountry?.Id && primary?.StateRegion?.Id == SelectedState?.Id))
                return;
            // The edits go onto new UserInfo and AddressInfo objects, not onto info itself. A user
            // with no primary address gets a fresh AddressInfo.
            var newInfo = info.CopyPropertiesTo(new UserInfo());
            var address = info.PrimaryAddress?.CopyPropertiesTo(new AddressInfo()) ?? new AddressInfo();
            newInfo.FirstName = FirstName;
            newInfo.LastName = LastName;
            newInfo.JobTitle = JobTitle;
            newInfo.CompanyName = CompanyName;
            newInfo.Industry = SelectedIndustry;
            address.Country = SelectedCountry;
            address.StateRegion = SelectedState;
            address.StreetAddress = StreetAddress;
            address.City = City;
            address.Zip = Zip;
            address.PhoneNumber = PhoneNumber;
            address.FaxNumber = FaxNumber;
            newInfo.PrimaryAddress = address;
            // The update runs in the background and Leave returns before it finishes. The user and
            // the new info are passed together.
            ExecuteAsync(() => _context.GetSession().UpdateUser(user, newInfo));
        }
    }
}
