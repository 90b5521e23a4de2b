/*
 * Collects the details for a quote request: the distributor email, with suggestions, and country
 * and state pickers. Email suggestions merge the device contacts, read once the contacts
 * permission is granted, with the view model's contact list. They are rebuilt whenever either
 * source changes. The country and state spinners are fed by write-only binding properties. A
 * selection that arrives before its list is parked in a field and applied once the list is set.
 * Spinner picks are written back to the view model. Handlers and the menu are detached when the
 * view is destroyed.
 */
#pragma warning disable 1591

namespace MiviNor.UI.Droid.FinalScreens.ECommerce
{
	using System;
	using System.Threading.Tasks;
	using System.Linq;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Xml.Serialization;
	using Android.OS;
	using Android.Text;
	using Android.Runtime;
	using Android.Text.Util;
	using Android.Views;
	using Android.Widget;
	using MvvmCross.Binding.BindingContext;
	using MvvmCross.Platforms.Android.Binding;
	using UI.Droid.Infrastructure;
	using MiviNor.CommonMobile.Presenters.ECommerce;
	using MiviNor.Common;
	using MiviNor.MobilePresenters.Models.UiModelsBase;
	using MiviNor.DataContractsInterface.User;
	using MiviNor.CommonMobile.Helpers;
	using UI.Droid.Extensions;
	using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;

	internal class RequestQuoteFromDistributorFragment : FragmentModelBase<RequestQuoteWithoutSoltetorMobileViewModel>, AdapterView.IOnItemSelectedListener
	{
		private System.IDisposable _menuHelper;
		
		/// <summary>
		/// Holds a selection received while its spinner had no adapter or the value was not yet in
		/// the list; the matching list setter applies it and then clears it.
		/// </summary>
		private ICountryInfo _staggeredSelectedCountry;
		private IStateRegionInfo _staggeredSelectedState;

		/// <summary>
		/// True until the contacts permission has been handled, either at setup or on the first
		/// focus of the email field, so the user is asked at most once.
		/// </summary>
		private bool _wantUserContacts = true;
		
		private ContactsReader _contactsReader;
		
		private TextView _mandatoryFieldsWarning;
		
		public TextView MandatoryFieldsWarning
		{
			get { return _mandatoryFieldsWarning ?? (_mandatoryFieldsWarning = this.FindViewById<TextView>(Resource.Id.MandatoryFieldsWarning)); }
		}
		
		private MultiAutoCompleteTextView _distributorEmail;
		
		public MultiAutoCompleteTextView DistributorEmail
		{
			get { return _distributorEmail ?? (_distributorEmail = this.FindViewById<MultiAutoCompleteTextView>(Resource.Id.DistributorEmail)); }
		}
		
		private Spinner _countrySpinner;
		
		public Spinner CountrySpinner
		{
			get { return _countrySpinner ?? (_countrySpinner = this.FindViewById<Spinner>(Resource.Id.CountrySpinner)); }
		}
		
		private Spinner _stateSpinner;
		
		public Spinner StateSpinner
		{
			get { return _stateSpinner ?? (_stateSpinner = this.FindViewById<Spinner>(Resource.Id.StateSpinner)); }
		}
		
		private LinearLayout _menuLayout;
		
		public LinearLayout MenuLayout
		{
			get { return _menuLayout ?? (_menuLayout = this.FindViewById<LinearLayout>(Resource.Id.MenuLayout)); }
		}
		
		private FrameLayout _progressBar;
		
		public FrameLayout ProgressBar
		{
			get { return _progressBar ?? (_progressBar = this.FindViewById<FrameLayout>(Resource.Id.progressBar)); }
		}
		
		private TextView _loadingMessage;
		
		public TextView LoadingMessage
		{
			get { return _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.LoadingMessage)); }
		}
		
		public RequestQuoteFromDistributorFragment(IntPtr javaReference, JniHandleOwnership transfer)
		: base(javaReference, transfer)
		{
		}
		
		public RequestQuoteFromDistributorFragment(RequestQuoteWithoutSoltetorMobileViewModel model, ModelBase parentModel = null)
			: base(Task.FromResult(model), parentModel)
		{
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
		    this.InitBindingContext(inflater);
			return this.AndroidBindingContext.BindingInflate(Resource.Layout.RequestQuoteFromDistributorFragment, container, false);
		}

		public override void OnInitialViewSetup()
		{
            // If the permission is already granted, contacts are read right away, and the flag
            // stops the focus handler from asking again.
            if (PermissionManager.HasContactsPermission(this.Activity))
            {
                this._contactsReader = new ContactsReader(this.Activity);
                this._contactsReader.PropertyChanged += this.ContactsLoaded;
                this._wantUserContacts = false;
            }

            string mandatory = ClientLocalizableResources.Resource.MandatoryField;
			int mandatoryLeng = mandatory.Length;
			// Builds the mandatory-field note followed by "*)". The span covers only the asterisk:
			// for a 10-character note the span is [10, 11). It is bold and in the tertiary colour,
			// and ExclusiveExclusive keeps the style from spreading to text inserted at either
			// edge.
			ISpannable textSpan = SpannableFactory.Instance.NewSpannable(mandatory + "*)");
			textSpan.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), mandatoryLeng, mandatoryLeng + 1, SpanTypes.ExclusiveExclusive);
			textSpan.SetSpan(new Android.Text.Style.ForegroundColorSpan(new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(this.Context, Resource.Color.tc_tertiary_colour))), mandatoryLeng, mandatoryLeng + 1, SpanTypes.ExclusiveExclusive);
			this.MandatoryFieldsWarning.SetText(textSpan, TextView.BufferType.Spannable);
			
			this.CountrySpinner.OnItemSelectedListener = this;
			this.StateSpinner.OnItemSelectedListener = this;
			// The RFC 822 tokenizer splits the field at commas, so each address in a list is
			// completed on its own.
			this.DistributorEmail.SetTokenizer(new Rfc822Tokenizer());
			this.DistributorEmail.FocusChange += this.OnDistributorEmailOnFocusChange;
		}

        /// <summary> Loads the local device contacts if a tap is on the distributorEmail field. </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     Focus change args.
        /// </param>
        private async void OnDistributorEmailOnFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // The dropdown is shown on every focus, even before contacts are loaded.
            if (e.HasFocus)
            {
                this.DistributorEmail.ShowDropDown();
                if (this._wantUserContacts)
                {
                    // The flag is cleared before the await, so focus changes while the permission
                    // prompt is open do not prompt again.
                    this._wantUserContacts = false;

                    if (await PermissionManager.AssertContactsPermission(this.Activity))
                    {
                        this._contactsReader = new ContactsReader(this.Activity);
                        this._contactsReader.PropertyChanged += this.ContactsLoaded;
                        if (this._contactsReader.Emails?.Count > 0)
                        {
                            // Not waiting for the VM to load, merging what we have already to get the faster UI response
                            // If the user won't wait for the VM to opt, he'll loose the distributor list, which is not that big deal as the user usually knows him by the email
                            this.MergeContactLists(this.DataContext.DalViewModel.ContactsSource);
                        }
                    }
                }
            }
        }

		protected override void OnModelLoadedOnUiThread(RequestQuoteWithoutSoltetorMobileViewModel model)
		{
			// Unlike the other fragments, this menu is created with false for the third argument;
			// the handle is disposed with the view.
			_menuHelper = MenuHelper.CreateMenu(MenuLayout, model.Menu, false);
			this.DataContext = model;

			var set = this.CreateBindingSet<RequestQuoteFromDistributorFragment, RequestQuoteWithoutSoltetorMobileViewModel>();
			set.Bind(LoadingMessage).For(v => v.Text).To(m => m.LoadingMessage);
			set.Bind(ProgressBar).For("Visible").To(m => m.DalViewModel.IsBusy);
			// Countries and States are bound as well as the selections, so the parking logic in
			// the selection setters handles either arrival order.
			set.Bind().For(v => v.Countries).To(m => m.DalViewModel.Countries);
			set.Bind().For(v => v.SelectedCountry).To(m => m.DalViewModel.SelectedCountry);
			set.Bind().For(v => v.States).To(m => m.DalViewModel.States);
			set.Bind().For(v => v.SelectedState).To(m => m.DalViewModel.SelectedState);
			set.Bind().For(v => v.Contacts).To(m => m.DalViewModel.ContactsSource);
			set.Apply();
		}
		
		/// <summary>
		/// The getter always returns null, so this property only serves as a binding target; each
		/// new list from the view model is merged with the device emails.
		/// </summary>
		public List<string> Contacts
		{			
			get
			{
				return null;
			}			
			set
			{
                this.MergeContactLists(value);
			}
		}
		
		/// <summary>
		/// This runs when the contacts reader reports that Emails changed. It is skipped while no
		/// model is loaded, since the view model's list is needed for the merge.
		/// </summary>
		private void ContactsLoaded(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Emails" && this.DataContext != null)
			{
                this.MergeContactLists(this.DataContext.DalViewModel.ContactsSource);
			}
		}

	    private void MergeContactLists(List<string> dalList)
	    {
	        // Union puts device emails first and drops duplicates: device [a, b] and the model's
	        // [b, c] give [a, b, c]. With no reader, or no emails yet, only the model's list is
	        // used.
	        var finalList = this._contactsReader?.Emails?.Union(dalList).ToList() ?? dalList;
	        this.DistributorEmail.Adapter = new ArrayAdapter<string>(this.Activity, Android.Resource.Layout.SimpleListItem1, Android.Resource.Id.Text1, finalList);
            // The adapter is replaced, so the dropdown is reopened if the field has focus, letting
            // the new suggestions appear at once.
            if (this.DistributorEmail.HasFocus)
            {
                this.DistributorEmail.ShowDropDown();
            }
	    }
		
		public ObservableCollection<ICountryInfo> Countries
		{			
			get
			{
				return null;
			}			
			set
			{
				// The adapter shows each name in list order, with a null name shown as empty, so
				// spinner positions match list indexes. A null list removes the adapter.
				this.CountrySpinner.Adapter = (value == null ? null : new ArrayAdapter<string>(this.Activity, Resource.Layout.Tc_spinner_item, Android.Resource.Id.Text1, value.Select(x => x.Name ?? String.Empty).ToList()));
				if (this._staggeredSelectedCountry != null && value != null)
				{
					// A parked selection is applied as soon as the list arrives, then cleared so a
					// later list does not select it again.
					this.CountrySpinner.SetSelection(value.IndexOf(this._staggeredSelectedCountry));
					this._staggeredSelectedCountry = null;
				}
			}
		}
		
		public ICountryInfo SelectedCountry
		{			
			get
			{
				return null;
			}			
			set
			{
				// A value is selected directly only when it is already in the view model's list
				// and the spinner has an adapter; otherwise it is parked for the Countries setter.
				int index = this.DataContext.DalViewModel.Countries.IndexOf(value);
				if (index >= 0 && this.CountrySpinner.Adapter != null)
				{
					this.CountrySpinner.SetSelection(index);
				}
				else
				{
					this._staggeredSelectedCountry = value;
				}
			}
		}
		
		public ObservableCollection<IStateRegionInfo> States
		{			
			get
			{
				return null;
			}			
			set
			{
				this.StateSpinner.Adapter = (value == null ? null : new ArrayAdapter<string>(this.Activity, Resource.Layout.Tc_spinner_item, Android.Resource.Id.Text1, value.Select(x => x.Name ?? String.Empty).ToList()));
				if (this._staggeredSelectedState != null && value != null)
				{
					this.StateSpinner.SetSelection(value.IndexOf(this._staggeredSelectedState));
					this._staggeredSelectedState = null;
				}
			}
		}
		
		public IStateRegionInfo SelectedState
		{			
			get
			{
				return null;
			}			
			set
			{
				// A null state is ignored here, so the current state selection and any parked
				// state stay as they are.
				if (value == null)
					return;
				
				int index = this.DataContext.DalViewModel.States.IndexOf(value);
				if (index >= 0 && this.StateSpinner.Adapter != null)
				{
					this.StateSpinner.SetSelection(index);
				}
				else
				{
					this._staggeredSelectedState = value;
				}
			}
		}
		
		/// <summary>
		/// The handlers are detached from the same DistributorEmail and reader they were attached
		/// to. This is why the method runs before OnDestroyView clears the cached fields.
		/// </summary>
		private void OnDestroyViewSpecific()
		{
			_menuHelper?.Dispose();
			this.DistributorEmail.FocusChange -= this.OnDistributorEmailOnFocusChange;
            if (this._contactsReader != null)
            {
                this._contactsReader.PropertyChanged -= this.ContactsLoaded;
            }
		}
		
		/// <summary>
		/// The position indexes the view model list directly, which works because each spinner's
		/// adapter was built from that list in the same order.
		/// </summary>
		public void OnItemSelected(Android.Widget.AdapterView parent, View view, int position, long id)
		{
			if (parent == this.CountrySpinner)
			{
				this.DataContext.DalViewModel.SelectedCountry = this.DataContext.DalViewModel.Countries[position];
			}
			else if (parent == this.StateSpinner)
			{
				this.DataContext.DalViewModel.SelectedState = this.DataContext.DalViewModel.States[position];
			}
		}
		
		/// <summary>
		/// Clearing a spinner leaves the view model's selection unchanged.
		/// </summary>
		public void OnNothingSelected(Android.Widget.AdapterView parent)
		{
		}
		
		/// <summary>
		/// The cached views are released only after the handlers are detached, and before the base
		/// teardown.
		/// </summary>
		public override void OnDestroyView()
		{
			OnDestroyViewSpecific();
			_mandatoryFieldsWarning = null;
			_distributorEmail = null;
			_countrySpinner = null;
			_stateSpinner = null;
			_menuLayout = null;
			_progressBar = null;
			_loadingMessage = null;
			base.OnDestroyView();
		}
		
	}
}
