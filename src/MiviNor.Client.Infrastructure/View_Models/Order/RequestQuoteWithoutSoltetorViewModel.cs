/*
 * Builds the state for asking a distributor for a quote by e-mail when the user has no Soltetor
 * account. The constructor reads the distributor finder URL and a preset address from the order's
 * first brand, preselects the country and state of the user's primary address, and starts loading
 * the user's contacts in the background. Editing DistributorEmail re-evaluates IsInvalid and the
 * command's enabled state. The command sends the order and the address to the order actions and
 * puts any failure message into ErrorMessage.
 */
namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Windows.Input;

    using MiviNor.Client.Infrastructure.Activities;
    using MiviNor.Client.Infrastructure.Commands;
    using MiviNor.Client.Infrastructure.Managers;
    using MiviNor.Common.ClientLocalizableResources;
    using MiviNor.Common.Core;
    using MiviNor.DataContractsInterface.User;
    using MiviNor.Enumerations.Data;
    using MiviNor.Interface;
    using MiviNor.Interface.eCommerce;
    using MiviNor.Client.ServicesInterface.Branding;

    /// <summary>
    /// Screen for a user without a Soltetor account: the order goes as a quote request to a
    /// distributor's e-mail address. The order's brand supplies the distributor finder page and a
    /// preset address; the user's contacts are offered as addresses.
    /// </summary>
    public class RequestQuoteWithoutSoltetorViewModel : AsyncEnabledViewModel
    {
        private readonly IContext _context;
        private readonly IOrder _order;
        private readonly List<IStateRegionInfo> _allStates;
        private string _distributorEmail;
        private string _errorMessage;
        private List<string> _contactsSource;
        private SimpleCommand _requestQuoteFromDistributorCommand;
        private ICountryInfo _selectedCountry;
        private IStateRegionInfo _selectedState;

        public RequestQuoteWithoutSoltetorViewModel(IContext context, IOrder order, IUserInfo userInfo)
        {
            _context = context;
            _order = order;
            UserInfo = userInfo;
            // An order with no brands yields null here, and both setting lookups then receive that
            // null brand.
            var brand = order.Info.Brands.FirstOrDefault();
            var brandCatalogActions = context.Get<IBrandCatalogActions>();
            DistributorUrl = brandCatalogActions.GetBrandPluginSettingValue(brand, BrandSettingType.DistributorFinderUrl);
            // Assigned through the setter, not the field, so IsInvalid and the command's enabled
            // state already reflect the preset address; this also creates the command.
            DistributorEmail = brandCatalogActions.GetBrandPluginSettingValue(brand, BrandSettingType.DistributorEMailAddress);

            // Session, info or profile options may each be missing, and the collections then fall
            // back to empty lists, so Countries and _allStates are never null.
            var profileOptions = context.GetSession()?.Info?.UserProfileOptions;
            Countries = new ObservableCollection<ICountryInfo>(profileOptions?.Countries ?? new List<ICountryInfo>());
            _allStates = profileOptions?.States ?? new List<IStateRegionInfo>();
            // The country must be set before the state, because a country change rebuilds States
            // and clears the state. If no country matches, the value stays null, SetProperty sees
            // no change and States is never built, which is why the next line reads it with ?.
            SelectedCountry = Countries.FirstOrDefault(x => x.Id == userInfo?.PrimaryAddress?.Country?.Id);
            SelectedState = States?.FirstOrDefault(x => x.Id == userInfo?.PrimaryAddress?.StateRegion?.Id);

            // Loads all contacts without blocking the constructor; the ContactsSource change
            // notification lets the address list fill in once loading finishes.
            ExecuteAsync(CancellationToken.None, () => context.GetUser().DataProvider.UserContactsProvider.UserContactsAll,
                (token, contacts) => ContactsSource = contacts);
        }

        /// <summary>The user the quote is requested for.</summary>
        public IUserInfo UserInfo { get; }

        public string DistributorUrl { get; }

        public string DistributorEmail
        {
            get { return _distributorEmail; }
            set
            {
                if (!SetProperty(ref _distributorEmail, value, nameof(DistributorEmail)))
                    return;
                RaisePropertyChanged(nameof(IsInvalid));
                RequestQuoteFromDistributorCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>True while the distributor's address is not a valid e-mail address.</summary>
        public bool IsInvalid => !DistributorEmail.IsValidEmail();

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { SetProperty(ref _errorMessage, value, nameof(ErrorMessage)); }
        }

        public List<string> ContactsSource
        {
            get { return _contactsSource; }
            set { SetProperty(ref _contactsSource, value, nameof(ContactsSource)); }
        }

        public ObservableCollection<ICountryInfo> Countries { get; }

        /// <summary>The states of the selected country only.</summary>
        public ObservableCollection<IStateRegionInfo> States { get; private set; }

        /// <summary>A new country offers its own states, so the chosen state is cleared.</summary>
        public ICountryInfo SelectedCountry
        {
            get { return _selectedCountry; }
            set
            {
                if (!SetProperty(ref _selectedCountry, value, nameof(SelectedCountry)))
                    return;
                // Rebuilt from the full state list on each country change, keeping only states
                // whose CountryId equals the new country's Id.
                States = new ObservableCollection<IStateRegionInfo>(_allStates.Where(x => x.CountryId == value?.Id));
                RaisePropertyChanged(nameof(States));
                // Cleared after States is replaced, so the selection cannot keep pointing at a
                // state of the previous country.
                SelectedState = null;
            }
        }

        public IStateRegionInfo SelectedState
        {
            get { return _selectedState; }
            set { SetProperty(ref _selectedState, value, nameof(SelectedState)); }
        }

        /// <summary>
        /// Created on first use and then reused; it is enabled only while the address is valid,
        /// which the DistributorEmail setter re-checks.
        /// </summary>
        public SimpleCommand RequestQuoteFromDistributorCommand => _requestQuoteFromDistributorCommand
            ?? (_requestQuoteFromDistributorCommand = new SimpleCommand(o => RequestQuote(), o => !IsInvalid));

        private void RequestQuote()
        {
            // Clears the previous failure first, so an old message does not stay on screen while
            // the new request runs.
            ErrorMessage = null;
            // A successful result clears the error and a failed one shows its message.
            ExecuteAsync(CancellationToken.None, () => _context.Get<IActivity>().OrderActions.RequestQuote(_order, DistributorEmail),
                (token, result) => ErrorMessage = result.Success ? null : result.Message, Resource.EmailQuoteToDistributor);
        }
    }
}
