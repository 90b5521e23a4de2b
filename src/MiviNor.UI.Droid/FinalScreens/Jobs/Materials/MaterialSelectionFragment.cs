/*
 * Shows a dialog for picking a workpiece material, with two switchable tab views and a details
 * panel, and reports the outcome through an awaitable Result. OnInitialViewSetup builds both tab
 * views hidden. Once the model loads, each tab receives its sub-model and the fragment is bound to
 * the options view model. The SelectedTab and ActiveMaterial bindings then drive tab visibility
 * and the details panel through their setters. OK reports Ok only when a material is active,
 * running OkCommand first; Cancel, or a detach while the task is still pending, reports Canceled.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Runtime;
using Android.Widget;
using MiviNor.Client.Infrastructure.ViewModels.Workpieces;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.UI.Droid.Extensions;
using MiviNor.Common.ClientLocalizableResources;
using Android.OS;
using Android.Views;
using Android.Content;
using System;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MiviNor.UI.Droid.FinalScreens.Materials;
using ClientResource = MiviNor.Common.ClientLocalizableResources.Resource;
using Android.Util;


namespace MiviNor.UI.Droid.FinalScreens.Jobs.Materials
{
    internal class MaterialSelectionFragment : FragmentModelBaseDialog<Client.Infrastructure.ViewModels.Workpieces.WorkpieceMaterialOptionsViewModel>
    {
        private MaterialsTabLayoutBase _currentTab;
        private MaterialGroupTabLayout _groupTab;
        private MaterialStandardTabLayout _standardTab;
        private AlertDialog _dialog;

        public MaterialSelectionFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public MaterialSelectionFragment(Client.Infrastructure.ViewModels.Workpieces.WorkpieceMaterialOptionsViewModel model)
            : base(model)
        {
        }

        /// <summary>
        /// Callers await this task; it completes once per fragment instance, with Ok or Canceled.
        /// </summary>
        public Task<Result> Result => _tcs.Task;

        protected override void OnDialogShow(AlertDialog dialog)
        {
            // The dialog is kept so the OK button can be enabled or disabled later; before the
            // dialog is shown it is null and those updates are skipped.
            _dialog = dialog;
        }

        protected override int DialogLayoutResource => Resource.Layout.MaterialsSelectionView;

        protected override string DialogTitle => ClientResource.MaterialSelection;

        protected override void SetDialogButtons(AlertDialog.Builder builder)
        {
            builder.SetPositiveButton(ClientResource.OK, ButtonOkOnClick).SetNegativeButton(ClientResource.Cancel, CancelOnClick);
        }

        public WorkpieceMaterialOptionsTabViewModel SelectedTab
        {
            get { return null; }

            set
            {
                // This runs when the binding pushes a new tab. A tab that is already current is
                // ignored, so repeated pushes of the same tab do nothing.
                if (_currentTab != null &&
                    value == _currentTab.Model)
                    return;

                // A MaterialDescriptionTabViewModel selects the group tree; any other tab model
                // selects the standards view. The view that was not chosen is hidden on the next
                // line.
                _currentTab = value is MaterialDescriptionTabViewModel ? (MaterialsTabLayoutBase)_groupTab : _standardTab;
                _currentTab.Visibility = ViewStates.Visible;

                (value is MaterialDescriptionTabViewModel ? (View)_standardTab : _groupTab).Visibility = ViewStates.Gone;

                int padding = ViewHelper.DpToPx(10);

                // The button highlight follows the view model's own tab flags, not the value
                // passed in, so those flags must already reflect the new tab.
                GroupTabButton.SetBackgroundResource(DataContext.IsGroupTabSelected ? Resource.Drawable.machining_strategy_tab_active : Resource.Drawable.machining_strategy_tab_inactive);
                StandardTabButton.SetBackgroundResource(DataContext.IsAdvancedDescriptionTabSelected ? Resource.Drawable.machining_strategy_tab_active : Resource.Drawable.machining_strategy_tab_inactive);

                // A background resource can bring in its own padding. The 10 dp horizontal padding
                // is therefore reapplied after it, while the current vertical padding is kept.
                GroupTabButton.SetPadding(padding, GroupTabButton.PaddingTop, padding, GroupTabButton.PaddingBottom);
                StandardTabButton.SetPadding(padding, StandardTabButton.PaddingTop, padding, StandardTabButton.PaddingBottom);
            }
        }

        public WorkpieceMaterialNodeViewModel ActiveMaterial
        {
            get { return null; }

            set
            {
                // A null material, or a null group text, shows "-" in the label.
                MaterialLabelProvider.DecorateLabel(MaterialGroup, value?.MajorMaterialGroupText ?? "-");
                MaterialLabelProvider.DecorateLabel(MaterialSubGroup, value?.MaterialGroupText ?? "-");

                // A null material clears both hardness fields.
                HardnessHB.Text = value?.HB;
                HardnessHRC.Text = value?.HRC;

                // OK is enabled only while OkCommand can execute, so the button follows each
                // change of the active material.
                Button buttonOk = _dialog?.GetButton((int)DialogButtonType.Positive);
                if (buttonOk != null)
                    buttonOk.Enabled = DataContext.OkCommand.CanExecute(null);
            }
        }

        private void GroupTabButtonOnClick(object sender, EventArgs eventArgs)
        {
            // This changes only the view model; the SelectedTab binding carries the change back
            // into the setter above, which then swaps the visible tab.
            DataContext.SelectedTab = _groupTab.Model;
        }

        private void StandardTabButtonOnClick(object sender, EventArgs eventArgs)
        {
            DataContext.SelectedTab = _standardTab.Model;
        }

        private void ButtonOkOnClick(object sender, EventArgs eventArgs)
        {
            // Pressing OK with no active material counts as a cancel, and OkCommand is not run.
            SetResult(DataContext.ActiveMaterial == null ? Android.App.Result.Canceled : Android.App.Result.Ok);
        }

        private void CancelOnClick(object sender, EventArgs eventArgs)
        {
            SetResult(Android.App.Result.Canceled);
        }

        private void SetResult(Result result)
        {
            // OkCommand runs before the task completes, so an awaiting caller resumes only after
            // the command has run.
            if (result == Android.App.Result.Ok)
                DataContext.OkCommand.Execute(null);

            _tcs.SetResult(result);
        }

        public override void OnDetach()
        {
            base.OnDetach();

            // A dialog that is dismissed without OK or Cancel still completes the task, so a
            // caller awaiting Result does not wait forever.
            if (!_tcs.Task.IsCompleted)
                _tcs.TrySetResult(Android.App.Result.Canceled);
        }

        public override void OnInitialViewSetup()
        {
            LoadingMessage.Text = ClientResource.LoadingData;

            DescriptionLabel.Text = ClientResource.Description;
            MaterialGroupLabel.Text = ClientResource.MaterialGroup;
            MaterialSubGroupLabel.Text = ClientResource.SubGroup;
            HardnessHBLabel.Text = ClientResource.HardnessHB;
            HardnessHRCLabel.Text = ClientResource.HardnessHRC;

            GroupTabButton.Click += GroupTabButtonOnClick;
            GroupTabButton.Text = ClientResource.MaterialGroupTab;
            StandardTabButton.Click += StandardTabButtonOnClick;
            StandardTabButton.Text = ClientResource.Standards;

            // Both tab views are created here and stay hidden until the first SelectedTab value
            // reveals one. The group tree fills the content area, while the standards view only
            // wraps its height.
            _groupTab = new MaterialGroupTabLayout(Context);
            _standardTab = new MaterialStandardTabLayout(Context);
            FragmentContent.AddView(_groupTab, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            FragmentContent.AddView(_standardTab, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));

            _groupTab.Visibility = ViewStates.Gone;
            _standardTab.Visibility = ViewStates.Gone;

        }

        /// <summary>
        /// The tabs get their models before the bindings exist. Applying the SelectedTab binding
        /// compares against _groupTab.Model and _standardTab.Model, and picks a view to show.
        /// </summary>
        protected override void OnModelLoadedOnUiThread(Client.Infrastructure.ViewModels.Workpieces.WorkpieceMaterialOptionsViewModel model)
        {
            _groupTab.AllowMajorMaterialSelection = model.AllowMajorMaterialSelection;
            _groupTab.SetModel(model.MaterialDescriptionTab);
            _standardTab.SetModel(model.MaterialStandardsTab);

            // DataContext must be set before the binding set is created, because the bindings read
            // their source from it.
            DataContext = model;

            MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<MaterialSelectionFragment, Client.Infrastructure.ViewModels.Workpieces.WorkpieceMaterialOptionsViewModel> set =
                this.CreateBindingSet<MaterialSelectionFragment, Client.Infrastructure.ViewModels.Workpieces.WorkpieceMaterialOptionsViewModel>();

            set.Bind().For(v => v.SelectedTab).To(m => m.SelectedTab);
            set.Bind().For(v => v.ActiveMaterial).To(m => m.ActiveMaterial);
            set.Bind(ProgressBar).For("Visible").To(m => m.IsBusy);
            // Apply pushes the current view-model values, which runs the SelectedTab and
            // ActiveMaterial setters once.
            set.Apply();

            // If the dialog is already shown, this sets the initial state of the OK button,
            // because ActiveMaterial may not have changed yet.
            Button buttonOk = _dialog?.GetButton((int) DialogButtonType.Positive);
            if (buttonOk != null)
                buttonOk.Enabled = DataContext.OkCommand.CanExecute(null);
        }

        public void OnDestroyViewSpecific()
        {
            // The buttons are still cached here, because OnDestroyView calls this before clearing
            // the view fields.
            GroupTabButton.Click -= GroupTabButtonOnClick;
            StandardTabButton.Click -= StandardTabButtonOnClick;

            _dialog = null;
        }

        public override void OnResume()
        {
            base.OnResume();

            if (ShowsDialog)
            {
                DisplayMetrics displayMetrics = Activity.Resources.DisplayMetrics;
                // The width is capped at 900 dp and the height is 95% of the screen. With density
                // 2.0, a width of 1600 px and a height of 2000 px, the result is min(1800, 1600) =
                // 1600 by 1900.
                Dialog.Window.SetLayout(Math.Min((int)(900f * displayMetrics.Density), displayMetrics.WidthPixels), displayMetrics.HeightPixels * 95 / 100);
            }
        }

        #region Designer related stuff

        /// <summary>
        /// Each view is looked up on first access and cached in its field until OnDestroyView
        /// clears it.
        /// </summary>
        public FrameLayout FragmentContent => _fragmentContent ?? (_fragmentContent = this.FindViewById<FrameLayout>(Resource.Id.fragment_content));
        public LinearLayout TabLayout => _tabLayout ?? (_tabLayout = this.FindViewById<LinearLayout>(Resource.Id.tabLayout));
        public Button StandardTabButton => _standardTabButton ?? (_standardTabButton = this.FindViewById<Button>(Resource.Id.StandardTabButton));
        public Button GroupTabButton => _groupTabButton ?? (_groupTabButton = this.FindViewById<Button>(Resource.Id.GroupTabButton));
        public TextView DescriptionLabel => _descriptionLabel ?? (_descriptionLabel = this.FindViewById<TextView>(Resource.Id.DescriptionLabel));
        public TextView MaterialGroupLabel => _materialGroupLabel ?? (_materialGroupLabel = this.FindViewById<TextView>(Resource.Id.MaterialGroupLabel));
        public TextView MaterialGroup => _materialGroup ?? (_materialGroup = this.FindViewById<TextView>(Resource.Id.MaterialGroup));
        public TextView MaterialSubGroupLabel => _materialSubGroupLabel ?? (_materialSubGroupLabel = this.FindViewById<TextView>(Resource.Id.MaterialSubGroupLabel));
        public TextView MaterialSubGroup => _materialSubGroup ?? (_materialSubGroup = this.FindViewById<TextView>(Resource.Id.MaterialSubGroup));
        public TextView HardnessHBLabel => _hardnessHBLabel ?? (_hardnessHBLabel = this.FindViewById<TextView>(Resource.Id.HardnessHBLabel));
        public TextView HardnessHB => _hardnessHB ?? (_hardnessHB = this.FindViewById<TextView>(Resource.Id.HardnessHB));
        public TextView HardnessHRCLabel => _hardnessHRCLabel ?? (_hardnessHRCLabel = this.FindViewById<TextView>(Resource.Id.HardnessHRCLabel));
        public TextView HardnessHRC => _hardnessHRC ?? (_hardnessHRC = this.FindViewById<TextView>(Resource.Id.HardnessHRC));
        public FrameLayout ProgressBar => _progressBar ?? (_progressBar = this.FindViewById<FrameLayout>(Resource.Id.progressShield));
        public TextView LoadingMessage => _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.loadingMessage));

        private readonly TaskCompletionSource<Result> _tcs = new TaskCompletionSource<Result>();

        private FrameLayout _fragmentContent;
        private LinearLayout _tabLayout;
        private Button _standardTabButton;
        private Button _groupTabButton;
        private TextView _descriptionLabel;
        private TextView _materialGroupLabel;
        private TextView _materialGroup;
        private TextView _materialSubGroupLabel;
        private TextView _materialSubGroup;
        private TextView _hardnessHBLabel;
        private TextView _hardnessHB;
        private TextView _hardnessHRCLabel;
        private TextView _hardnessHRC;
        private FrameLayout _progressBar;
        private TextView _loadingMessage;

        public override void OnDestroyView()
        {
            // Runs first, while the cached buttons can still be unsubscribed; after the fields are
            // nulled, a later access would search the view again.
            OnDestroyViewSpecific();

            _fragmentContent = null;
            _tabLayout = null;
            _standardTabButton = null;
            _groupTabButton = null;
            _descriptionLabel = null;
            _materialGroupLabel = null;
            _materialGroup = null;
            _materialSubGroupLabel = null;
            _materialSubGroup = null;
            _hardnessHBLabel = null;
            _hardnessHB = null;
            _hardnessHRCLabel = null;
            _hardnessHRC = null;
            _progressBar = null;
            _loadingMessage = null;

            base.OnDestroyView();
        }

        #endregion
    }
}
