/*
 * Runs a customer search dialog. On construction a background task fetches the search fields, with
 * their option lists, for the brands and purchasing account, and builds one option collection per
 * field. Picking a different country starts another background load that rebuilds the state list.
 * The search command collects the entered texts and valid option picks into parameters and
 * replaces the result list. Every load and search goes through StartLoading, which sets the wait
 * message and replaces LoadingTask. OK and Cancel only raise events, and OK needs a picked
 * customer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data.eCommerce;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.Provider;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    /// <summary>
    /// Customer search for a seller: the search fields and their options come from the server for
    /// the given brands and purchasing account; a search lists the matching customers, one of
    /// which the user picks. Each option list starts with an empty entry meaning "any".
    /// </summary>
    public class SoltetorSearchViewModel : ViewModelBase
    {
        /// <summary>
        /// Provider resolves the e-commerce data provider from this context on every access.
        /// </summary>
        private readonly IContext _context;
        /// <summary>
        /// Brands and purchasing account are passed unchanged to every provider call, so fields,
        /// states and customers all come for the same scope.
        /// </summary>
        private readonly List<Brand> _brands;
        private readonly IPurchasingAccountInfoExt _purchasingAccountInfo;

        private string _customerNumber;
        private string _customerName;
        private string _city;
        private string _postalCode;
        /// <summary>
        /// Each option list is rebuilt whole by CreateOptions rather than edited in place, so
        /// bindings get the new list through the property setter.
        /// </summary>
        private ObservableCollection<CustomerSearchFieldViewModel> _countries;
        private ObservableCollection<CustomerSearchFieldViewModel> _states;
        private ObservableCollection<CustomerSearchFieldViewModel> _customerClasses;
        private ObservableCollection<CustomerSearchFieldViewModel> _customerGroups;
        private ObservableCollection<CustomerSearchFieldViewModel> _salesOffices;
        private ObservableCollection<CustomerSearchFieldViewModel> _salesOrgs;
        /// <summary>
        /// Each pick is set to the first entry of its list whenever that list is built.
        /// </summary>
        private CustomerSearchFieldViewModel _selectedCountry;
        private CustomerSearchFieldViewModel _selectedState;
        private CustomerSearchFieldViewModel _selectedCustomerClass;
        private CustomerSearchFieldViewModel _selectedCustomerGroup;
        private CustomerSearchFieldViewModel _selectedSalesOffice;
        private CustomerSearchFieldViewModel _selectedSalesOrg;
        /// <summary>
        /// Result rows of the last search; null until a search has finished.
        /// </summary>
        private ObservableCollection<CustomerResultInfoViewModel> _customers;
        private CustomerResultInfoViewModel _selectedCustomerInfo;
        private string _waitMessage;
        private Task _loadingTask;
        private ICommand _searchCustomersCommand;
        private ICommand _okCommand;
        private ICommand _cancelCommand;

        /// <summary>
        /// Raised by OkCommand and CancelCommand; nothing else in this class reacts to either
        /// command.
        /// </summary>
        public event EventHandler OkRequested;
        public event EventHandler CancelRequested;

        public SoltetorSearchViewModel(IContext context, List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo)
        {
            _context = context;
            _brands = brands;
            _purchasingAccountInfo = purchasingAccountInfo;

            // The fields load on a worker thread, so the lists may still be null right after
            // construction; LoadingTask tells when they are set.
            StartLoading(Resource.LoadingData, LoadSearchFields);
        }

        /// <summary>
        /// Free-text criteria; SearchCustomers trims them and skips any that are null or blank.
        /// </summary>
        public string CustomerNumber { get => _customerNumber; set => SetProperty(ref _customerNumber, value, () => CustomerNumber); }

        public string CustomerName { get => _customerName; set => SetProperty(ref _customerName, value, () => CustomerName); }

        public string City { get => _city; set => SetProperty(ref _city, value, () => City); }

        public string PostalCode { get => _postalCode; set => SetProperty(ref _postalCode, value, () => PostalCode); }

        public ObservableCollection<CustomerSearchFieldViewModel> Countries { get => _countries; private set => SetProperty(ref _countries, value, () => Countries); }

        public ObservableCollection<CustomerSearchFieldViewModel> States { get => _states; private set => SetProperty(ref _states, value, () => States); }

        public ObservableCollection<CustomerSearchFieldViewModel> CustomerClasses { get => _customerClasses; private set => SetProperty(ref _customerClasses, value, () => CustomerClasses); }

        public ObservableCollection<CustomerSearchFieldViewModel> CustomerGroups { get => _customerGroups; private set => SetProperty(ref _customerGroups, value, () => CustomerGroups); }

        public ObservableCollection<CustomerSearchFieldViewModel> SalesOffices { get => _salesOffices; private set => SetProperty(ref _salesOffices, value, () => SalesOffices); }

        public ObservableCollection<CustomerSearchFieldViewModel> SalesOrgs { get => _salesOrgs; private set => SetProperty(ref _salesOrgs, value, () => SalesOrgs); }

        /// <summary>
        /// The states depend on the country, so a new country loads its states.
        /// </summary>
        public CustomerSearchFieldViewModel SelectedCountry
        {
            get => _selectedCountry;
            set
            {
                // Setting the same country again loads nothing; a new one starts a background load
                // that rebuilds States and resets SelectedState.
                if (!SetProperty(ref _selectedCountry, value, () => SelectedCountry))
                    return;
                var country = value;
                StartLoading(Resource.LoadingData, () => LoadStates(country));
            }
        }

        public CustomerSearchFieldViewModel SelectedState { get => _selectedState; set => SetProperty(ref _selectedState, value, () => SelectedState); }

        public CustomerSearchFieldViewModel SelectedCustomerClass { get => _selectedCustomerClass; set => SetProperty(ref _selectedCustomerClass, value, () => SelectedCustomerClass); }

        public CustomerSearchFieldViewModel SelectedCustomerGroup { get => _selectedCustomerGroup; set => SetProperty(ref _selectedCustomerGroup, value, () => SelectedCustomerGroup); }

        public CustomerSearchFieldViewModel SelectedSalesOffice { get => _selectedSalesOffice; set => SetProperty(ref _selectedSalesOffice, value, () => SelectedSalesOffice); }

        public CustomerSearchFieldViewModel SelectedSalesOrg { get => _selectedSalesOrg; set => SetProperty(ref _selectedSalesOrg, value, () => SelectedSalesOrg); }

        public ObservableCollection<CustomerResultInfoViewModel> Customers { get => _customers; private set => SetProperty(ref _customers, value, () => Customers); }

        public CustomerResultInfoViewModel SelectedCustomerInfo
        {
            get => _selectedCustomerInfo;
            set
            {
                // HasSelectedCustomer is derived, so its change is raised here, and only when the
                // pick actually changed.
                if (SetProperty(ref _selectedCustomerInfo, value, () => SelectedCustomerInfo))
                    RaisePropertyChanged(() => HasSelectedCustomer);
            }
        }

        public bool HasSelectedCustomer => SelectedCustomerInfo != null;

        public string WaitMessage { get => _waitMessage; private set => SetProperty(ref _waitMessage, value, () => WaitMessage); }

        /// <summary>
        /// The last background load or search started.
        /// </summary>
        public Task LoadingTask { get => _loadingTask; private set => SetProperty(ref _loadingTask, value, () => LoadingTask); }

        /// <summary>
        /// Each search runs through StartLoading with the searching message, replacing LoadingTask.
        /// </summary>
        public ICommand SearchCustomersCommand => _searchCustomersCommand ?? (_searchCustomersCommand = new SimpleCommand(o => StartLoading(Resource.SearchingResults, SearchCustomers)));

        /// <summary>
        /// OK can run only while a customer is picked.
        /// </summary>
        public ICommand OkCommand => _okCommand ?? (_okCommand = new SimpleCommand(o => OkRequested?.Invoke(this, EventArgs.Empty), o => HasSelectedCustomer));

        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new SimpleCommand(o => CancelRequested?.Invoke(this, EventArgs.Empty)));

        private IECommerceDataProvider Provider => _context.GetProvider<IECommerceDataProvider>();

        private void StartLoading(string waitMessage, Action action)
        {
            // The wait message is set before the task starts, so it already matches the work when
            // LoadingTask changes. A later call replaces LoadingTask even if the earlier task is
            // still running.
            WaitMessage = waitMessage;
            LoadingTask = Task.Run(action);
        }

        private void LoadSearchFields()
        {
            // A null answer counts as no fields, so every list below gets only its leading empty
            // entry.
            var fields = Provider.GetCustomersSearchFieldsWithOptions(_brands, _purchasingAccountInfo) ?? new List<ICustomerSearchField>();

            CustomerClasses = CreateOptions(fields, CustomerSearchFieldName.CustomerClass);
            CustomerGroups = CreateOptions(fields, CustomerSearchFieldName.CustomerGroup);
            SalesOffices = CreateOptions(fields, CustomerSearchFieldName.SalesOffice);
            SalesOrgs = CreateOptions(fields, CustomerSearchFieldName.SalesOrg);
            States = CreateOptions(fields, CustomerSearchFieldName.State);
            Countries = CreateOptions(fields, CustomerSearchFieldName.Country);

            // First never throws, because CreateOptions always puts the empty entry at the start
            // of each list.
            SelectedCustomerClass = CustomerClasses.First();
            SelectedCustomerGroup = CustomerGroups.First();
            SelectedSalesOffice = SalesOffices.First();
            SelectedSalesOrg = SalesOrgs.First();
            SelectedState = States.First();
            // The country is set through the field, not the setter, so no LoadStates runs and the
            // states just built from the full field list stay. The change notice is raised by
            // hand.
            _selectedCountry = Countries.First();
            RaisePropertyChanged(() => SelectedCountry);
        }

        private void LoadStates(CustomerSearchFieldViewModel country)
        {
            // A null country, or one whose IsValidField is false, skips the server and leaves
            // States with only the empty entry.
            var stateField = country == null || !country.IsValidField
                ? null
                : Provider.GetCustomersSearchFieldsStateOptions(country.Code, _brands, _purchasingAccountInfo);

            // The single state field is wrapped in a list so CreateOptions builds it the same way;
            // a returned field whose Name is not State would be ignored.
            States = CreateOptions(stateField == null ? new List<ICustomerSearchField>() : new List<ICustomerSearchField> { stateField }, CustomerSearchFieldName.State);
            // The earlier state may not belong to the new country, so the pick goes back to the
            // leading entry.
            SelectedState = States.First();
        }

        private void SearchCustomers()
        {
            // Texts go in as values with no option; option picks go in with their option and no
            // text.
            var parameters = new List<ICustomerSearchFieldValue>();
            AddText(parameters, CustomerSearchFieldName.CustomerNo, CustomerNumber);
            AddText(parameters, CustomerSearchFieldName.CustomerName, CustomerName);
            AddText(parameters, CustomerSearchFieldName.City, City);
            AddText(parameters, CustomerSearchFieldName.ZipCode, PostalCode);
            // Only picks whose IsValidField is true add a parameter, so a null or invalid pick
            // adds nothing for that field.
            foreach (var field in new[] { SelectedCountry, SelectedState, SelectedCustomerClass, SelectedCustomerGroup, SelectedSalesOffice, SelectedSalesOrg })
            {
                if (field != null && field.IsValidField)
                    parameters.Add(new CustomerSearchFieldValue(field.FieldType, null, field.Option));
            }

            // A null result shows as an empty list.
            var customers = Provider.FindCustomers(parameters, _brands, _purchasingAccountInfo) ?? new List<IRecipientInfo>();

            // The old pick is cleared before the list is replaced. This also turns
            // HasSelectedCustomer false, so OK cannot run until a new row is picked.
            SelectedCustomerInfo = null;
            Customers = new ObservableCollection<CustomerResultInfoViewModel>(customers.Select(c => new CustomerResultInfoViewModel(c)));
        }

        /// <summary>
        /// Adds a trimmed text criterion. For example " 1234 " is sent as "1234", while null, empty
        /// or all-space text adds nothing.
        /// </summary>
        private static void AddText(List<ICustomerSearchFieldValue> parameters, CustomerSearchFieldName name, string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
                parameters.Add(new CustomerSearchFieldValue(name, text.Trim(), null));
        }

        /// <summary>
        /// The options the server gave for the field, after an empty "any" entry.
        /// </summary>
        private static ObservableCollection<CustomerSearchFieldViewModel> CreateOptions(IEnumerable<ICustomerSearchField> fields, CustomerSearchFieldName name)
        {
            // The leading entry is built from empty strings. For a field with options A and B the
            // list is: empty entry, A, B.
            var options = new ObservableCollection<CustomerSearchFieldViewModel> { new CustomerSearchFieldViewModel(name, string.Empty, string.Empty, false) };
            // Only the first field with the given name counts; if there is none, or its Options is
            // null, the list holds just the leading entry.
            var field = fields.FirstOrDefault(f => f.Name == name);
            if (field?.Options != null)
            {
                foreach (var option in field.Options)
                    options.Add(new CustomerSearchFieldViewModel(name, option));
            }
            return options;
        }
    }
}
