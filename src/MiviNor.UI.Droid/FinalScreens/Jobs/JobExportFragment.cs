/*
 * Shows a job's export options in an Android fragment and starts the export when the user asks for
 * it. OnCreateView inflates the layout through the MvvmCross binding context. OnInitialViewSetup
 * hooks the Export button and shows a loading panel. Once OnModelLoadedOnUiThread receives the
 * view model, it binds every header, checkbox and spinner to string property paths through
 * BindCheckbox and BindSpinner, applies the bindings and reveals the content. Views are looked up
 * lazily and cached in fields, and OnDestroyView unhooks the click handler and clears that cache.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.MobilePresenters.Presenters.Jobs;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MiviNor.ThreeDCore.Droid;

namespace MiviNor.UI.Droid.FinalScreens.Jobs
{
    /// <summary>
    /// Fragment typed to IEditJobSplitViewMainViewModel, but OnModelLoadedOnUiThread needs the
    /// model to be an ExportJobCustomMobileViewModel.
    /// </summary>
    public class JobExportFragment : FragmentModelBase<IEditJobSplitViewMainViewModel>
    {
        /// <summary>
        /// Backing fields for the lazy view properties in the designer region; each stays null
        /// until its property is first read and is set back to null in OnDestroyView.
        /// </summary>
        private ScrollView _jobExportScrollView;
        private TextView _outputFormatTitle;
        private GridLayout _outputFormatGroupLayout;
        private TextView _outputFormatHeader;
        private MvxSpinner _outputFormatSpinner;
        private TextView _jobExport_ToolAssembliesTitle;
        private GridLayout _featureGroupLayout;
        private CheckBox _jobExportAssemblies3DCollisionCheckbox;
        private TextView _jobExportAssemblies3DCollisionFormat;
        private MvxSpinner _jobExportAssemblies3DCollisionSpinner;
        private CheckBox _jobExportAssemblies2DProfile;
        private CheckBox _jobExportAssemblies3DRenderedCheckbox;
        private TextView _jobExportAssemblies3DRenderedFormat;
        private MvxSpinner _jobExportAssemblies3DRenderedSpinner;
        private CheckBox _jobExportAssemblies3DRenderedImageCheckbox;
        private CheckBox _assemblyEngineeredDrawingCheckbox;
        private TextView _assemblyEngineeredDrawingFormat;
        private MvxSpinner _assemblyEngineeredDrawingSpinner;
        private CheckBox _assemblyEngineeringDrawingBmg;
        private TextView _jobExport_ToolItemsTitle;
        private CheckBox _jobExportItems3DCollisionCheckbox;
        private TextView _jobExportItems3DCollisionFormat;
        private MvxSpinner _jobExportItems3DCollisionSpinner;
        private CheckBox _jobExportItems3DRenderedCheckbox;
        private TextView _jobExportItems3DRenderedFormat;
        private MvxSpinner _jobExportItems3DRenderedSpinner;
        private CheckBox _jobExportItemsDrawing;
        private CheckBox _jobExportItemsProfile;
        private CheckBox _jobExportItemsProductImage;
        private LinearLayout _bottomLayout;
        private Button _cancel;
        private Button _export;
        private LinearLayout _progressBar;
        private TextView _loadingMessage;

        /// <summary>
        /// The model comes in as a Task, so the fragment can exist before its view model is ready;
        /// the second base argument is passed as null.
        /// </summary>
        public JobExportFragment(Task<IEditJobSplitViewMainViewModel> model) : base(model, null) { }

        /// <summary>
        /// The binding context is set up from the inflater first, so that BindingInflate has a
        /// context to inflate through; the null root leaves the returned view unattached, and
        /// Android adds the returned fragment view itself.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Debug("OnCreateView");
            InitBindingContext(inflater);

            return AndroidBindingContext.BindingInflate(Resource.Layout.JobExportFragment, null);
        }

        /// <summary>
        /// Export is wired by hand rather than bound, so that Export_Click can check the write
        /// permission before the command runs.
        /// </summary>
        public override void OnInitialViewSetup()
        {
            Debug("OnInitialViewSetup");
            Export.Click += Export_Click;

            // The loading text is set before the panel is shown; it goes through FragmentView
            // directly rather than the cached LoadingMessage property.
            FragmentView.FindViewById<TextView>(Resource.Id.loadingMessage).Text = Resource.LoadingData;
            SetLoadingState(true);
        }

        /// <summary>
        /// The progress panel and the content (bottom buttons plus scroll view) are shown in turn:
        /// true shows only the progress panel, false shows only the content. Gone rather than
        /// Invisible means the hidden part takes no layout space.
        /// </summary>
        private void SetLoadingState(bool isLoading)
        {
            if (isLoading)
            {
                ProgressBar.Visibility = ViewStates.Visible;
                BottomLayout.Visibility = ViewStates.Gone;
                JobExportScrollView.Visibility = ViewStates.Gone;
            }
            else
            {
                ProgressBar.Visibility = ViewStates.Gone;
                BottomLayout.Visibility = ViewStates.Visible;
                JobExportScrollView.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// The model is stored as DataContext before any binding is declared, because the string
        /// paths below are resolved against it.
        /// </summary>
        protected override void OnModelLoadedOnUiThread(IEditJobSplitViewMainViewModel model)
        {
            DataContext = model;
            // An explicit cast, so a model of any other type throws InvalidCastException here and
            // nothing gets bound.
            var viewModel = (ExportJobCustomMobileViewModel)model;
            var set = this.CreateBindingSet<JobExportFragment, ExportJobCustomMobileViewModel>();

            Export.Text = Resource.Export;
            Cancel.Text = Resource.Cancel;
            // Cancel is bound to CancelCommand, while Export keeps the manual click handler hooked
            // in OnInitialViewSetup.
            set.Bind(Cancel).To(m => m.CancelCommand);

            ////bind our strings with our binding XML
            const string basePath = "ViewModel.";

            // OUTPUT
            var exportOuputPath = $"{basePath}ExportPackageFormatSettings.";
            OutputFormatTitle.Text = Resource.OutputFormat;

            // The prefixes build up into full paths, for example "ViewModel." +
            // "ExportPackageFormatSettings." + "ExportPackageFormat." + "Name" gives
            // "ViewModel.ExportPackageFormatSettings.ExportPackageFormat.Name" for the header
            // text.
            var packagePath = $"{exportOuputPath}ExportPackageFormat.";
            set.Bind(OutputFormatHeader).For(v => v.Text).To($"{packagePath}Name");
            // The output format spinner takes its list, selection and enabled state from the
            // Control object under the package format path.
            BindSpinner(set, $"{packagePath}Control.", OutputFormatSpinner);

            // TOOL ASSEMBLIES
            var exportAssembliesPath = $"{basePath}ToolAssemblySettings.";
            JobExport_ToolAssembliesTitle.Text = Resource.ToolAssembliesHeader;

            // Example: this prefix makes BindCheckbox bind Text, Checked and Enabled to
            // "ViewModel.ToolAssemblySettings.AntiCollisionModel3D.Name", ".IsSelected" and
            // ".IsEnabled". The spinner is bound to the same option's "Control.Items",
            // "Control.SelectedItem" and "Control.IsEnabled".
            BindCheckbox(set, $"{exportAssembliesPath}AntiCollisionModel3D.", JobExportAssemblies3DCollisionCheckbox, JobExportAssemblies3DCollisionSpinner);
            // No spinner is passed, so this option gets only the three checkbox bindings and has
            // no format choice.
            BindCheckbox(set, $"{exportAssembliesPath}AntiCollisionProfile2D.", JobExportAssemblies2DProfile);
            BindCheckbox(set, $"{exportAssembliesPath}RenderedModel3D.", JobExportAssemblies3DRenderedCheckbox, JobExportAssemblies3DRenderedSpinner);
            BindCheckbox(set, $"{exportAssembliesPath}RenderedModelImage3D.", JobExportAssemblies3DRenderedImageCheckbox);
            BindCheckbox(set, $"{exportAssembliesPath}EngineeringDrawing.", AssemblyEngineeredDrawingCheckbox, AssemblyEngineeredDrawingSpinner);
            BindCheckbox(set, $"{exportAssembliesPath}BmgDrawing.", AssemblyEngineeringDrawingBmg);

            //Spinner Titles
            JobExportAssemblies3DCollisionFormat.Text = Resource.FormatHeader;
            // The "Format" labels next to the spinners are set once from resources and are not
            // bound.
            JobExportAssemblies3DRenderedFormat.Text = Resource.FormatHeader;
            AssemblyEngineeredDrawingFormat.Text = Resource.FormatHeader;

            // TOOL ITEMS
            var exportItemsPath = $"{basePath}ToolItemSettings.";
            JobExport_ToolItemsTitle.Text = Resource.ToolItemsIndividual;

            // The tool item options use the same member layout as the assembly options, but under
            // ToolItemSettings, so the same helper covers both groups.
            BindCheckbox(set, $"{exportItemsPath}AntiCollisionModel3D.", JobExportItems3DCollisionCheckbox, JobExportItems3DCollisionSpinner);
            BindCheckbox(set, $"{exportItemsPath}RenderedModel3D.", JobExportItems3DRenderedCheckbox, JobExportItems3DRenderedSpinner);
            BindCheckbox(set, $"{exportItemsPath}Drawing2D.", JobExportItemsDrawing);
            BindCheckbox(set, $"{exportItemsPath}Profile2D.", JobExportItemsProfile);
            BindCheckbox(set, $"{exportItemsPath}ProductImageAndArtwork.", JobExportItemsProductImage);

            //Spinner Titles
            JobExportItems3DCollisionFormat.Text = Resource.FormatHeader;
            JobExportItems3DRenderedFormat.Text = Resource.FormatHeader;

            // Bindings declared with set.Bind take effect only when Apply runs; the content is
            // revealed after it so that it is never shown before it is bound.
            set.Apply();
            SetLoadingState(false);
        }

        /// <summary>
        /// Every export option on the view model exposes Name, IsSelected and IsEnabled under the
        /// given prefix. If a spinner is passed, its Control sub-object is bound too. The prefix
        /// must end with a dot, because member names are appended to it directly.
        /// </summary>
        private void BindCheckbox(MvxFluentBindingDescriptionSet<JobExportFragment, ExportJobCustomMobileViewModel> set,
            string basePath, CheckBox box, MvxSpinner spinner = null)
        {
            set.Bind(box).For(v => v.Text).To(basePath + "Name");
            set.Bind(box).For(v => v.Checked).To(basePath + "IsSelected");
            set.Bind(box).For(v => v.Enabled).To(basePath + "IsEnabled");
            // The spinner parameter is optional; options without a format choice leave it null and
            // skip the Control bindings.
            if (spinner != null)
            {
                // The spinner prefix nests under the option, for example
                // "ViewModel.ToolItemSettings.RenderedModel3D.Control." becomes "...Control.Items"
                // inside BindSpinner.
                BindSpinner(set, basePath + "Control.", spinner);
            }
        }

        /// <summary>
        /// The prefix must point at an object with Items, SelectedItem and IsEnabled, and
        /// it must end with a dot. The source paths are strings, so a misspelt path fails at
        /// runtime, not at build time.
        /// </summary>
        private void BindSpinner(MvxFluentBindingDescriptionSet<JobExportFragment, ExportJobCustomMobileViewModel> set,
            string basePath, MvxSpinner spinner)
        {
            // ItemsSource supplies the list the spinner shows, and SelectedItem is bound to the
            // view model's choice from that list.
            set.Bind(spinner).For(v => v.ItemsSource).To(basePath + "Items");
            set.Bind(spinner).For(v => v.SelectedItem).To(basePath + "SelectedItem");
            // The spinner's Enabled comes from the Control object's own IsEnabled, separate from
            // the enabled state of the checkbox that owns it.
            set.Bind(spinner).For(v => v.Enabled).To(basePath + "IsEnabled");
        }

        /// <summary>
        /// Event handlers are the usual place for async void, but an exception thrown after the
        /// await does not reach the caller. If permission is refused, a toast is shown and the
        /// export command never runs. If DataContext is null or of another type, the ?. call does
        /// nothing and shows no message.
        /// </summary>
        private async void Export_Click(object sender, EventArgs e)
        {
            if (!await PermissionManager.AssertWritePermission(Activity))
            {
                Toast.MakeText(Activity, Resource.DownloadError, ToastLength.Long).Show();
                return;
            }

            (DataContext as ExportJobCustomMobileViewModel)?.ExportCommand.Execute(null);
        }

        /// <summary>
        /// Called first in OnDestroyView, while _export still holds the button the handler was
        /// added to.
        /// </summary>
        private void OnDestroyViewSpecific()
        {
            Export.Click -= Export_Click;
        }

        #region Xamarin Generated Designer

        /// <summary>
        /// Each property returns the cached view if there is one; otherwise it looks the view up by
        /// id and stores it. If the lookup returns null, nothing is cached and the next read
        /// searches again.
        /// </summary>
        public ScrollView JobExportScrollView =>
            _jobExportScrollView ??
            (_jobExportScrollView = this.FindViewById<ScrollView>(Resource.Id.jobExport_scrollView));

        public TextView OutputFormatTitle =>
            _outputFormatTitle ?? (_outputFormatTitle = this.FindViewById<TextView>(Resource.Id.outputFormatTitle));

        /// <summary>
        /// Like FeatureGroupLayout, this layout is only looked up here; no binding or text in this
        /// file refers to it.
        /// </summary>
        public GridLayout OutputFormatGroupLayout =>
            _outputFormatGroupLayout ?? (_outputFormatGroupLayout = this.FindViewById<GridLayout>(Resource.Id.outputFormatGroupLayout));

        public TextView OutputFormatHeader =>
            _outputFormatHeader ?? (_outputFormatHeader = this.FindViewById<TextView>(Resource.Id.outputFormat_Header));

        public MvxSpinner OutputFormatSpinner =>
            _outputFormatSpinner ?? (_outputFormatSpinner = this.FindViewById<MvxSpinner>(Resource.Id.outputFormat_Spinner));

        public TextView JobExport_ToolAssembliesTitle =>
            _jobExport_ToolAssembliesTitle ?? (_jobExport_ToolAssembliesTitle = this.FindViewById<TextView>(Resource.Id.jobExport_ToolAssembliesTitle));

        public GridLayout FeatureGroupLayout =>
            _featureGroupLayout ?? (_featureGroupLayout = this.FindViewById<GridLayout>(Resource.Id.featureGroupLayout));

        public CheckBox JobExportAssemblies3DCollisionCheckbox =>
            _jobExportAssemblies3DCollisionCheckbox ?? (_jobExportAssemblies3DCollisionCheckbox = this.FindViewById<CheckBox>(Resource.Id.jobExport_assemblies3DCollisionCheckbox));

        public TextView JobExportAssemblies3DCollisionFormat =>
            _jobExportAssemblies3DCollisionFormat ?? (_jobExportAssemblies3DCollisionFormat = this.FindViewById<TextView>(Resource.Id.jobExport_assemblies3DCollisionFormat));

        public MvxSpinner JobExportAssemblies3DCollisionSpinner =>
            _jobExportAssemblies3DCollisionSpinner ?? (_jobExportAssemblies3DCollisionSpinner = this.FindViewById<MvxSpinner>(Resource.Id.jobExport_assemblies3DCollisionSpinner));

        public CheckBox JobExportAssemblies2DProfile =>
            _jobExportAssemblies2DProfile ?? (_jobExportAssemblies2DProfile = this.FindViewById<CheckBox>(Resource.Id.jobExport_assemblies2DProfile));

        public CheckBox JobExportAssemblies3DRenderedCheckbox =>
            _jobExportAssemblies3DRenderedCheckbox ?? (_jobExportAssemblies3DRenderedCheckbox = this.FindViewById<CheckBox>(Resource.Id.jobExport_assemblies3DRenderedCheckbox));

        public TextView JobExportAssemblies3DRenderedFormat =>
            _jobExportAssemblies3DRenderedFormat ?? (_jobExportAssemblies3DRenderedFormat = this.FindViewById<TextView>(Resource.Id.jobExport_assemblies3DRenderedFormat));

        public MvxSpinner JobExportAssemblies3DRenderedSpinner =>
            _jobExportAssemblies3DRenderedSpinner ?? (_jobExportAssemblies3DRenderedSpinner = this.FindViewById<MvxSpinner>(Resource.Id.jobExport_assemblies3DRenderedSpinner));

        public CheckBox JobExportAssemblies3DRenderedImageCheckbox =>
            _jobExportAssemblies3DRenderedImageCheckbox ?? (_jobExportAssemblies3DRenderedImageCheckbox = this.FindViewById<CheckBox>(Resource.Id.jobExport_assemblies3DRenderedImageCheckbox));

        public CheckBox AssemblyEngineeredDrawingCheckbox =>
            _assemblyEngineeredDrawingCheckbox ?? (_assemblyEngineeredDrawingCheckbox = this.FindViewById<CheckBox>(Resource.Id.assemblyEngineeredDrawingCheckbox));

        public TextView AssemblyEngineeredDrawingFormat =>
            _assemblyEngineeredDrawingFormat ?? (_assemblyEngineeredDrawingFormat = this.FindViewById<TextView>(Resource.Id.assemblyEngineeredDrawingFormat));

        public MvxSpinner AssemblyEngineeredDrawingSpinner =>
            _assemblyEngineeredDrawingSpinner ?? (_assemblyEngineeredDrawingSpinner = this.FindViewById<MvxSpinner>(Resource.Id.assemblyEngineeredDrawingSpinner));

        public CheckBox AssemblyEngineeringDrawingBmg =>
            _assemblyEngineeringDrawingBmg ?? (_assemblyEngineeringDrawingBmg = this.FindViewById<CheckBox>(Resource.Id.assemblyEngineeringDrawingBmg));

        public TextView JobExport_ToolItemsTitle =>
            _jobExport_ToolItemsTitle ?? (_jobExport_ToolItemsTitle = this.FindViewById<TextView>(Resource.Id.jobExport_ToolItemsTitle));

        public CheckBox JobExportItems3DCollisionCheckbox =>
            _jobExportItems3DCollisionCheckbox ?? (_jobExportItems3DCollisionCheckbox = this.FindViewById<CheckBox>(Resource.Id.jobExport_items3DCollisionCheckbox));

        public TextView JobExportItems3DCollisionFormat =>
            _jobExportItems3DCollisionFormat ?? (_jobExportItems3DCollisionFormat = this.FindViewById<TextView>(Resource.Id.jobExport_items3DCollisionFormat));

        public MvxSpinner JobExportItems3DCollisionSpinner =>
            _jobExportItems3DCollisionSpinner ?? (_jobExportItems3DCollisionSpinner = this.FindViewById<MvxSpinner>(Resource.Id.jobExport_items3DCollisionSpinner));

        public CheckBox JobExportItems3DRenderedCheckbox =>
            _jobExportItems3DRenderedCheckbox ?? (_jobExportItems3DRenderedCheckbox = this.FindViewById<CheckBox>(Resource.Id.jobExport_items3DRenderedCheckbox));

        public TextView JobExportItems3DRenderedFormat =>
            _jobExportItems3DRenderedFormat ?? (_jobExportItems3DRenderedFormat = this.FindViewById<TextView>(Resource.Id.jobExport_items3DRenderedFormat));

        public MvxSpinner JobExportItems3DRenderedSpinner =>
            _jobExportItems3DRenderedSpinner ?? (_jobExportItems3DRenderedSpinner = this.FindViewById<MvxSpinner>(Resource.Id.jobExport_items3DRenderedSpinner));

        public CheckBox JobExportItemsDrawing =>
            _jobExportItemsDrawing ?? (_jobExportItemsDrawing = this.FindViewById<CheckBox>(Resource.Id.jobExport_itemsDrawing));

        public CheckBox JobExportItemsProfile =>
            _jobExportItemsProfile ?? (_jobExportItemsProfile = this.FindViewById<CheckBox>(Resource.Id.jobExport_itemsProfile));

        public CheckBox JobExportItemsProductImage =>
            _jobExportItemsProductImage ?? (_jobExportItemsProductImage = this.FindViewById<CheckBox>(Resource.Id.jobExport_itemsProductImage));

        public LinearLayout BottomLayout =>
            _bottomLayout ?? (_bottomLayout = this.FindViewById<LinearLayout>(Resource.Id.bottomLayout));

        /// <summary>
        /// Cancel is driven by the CancelCommand binding.
        /// </summary>
        public Button Cancel =>
            _cancel ?? (_cancel = this.FindViewById<Button>(Resource.Id.cancel));

        /// <summary>
        /// Export is read in OnInitialViewSetup to add the click handler and in
        /// OnDestroyViewSpecific to remove it.
        /// </summary>
        public Button Export =>
            _export ?? (_export = this.FindViewById<Button>(Resource.Id.export));

        /// <summary>
        /// Despite its name, this is a LinearLayout: the loading panel that holds the loading
        /// message, switched by SetLoadingState.
        /// </summary>
        public LinearLayout ProgressBar =>
            _progressBar ?? (_progressBar = this.FindViewById<LinearLayout>(Resource.Id.progressBar));

        public TextView LoadingMessage =>
            _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.loadingMessage));

        /// <summary>
        /// Clearing every cached field means that, if the view is created again, the properties
        /// look up views in the new layout instead of returning views from the destroyed one. The
        /// base method is called last, after the click handler is removed.
        /// </summary>
        public override void OnDestroyView()
        {
            OnDestroyViewSpecific();

            _jobExportScrollView = null;
            _outputFormatTitle = null;
            _outputFormatGroupLayout = null;
            _outputFormatHeader = null;
            _outputFormatSpinner = null;
            _jobExport_ToolAssembliesTitle = null;
            _featureGroupLayout = null;
            _jobExportAssemblies3DCollisionCheckbox = null;
            _jobExportAssemblies3DCollisionFormat = null;
            _jobExportAssemblies3DCollisionSpinner = null;
            _jobExportAssemblies2DProfile = null;
            _jobExportAssemblies3DRenderedCheckbox = null;
            _jobExportAssemblies3DRenderedFormat = null;
            _jobExportAssemblies3DRenderedSpinner = null;
            _jobExportAssemblies3DRenderedImageCheckbox = null;
            _assemblyEngineeredDrawingCheckbox = null;
            _assemblyEngineeredDrawingFormat = null;
            _assemblyEngineeredDrawingSpinner = null;
            _assemblyEngineeringDrawingBmg = null;
            _jobExport_ToolItemsTitle = null;
            _jobExportItems3DCollisionCheckbox = null;
            _jobExportItems3DCollisionFormat = null;
            _jobExportItems3DCollisionSpinner = null;
            _jobExportItems3DRenderedCheckbox = null;
            _jobExportItems3DRenderedFormat = null;
            _jobExportItems3DRenderedSpinner = null;
            _jobExportItemsDrawing = null;
            _jobExportItemsProfile = null;
            _jobExportItemsProductImage = null;
            _bottomLayout = null;
            _cancel = null;
            _export = null;
            _progressBar = null;
            _loadingMessage = null;
            base.OnDestroyView();
        }
        #endregion
    }
}
