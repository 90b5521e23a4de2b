/*
 * Shows a feature page with a progress panel until the view model task finishes, then a title,
 * image, description, two groups of options, a units switch, a menu and a hint panel driven by
 * binding. Views are found on first use and cached in fields. OnDestroyView unhooks the keyboard
 * handler, disposes the controllers and menu, and clears those fields so a recreated view gets
 * fresh lookups. OnInitialViewSetup must run before the model loads, because it creates the
 * controllers that OnModelLoadedOnUiThread fills. A units change reloads through the workflow
 * aggregator and then reruns the load handler on the same model.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.ToolAdvisor;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using Math = System.Math;
using Uri = System.Uri;

namespace MiviNor.UI.Droid.FinalScreens.ToolAdvisor
{
	internal class FeaturePageFragment
		: FragmentModelBaseTaskbar<FeaturePageViewModel>
	{
		private RelativeLayout _featurePage;
		/// <summary>
		/// Each view property below finds its view on first access and caches it in its backing
		/// field. The cache is only valid for the current view hierarchy, which is why
		/// OnDestroyView nulls every one of these fields.
		/// </summary>
		public RelativeLayout FeaturePage => _featurePage ?? (_featurePage = this.FindViewById<RelativeLayout>(Resource.Id.FeaturePage));

		private UnitSwitch _unitsSwitch;
		public UnitSwitch UnitsSwitch => _unitsSwitch ?? (_unitsSwitch = this.FindViewById<UnitSwitch>(Resource.Id.UnitsSwitch));

		private LinearLayout _machineGroupLayout;
		public LinearLayout MachineGroupLayout => _machineGroupLayout ?? (_machineGroupLayout = this.FindViewById<LinearLayout>(Resource.Id.machineGroupLayout));

		private LinearLayout _cuttingGroupLayout;
		public LinearLayout CuttingGroupLayout => _cuttingGroupLayout ?? (_cuttingGroupLayout = this.FindViewById<LinearLayout>(Resource.Id.cuttingGroupLayout));

		private LinearLayout _rightPane;
		public LinearLayout RightPane => _rightPane ?? (_rightPane = this.FindViewById<LinearLayout>(Resource.Id.rightPane));

		private ScrollView _rightPaneScroll;
		public ScrollView RightPaneScroll => _rightPaneScroll ?? (_rightPaneScroll = this.FindViewById<ScrollView>(Resource.Id.rightPaneScroll));

		private TextView _featureTitle;
		public TextView FeatureTitle => _featureTitle ?? (_featureTitle = this.FindViewById<TextView>(Resource.Id.featureTitle));

		private ImageViewEx _featureImage;
		public ImageViewEx FeatureImage => _featureImage ?? (_featureImage = this.FindViewById<ImageViewEx>(Resource.Id.featureImage));

		private TextView _featureDescription;
		public TextView FeatureDescription => _featureDescription ?? (_featureDescription = this.FindViewById<TextView>(Resource.Id.featureDescription));

		private TextView _errorTextView;
		public TextView ErrorTextView => _errorTextView ?? (_errorTextView = this.FindViewById<TextView>(Resource.Id.errorTextView));

		private LinearLayout _hintLayout;
		public LinearLayout HintLayout => _hintLayout ?? (_hintLayout = this.FindViewById<LinearLayout>(Resource.Id.hintLayout));

		private TextView _hintTitle;
		public TextView HintTitle => _hintTitle ?? (_hintTitle = this.FindViewById<TextView>(Resource.Id.hintTitle));

		private ImageViewEx _hintImage;
		public ImageViewEx HintImage => _hintImage ?? (_hintImage = this.FindViewById<ImageViewEx>(Resource.Id.hintImage));

		private TextView _hintDescriptionLarge;
		public TextView HintDescriptionLarge => _hintDescriptionLarge ?? (_hintDescriptionLarge = this.FindViewById<TextView>(Resource.Id.hintDescriptionLarge));

		private TextView _hintDescription;
		public TextView HintDescription => _hintDescription ?? (_hintDescription = this.FindViewById<TextView>(Resource.Id.hintDescription));

		private LinearLayout _menuLayout;
		public LinearLayout MenuLayout => _menuLayout ?? (_menuLayout = this.FindViewById<LinearLayout>(Resource.Id.MenuLayout));

		private LinearLayout _progressBar;
		public LinearLayout ProgressBar => _progressBar ?? (_progressBar = this.FindViewById<LinearLayout>(Resource.Id.progressBar));

		private TextView _loadingMessage;
		public TextView LoadingMessage => _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.loadingMessage));

		public override void OnDestroyView()
		{
			// Runs before the fields are cleared and before the base call, while the handler and
			// controllers can still be reached.
			OnDestroyViewSpecific();
			_featurePage = null;
			_unitsSwitch = null;
			_machineGroupLayout = null;
			_cuttingGroupLayout = null;
			_rightPane = null;
			_rightPaneScroll = null;
			_featureTitle = null;
			_featureImage = null;
			_featureDescription = null;
			_errorTextView = null;
			_hintLayout = null;
			_hintTitle = null;
			_hintImage = null;
			_hintDescriptionLarge = null;
			_hintDescription = null;
			_menuLayout = null;
			_progressBar = null;
			_loadingMessage = null;

			base.OnDestroyView();
		}

		private FeatureGroupsController _machineGroupController;
		private FeatureGroupsController _cuttingGroupsController;
		private IDisposable _menuHelper;
		/// <summary>
		/// Menu entries taken from the presenter model at construction; the menu is rebuilt from
		/// them on every model load.
		/// </summary>
		private List<ButtonWithImageModel> _parentModelMenu;

		public FeaturePageFragment(FeaturePagePresenter.Model model)
			: base(model.CalculatedModel, model, true)
		{
			_parentModelMenu = model.Menu;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			InitBindingContext(inflater);
			return inflater.Inflate(Resource.Layout.featurePage, container, false);
		}

		public override void OnInitialViewSetup()
		{
			RightPane.Visibility = ViewStates.Gone;
			MenuLayout.Visibility = ViewStates.Gone;
			UnitsSwitch.Visibility = ViewStates.Gone;
			// Removing before adding keeps a single subscription if setup runs more than once on
			// the same switch.
			UnitsSwitch.UnitsChanged -= ButtonUnitsOnClick;
			UnitsSwitch.UnitsChanged += ButtonUnitsOnClick;
			LoadingMessage.Text = MiviNor.Common.ClientLocalizableResources.Resource.LoadingFeatures;
			_machineGroupController = new FeatureGroupsController(MachineGroupLayout);
			_cuttingGroupsController = new FeatureGroupsController(CuttingGroupLayout);
			// Paired with the unsubscribe in OnDestroyViewSpecific, so the activity's event does
			// not keep calling into a destroyed view.
			MainActivity.Instance.KeyboardStateChanged += ActivityOnKeyboardStateChanged;
		}

		private async void ActivityOnKeyboardStateChanged(object sender, MainActivity.KeyboardStateEventArgs e)
		{
			// Keyboard changes are ignored until the model has loaded, since the right pane stays
			// hidden before that.
			if (ModelTask == null || !ModelTask.IsCompleted)
				return;
			// The view may be destroyed during the 100 ms delay, so IsAlive is checked before any
			// view is touched.
			await Task.Delay(100);
			if (!IsAlive())
				return;
			// Example: keyboard 800 px, pan 300, padding 20, 10 dp as 20 px at density 2, menu 100
			// gives a margin of 360 px. When the keyboard closes the height is 0, the sum goes
			// negative and Max clamps it to 0, removing the margin.
			var bottomMargin = Math.Max(0, e.KeyboardHeight - e.ActivityPanDistance 
				- FeaturePage.PaddingBottom - ViewHelper.DpToPx(10) - MenuLayout.Height);
			((ViewGroup.MarginLayoutParams)RightPaneScroll.LayoutParameters).BottomMargin = bottomMargin;
			// Posting defers the relayout and scroll until after this call, so the scroll to the
			// bottom uses the new margin.
			RightPane.Post(() =>
			{
				RightPaneScroll.RequestLayout();
				RightPaneScroll.FullScroll(FocusSearchDirection.Down);
			});
		}

		/// <summary>
		/// Runs on the first load and again after every units change, so each step must be
		/// repeatable: texts and images are reset, bindings recreated, groups replaced and the menu
		/// emptied before it is rebuilt.
		/// </summary>
		protected override void OnModelLoadedOnUiThread(FeaturePageViewModel model)
		{
			ProgressBar.Visibility = ViewStates.Gone;
			RightPane.Visibility = ViewStates.Visible;
			MenuLayout.Visibility = ViewStates.Visible;
			UnitsSwitch.Units = model.Units;
			FeatureTitle.Text = model.Title;
			ImageHelper.SetUrlDrawable(FeatureImage, model.Image);
			FeatureDescription.Text = model.Description;

			DataContext = ModelTask.Result;
			var set = this.CreateBindingSet<FeaturePageFragment, FeaturePageViewModel>();
			set.Bind(ErrorTextView).For(v => v.Text).To(m => m.ErrorMessage);
			// The VisibleIfNotEmpty conversion hides the error view whenever ErrorMessage is
			// empty.
			set.Bind(ErrorTextView).For(v => v.Visibility).To(m => m.ErrorMessage)
				.WithConversion("VisibleIfNotEmpty");
			// Targets this fragment's own BindingHint property, whose setter drives the hint
			// panel.
			set.Bind().For(v => v.BindingHint).To(m => m.ActivePropertyInformation);
			set.Apply();

			_cuttingGroupsController.Groups = model.CuttingOptionsGroups;
			// The single machine group is wrapped in a one-element array to fit the same Groups
			// property as the cutting groups.
			_machineGroupController.Groups = new[]{model.MachineOptionsGroup};

			UnitsSwitch.Visibility = ViewStates.Visible;
			// Cleared first so a repeated load does not add a second set of menu buttons.
			MenuLayout.RemoveAllViews();
			_menuHelper = MenuHelper.CreateMenu(MenuLayout, _parentModelMenu, true);
		}

		private void OnDestroyViewSpecific()
		{
			MainActivity.Instance.KeyboardStateChanged -= ActivityOnKeyboardStateChanged;
			_menuHelper?.Dispose();
			_cuttingGroupsController?.Dispose();
			_machineGroupController?.Dispose();
		}

		private async void ButtonUnitsOnClick(object sender, EventArgs e)
		{
			// this is sometimes triggered when initially binding views so need to check for the units to have actually changed
			if (ModelTask.Status != TaskStatus.RanToCompletion)
				return;
			// Only a real difference triggers ChangeUnits. The page is redrawn from the same model
			// once loading finishes, and only if the view still exists.
			if (ModelTask.Result.Units != UnitsSwitch.Units)
			{
				var loadingService = Bootstrapper.Container.Resolve<IWorkflowAggregator>();
				await loadingService.StartLoading(ModelTask.Result.ChangeUnits(UnitsSwitch.Units));
				if (IsAlive())
					OnModelLoadedOnUiThread(ModelTask.Result);
			}
		}

		/// <summary>
		/// Write-only binding target: the getter always returns null. A non-null block shows and
		/// fills the hint panel; null hides it.
		/// </summary>
		public FeaturePagePresenter.PropertyInformationBlock BindingHint
		{
			get { return null; }
			set
			{
				HintLayout.Visibility = value != null ? ViewStates.Visible : ViewStates.Gone;
				if (value != null)
				{
					HintTitle.Text = value.Title;
					// An empty image string hides the image, and a URL is loaded only when the
					// image is shown.
					HintImage.Visibility = string.IsNullOrEmpty(value.Image) ? ViewStates.Gone : ViewStates.Visible;
					if (HintImage.Visibility == ViewStates.Visible)
						ImageHelper.SetUrlDrawable(HintImage, value.Image);
					// Tall devices use the large description view and others the normal one. The
					// unused view is always hidden, and an empty description hides the used one as
					// well.
					if (ViewHelper.IsDeviceTall)
					{
						HintDescriptionLarge.Visibility = string.IsNullOrEmpty(value.Description) ? ViewStates.Gone : ViewStates.Visible;
						HintDescriptionLarge.Text = value.Description;
						HintDescription.Visibility = ViewStates.Gone;
					}
					else
					{
						HintDescription.Visibility = string.IsNullOrEmpty(value.Description) ? ViewStates.Gone : ViewStates.Visible;
						HintDescription.Text = value.Description;
						HintDescriptionLarge.Visibility = ViewStates.Gone;
					}
				}
			}
		}
	}
}
