using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text.Util;
using Android.Views;
using Android.Widget;
using MiviNor.Common;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;

namespace MiviNor.UI.Droid.FinalScreens.Jobs
{
	/// <summary>
	/// Dialog for "Send To" action.
	/// </summary>
	public class SendJobToDialog : FragmentModelBase<SendToModelBase>, IDialogInterfaceOnShowListener
	{
		private ContactsReader _contactsReader;
		private readonly IWorkflowAggregator _workflowAggregator = Bootstrapper.Container.Resolve<IWorkflowAggregator>();
		private MultiAutoCompleteTextView _email;
		private EditText _comment;
		private TextView _error;

		public MultiAutoCompleteTextView Email
		{
			get { return _email ?? (_email = this.FindViewById<MultiAutoCompleteTextView>(Resource.Id.email)); }
		}
		public EditText Comment
		{
			get { return _comment ?? (_comment = this.FindViewById<EditText>(Resource.Id.comment)); }
		}
		public TextView Error
		{
			get { return _error ?? (_error = this.FindViewById<TextView>(Resource.Id.error)); }
		}

		public SendJobToDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public SendJobToDialog(SendToModelBase model, ModelBase parentModel = null) : base(Task.FromResult(model), parentModel)
		{
		}

		/// <summary>
		/// In dialog mode the bound layout is inflated here and stored in DialogView, which makes
		/// OnCreateView return null.
		/// </summary>
		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var builder = new AlertDialog.Builder(Activity);

			InitBindingContext(Activity.LayoutInflater);
			var inflater = AndroidBindingContext.BindingInflate(Resource.Layout.DialogSendTo, null);

			// The positive button needs a handler to be shown at all; the real click handling is
			// attached in OnShow, so the dialog is not dismissed automatically on Send.
			builder.SetView(inflater)
				.SetPositiveButton(Resource.Send, (s, e) => { /* Empty EventHandler to show positive button */ })
				.SetNegativeButton(Resource.Cancel, (s, e) => { }) // will be handled by cancel method
				.SetTitle(Resource.SendCopyTo);

			var dialog = builder.Create();
			dialog.SetOnShowListener(this);
			dialog.DismissEvent += DialogOnDismissEvent;

			DialogView = inflater;

			return dialog;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			if (DialogView != null)
				return null;
			InitBindingContext(inflater);

			return this.AndroidBindingContext.BindingInflate(Resource.Layout.DialogSendTo, container, false);
		}

		public override void OnInitialViewSetup()
		{
			//seems to be required for kitkat so that email auto complete can
			//work with commas for multiple emails
			this.Email.SetTokenizer(new Rfc822Tokenizer());
			// Opens the suggestion list as soon as the e-mail field gets focus.
			this.Email.FocusChange += (sender, e) => { if (e.HasFocus) Email.ShowDropDown(); }; //show email drop down on focus
		}

		//result of ShowDialog
		public void OnShow(IDialogInterface dialog)
		{
			// Buttons only exist once the dialog is shown, so the Send enabled binding and click
			// handlers are attached here.
			var dialogSnd = (AlertDialog)dialog;
			var sendBtn = dialogSnd.GetButton((int)DialogButtonType.Positive);
			var cancelBtn = dialogSnd.GetButton((int)DialogButtonType.Negative);

			var bindingSet1 = this.CreateBindingSet<SendJobToDialog, ISendToModel>();
			bindingSet1.Bind(sendBtn).For(v => v.Enabled).To(m => m.IsSendEnabled);
			bindingSet1.Apply();

			sendBtn.Click += SendButtonOnClick;
			cancelBtn.Click += CancelButtonOnClick; // this method just raises cancel event
		}

		protected override async void OnModelLoadedOnUiThread(SendToModelBase model)
		{
			Dialog.SetTitle(model.Title);

			this.DataContext = model;
			// When the model signals that the popup should close, the dialog is dismissed; Dialog
			// may already be gone.
			this.DataContext.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t => { Dialog?.Dismiss(); }, TaskScheduler.FromCurrentSynchronizationContext());

			//do the data binding, it's OK since we won't bind to this.Model
			var bindingSet = this.CreateBindingSet<SendJobToDialog, SendToModelBase>();
			bindingSet.Bind().For(v => v.BindingContacts).To(m => m.ContactsSource);
			bindingSet.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);

			//get device contacts
			if (await PermissionManager.AssertContactsPermission(Activity))
			{
				_contactsReader = new ContactsReader(Activity);
				_contactsReader.PropertyChanged += ContactsLoaded;
			}

			//actually bind
			bindingSet.Apply();

		}

		/// <summary>
		/// Write-only binding target: every new model list rebuilds the suggestion adapter.
		/// </summary>
		public List<string> BindingContacts
		{
			get { return null; }
			set { MergeContactLists(value); }
		}

		protected override void OnLoadingTaskStateChanged(bool isRunning, bool justStopped)
		{
			if (isRunning) // currently this has effect on Load() loading only
				_workflowAggregator.StartLoading(DataContext.LoadingTask, DataContext.LoadingMessage);
			// could be dismissed on save or on send, no need to dismiss on cancel
		}

		private void ContactsLoaded(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(ContactsReader.Emails) && DataContext != null)
			{
				MergeContactLists(DataContext.ContactsSource);

				Email.ShowDropDown();
			}
		}

		private void MergeContactLists(List<string> dalList)
		{
			// Device e-mails are combined with the model's list with duplicates removed; with no
			// reader or no e-mails yet, only the model's list is used.
			var phoneContacts = _contactsReader?.Emails?.ToList();
			var contactsList = phoneContacts?.Union(dalList).ToList() ?? dalList;

			Email.Adapter = new ArrayAdapter<string>(Activity,
				 /* default autocompletetextview layout */ Android.Resource.Layout.SimpleDropDownItem1Line,
				 /* default autocompletetextview id   */ Android.Resource.Id.Text1,
				 contactsList);
		}

		private void SendButtonOnClick(object sender, EventArgs eventArgs)
		{
			// The loading indicator is started only for a send that is still running.
			var job = this.DataContext?.Send();
			if (job != null && !job.IsCompleted)
				_workflowAggregator.StartLoading(job, DataContext.LoadingMessage);
		}
 
		private void CancelButtonOnClick(object sender, EventArgs eventArgs)
		{
			Dialog.Cancel();
		}

		private void DialogOnDismissEvent(object sender, EventArgs e)
		{
			//Dismiss Event is earlier than Cancel (that raises by Back button and touching outside the dialog)
			//so we must not use it
		}

		/// <summary>
		/// Cancel covers the Cancel button, Back and touching outside, so the model is told to
		/// cancel here rather than on dismiss.
		/// </summary>
		public override void OnCancel(IDialogInterface dialog)
		{
			base.OnCancel(dialog);
			this.DataContext?.Cancel();
		}

		private void OnDestroyViewSpecific()
		{
		}

		public override void OnDestroyView()
		{
			this.OnDestroyViewSpecific();
			_email = null;
			_comment = null;
			_error = null;
			base.OnDestroyView();
		}
	}
}
