/*
 * Shows a non-cancellable account-creation dialog bound to a CreateAccountMobileViewModel.
 * OnCreateDialog inflates the form, marks mandatory labels with a coloured star, fills the terms
 * and privacy texts, and adds three placeholder buttons. OnShow binds those buttons and the three
 * spinners to the model once the dialog exists. Spinner choices flow to the model through
 * OnItemSelected, and model selections flow back through the write-only Binding* properties. Form
 * views are found lazily, cached, and cleared in OnDestroyView. The dialog dismisses itself when
 * the model's close-popup task completes.
 */
using System;
using System.Threading.Tasks;
using System.Waf.Applications;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.UserLogin;
using MiviNor.DataContractsInterface.User;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using Environment = System.Environment;

namespace MiviNor.UI.Droid.FinalScreens.UserAgreement
{
	public class SignUpDialog : FragmentModelBase<CreateAccountMobileViewModel>, IDialogInterfaceOnShowListener, AdapterView.IOnItemSelectedListener
	{
		private readonly CreateAccountMobileViewModel _model;

		private readonly IWorkflowAggregator _workflowAggregator = Bootstrapper.Container.Resolve<IWorkflowAggregator>();

		public SignUpDialog(CreateAccountMobileViewModel model) : base(Task.FromResult(model))
		{
			_model = model;
			RetainInstance = true;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			// The dialog has no guest path, so the only ways to leave it are its own buttons.
			Cancelable = false;
			var builder = new AlertDialog.Builder(Activity);

			// The binding context is prepared before BindingInflate uses it to inflate the bound
			// layout.
			InitBindingContext(Activity.LayoutInflater);
			DialogView = AndroidBindingContext.BindingInflate(Resource.Layout.DialogCreateAccout, null);

			// Each mandatory label gets a trailing star for ColorizeStar to colour. A Spannable
			// buffer keeps that span on the text.
			MandatoryFields.SetText((ViewHelper.ColorizeStar(Resource.MandatoryField + "*)")), TextView.BufferType.Spannable);
			FirstName.SetText(ViewHelper.ColorizeStar(Resource.FirstName + " *"), TextView.BufferType.Spannable);
			LastName.SetText(ViewHelper.ColorizeStar(Resource.LastName + " *"), TextView.BufferType.Spannable);
			YourEmail.SetText(ViewHelper.ColorizeStar(Resource.YourEmail + " *"), TextView.BufferType.Spannable);
			RetypeEmail.SetText(ViewHelper.ColorizeStar(Resource.RetypeEmail + " *"), TextView.BufferType.Spannable);
			Country.SetText(ViewHelper.ColorizeStar(Resource.Country + " *"), TextView.BufferType.Spannable);

			// The terms text is turned into a span with clickable parts, and the star is coloured
			// as on the other mandatory labels.
			ViewHelper.SetTextWithAClickableSpan(AcceptTermsOfUse, ViewHelper.ColorizeStar(ViewHelper.TextFormatToSpannable(_model.AcceptTermsOfUse)));

			OptInToEmail.Text = _model.OptInToEmailMarketing;
			ViewHelper.SetTextWithAClickableSpan(PrivacyPolicyNotification, ViewHelper.TextFormatToSpannable(_model.PrivacyPolicyNotification));

			builder.SetView(DialogView)
				.SetTitle(_model.DalViewModel.Caption)
				.SetPositiveButton("temp", (s, e) => { })
				.SetNeutralButton(Resource.AlreadyRegistered + Environment.NewLine + Resource.SignIn, (s, e) => { })
				.SetNegativeButton(Resource.Cancel, (s, e) => { });

			var dialog = builder.Create();
			dialog.SetOnShowListener(this);
			dialog.SetCancelable(false);
			dialog.SetCanceledOnTouchOutside(false);

			return dialog;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// When the dialog carries its own inflated view, the fragment supplies no separate
			// view.
			if (DialogView != null)
			{
				return null;
			}

			return base.OnCreateView(inflater, container, savedInstanceState);
		}

		public override void OnInitialViewSetup()
		{
			// All three spinners report to this fragment's OnItemSelected, which tells them apart
			// by the parent argument.
			CountryValue.OnItemSelectedListener = this;
			StateRegionValue.OnItemSelectedListener = this;
			IndustryValue.OnItemSelectedListener = this;
		}

		public override void OnResume()
		{
			base.OnResume();
			if (ShowsDialog)
			{
				var metrics = Activity.Resources.DisplayMetrics;
				// The width is 600 density-independent pixels converted to pixels: at a density of
				// 2.0 it becomes 1200 px. The height follows the content.
				Dialog.Window.SetLayout((int)(600 * metrics.Density), (int)ViewGroup.LayoutParams.WrapContent);
				// Clearing these flags lets the dialog's text fields take focus and bring up the
				// soft keyboard.
				Dialog.Window.ClearFlags(WindowManagerFlags.NotFocusable | WindowManagerFlags.AltFocusableIm);
			}
		}

		protected override void OnModelLoadedOnUiThread(CreateAccountMobileViewModel model)
		{
			DataContext = model;

			// Dismisses when the workflow completes the close source; this continuation runs on the
			// UI thread.
			DataContext.DalViewModel.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t => { Dismiss(); }, TaskScheduler.FromCurrentSynchronizationContext());
		}

		public void OnShow(IDialogInterface dialog)
		{
			var buttonOk = ((AlertDialog) dialog).GetButton((int) DialogButtonType.Positive);
			var buttonClose = ((AlertDialog) dialog).GetButton((int) DialogButtonType.Negative);
			var buttonSignin = ((AlertDialog) dialog).GetButton((int) DialogButtonType.Neutral);

			var bindingDescriptionSet = this.CreateBindingSet<SignUpDialog, CreateAccountMobileViewModel>();

			bindingDescriptionSet.Bind(buttonOk).To(m => m.RegisterAccountCommand);
            // The positive button's caption comes from the model, replacing the placeholder text.
            bindingDescriptionSet.Bind(buttonOk).For(v => v.Text).To(m => m.DalViewModel.ButtonCaption);
			bindingDescriptionSet.Bind(buttonSignin).To(m => m.DalViewModel.SignInCommand);
            // Sign In and Cancel are bound to the same flag, with Cancel's binding negated, so
            // exactly one of the two buttons is visible.
            bindingDescriptionSet.Bind(buttonSignin).For("Visible").To(m => m.DalViewModel.AllowsSignIn);

            bindingDescriptionSet.Bind(buttonClose).To(m => m.CloseCommand);
            bindingDescriptionSet.Bind(buttonClose).For("Visible").To(m => m.DalViewModel.AllowsSignIn).WithConversion("Not", null);

			// The model's LoadingTask is sent to the BindingLoadingTask setter, which reports
			// unfinished loads to the workflow aggregator.
			bindingDescriptionSet.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);

			bindingDescriptionSet.Bind(IndustryValue).For(v => v.ItemsSource).To(m => m.DalViewModel.Industries);
			bindingDescriptionSet.Bind(CountryValue).For(v => v.ItemsSource).To(m => m.DalViewModel.Countries);
            bindingDescriptionSet.Bind(StateRegionValue).For(v => v.ItemsSource).To(m => m.DalViewModel.States);

            // These bindings are effectively one-way into the view. Their getters return null, and
            // changes from the user return through OnItemSelected.
            bindingDescriptionSet.Bind().For(v => v.BindingSelectedIndustry).To(m => m.DalViewModel.SelectedIndustry);
            bindingDescriptionSet.Bind().For(v => v.BindingSelectedCountry).To(m => m.DalViewModel.SelectedCountry);
            bindingDescriptionSet.Bind().For(v => v.BindingSelectedState).To(m => m.DalViewModel.SelectedState);

			bindingDescriptionSet.Apply();
		}


		#region Binding ILoadingTask

		public Task BindingLoadingTask
		{
			// The getter always returns null, so this property only receives values from the
			// binding.
			get { return null; }
			set
			{
				if (value != null && !value.IsCompleted)
				{
					// The loading indicator stops when either the load finishes or the popup is
					// closed.
					_workflowAggregator.StartLoading(
						Task.WhenAny(value, DataContext.DalViewModel.ClosePopupWindowTaskCompletionSource.Task));
				}
			}
		}

		#endregion


        #region BindingIndustry

        public IIndustryInfo BindingSelectedIndustry
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    // SetSelection makes the spinner fire OnItemSelected, which compares the
                    // choice with the model before writing it back. That comparison stops a
                    // selection loop.
                    IndustryValue.SetSelection(IndustryValue.Adapter.GetPosition(value));
                }
            }
        }

        public ICountryInfo BindingSelectedCountry
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    CountryValue.SetSelection(CountryValue.Adapter.GetPosition(value));
                }
            }
        }

        public IStateRegionInfo BindingSelectedState
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    StateRegionValue.SetSelection(StateRegionValue.Adapter.GetPosition(value));
                }
            }
        }
        #endregion

        #region Spinner configure

        public void OnItemSelected(AdapterView parent, View view, int position, long id)
		{
            // The spinner position is used directly as an index into the model's list, so the
            // adapter items must stay in the same order as that list. Negative positions and
            // missing lists are skipped.
            if (parent == IndustryValue && position >= 0 && DataContext.DalViewModel.Industries != null)
            {
                var selectedIndustry = DataContext.DalViewModel.Industries[position];
                // The model is written only on a real change. This avoids re-triggering the
                // model-to-spinner binding after SetSelection.
                if (DataContext.DalViewModel.SelectedIndustry != selectedIndustry)
                {
                    DataContext.DalViewModel.SelectedIndustry = selectedIndustry;
                }
            }

            if (parent == CountryValue && position >= 0 && DataContext.DalViewModel.Countries != null)
            {
                var selectedCountry = DataContext.DalViewModel.Countries[position];
                if (DataContext.DalViewModel.SelectedCountry != selectedCountry)
                {
                    DataContext.DalViewModel.SelectedCountry = selectedCountry;
                }
            }

            if (parent == StateRegionValue && position >= 0 && DataContext.DalViewModel.States != null)
            {
                var selectedState = DataContext.DalViewModel.States[position];
                if (DataContext.DalViewModel.SelectedState != selectedState)
                {
                    DataContext.DalViewModel.SelectedState = selectedState;
                }
            }
		}

		private void OnDestroyViewSpecific()
		{
		}

		public void OnNothingSelected(AdapterView parent)
		{
		}

		#endregion

		#region Auto-generated binding properties

		/// <summary>
		/// Each view is looked up on first access and cached. OnDestroyView clears the cache so the
		/// next view is searched again.
		/// </summary>
		public TextView MandatoryFields => _mandatoryFields ?? (_mandatoryFields = this.FindViewById<TextView>(Resource.Id.textView_mandatoryFields));
		private TextView _mandatoryFields;

		public TextView FirstName => _firstName ?? (_firstName = this.FindViewById<TextView>(Resource.Id.textView_firstName));
		private TextView _firstName;

		public TextView LastName => _lastName ?? (_lastName = this.FindViewById<TextView>(Resource.Id.textView_lastName));
		private TextView _lastName;

		public TextView YourEmail => _yourEmail ?? (_yourEmail = this.FindViewById<TextView>(Resource.Id.textView_yourEmail));
		private TextView _yourEmail;

		public TextView RetypeEmail => _retypeEmail ?? (_retypeEmail = this.FindViewById<TextView>(Resource.Id.textView_retypeEmail));
		private TextView _retypeEmail;

		public MvxSpinner IndustryValue => _industryValue ?? (_industryValue = this.FindViewById<MvxSpinner>(Resource.Id.spinner_industryValue));
		private MvxSpinner _industryValue;

		public EditText OtherIndustryValue => _otherIndustryValue ?? (_otherIndustryValue = this.FindViewById<EditText>(Resource.Id.edit_otherIndustryValue));
		private EditText _otherIndustryValue;

		public TextView Country => _country ?? (_country = this.FindViewById<TextView>(Resource.Id.textView_country));
		private TextView _country;

		public MvxSpinner CountryValue => _countryValue ?? (_countryValue = this.FindViewById<MvxSpinner>(Resource.Id.spinner_countryValue));
		private MvxSpinner _countryValue;

		public MvxSpinner StateRegionValue => _stateRegionValue ?? (_stateRegionValue = this.FindViewById<MvxSpinner>(Resource.Id.spinner_stateRegionValue));
		private MvxSpinner _stateRegionValue;

		public TextView AcceptTermsOfUse => _acceptTermsOfUse ?? (_acceptTermsOfUse = this.FindViewById<TextView>(Resource.Id.textView_acceptTermsOfUse));
		private TextView _acceptTermsOfUse;

		public TextView OptInToEmail => _optInToEmail ?? (_optInToEmail = this.FindViewById<TextView>(Resource.Id.textView_optInToEmail));
		private TextView _optInToEmail;

		public TextView PrivacyPolicyNotification => _privacyPolicyNotification ?? (_privacyPolicyNotification = this.FindViewById<TextView>(Resource.Id.textView_privacyPolicyNotification));
		private TextView _privacyPolicyNotification;

		public override void OnDestroyView()
		{
			// The fragment is retained across recreation, so every cached view reference is
			// dropped here. Otherwise the cache would keep pointing to views from the destroyed
			// layout.
			OnDestroyViewSpecific();

			_mandatoryFields = null;
			_firstName = null;
			_lastName = null;
			_yourEmail = null;
			_retypeEmail = null;
			_industryValue = null;
			_otherIndustryValue = null;
			_country = null;
			_countryValue = null;
			_stateRegionValue = null;
			_acceptTermsOfUse = null;
			_optInToEmail = null;
			_privacyPolicyNotification = null;

			base.OnDestroyView();
		}

		#endregion
	}
}
