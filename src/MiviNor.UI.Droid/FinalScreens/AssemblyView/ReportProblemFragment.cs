/*
 * Lets the user pick a problem subject from a drop-down and send a report from a dialog with Send
 * and Cancel buttons. OnCreateDialog inflates the bound layout into the AlertDialog, so
 * OnCreateView returns null once that view exists. OnShow binds the Send button to the model's
 * command and enabled flag, because the dialog buttons exist only after the dialog is shown. When
 * the model loads, the drop-down is filled with the enum texts behind a prompt, and a selection
 * maps the text back to its key. Completing the model's close task dismisses the dialog, and any
 * other dismissal completes that task with false.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using MiviNor.Client.Infrastructure.View_Models.Workbench;

using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Enumerations.Constants;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;

using MvvmCross.Binding.BindingContext;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Environment = System.Environment;

namespace MiviNor.UI.Droid.FinalScreens.AssemblyView
{
	public class ReportProblemFragment : FragmentModelBase<ReportProblemViewModel>, IDialogInterfaceOnShowListener
	{
		private DropDownListSimpleAdapter _adapter;

		public ReportProblemFragment(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
		/// <summary>
		/// The model is already available, so it is wrapped in a completed task for the base class.
		/// </summary>
		public ReportProblemFragment(ReportProblemViewModel model, ModelBase parentModel = null) : base(Task.FromResult(model), parentModel) { }

		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var builder = new Android.App.AlertDialog.Builder(Activity);
			InitBindingContext(LayoutInflater.From(Activity));
			var view = AndroidBindingContext.BindingInflate(Resource.Layout.ReportProblemView, null);

			// Send takes its action from the command bound in OnShow, not from this empty handler.
			builder.SetView(view)
				.SetTitle(MiviNor.Common.ClientLocalizableResources.Resource.ReportProblem)
				.SetPositiveButton(MiviNor.Common.ClientLocalizableResources.Resource.Send, (o, arg) => {})
				.SetNegativeButton(MiviNor.Common.ClientLocalizableResources.Resource.Cancel, (o, arg) => {});

			var dialog = builder.Create();
			// The fragment receives both show and dismiss callbacks, which is where button binding
			// and close-task completion happen.
			dialog.SetOnShowListener(this);
			dialog.SetOnDismissListener(this);

			DialogView = view;

			return dialog;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			if (DialogView != null)
			{
				return null;
			}
			InitBindingContext(inflater);
			return AndroidBindingContext.BindingInflate(Resource.Layout.ReportProblemView, container, false);
		}

		public override void OnInitialViewSetup()
		{
		}

		public void OnShow(IDialogInterface dialog)
		{
			// GetButton returns the button only after the dialog is shown, which is why the
			// binding is made here.
			var button = ((Android.App.AlertDialog)dialog).GetButton((int)DialogButtonType.Positive);

			var set = this.CreateBindingSet<ReportProblemFragment, ReportProblemViewModel>();
			set.Bind(button)
				.To(m => m.SendCommand);

			set.Bind(button)
				.For(v => v.Enabled)
				.To(m => m.SendButtonEnabled);
			set.Apply();
		}

		protected override void OnModelLoadedOnUiThread(ReportProblemViewModel model)
		{
			DataContext = model;

			var set = this.CreateBindingSet<ReportProblemFragment, ReportProblemViewModel>();
			set.Bind()
				.For(v => v.BindingAdditionalInfo)
				.To(m => m.AdditionalInfosSource);

			set.Bind(ProgressBar)
				.For("Visible")
				.To(m => m.IsBusy);

			set.Bind(LoadingMessage)
				.To(m => m.WaitMessage);
			set.Apply();

			// Position 0 holds the prompt, so the drop-down list is shifted by one. For example,
			// values [A, B] become [prompt, A, B].
			var itemSource = DataContext.ReportProblemEnumItems.Values.ToList();
			itemSource.Insert(0, MiviNor.Common.ClientLocalizableResources.Resource.SelectReportProblemSubject);

			_adapter = new DropDownListSimpleAdapter(itemSource);
			_adapter.SelectionMade += EnumAdapterOnSelectionMade;
			EnumDropDown.DropDownAdapter = _adapter;

			// The continuation runs on the UI synchronization context, so Dismiss is called on the
			// UI thread.
			DataContext.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t => Dismiss(), TaskScheduler.FromCurrentSynchronizationContext());
		}

		private void EnumAdapterOnSelectionMade(object sender, EventArgs e)
		{
			var selectedText = (string)_adapter.GetItem(_adapter.SelectedIndex);
			// The selected text is matched back to its key by value, and the first match wins if
			// texts repeat. Choosing the prompt matches nothing, so the key type's default is
			// stored.
			var selectedEnum = DataContext.ReportProblemEnumItems.FirstOrDefault(kvp => kvp.Value == selectedText).Key;
			DataContext.SelectedReportProblemEnumItem = selectedEnum;
			// Raised here so the Send button's bound Enabled state is read again after the
			// selection changes.
			DataContext.RaisePropertyChanged(nameof(DataContext.SendButtonEnabled));
		}

		public List<string> BindingAdditionalInfo
		{
			// The getter always returns null because the binding only flows from the model into
			// the view.
			get { return null; }
			set
			{
				// A null or empty list hides both the label and the text. Otherwise each entry is
				// placed on its own line.
				if (value == null || value.Count == 0)
				{
					AdditionalInfo.Visibility = AdditionalInfoLabel.Visibility = ViewStates.Gone;
					return;
				}
				AdditionalInfo.Visibility = AdditionalInfoLabel.Visibility = ViewStates.Visible;
				AdditionalInfo.Text = string.Join(Environment.NewLine, value);
			}
		}

		public override void OnDismiss(IDialogInterface dialog)
		{
			// When DataContext is null, the comparison evaluates to false, so nothing is completed
			// before the model has loaded.
			if (DataContext?.ClosePopupWindowTaskCompletionSource.Task.IsCompleted == false)
			{
				// if user closed this with back key, etc
				DataContext.ClosePopupWindowTaskCompletionSource.TrySetResult(false);
			}
			base.OnDismiss(dialog);
		}

		#region Generated Code
		private void OnDestroyViewSpecific()
		{
			if (_adapter != null)
			{
				// Unsubscribing stops the adapter from calling back into a fragment whose view is
				// gone.
				_adapter.SelectionMade -= EnumAdapterOnSelectionMade;
			}
		}

		public DropDownList EnumDropDown => _enumDropDown ??= this.FindViewById<DropDownList>(Resource.Id.EnumDialog_DropDown);
		private DropDownList _enumDropDown;

		public TextView AdditionalInfoLabel => _additionalInfoLabel ??= this.FindViewById<TextView>(Resource.Id.EnumDialog_AdditionalInfoLabel);
		private TextView _additionalInfoLabel;

		public EditText AdditionalInfo => _additionalInfo ??= this.FindViewById<EditText>(Resource.Id.EnumDialog_AdditionalInfo);
		private EditText _additionalInfo;

		public FrameLayout ProgressBar => _progressBar ??= this.FindViewById<FrameLayout>(Resource.Id.Input_ProgressBar);
		private FrameLayout _progressBar;

		public TextView LoadingMessage => _loadingMessage ??= this.FindViewById<TextView>(Resource.Id.LoadingMessage);
		private TextView _loadingMessage;

		public override void OnDestroyView()
		{
			OnDestroyViewSpecific();

			_enumDropDown = null;
			_additionalInfoLabel = null;
			_additionalInfo = null;
			_progressBar = null;
			_loadingMessage = null;

			base.OnDestroyView();
		}
		#endregion
	}
}
