/*
 * Hosts an export flow in a dialog whose content is a child fragment chosen by the model's current
 * view model. OnCreateView creates an empty frame with a fixed id. When the model loads, a binding
 * feeds CurrentMobileViewModel into BindingCurrentViewModel, which puts the partners fragment or
 * the custom export fragment into that frame. OnResume sizes the dialog from the screen height and
 * sets its title. Completing the close task cancels the dialog, and each dismissal completes that
 * task with false.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;

using MiviNor.CommonMobile.Presenters.User;

using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.Jobs;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;

using MvvmCross.Binding.BindingContext;

using System;
using System.Threading.Tasks;

namespace MiviNor.UI.Droid.FinalScreens.MyTools
{
	internal class ExportDialogFragment : FragmentModelBase<ExportContainerMobileViewModel>
	{
		public ExportDialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public ExportDialogFragment(Task<ExportContainerMobileViewModel> model, ModelBase parentModel = null) : base(model, parentModel) { }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			Debug("OnCreateView");
			if (DialogView != null)
			{
				return null;
			}
			var view = new Android.Widget.FrameLayout(Activity) { Id = Resource.Id.ExportDialog_ContentPanelFrame };
			InitBindingContext(inflater);

			return view;
		}

		public override void OnResume()
		{
			base.OnResume();

			if (ShowsDialog)
			{
				var displayMetrics = Activity.Resources.DisplayMetrics;
				// Measures the screen height in dp. For example, 1200 pixels at density 2 is 600
				// dp, which is not short, so the dialog gets 860x700 dp. Below 600 dp it gets
				// 660x500 dp.
				var shortScreen = displayMetrics.HeightPixels / displayMetrics.Density < 600;
				Dialog.Window.SetLayout(
					ViewHelper.DpToPx(shortScreen ? 660 : 860),
					ViewHelper.DpToPx(shortScreen ? 500 : 700));
				Dialog.SetTitle(ModelTask.Result.DalViewModel.Title);
			}
		}

		public override void OnInitialViewSetup()
		{
		}

		protected override void OnModelLoadedOnUiThread(ExportContainerMobileViewModel model)
		{
			DataContext = model;
			var set = this.CreateBindingSet<ExportDialogFragment, ExportContainerMobileViewModel>();
			set.Bind(this)
				.For(v => v.BindingCurrentViewModel)
				.To(m => m.CurrentMobileViewModel);
			set.Apply();

			model.DalViewModel.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(x =>
			{
				if (Dialog != null)
				{
					Dialog.Cancel();
				}
			});
		}

		public override void OnDismiss(IDialogInterface dialog)
		{
			base.OnDismiss(dialog);
			// TrySetResult leaves an already completed close task unchanged instead of throwing.
			DataContext.DalViewModel.ClosePopupWindowTaskCompletionSource.TrySetResult(false);
		}

		public ModelBase BindingCurrentViewModel
		{
			get
			{
				return DataContext.CurrentMobileViewModel;
			}
			set
			{
				Fragment fragment;
				// Only the partners and custom export view models are accepted. Any other value,
				// including null, throws ArgumentException.
				if (value is ExportJobPartnersMobileViewModel)
				{
					fragment = new MiviNor.UI.Droid.FinalScreens.Jobs.JobExportPartnersFragment(Task.FromResult(value as IEditJobSplitViewMainViewModel));
				}
				else if (value is ExportJobCustomMobileViewModel)
				{
					fragment = new MiviNor.UI.Droid.FinalScreens.Jobs.JobExportFragment(Task.FromResult(value as IEditJobSplitViewMainViewModel));
				}
				else
				{
					throw new ArgumentException("Unknown CurrentViewModel type.");
				}
				Debug("Switching to child: " + fragment.GetType().Name);
				var t = ChildFragmentManager.BeginTransaction();
				// Replace swaps out whatever child is already in the frame, so a change of view
				// model replaces the content instead of stacking fragments.
				t.Replace(Resource.Id.ExportDialog_ContentPanelFrame, fragment);
				t.Commit();
			}
		}
	}
}
