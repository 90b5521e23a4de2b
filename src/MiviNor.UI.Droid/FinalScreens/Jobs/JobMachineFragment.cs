/*
 * Presents machine selection for a job: a spinner over the view model's machines, plus an image
 * and two detail tables for the chosen machine. The fragment receives a Task of
 * IEditJobSplitViewMainViewModel but uses it through TypedModel, which casts the completed result
 * to MachineTabPresenter.Model. Bindings target child views and also the fragment's own
 * BindingVisible and BindingMachine properties. The setters of those properties rebuild the detail
 * tables and resize the image. Cached view references and the menu are released in OnDestroyView.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MiviNor.MobilePresenters.Presenters.Jobs;

namespace MiviNor.UI.Droid.FinalScreens.Jobs
{
	internal class JobMachineFragment : FragmentModelBase<IEditJobSplitViewMainViewModel>
	{
		private IDisposable _menuHelper;
		private TextView _selectMachineTitle;
		private MvxSpinner _selectMachineSpinner;
		private TableLayout _detailsLayout;
		private ImageViewEx _image;
		private TableLayout _detailsLayoutSecondary;
		private LinearLayout _menuLayout;
		private LinearLayout _progressBar;
		private TextView _loadingMessage;
		public TextView SelectMachineTitle
		{
			get { return _selectMachineTitle ?? (_selectMachineTitle = this.FindViewById<TextView>(Resource.Id.selectMachineTitle)); }
		}
		public MvxSpinner SelectMachineSpinner
		{
			get { return _selectMachineSpinner ?? (_selectMachineSpinner = this.FindViewById<MvxSpinner>(Resource.Id.selectMachineSpinner)); }
		}
		public TableLayout DetailsLayout
		{
			get { return _detailsLayout ?? (_detailsLayout = this.FindViewById<TableLayout>(Resource.Id.detailsLayout)); }
		}
		public ImageViewEx Image => _image ?? (_image = this.FindViewById<ImageViewEx>(Resource.Id.image));
		
		public TableLayout DetailsLayoutSecondary
		{
			get { return _detailsLayoutSecondary ?? (_detailsLayoutSecondary = this.FindViewById<TableLayout>(Resource.Id.detailsLayoutSecondary)); }
		}
		public LinearLayout MenuLayout
		{
			get { return _menuLayout ?? (_menuLayout = this.FindViewById<LinearLayout>(Resource.Id.menuLayout)); }
		}
		public LinearLayout ProgressBar
		{
			get { return _progressBar ?? (_progressBar = this.FindViewById<LinearLayout>(Resource.Id.progressBar)); }
		}
		public TextView LoadingMessage
		{
			get { return _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.loadingMessage)); }
		}
		/// <summary>
		/// Null while the task is missing or still running, and also when the result is not a
		/// MachineTabPresenter.Model, since 'as' yields null on a type mismatch; IsCompleted is
		/// checked first so Result does not block.
		/// </summary>
		private MachineTabPresenter.Model TypedModel
		{
			get
			{
                if (this.ModelTask != null && this.ModelTask.IsCompleted)
                {
                    return this.ModelTask.Result as MachineTabPresenter.Model;
                }

                return null;
            }
		}

		public JobMachineFragment(Task<IEditJobSplitViewMainViewModel> model) : base(model)
        {
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			InitBindingContext(inflater);
			return this.AndroidBindingContext.BindingInflate(Resource.Layout.FragmentJobMachine, null);
		}

		public override void OnInitialViewSetup()
		{
			this.SelectMachineTitle.Text = Resource.SelectYourMachine;
			this.LoadingMessage.Text = Resource.LoadingData;

			// Invisible, unlike Gone, keeps the image's space in the layout until BindingVisible
			// sets it.
			this.Image.Visibility = ViewStates.Invisible;
		}

		protected override void OnModelLoadedOnUiThread(IEditJobSplitViewMainViewModel model)
		{
			// The menu and DataContext come from TypedModel, the cast of the completed ModelTask
			// result, not from the model parameter.
			_menuHelper = MenuHelper.CreateMenu(this.MenuLayout, this.TypedModel.Menu, false);

			this.DataContext = TypedModel; 

			var bindingSet = this.CreateBindingSet<JobMachineFragment, MachineTabPresenter.Model>();
			// Bind() with no target binds to the fragment itself, so these rows push model values
			// into BindingVisible, BindingMachine and BindingLoadingTask.
			bindingSet.Bind().For(v => v.BindingVisible).To(m => m.IsMachineInfoVisible);
			bindingSet.Bind().For(v => v.BindingMachine).To(m => m.MachineInfo);
			bindingSet.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);

			bindingSet.Bind(LoadingMessage).To(m => m.LoadingMessage);
			bindingSet.Bind(this.SelectMachineSpinner).For(v => v.ItemsSource).To(m => m.ViewModel.Machines);
			bindingSet.Bind(this.SelectMachineSpinner).For(v => v.SelectedItem).To(m => m.ViewModel.SelectedMachine);
                     
			bindingSet.Apply();
}

		protected override void OnLoadingTaskStateChanged(bool isRunning, bool justStopped)
		{
			// Toggles ProgressBar, the inner bar, rather than a whole pane.
			this.ProgressBar.Visibility = isRunning ? ViewStates.Visible : ViewStates.Gone;
		}

		public bool BindingVisible
		{
			// Reading this requires the model task to have completed, since TypedModel is null
			// before that.
			get { return TypedModel.IsMachineInfoVisible; }
			set
			{
				// Hidden state: the tables become Gone, while the image stays as an Invisible 20
				// dp strip instead of 200 dp, leaving a small gap.
				var state = value ? ViewStates.Visible : ViewStates.Gone;
				DetailsLayout.Visibility = state;
				DetailsLayoutSecondary.Visibility = state;

				Image.Visibility = value ? ViewStates.Visible : ViewStates.Invisible;
                Image.LayoutParameters.Height = ViewHelper.DpToPx(value ? 200 : 20);
            }
		}

		public MachineInfo BindingMachine
		{
			get { return TypedModel.MachineInfo; }
			set
			{
				// A null machine leaves the image and tables showing their previous content.
				if (value != null)
				{
					// A machine with no image passes an empty path to SetUrlDrawable.
					var imagePath = value.Image == null ? string.Empty : value.Image.OriginalString;

					ImageHelper.SetUrlDrawable(this.Image, imagePath, new Size(200, 200), false, true);

					// Both tables are cleared first, so selecting another machine replaces rows
					// instead of stacking them.
					DetailsLayout.RemoveAllViews();
					DetailsLayoutSecondary.RemoveAllViews();

					// Views for the first information entry go to the primary table, and views for
					// every later entry go to the secondary one; e.g. with three entries, entry
					// one fills DetailsLayout and entries two and three fill
					// DetailsLayoutSecondary.
					foreach (var view in MachineInfoHelper.GetInfoViews(value.Informations.Take(1), Activity))
						DetailsLayout.AddView(view);

					foreach (var view in MachineInfoHelper.GetInfoViews(value.Informations.Skip(1), Activity))
						DetailsLayoutSecondary.AddView(view);
				}
			}
		}


        private void OnDestroyViewSpecific()
		{
			_menuHelper?.Dispose();
		}

        public override void OnDestroyView()
        {
            OnDestroyViewSpecific();
			// Clearing the caches lets the getters find new views if the view is recreated.
			_selectMachineTitle = null;
			_selectMachineSpinner = null;
			_detailsLayout = null;
			_image = null;
			_detailsLayoutSecondary = null;
			_menuLayout = null;
			_progressBar = null;
			_loadingMessage = null;
			base.OnDestroyView();
        }
    }
}
