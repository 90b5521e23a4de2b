/*
 * Shows a dialog with a header message, a spreadsheet of items and OK/Cancel buttons whose actions
 * are view model commands. OnCreateDialog reads the titles from ModelTask.Result, which blocks
 * until the model task finishes. When the model loads, bindings drive the progress overlay, the
 * wait message, the spreadsheet content and its visibility. Completing the close task cancels the
 * dialog. The OK button's enabled binding needs both the binding set created at model load and the
 * button obtained in OnShow, so BindButtons is called from both places and acts only once both
 * exist.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using MiviNor.CommonMobile.Presenters.MyTools;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;

using MvvmCross.Binding.BindingContext;

using System.Threading.Tasks;

namespace MiviNor.UI.Droid.FinalScreens.MyTools
{
	public class AddToolToFragment : FragmentModelBase<IAddToolToMobileViewModel>, IDialogInterfaceOnShowListener
	{
		/// <summary>
		/// Each view property caches its FindViewById result. OnDestroyView clears these caches so
		/// that a recreated view is looked up again.
		/// </summary>
		public TextView AddToolTo_Header => _addToolTo_Header ??= this.FindViewById<TextView>(Resource.Id.AddToolTo_Header);
		private TextView _addToolTo_Header;

		public SpreadSheetView SpreadSheetLayout => _spreadSheetLayout ??= this.FindViewById<SpreadSheetView>(Resource.Id.AddToolTo_SpreadSheetLayout);
		private SpreadSheetView _spreadSheetLayout;

		public FrameLayout ProgressBar => _progressBar ??= this.FindViewById<FrameLayout>(Resource.Id.Input_ProgressBar);
		private FrameLayout _progressBar;

		public TextView LoadingMessage => _loadingMessage ??= this.FindViewById<TextView>(Resource.Id.LoadingMessage);
		private TextView _loadingMessage;

		public override void OnDestroyView()
		{
			OnDestroyViewSpecific();

			_addToolTo_Header = null;
			_spreadSheetLayout = null;
			_progressBar = null;
			_loadingMessage = null;

			base.OnDestroyView();
		}

		public AddToolToFragment(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public AddToolToFragment(Task<IAddToolToMobileViewModel> model, ModelBase parentModel = null) : base(model, parentModel)
		{
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			Debug("OnCreateDialog");
			var builder = new AlertDialog.Builder(Activity);
			InitBindingContext(Activity.LayoutInflater);
			var view = AndroidBindingContext.BindingInflate(Resource.Layout.AddToolTo, null);
			// The positive handler is empty because the OK command runs from the Click handler
			// attached in OnShow. Cancel goes through OnCancel.
			builder.SetView(view).SetTitle(ModelTask.Result.WindowTitle).SetPositiveButton(ModelTask.Result.OkButtonTitle, (sender, args) => { }).SetNegativeButton(ModelTask.Result.CancelButtonTitle, OnCancel);
			DialogView = view;
			SpreadSheetLayout.SetBackgroundResource(Resource.Color.white);
			SpreadSheetLayout.FixOneDpPadding();
			var dialog = builder.Create();
			dialog.SetOnShowListener(this);
			// Touching outside does not close this dialog, so only the buttons or back can close
			// it.
			dialog.SetCanceledOnTouchOutside(false);
			return dialog;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			Debug("OnCreateView");
			if (DialogView != null)
			{
				return null;
			}
			var view = inflater.Inflate(Resource.Layout.AddToolToDialog, container, false);
			InitBindingContext(inflater);
			return view;
		}

		public override void OnResume()
		{
			base.OnResume();

			if (ShowsDialog)
			{
				// Sizes the dialog to 80% of the screen in each direction. For example, a
				// 1080x1920 screen gives 864x1536 pixels.
				Dialog.Window.SetLayout(Activity.Resources.DisplayMetrics.WidthPixels * 8 / 10, Activity.Resources.DisplayMetrics.HeightPixels * 8 / 10);
			}
		}

		private void OnConfirm(object sender, DialogClickEventArgs dialogClickEventArgs)
		{
			DataContext.OkButtonCommand.Execute(null);
		}

		private void OnCancel(object sender, DialogClickEventArgs e)
		{
			DataContext.CancelButtonCommand.Execute(null);
		}

		public override void OnInitialViewSetup()
		{
			Debug("OnInitialViewSetup");
			// Shows a loading text and the progress overlay until the busy binding takes over
			// after the model loads.
			FragmentView.FindViewById<TextView>(Resource.Id.LoadingMessage).Text = MiviNor.Common.ClientLocalizableResources.Resource.LoadingJobs;
			ProgressBar.Visibility = ViewStates.Visible;
			AddToolTo_Header.Text = ModelTask.Result.MessageForUser;
		}

		protected override void OnModelLoadedOnUiThread(IAddToolToMobileViewModel model)
		{
			SpreadSheetLayout.StretchColumn = 0;
			DataContext = model;

			_set = this.CreateBindingSet<AddToolToFragment, IAddToolToMobileViewModel>();

			_set.Bind(this)
				.For(v => v.BindingIsBusy)
				.To(m => m.DalViewModel.IsBusy);

			_set.Bind(LoadingMessage)
				.For(v => v.Text)
				.To(m => m.DalViewModel.WaitMessage);

			_set.Bind(SpreadSheetLayout)
				.For(v => v.Model)
				.To(m => m.SpreadSheet);

			// The spreadsheet stays visible while items exist or while the model is busy, and is
			// hidden only when it is idle and empty.
			_set.Bind(SpreadSheetLayout)
				.For("Visible")
				.To("Or(Not(IsItemsSourceEmpty), DalViewModel.IsBusy)");

			// Cancel runs on the UI thread and only if Dialog still exists.
			model.DalViewModel.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(x => { Dialog?.Cancel(); }, TaskScheduler.FromCurrentSynchronizationContext());

			BindButtons();

			_set.Apply();
		}

		public bool BindingIsBusy
		{
			// The getter always returns false because this property only receives busy-state
			// values from the binding.
			get { return false; }
			set
			{
				ProgressBar.Visibility = value ? ViewStates.Visible : ViewStates.Gone;

				// Both buttons are assigned together in OnShow, so checking one is enough. Before
				// the dialog is shown, only the progress overlay changes.
				if (_cancelButton != null)
				{
					if (value)
					{
						_cancelButton.Enabled = false;
						_confirmButton.Enabled = false;
					}
					else
					{
						_cancelButton.Enabled = true;
						// OK is restored to the model's own enabled flag rather than simply set to
						// true.
						_confirmButton.Enabled = DataContext.OkButtonEnabled;
					}
				}
			}
		}

		#region Generated Code
		private MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<AddToolToFragment, IAddToolToMobileViewModel> _set;
		private Button _confirmButton;
		private Button _cancelButton;

		public void OnDestroyViewSpecific()
		{
		}

		public void OnShow(IDialogInterface dialog)
		{
			_confirmButton = ((AlertDialog)dialog).GetButton((int)DialogButtonType.Positive);
			_confirmButton.Click += (sender, args) => { DataContext.OkButtonCommand.Execute(null); };

			_cancelButton = ((AlertDialog)dialog).GetButton((int)DialogButtonType.Negative);
			_cancelButton.Click += (sender, args) => { DataContext.CancelButtonCommand.Execute(null); };
			BindButtons();
		}

		private void BindButtons()
		{
			// Does nothing until the model has loaded and the dialog has been shown, whichever of
			// the two happens last.
			if (_set == null || _confirmButton == null)
			{
				return;
			}
			_set.Bind(_confirmButton)
				.For(x => x.Enabled)
				.To(x => x.OkButtonEnabled);

			// Applied here so that the confirm-button binding added above takes effect, since it
			// can be added after the first Apply.
			_set.Apply();
		}
		#endregion
	}
}
