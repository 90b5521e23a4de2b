/*
 * Fragment base for the feeds-and-speeds screen, shown either as a dialog or as an inline view and
 * parameterised by a presenter model, its view model and its data model. OnInitialViewSetup starts
 * loading the model and fills static labels. Once the model task finishes, OnModelLoadedOnUiThread
 * builds one binding set, lets the subclass add parameter rows, appends a recommendation line and
 * applies the bindings. Each data-ready change is posted to the UI thread, where it suspends or
 * resumes the registered range views and refreshes the results list. OnDestroyView disposes the
 * binder and view model and drops every cached view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Client.Infrastructure.View_Models.Feeds;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.DalExtensions;
using MiviNor.UI.Droid.Extensions;
using MiviNor.Enumerations;
using MiviNor.UI.Droid.Infrastructure;
using Math = System.Math;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.CommonMobile.Interfaces;
using static MiviNor.CommonMobile.Logger;
using MiviNor.CommonMobile.Presenters.FeedsAndSpeeds;
using MvvmCross.Binding.BindingContext;
using MiviNor.Interface;
using MvvmCross.Platforms.Android.Binding.Views;
using MiviNor.UI.Droid.Infrastructure.Bindings;
using MiviNor.UI.Droid.Infrastructure.Bindings.Converters;
using Constants = MiviNor.Enumerations.Constants;

namespace MiviNor.UI.Droid.FinalScreens.FeedsAndSpeeds
{
    /// <summary>
    /// T is the presenter model that supplies the view model, TVm the calculation view model and TF
    /// its data model. Subclasses only have to add the screen-specific parameter rows in
    /// InitializeParameters.
    /// </summary>
    public abstract class FeedsAndSpeedsFragmentBase<T, TVm, TF> : FragmentModelBaseTaskbar<T>, IDialogInterfaceOnShowListener
        where T : FeedsAndSpeedsPresenterBase.ModelBase<TVm, TF> 
        where TVm : FeedsSpeedsViewModel<TF> where TF : class, IFeedsAndSpeedsDataModel
    {
        /// <summary>
        /// Cached child views, each filled on first access by its matching property below and reset
        /// to null in OnDestroyView so that a recreated view is looked up again.
        /// </summary>
        private ScrollView _scrollView;
        private UnitSwitch _unitsSwitch;
        private TextView _machineHeader;
        private LinearLayout _machineParametersLayout;
        private LinearLayout _machineLayout;
        private TextView _machineTitle;
        private MvxSpinner _machineSpinner;
        private LinearLayout _spindleLayout;
        private TextView _spindleTitle;
        private MvxSpinner _spindleSpinner;
        private TextView _parametersHeader;
        private LinearLayout _parametersContainer;
        private LinearLayout _materialBlock;
        private TextView _materialTitle;
        private DropDownList _materialSpinner;
        private CheckBox _dryMachiningCheck;
        private ListView _resultListView;
        private ImageView _apaeImageView;
        private LinearLayout _messageLayout;
        private TextView _messageText;
        private LinearLayout _unitsLayout;
        private TextView _recomendationLegend;
        private TextView _ae2PtLegend;
        private TextView _apTanLegend;
        private Button _buttonDefault;
        private Button _buttonOk;
        private TextView _resultProgressBar_LoadingMessage;
        private LinearLayout _resultProgressBar;
        private LinearLayout _parametersDisableLayout;

        /// <summary>
        /// Captured when the model loads, used by the Default button handler and disposed in
        /// OnDestroyViewSpecific. It stays null until then, which is why the click handler checks
        /// it.
        /// </summary>
        private TVm _viewModel;
        /// <summary>
        /// Starts false, so an initial ControlsEnabled = false is a no-op in the setter and the
        /// disabled look then comes only from the layout. The first real change is to true.
        /// </summary>
        private bool _controlsEnabled;

        /// <summary>
        /// Called after the shared bindings are declared and before the recommendation text view is
        /// appended, so rows the subclass adds to ParametersContainer sit above the recommendation.
        /// It runs before BindingSet.Apply, so the subclass can add to BindingSet.
        /// </summary>
        protected abstract void InitializeParameters(T model);

        /// <summary>
        /// Each property looks its view up once and keeps it. After OnDestroyView clears the field,
        /// the next read searches the current view again.
        /// </summary>
        public ScrollView ScrollView => _scrollView ?? (_scrollView = this.FindViewById<ScrollView>(Resource.Id.scrollView));
        public UnitSwitch UnitsSwitch => _unitsSwitch ?? (_unitsSwitch = this.FindViewById<UnitSwitch>(Resource.Id.units_switch));
        public TextView MachineHeader => _machineHeader ?? (_machineHeader = this.FindViewById<TextView>(Resource.Id.FSMachineTitle));
        public LinearLayout MachineParametersLayout => _machineParametersLayout ?? (_machineParametersLayout = this.FindViewById<LinearLayout>(Resource.Id.MachineParameters));
        public LinearLayout MachineLayout => _machineLayout ?? (_machineLayout = this.FindViewById<LinearLayout>(Resource.Id.MachineLayout));
        public TextView MachineTitle => _machineTitle ?? (_machineTitle = this.FindViewById<TextView>(Resource.Id.MachineTitle));
        public MvxSpinner MachineSpinner => _machineSpinner ?? (_machineSpinner = this.FindViewById<MvxSpinner>(Resource.Id.MachineSpinner));
        public LinearLayout SpindleLayout => _spindleLayout ?? (_spindleLayout = this.FindViewById<LinearLayout>(Resource.Id.SpindleLayout));
        public TextView SpindleTitle => _spindleTitle ?? (_spindleTitle = this.FindViewById<TextView>(Resource.Id.SpindleTitle));
        public MvxSpinner SpindleSpinner => _spindleSpinner ?? (_spindleSpinner = this.FindViewById<MvxSpinner>(Resource.Id.SpindleSpinner));
        public TextView ParametersHeader => _parametersHeader ?? (_parametersHeader = this.FindViewById<TextView>(Resource.Id.ParametersHeader));
        public LinearLayout ParametersContainer => _parametersContainer ?? (_parametersContainer = this.FindViewById<LinearLayout>(Resource.Id.ParametersContainer));
        public LinearLayout MaterialBlock => _materialBlock ?? (_materialBlock = this.FindViewById<LinearLayout>(Resource.Id.MaterialBlock));
        public TextView MaterialTitle => _materialTitle ?? (_materialTitle = this.FindViewById<TextView>(Resource.Id.FSMaterialTitle));
        public DropDownList MaterialSpinner => _materialSpinner ?? (_materialSpinner = this.FindViewById<DropDownList>(Resource.Id.materialSpinner));
        public CheckBox DryMachiningCheck => _dryMachiningCheck ?? (_dryMachiningCheck = this.FindViewById<CheckBox>(Resource.Id.dryMachiningCheck));
        public ListView ResultListView => _resultListView ?? (_resultListView = this.FindViewById<ListView>(Resource.Id.ResultListView));
        public ImageView ApaeImageView => _apaeImageView ?? (_apaeImageView = this.FindViewById<ImageView>(Resource.Id.apaeImageView));
        public LinearLayout MessageLayout => _messageLayout ?? (_messageLayout = this.FindViewById<LinearLayout>(Resource.Id.messageLayout));
        public TextView MessageText => _messageText ?? (_messageText = this.FindViewById<TextView>(Resource.Id.messageText));
        public LinearLayout UnitsLayout => _unitsLayout ?? (_unitsLayout = this.FindViewById<LinearLayout>(Resource.Id.unitsLayout));
        public TextView RecomendationLegend => _recomendationLegend ?? (_recomendationLegend = this.FindViewById<TextView>(Resource.Id.recommendationLegend));
        public TextView Ae2PtLegend => _ae2PtLegend?? (_ae2PtLegend = this.FindViewById<TextView>(Resource.Id.ae2PtLegend));
        public TextView ApTanLegend => _apTanLegend?? (_apTanLegend = this.FindViewById<TextView>(Resource.Id.apTanLegend));
        public Button ButtonDefault => _buttonDefault ?? (_buttonDefault = this.FindViewById<Button>(Resource.Id.buttonDefault));
        public Button ButtonOk => _buttonOk?? (_buttonOk = this.FindViewById<Button>(Resource.Id.buttonOk));

        /// <summary>
        /// Searches inside ResultProgressBar rather than the whole fragment view, so it returns the
        /// loadingMessage that belongs to that container.
        /// </summary>
        public TextView ResultProgressBar_LoadingMessage => _resultProgressBar_LoadingMessage ?? (_resultProgressBar_LoadingMessage = ResultProgressBar.FindViewById<TextView>(Resource.Id.loadingMessage));
        public LinearLayout ResultProgressBar => _resultProgressBar ?? (_resultProgressBar = this.FindViewById<LinearLayout>(Resource.Id.resultProgressBar));
        public LinearLayout ParametersDisableLayout => _parametersDisableLayout ?? (_parametersDisableLayout = this.FindViewById<LinearLayout>(Resource.Id.parametersProgressBar));

        /// <summary>
        /// Disposal in OnDestroyViewSpecific runs before the cached views are cleared and before
        /// the base class tears the view down.
        /// </summary>
        public override void OnDestroyView()
        {
            OnDestroyViewSpecific();

            _scrollView = null;
            _unitsSwitch = null;
            _machineHeader = null;
            _machineParametersLayout = null;
            _machineLayout = null;
            _machineTitle = null;
            _machineSpinner = null;
            _spindleLayout = null;
            _spindleTitle = null;
            _spindleSpinner = null;
            _parametersHeader = null;
            _parametersContainer = null;
            _materialBlock = null;
            _materialTitle = null;
            _materialSpinner = null;
            _dryMachiningCheck = null;
            _resultListView = null;
            _apaeImageView = null;
            _messageLayout = null;
            _messageText = null;
            _unitsLayout = null;
            _recomendationLegend = null;
            _ae2PtLegend = null;
            _apTanLegend = null;
            _buttonDefault = null;
            _buttonOk = null;
            _resultProgressBar_LoadingMessage = null;
            _resultProgressBar = null;
            _parametersDisableLayout = null;
            
            base.OnDestroyView();
        }

        /// <summary>
        /// Created per model load in OnModelLoadedOnUiThread and disposed and set back to null in
        /// OnDestroyViewSpecific.
        /// </summary>
        protected ModelBinder<TVm> ViewModelBinder { get; private set; }

        /// <summary>
        /// One binding set shared by this class, AddRecommendation and subclasses; nothing is bound
        /// until OnModelLoadedOnUiThread calls Apply.
        /// </summary>
        protected MvxFluentBindingDescriptionSet<FeedsAndSpeedsFragmentBase<T, TVm, TF>, T> BindingSet { get; private set; }

        /// <summary>
        /// Range views whose bindings are suspended while the data is not ready and resumed when it
        /// is. The list is emptied when the view is destroyed.
        /// </summary>
        protected List<FeedsAndSpeedsRange> SuspendableViews = new List<FeedsAndSpeedsRange>();

        // A popup over the assembly page, not a new screen: the page stays the current model, closed when left.
        protected FeedsAndSpeedsFragmentBase(Task<T> modelTask)
            : base(modelTask, null, false)
        {
        }

        /// <summary>
        /// The scroll view stays invisible until the model has loaded and OnModelLoadedOnUiThread
        /// shows it. The UnitsChanged handler added here passes the switch's current units to
        /// UpdateUnits, which ignores a unit equal to the view model's.
        /// </summary>
        public override void OnInitialViewSetup()
        {
            var workflow = Bootstrapper.Container.Resolve<IWorkflowAggregator>();
            workflow.StartLoading(ModelTask, Resource.LoadingData);

            FragmentView.FindViewById<TextView>(Resource.Id.loadingMessage).Text = Resource.CalculatingFeedsAndSpeeds;
            ScrollView.Visibility = ViewStates.Invisible;
            ResultProgressBar.Visibility = ViewStates.Gone;
            MessageLayout.Visibility = ViewStates.Gone;
            RecomendationLegend.Text = Resource.Recommendation;

            MachineHeader.Text = Resource.Machine;
            MachineTitle.Text = Resource.Machine;
            SpindleTitle.Text = Resource.TurretSpindle;

            ParametersHeader.Text = GetParametersHeader();
            MaterialTitle.Text = Resource.Material;
            UnitsSwitch.UnitsChanged += (sender, e) => UpdateUnits(UnitsSwitch.Units);
    
            ButtonDefault.Text = Resource.FeedsAndSpeedsDefault;
            ButtonOk.Text = Resource.OK;
            DryMachiningCheck.Text = Resource.DryMachining;
            ResultsAdapter = new FeedsAndSpeedResultsAdapter(Activity);
            ResultListView.Adapter = ResultsAdapter;
        }

        public override void OnResume()
        {
            base.OnResume();

            if (ShowsDialog)
            {
                var displayMetrics = Activity.Resources.DisplayMetrics;
                // The width is capped at 900 dp but never wider than the screen. At density 2 that
                // is 1800 px, so a 1440 px-wide screen gets 1440. The height is 95% of the screen,
                // computed as integer multiply then divide, so 2000 px gives 1900.
                Dialog.Window.SetLayout(Math.Min((int)(900 * displayMetrics.Density), displayMetrics.WidthPixels), displayMetrics.HeightPixels * 95/100);
                // Clearing these two window flags lets the dialog window take focus and bring up
                // the soft keyboard for its input fields.
                Dialog.Window.ClearFlags(WindowManagerFlags.NotFocusable | WindowManagerFlags.AltFocusableIm);
            }
        }

        /// <summary>
        /// In dialog mode the layout is inflated here and kept in DialogView. OnCreateView then
        /// returns null so that the fragment does not inflate the screen a second time.
        /// </summary>
        public override Dialog OnCreateDialog(Android.OS.Bundle savedInstanceState)
        {
            Debug("OnCreateDialog");

            var view = AndroidBindingContext.BindingInflate(Resource.Layout.feedsandspeedsscreen, null);
            var dialog = new FocusRevokingAlertDialog(Activity);
            dialog.SetTitle(Resource.FeedsAndSpeeds);
            dialog.SetView(view);
            dialog.SetOnShowListener(this);

            DialogView = view;

            return dialog;
        }

        /// <summary>
        /// The binding context has to be initialised before BindingInflate can use it.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            if (DialogView != null)
            {
                return null;
            }

            InitBindingContext(inflater);
            return AndroidBindingContext.BindingInflate(Resource.Layout.feedsandspeedsscreen, container, false);
        }

        /// <summary>
        /// Handlers are attached every time the dialog is shown, not when it is created. OK only
        /// dismisses, and the dismissal is handled in OnDismiss.
        /// </summary>
        public void OnShow(IDialogInterface dialog)
        {
            ButtonDefault.Click += (o, args) =>
            {
                if (_viewModel == null) return;
                // A reset that throws is logged and swallowed, so the dialog stays open and
                // usable.
                try
                {
                    _viewModel.RequestResetDefaults();
                }
                catch (Exception ex)
                {
                    Log.Debug("Exception when resetting to defaults (no internet?) {0}", ex);
                }
            };

            ButtonOk.Click += (s, e) => dialog.Dismiss();
        }

        /// <summary>
        /// The model is closed before the base dismissal runs; the null check covers a dismiss that
        /// happens before any model was loaded.
        /// </summary>
        public override void OnDismiss(IDialogInterface dialog)
        {
            DataContext?.Close();
            base.OnDismiss(dialog);
        }

        /// <summary>
        /// Runs on the UI thread once ModelTask completes and wires the whole screen to the loaded
        /// model.
        /// </summary>
        protected override void OnModelLoadedOnUiThread(T model)
        {
            _viewModel = model.ViewModel;
            // More than two children in the parameters container is treated as bindings already
            // built, so a repeated load only refreshes _viewModel and does not bind or add rows
            // twice.
            if (ParametersContainer.ChildCount > 2) return;

            DataContext = model;
            // The binder wraps the view model; UpdateAllViews near the end of this method pushes
            // its values into the views before the binding set is applied.
            ViewModelBinder = ModelBinder.Create(model.ViewModel);

            BindingSet = this.CreateBindingSet<FeedsAndSpeedsFragmentBase<T, TVm, TF>, T>();
            BindingSet.Bind(MessageLayout).For(v => v.Visibility).To(m => m.ViewModel.DataCalculationFailed).WithConversion(new MvxBoolToVisibilityConverter());

            ScrollView.Visibility = ViewStates.Visible;
            BindingSet.Bind(MachineHeader).For(v => v.Visibility).To(m => m.ViewModel.ShowMachineOptions).WithConversion(new MvxBoolToVisibilityConverter());
            BindingSet.Bind(MachineParametersLayout).For(v => v.Visibility).To(m => m.ViewModel.ShowMachineOptions).WithConversion(new MvxBoolToVisibilityConverter());
            BindingSet.Bind(MachineSpinner).For(v => v.ItemsSource).To(m => m.ViewModel.MachineOptionViewModel.Machines);
            BindingSet.Bind(MachineSpinner).For(v => v.SelectedItem).To(m => m.ViewModel.MachineOptionViewModel.SelectedMachine);
            BindingSet.Bind(SpindleSpinner).For(v => v.ItemsSource).To(m => m.ViewModel.MachineOptionViewModel.Components);
            BindingSet.Bind(SpindleSpinner).For(v => v.SelectedItem).To(m => m.ViewModel.MachineOptionViewModel.SelectedComponent);

            // The recommendation legend is visible only when the view model is not in manual
            // calculation mode, through the "Not" converter.
            BindingSet.Bind(RecomendationLegend).For("Visible").To(m => m.ViewModel.IsManualCalculationMode).WithConversion("Not");
            BindingSet.Bind(Ae2PtLegend).For("Visible").To(m => m.ViewModel.DisplayAe2PtFootnote);
            BindingSet.Bind(Ae2PtLegend).For(v => v.Text).To(m => m.ViewModel.Ae2PtFootNoteString);

            BindingSet.Bind(ApTanLegend).For("Visible").To(m => m.ViewModel.DisplayApTanFootnote);
            BindingSet.Bind(ApTanLegend).For(v => v.Text).To(m => m.ViewModel.ApTanFootNoteString);

            // The footnote colours are bound to this fragment's own write-only properties, which
            // convert them and colour the legend text.
            BindingSet.Bind(this).For(v => v.Ae2PtColor).To(m => m.ViewModel.Ae2PtFootNoteColor.Color);
            BindingSet.Bind(this).For(v => v.ApTanColor).To(m => m.ViewModel.ApTanFootNoteColor.Color);

            BindingSet.Bind(DryMachiningCheck).For("Visible").To(m => m.ViewModel.IsDryMachiningAvailable);
            BindingSet.Bind(DryMachiningCheck).For(v => v.Checked).To(m => m.ViewModel.IsDryMachiningChecked);
            // Assigning the materials runs the BindingMaterials setter, which rebuilds the
            // material drop-down adapter.
            BindingSet.Bind(this).For(v => v.BindingMaterials).To(m => m.ViewModel.Materials);
            
            InitializeParameters(model);
            AddRecommendation(BindingSet);

            // Set once from the model rather than bound, so a later change to ApAeImageVisible
            // does not affect the image.
            ApaeImageView.Visibility = model.ApAeImageVisible ? ViewStates.Visible : ViewStates.Gone;

            // Refreshes the results and enabled state now, before the data-ready binding exists,
            // so the screen matches the loaded data at once.
            UpdateResults();

            BindingSet.Bind(this).For(x => x.BindingDataReady).To(x => x.FeedsAndSpeedsDataModel.DataReady);
            // Syncing the switch to the model's unit; if this fires UnitsChanged, UpdateUnits
            // returns because the units are equal.
            UnitsSwitch.Units = model.ViewModel.Unit;
            ViewModelBinder.UpdateAllViews(); // ensure that everything is set up
            BindingSet.Apply();
        }

        /// <summary>
        /// Write-only binding target: the getter always returns null. A null colour is ignored,
        /// otherwise its R, G, B and alpha channels become an Android colour for the Ae2Pt legend
        /// text.
        /// </summary>
        public System.Windows.Media.Color Ae2PtColor
        {
            get
            {
                return null;
            }

            set
            {
                if (value != null)
                {
                    var color = new Android.Graphics.Color(value.R, value.G, value.B, value.Alpha);
                    Ae2PtLegend.SetTextColor(color);
                }
            }
        }

        /// <summary>
        /// Same conversion as Ae2PtColor, applied to the ApTan legend text.
        /// </summary>
        public System.Windows.Media.Color ApTanColor
        {
            get
            {
                return null;
            }

            set
            {
                if (value != null)
                {
                    var color = new Android.Graphics.Color(value.R, value.G, value.B, value.Alpha);
                    ApTanLegend.SetTextColor(color);
                }
            }
        }

        /// <summary>
        /// Write-only binding target that builds a new drop-down adapter on each assignment. It
        /// starts from the view model's current selection, brand and advanced-material flag, and
        /// the root entry cannot be selected and only one item can be selected.
        /// </summary>
        public List<ISelectableObject<IMaterialInfo>> BindingMaterials
        {
            get
            {
                return null;
            }

            set
            {
                var adapter = new DropDownListMaterialFeatureAdapter(
                    value, 
                    DataContext.ViewModel.SelectedMaterialInfo,
                    DataContext.ViewModel.FeedSpeedBrand)
                {
                    IsRootSelectable = false,
                    SupportsMultiselect = false,
                    ShowAdvancedMaterial = DataContext.ViewModel.ShowAdvancedMaterial
                };

                adapter.SelectionMade += (s, e) =>
                {
                    // Only a selection event with arguments writes the adapter's chosen value back
                    // to the view model.
                    if(e != null)
                        DataContext.ViewModel.SelectedMaterialInfo = adapter.SelectedValue;
                };

                MaterialSpinner.DropDownAdapter = adapter;
            }
        }

        /// <summary>
        /// Appends an italic text view with a 5-pixel top margin at the end of ParametersContainer.
        /// It shows the model's Recommendation and is hidden whenever that text is empty.
        /// </summary>
        private void AddRecommendation(MvxFluentBindingDescriptionSet<FeedsAndSpeedsFragmentBase<T, TVm, TF>, T> set)
        {
            var textView = new TextView(Activity) {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent) {
                    TopMargin = 5
                },
                Typeface = Typeface.Create((Typeface)null, TypefaceStyle.Italic)
            };
            set.Bind(textView).For(v => v.Text).To(m => m.Recommendation);
            set.Bind(textView).For(v => v.Visibility).To(m => m.Recommendation).WithConversion("VisibleIfNotEmpty");

            ParametersContainer.AddView(textView);
        }

        /// <summary>
        /// The getter reads the data model directly. The setter posts its work to the UI thread
        /// queue because it touches views, and UpdateResults reads the getter again instead of
        /// using the bound value.
        /// </summary>
        public bool BindingDataReady
        {
            get
            {
                return DataContext.FeedsAndSpeedsDataModel.DataReady;
            }

            set
            {
                FragmentView.Post(() =>
                {
                    // Suspend while data is not ready (value false) and resume once it is ready.
                    SuspendBinding(!value);
                    
                    UpdateResults();
                });
            }
        }

        /// <summary>
        /// Each registered range is suspended or resumed as one group; with an empty list nothing
        /// happens.
        /// </summary>
        private void SuspendBinding(bool suspend)
        {
            foreach (var view in SuspendableViews)
            {
                if (suspend)
                {
                    view.SuspendBindings();
                }
                else
                {
                    view.UnSuspendBindings();
                }
            }
        }

        /// <summary>
        /// Created in OnInitialViewSetup and given the view model's results each time UpdateResults
        /// sees ready data.
        /// </summary>
        internal FeedsAndSpeedResultsAdapter ResultsAdapter { get; set; }

        /// <summary>
        /// Subclasses can override the parameters section title; the default is the
        /// cutting-parameters text.
        /// </summary>
        protected virtual string GetParametersHeader()
        {
            return Resource.CuttingParameters;
        }

        /// <summary>
        /// Visible only when the result container is a FeedsSpeedsResultsViewModel that reports
        /// ready data and holds at least one result; any other case, including another container
        /// type, gives Gone. It reads ModelTask.Result, so callers check completion first.
        /// </summary>
        public ViewStates ResultsViewVisibility
        {
            get
            {
                var resultViewModel = ModelTask.Result.ViewModel.ResultContainer as FeedsSpeedsResultsViewModel;
                if (resultViewModel != null && resultViewModel.IsDataReady && resultViewModel.FeedResults.Count > 0)
                {
                    return ViewStates.Visible;
                }

                return ViewStates.Gone;
            }
        }

        protected void UpdateResults()
        {
            // Does nothing while the fragment is not alive or before the model task has completed,
            // which also covers calls made before the model exists.
            if (!IsAlive()) return;

            if (ModelTask == null || !ModelTask.IsCompleted || !IsAlive()) return;

            var dataReady = BindingDataReady;
            // While data is being calculated the controls are dimmed and the progress bar shows
            // instead of the result list.
            ControlsEnabled = dataReady;

            ResultListView.Visibility = ResultsViewVisibility;
            ResultProgressBar.Visibility = dataReady ? ViewStates.Gone : ViewStates.Visible;

            if (dataReady)
            {
                // Items become null when the container is not a FeedsSpeedsResultsViewModel.
                // Visibility is worked out again after the adapter is refreshed, so the list shows
                // only once it holds results.
                ResultsAdapter.Items = (ModelTask.Result.ViewModel.ResultContainer as FeedsSpeedsResultsViewModel)?.FeedResults;
                ResultsAdapter.NotifyDataSetChanged();
                ResultListView.Visibility = ResultsViewVisibility;
            }

            MessageText.Text = ModelTask.Result.ViewModel.With(x => x.Message).With(x => x.Message);
        }

        /// <summary>
        /// Changes take effect only when the value differs. The field is updated even when the
        /// fragment is no longer alive, but the views are then left untouched.
        /// </summary>
        protected bool ControlsEnabled
        {
            get
            {
                return _controlsEnabled;
            }

            set
            {
                if (_controlsEnabled == value) return;

                _controlsEnabled = value;

                if (!IsAlive()) return;

                UnitsSwitch.Clickable = _controlsEnabled;
                ParametersDisableLayout.Visibility = _controlsEnabled ? ViewStates.Gone : ViewStates.Visible;

                // Disabled controls are dimmed to 40% opacity and the overlay layout is shown to
                // block input.
                var alpha = _controlsEnabled ? 1f : .4f;
                UnitsLayout.Alpha = ApaeImageView.Alpha = ScrollView.Alpha = alpha;
            }
        }

        /// <summary>
        /// Invoked from the units switch event. It returns early if the model is not ready, the
        /// fragment is gone, or the unit already matches.
        /// </summary>
        private async void UpdateUnits(Constants.Units unit)
        {
            if (ModelTask == null || !ModelTask.IsCompleted || ModelTask.Result.ViewModel == null || !IsAlive()) return;
            if (ModelTask.Result.ViewModel.Unit == unit) return;

            // The unit is assigned on a thread-pool thread, after checking again that the model
            // task and view model are still there.
            await Task.Run(() =>
            {
                if (ModelTask == null || !ModelTask.IsCompleted || ModelTask.Result.ViewModel == null) return;
                ModelTask.Result.ViewModel.Unit = unit;
            });

            Log.Info("<ModelTask.Result.ViewModel.Unit = unit> task finished");
        }

        #region suspendable views

        /// <summary>
        /// Empties the suspendable list and disposes and clears the binder and the view model, so a
        /// later model load starts from empty state.
        /// </summary>
        private void OnDestroyViewSpecific()
        {
            SuspendableViews?.Clear();
            if (ViewModelBinder != null)
            {
                ViewModelBinder.Dispose();
                ViewModelBinder = null;
            }

            if (_viewModel != null)
            {
                _viewModel.Dispose();
                _viewModel = default(TVm);
            }
        }

        #endregion
    }
}
