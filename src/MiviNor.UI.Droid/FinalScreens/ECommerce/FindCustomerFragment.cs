/*
 * Shows a customer search form as an alert dialog and keeps its fields, dropdowns, result
 * spreadsheet and OK/Cancel buttons in sync with a FindCustomerMobileViewModel. When the model is
 * ready, the bindings are collected into a binding set. That set is applied only after the
 * dialog's positive button exists, either right away if the dialog is already showing or later in
 * OnShow. Dropdown choices flow two ways: the view model pushes selections into the spinners
 * through the Selected* properties, and OnItemSelected writes the user's picks back. The OK and
 * Cancel handlers close the dialog only after the matching command has run. View references are
 * looked up once and cached, and OnDestroyView clears them.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.MobilePresenters.Presenters.ECommerce;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using FragmentModelBase = MiviNor.UI.Droid.Infrastructure.FragmentModelBase<MiviNor.MobilePresenters.Presenters.ECommerce.FindCustomerMobileViewModel>;
using LocalizedResource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.UI.Droid.FinalScreens.ECommerce
{
    /// <summary>
    /// Fragment that serves as both the dialog host and the listener for dialog show events and
    /// spinner selection events, so every spinner in the form reports to a single OnItemSelected.
    /// </summary>
    internal class FindCustomerFragment : FragmentModelBase, IDialogInterfaceOnShowListener, AdapterView.IOnItemSelectedListener
    {
        #region Constructor

        /// <summary>
        /// The model is already built, so it is wrapped in a completed task; ModelTask.Result in
        /// the button handlers therefore returns without waiting.
        /// </summary>
        public FindCustomerFragment(FindCustomerMobileViewModel model) : base(Task.FromResult(model))
        {
        }

        #endregion

        #region Binding

        /// <summary>
        /// Pending bindings, created in OnModelLoadedOnUiThread and kept until FinishBinding
        /// applies them. It is set to null once applied and on view destruction, so a non-null
        /// value means bindings are still waiting for the dialog's buttons.
        /// </summary>
        private MvxFluentBindingDescriptionSet<FindCustomerFragment, FindCustomerMobileViewModel> _bindingSet;

        #endregion

        #region Dialog

        /// <summary>
        /// Builds the dialog around a binding-inflated form; the positive and negative buttons get
        /// empty handlers here only so they exist, and their real click behaviour is attached in
        /// OnShow once the buttons can be fetched.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(Activity);

            // Inflated with a null root because the view's parent is the dialog set just below,
            // not a fragment container.
            View view = AndroidBindingContext.BindingInflate(Resource.Layout.FindCustomerView, null);

            builder.SetView(view)
                .SetTitle(LocalizedResource.FindCustomers)
                .SetPositiveButton(LocalizedResource.OK, (s, e) => { })
                .SetNegativeButton(LocalizedResource.Cancel, (s, e) => { });

            var dialog = builder.Create();
            // The fragment is notified when the dialog appears, which is when the positive button
            // can be bound and the click handlers attached.
            dialog.SetOnShowListener(this);

            // Stored so OnCreateView can tell that the content already lives inside the dialog and
            // must not be inflated a second time.
            DialogView = view;

            return dialog;
        }

        #endregion

        #region View Creation

        /// <summary>
        /// In dialog mode the view already exists from OnCreateDialog, so null is returned and
        /// nothing is added to a container. Otherwise the binding context is set up from this
        /// inflater before inflating the same layout into the container without attaching it.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (DialogView != null)
            {
                return null;
            }
            InitBindingContext(inflater);

            return AndroidBindingContext.BindingInflate(Resource.Layout.FindCustomerView, container, false);
        }

        /// <summary>
        /// Fills every label and the search button with localized text. The view lookups below are
        /// lazy, so this must run after the view hierarchy exists.
        /// </summary>
        public override void OnInitialViewSetup()
        {
            CustomerNumberLabel.Text = LocalizedResource.CustomerNumber;
            CustomerNameLabel.Text = LocalizedResource.CustomerName;
            CountryLabel.Text = LocalizedResource.Country;
            StateLabel.Text = LocalizedResource.State;
            CityLabel.Text = LocalizedResource.City;
            ZipCodeLabel.Text = LocalizedResource.ZipCode;
            CustomerClassLabel.Text = LocalizedResource.CustomerClass;
            CustomerGroupLabel.Text = LocalizedResource.CustomerGroup;
            SaleOfficeLabel.Text = LocalizedResource.SaleOffice;
            SaleOrgLabel.Text = LocalizedResource.SaleOrganization;
            SearchButton.Text = LocalizedResource.Search;

            // Spinner picks reach the view model through OnItemSelected.
            StateValue.OnItemSelectedListener = this;
            CustomerClassValue.OnItemSelectedListener = this;
            CustomerGroupValue.OnItemSelectedListener = this;
            SaleOfficeValue.OnItemSelectedListener = this;
            SaleOrgValue.OnItemSelectedListener = this;
            CountryValue.OnItemSelectedListener = this;
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Sizes the dialog each time it resumes: 880 dp wide, converted to pixels, and nine tenths
        /// of the display height. The multiply comes before the integer divide, so a 1199 px
        /// display gives 10791 / 10 = 1079 px instead of losing precision early.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            if (ShowsDialog)
            {
                Dialog.Window.SetLayout(ViewHelper.DpToPx(880f),
                    Activity.WindowManager.DefaultDisplay.Height * 9 / 10);
                // Lets the content views fill the resized window instead of keeping their wrapped
                // size.
                SetContentViewsToMatchParent();
            }
        }

        #endregion

        #region Bindings

        /// <summary>
        /// Runs on the UI thread once the model is available. It sets the data context and
        /// describes every binding, but it applies them only when the dialog is already showing,
        /// because the OK button binding needs the dialog's button.
        /// </summary>
        protected override void OnModelLoadedOnUiThread(FindCustomerMobileViewModel model)
        {
            DataContext = model;

            _bindingSet = this.CreateBindingSet<FindCustomerFragment, FindCustomerMobileViewModel>();
            // Bind() with no target binds to the fragment itself, so the fragment's
            // BindingLoadingTask follows the model's loading task.
            _bindingSet.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);
            _bindingSet.Bind(LoadingMessage).To(m => m.LoadingMessage);

            _bindingSet.Bind(CustomerNumberValue).To(m => m.DalViewModel.CustomerNumber);
            _bindingSet.Bind(CustomerNameValue).To(m => m.DalViewModel.CustomerName);

            // The spinner's items come from the model list, and OnItemSelected relies on that same
            // list to turn a position back into an item.
            _bindingSet.Bind(CountryValue).For(v => v.ItemsSource).To(m => m.DalViewModel.Countries);
            // The fragment's SelectedCountry property receives the model's selection and moves the
            // spinner to it. The same pattern repeats for state, customer class, customer group,
            // sales office and sales org.
            _bindingSet.Bind().For(v => v.SelectedCountry).To(m => m.DalViewModel.SelectedCountry);

            _bindingSet.Bind(StateValue).For(v => v.ItemsSource).To(m => m.DalViewModel.States);
            _bindingSet.Bind().For(v => v.SelectedState).To(m => m.DalViewModel.SelectedState);

            _bindingSet.Bind(CityValue).To(m => m.DalViewModel.City);
            _bindingSet.Bind(ZipCodeValue).To(m => m.DalViewModel.PostalCode);

            _bindingSet.Bind(CustomerClassValue).For(v => v.ItemsSource).To(m => m.DalViewModel.CustomerClasses);
            _bindingSet.Bind().For(v => v.SelectedCustomerClass).To(m => m.DalViewModel.SelectedCustomerClass);

            _bindingSet.Bind(CustomerGroupValue).For(v => v.ItemsSource).To(m => m.DalViewModel.CustomerGroups);
            _bindingSet.Bind().For(v => v.SelectedCustomerGroup).To(m => m.DalViewModel.SelectedCustomerGroup);

            _bindingSet.Bind(SaleOfficeValue).For(v => v.ItemsSource).To(m => m.DalViewModel.SalesOffices);
            _bindingSet.Bind().For(v => v.SelectedSalesOffice).To(m => m.DalViewModel.SelectedSalesOffice);

            _bindingSet.Bind(SaleOrgValue).For(v => v.ItemsSource).To(m => m.DalViewModel.SalesOrgs);
            _bindingSet.Bind().For(v => v.SelectedSalesOrg).To(m => m.DalViewModel.SelectedSalesOrg);

            // Pushes the model's spreadsheet into the spreadsheet view through the
            // BindingSpreadsheet setter.
            _bindingSet.Bind().For(v => v.BindingSpreadsheet).To(m => m.SpreadSheet);

            // A button bound without .For is wired to the command, so tapping Search runs the
            // model's search.
            _bindingSet.Bind(SearchButton).To(m => m.SearchCommand);

            // If the dialog was shown before the model finished loading, OnShow has already run
            // while the set was still null, so the pending bindings are completed here instead.
            if (Dialog is AlertDialog dialog && dialog.IsShowing)
            {
                FinishBinding(dialog);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Write-only binding target: the getter always returns null, and the setter selects the
        /// matching spinner row. A null value is ignored, so the spinner keeps its current row.
        /// </summary>
        public CustomerSearchFieldViewModel SelectedCountry
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    // The adapter gives the item's row, and SetSelection moves the spinner there,
                    // which can in turn raise OnItemSelected for that row.
                    CountryValue.SetSelection(CountryValue.Adapter.GetPosition(value));
                }
            }
        }

        /// <summary>
        /// Same write-only bridge as SelectedCountry, for the state spinner.
        /// </summary>
        public CustomerSearchFieldViewModel SelectedState
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    StateValue.SetSelection(StateValue.Adapter.GetPosition(value));
                }
            }
        }

        /// <summary>
        /// Same write-only bridge, for the customer class spinner.
        /// </summary>
        public CustomerSearchFieldViewModel SelectedCustomerClass
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    CustomerClassValue.SetSelection(
                        CustomerClassValue.Adapter.GetPosition(value));
                }
            }
        }

        /// <summary>
        /// Same write-only bridge, for the customer group spinner.
        /// </summary>
        public CustomerSearchFieldViewModel SelectedCustomerGroup
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    CustomerGroupValue.SetSelection(
                        CustomerGroupValue.Adapter.GetPosition(value));
                }
            }
        }

        /// <summary>
        /// Same write-only bridge, for the sales office spinner.
        /// </summary>
        public CustomerSearchFieldViewModel SelectedSalesOffice
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    SaleOfficeValue.SetSelection(SaleOfficeValue.Adapter.GetPosition(value));
                }
            }
        }

        /// <summary>
        /// Same write-only bridge, for the sales org spinner.
        /// </summary>
        public CustomerSearchFieldViewModel SelectedSalesOrg
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    SaleOrgValue.SetSelection(SaleOrgValue.Adapter.GetPosition(value));
                }
            }
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Handles selections from all six spinners. Each block checks which spinner raised the
        /// event and indexes the model list at that position, so at most one block acts per call. A
        /// negative position or a null list is skipped.
        /// </summary>
        public void OnItemSelected(AdapterView parent, View view, int position, long id)
        {
            if (parent == CountryValue && position >= 0 && DataContext.DalViewModel.Countries != null)
            {
                var selItem = DataContext.DalViewModel.Countries[position];
                // Only a changed item is written back. A selection that came from the model
                // through SelectedCountry and SetSelection therefore does not assign the same
                // value again.
                if (DataContext.DalViewModel.SelectedCountry != selItem)
                {
                    DataContext.DalViewModel.SelectedCountry = selItem;
                }
            }

            // State spinner: the position maps into the model's States list in the same way.
            if (parent == StateValue && position >= 0 && DataContext.DalViewModel.States != null)
            {
                var selItem = DataContext.DalViewModel.States[position];
                if (DataContext.DalViewModel.SelectedState != selItem)
                {
                    DataContext.DalViewModel.SelectedState = selItem;
                }
            }

            // Customer class spinner, mapped into CustomerClasses by position.
            if (parent == CustomerClassValue && position >= 0 &&
                DataContext.DalViewModel.CustomerClasses != null)
            {
                var selItem =
                    DataContext.DalViewModel.CustomerClasses[position];
                if (DataContext.DalViewModel.SelectedCustomerClass != selItem)
                {
                    DataContext.DalViewModel.SelectedCustomerClass = selItem;
                }
            }

            // Customer group spinner, mapped into CustomerGroups by position.
            if (parent == CustomerGroupValue && position >= 0 &&
                DataContext.DalViewModel.CustomerGroups != null)
            {
                var selItem =
                    DataContext.DalViewModel.CustomerGroups[position];
                if (DataContext.DalViewModel.SelectedCustomerGroup != selItem)
                {
                    DataContext.DalViewModel.SelectedCustomerGroup = selItem;
                }
            }

            // Sales office spinner, mapped into SalesOffices by position.
            if (parent == SaleOfficeValue && position >= 0 &&
                DataContext.DalViewModel.SalesOffices != null)
            {
                var selItem =
                    DataContext.DalViewModel.SalesOffices[position];
                if (DataContext.DalViewModel.SelectedSalesOffice != selItem)
                {
                    DataContext.DalViewModel.SelectedSalesOffice = selItem;
                }
            }

            // Sales org spinner, mapped into SalesOrgs by position.
            if (parent == SaleOrgValue && position >= 0 && DataContext.DalViewModel.SalesOrgs != null)
            {
                var selItem = DataContext.DalViewModel.SalesOrgs[position];
                if (DataContext.DalViewModel.SelectedSalesOrg != selItem)
                {
                    DataContext.DalViewModel.SelectedSalesOrg = selItem;
                }
            }
        }

        /// <summary>
        /// Clearing a spinner leaves the model's current selection unchanged.
        /// </summary>
        public void OnNothingSelected(AdapterView parent)
        {
        }

        /// <summary>
        /// Called each time the dialog appears. It completes any pending bindings now that the
        /// buttons exist, then attaches the OK and Cancel click handlers.
        /// </summary>
        public void OnShow(IDialogInterface dialog)
        {
            var positiveButton = ((AlertDialog)dialog).GetButton((int)DialogButtonType.Positive);
            var negativeButton = ((AlertDialog)dialog).GetButton((int)DialogButtonType.Negative);

            // A null set means the bindings were already applied when the model loaded, or the
            // model has not loaded yet, in which case OnModelLoadedOnUiThread applies them.
            if (_bindingSet != null)
            {
                FinishBinding((AlertDialog)dialog);
            }

            // The dialog is dismissed only when the command may run and has been executed. If
            // CanExecute is false, the dialog stays open. Each handler is removed before it is
            // added, so showing the same dialog again keeps a single one.
            positiveButton.Click -= OnPositiveButtonClick;
            positiveButton.Click += OnPositiveButtonClick;
            negativeButton.Click -= OnNegativeButtonClick;
            negativeButton.Click += OnNegativeButtonClick;
        }

        /// <summary>
        /// Runs the model's OK command and closes the dialog only when the command allows it.
        /// </summary>
        private void OnPositiveButtonClick(object sender, EventArgs e)
        {
            if (ModelTask.Result.OkCommand.CanExecute(null))
            {
                ModelTask.Result.OkCommand.Execute(null);
                Dismiss();
            }
        }

        /// <summary>
        /// Runs the model's cancel command and closes the dialog under the same condition as OK.
        /// </summary>
        private void OnNegativeButtonClick(object sender, EventArgs e)
        {
            if (ModelTask.Result.CancelCommand.CanExecute(null))
            {
                ModelTask.Result.CancelCommand.Execute(null);
                Dismiss();
            }
        }

        /// <summary>
        /// Adds the last binding, which keeps the OK button's enabled state tied to IsOkEnabled,
        /// then applies the whole set. Clearing the field afterwards makes the OnShow check skip
        /// any later call, so the set is applied once.
        /// </summary>
        private void FinishBinding(AlertDialog dialog)
        {
            _bindingSet.Bind(dialog.GetButton((int)DialogButtonType.Positive)).For(v => v.Enabled)
                .To(m => m.IsOkEnabled);
            _bindingSet.Apply();
            _bindingSet = null;
        }

        /// <summary>
        /// Shows the loading overlay while the loading task runs and removes it from layout when
        /// the task stops.
        /// </summary>
        protected override void OnLoadingTaskStateChanged(bool isRunning, bool justStopped)
        {
            ProgressBar.Visibility = isRunning ? ViewStates.Visible : ViewStates.Gone;
        }

        #endregion

        #region Binding Testing

        /// <summary>
        /// Binding target for the spreadsheet: setting it hands the model to the view, and reading
        /// it returns the model's current spreadsheet.
        /// </summary>
        public SpreadSheetModel BindingSpreadsheet { get => ModelTask.Result.SpreadSheet; set => SpreadSheetLayout.Model = value; }

        #endregion

        #region Internal

        /// <summary>
        /// Drops bindings that were never applied, so a recreated view starts from a fresh set made
        /// in OnModelLoadedOnUiThread.
        /// </summary>
        private void OnDestroyViewSpecific()
        {
            _bindingSet = null;
        }

        #endregion

        /// <summary>
        /// Cached reference to a view in the current hierarchy, filled on first access by the
        /// property below and reset to null in OnDestroyView. Each field below follows the same
        /// pattern.
        /// </summary>
        global::Android.Widget.TextView? _customerNumberLabel;

        /// <summary>
        /// Looks up the view by id on first use and returns the cached instance after that.
        /// </summary>
        public global::Android.Widget.TextView CustomerNumberLabel
        {
            get
            {
                if (_customerNumberLabel is null)
                {
                    _customerNumberLabel = this.FindViewById<global::Android.Widget.TextView>(Resource.Id.customerNumberLabel);
                }
                return _customerNumberLabel;
            }
        }

        global::Android.Widget.TextView? _customerNameLabel;

        public global::Android.Widget.TextView CustomerNameLabel
        {
            get
            {
                if (_customerNameLabel is null)
                {
                    _customerNameLabel = this.FindViewById<global::Android.Widget.TextView>(Resource.Id.customerNameLabel);
                }
                return _customerNameLabel;
            }
        }

        global::Android.Widget.TextView? _countryLabel;

        public global::Android.Widget.TextView CountryLabel
        {
            get
            {
                if (_countryLabel is null)
                {
                    _countryLabel = this.FindViewById<global::Android.Widget.TextView>(Resource.Id.countryLabel);
                }
                return _countryLabel;
            }
        }

        global::Android.Widget.TextView? _stateLabel;

        public global::Android.Widget.TextView StateLabel
        {
            get
            {
                if (_stateLabel is null)
                {
                    _stateLabel = this.FindViewById<global::Android.Widget.TextView>(Resource.Id.stateLabel);
                }
                return _stateLabel;
            }
        }

        global::Android.Widget.TextView? _cityLabel;

        public global::Android.Widget.TextView CityLabel
        {
            get
            {
                if (_cityLabel is null)
                {
                    _cityLabel = this.FindViewById<global::Android.Widget.TextView>(Resource.Id.cityLabel);
                }
                return _cityLabel;
            }
        }

        global::Android.Widget.TextView? _zipCodeLabel;

        public global::Android.Widget.TextView ZipCodeLabel
        {
            get
            {
                if (_zipCodeLabel is null)
                {
                    _zipCodeLabel = this.FindViewById<global::Android.Widget.TextView>(Resource.Id.zipCodeLabel);
                }
                return _zipCodeLabel;
            }
        }

        global::Android.Widget.EditText? _customerNumberValue;

        public global::Android.Widget.EditText CustomerNumberValue
        {
            get
            {
                if (_customerNumberValue is null)
                {
                    _customerNumberValue = this.FindViewById<global::Android.Widget.EditText>(Resource.Id.customerNumberValue);
                }
                return _customerNumberValue;
            }
        }

        global::Android.Widget.EditText? _customerNameValue;

        public global::Android.Widget.EditText CustomerNameValue
        {
            get
            {
                if (_customerNameValue is null)
                {
                    _customerNameValue = this.FindViewById<global::Android.Widget.EditText>(Resource.Id.customerNameValue);
                }
                return _customerNameValue;
            }
        }

        /// <summary>
        /// Spinners are MvxSpinner so they accept the ItemsSource binding and expose the Adapter
        /// that the Selected* setters search.
        /// </summary>
        global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner? _countryValue;

        public global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner CountryValue
        {
            get
            {
                if (_countryValue is null)
                {
                    _countryValue = this.FindViewById<global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.countryValue);
                }
                return _countryValue;
            }
        }

        global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner? _stateValue;

        public global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner StateValue
        {
            get
            {
                if (_stateValue is null)
                {
                    _stateValue = this.FindViewById<global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.stateValue);
                }
                return _stateValue;
            }
        }

        global::Android.Widget.EditText? _cityValue;

        public global::Android.Widget.EditText CityValue
        {
            get
            {
                if (_cityValue is null)
                {
                    _cityValue = this.FindViewById<global::Android.Widget.EditText>(Resource.Id.cityValue);
                }
                return _cityValue;
            }
        }

        global::Android.Widget.EditText? _zipCodeValue;

        public global::Android.Widget.EditText ZipCodeValue
        {
            get
            {
                if (_zipCodeValue is null)
                {
                    _zipCodeValue = this.FindViewById<global::Android.Widget.EditText>(Resource.Id.zipCodeValue);
                }
                return _zipCodeValue;
            }
        }

        global::Android.Widget.TextView? _customerClassLabel;

        public global::Android.Widget.TextView CustomerClassLabel
        {
            get
            {
                if (_customerClassLabel is null)
                {
                    _customerClassLabel = this.FindViewById<global::Android.Widget.TextView>(Resource.Id.customerClassLabel);
                }
                return _customerClassLabel;
            }
        }

        global::Android.Widget.TextView? _customerGroupLabel;

        public global::Android.Widget.TextView CustomerGroupLabel
        {
            get
            {
                if (_customerGroupLabel is null)
                {
                    _customerGroupLabel = this.FindViewById<global::Android.Widget.TextView>(Resource.Id.customerGroupLabel);
                }
                return _customerGroupLabel;
            }
        }

        global::Android.Widget.TextView? _saleOfficeLabel;

        public global::Android.Widget.TextView SaleOfficeLabel
        {
            get
            {
                if (_saleOfficeLabel is null)
                {
                    _saleOfficeLabel = this.FindViewById<global::Android.Widget.TextView>(Resource.Id.saleOfficeLabel);
                }
                return _saleOfficeLabel;
            }
        }

        global::Android.Widget.TextView? _saleOrgLabel;

        public global::Android.Widget.TextView SaleOrgLabel
        {
            get
            {
                if (_saleOrgLabel is null)
                {
                    _saleOrgLabel = this.FindViewById<global::Android.Widget.TextView>(Resource.Id.saleOrgLabel);
                }
                return _saleOrgLabel;
            }
        }

        global::Android.Widget.Button? _searchButton;

        public global::Android.Widget.Button SearchButton
        {
            get
            {
                if (_searchButton is null)
                {
                    _searchButton = this.FindViewById<global::Android.Widget.Button>(Resource.Id.searchButton);
                }
                return _searchButton;
            }
        }

        global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner? _customerClassValue;

        public global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner CustomerClassValue
        {
            get
            {
                if (_customerClassValue is null)
                {
                    _customerClassValue = this.FindViewById<global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.customerClassValue);
                }
                return _customerClassValue;
            }
        }

        global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner? _customerGroupValue;

        public global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner CustomerGroupValue
        {
            get
            {
                if (_customerGroupValue is null)
                {
                    _customerGroupValue = this.FindViewById<global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.customerGroupValue);
                }
                return _customerGroupValue;
            }
        }

        global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner? _saleOfficeValue;

        public global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner SaleOfficeValue
        {
            get
            {
                if (_saleOfficeValue is null)
                {
                    _saleOfficeValue = this.FindViewById<global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.saleOfficeValue);
                }
                return _saleOfficeValue;
            }
        }

        global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner? _saleOrgValue;

        public global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner SaleOrgValue
        {
            get
            {
                if (_saleOrgValue is null)
                {
                    _saleOrgValue = this.FindViewById<global::MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.saleOrgValue);
                }
                return _saleOrgValue;
            }
        }

        /// <summary>
        /// Custom view that displays the search results spreadsheet. It receives its model through
        /// BindingSpreadsheet.
        /// </summary>
        global::MiviNor.UI.Droid.Infrastructure.SpreadSheetView? _spreadSheetLayout;

        public global::MiviNor.UI.Droid.Infrastructure.SpreadSheetView SpreadSheetLayout
        {
            get
            {
                if (_spreadSheetLayout is null)
                {
                    _spreadSheetLayout = this.FindViewById<global::MiviNor.UI.Droid.Infrastructure.SpreadSheetView>(Resource.Id.spreadSheetLayout);
                }
                return _spreadSheetLayout;
            }
        }

        /// <summary>
        /// A FrameLayout used as the loading overlay, shown and hidden by
        /// OnLoadingTaskStateChanged.
        /// </summary>
        global::Android.Widget.FrameLayout? _progressBar;

        public global::Android.Widget.FrameLayout ProgressBar
        {
            get
            {
                if (_progressBar is null)
                {
                    _progressBar = this.FindViewById<global::Android.Widget.FrameLayout>(Resource.Id.progressBar);
                }
                return _progressBar;
            }
        }

        /// <summary>
        /// Shows the model's loading message text.
        /// </summary>
        global::Android.Widget.TextView? _loadingMessage;

        public global::Android.Widget.TextView LoadingMessage
        {
            get
            {
                if (_loadingMessage is null)
                {
                    _loadingMessage = this.FindViewById<global::Android.Widget.TextView>(Resource.Id.loadingMessage);
                }
                return _loadingMessage;
            }
        }

        /// <summary>
        /// Clears pending bindings and every cached view reference before the base teardown.
        /// Without this, lookups after the view is recreated would return views from the destroyed
        /// hierarchy.
        /// </summary>
        public override void OnDestroyView()
        {
            OnDestroyViewSpecific();
            _customerNumberLabel = null;
            _customerNameLabel = null;
            _countryLabel = null;
            _stateLabel = null;
            _cityLabel = null;
            _zipCodeLabel = null;
            _customerNumberValue = null;
            _customerNameValue = null;
            _countryValue = null;
            _stateValue = null;
            _cityValue = null;
            _zipCodeValue = null;
            _customerClassLabel = null;
            _customerGroupLabel = null;
            _saleOfficeLabel = null;
            _saleOrgLabel = null;
            _searchButton = null;
            _customerClassValue = null;
            _customerGroupValue = null;
            _saleOfficeValue = null;
            _saleOrgValue = null;
            _spreadSheetLayout = null;
            _progressBar = null;
            _loadingMessage = null;
            // The base teardown runs last, after the fragment's own references are already
            // released.
            base.OnDestroyView();
        }
    }
}
