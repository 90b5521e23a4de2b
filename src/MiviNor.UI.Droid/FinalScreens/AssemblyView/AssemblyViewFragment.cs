/*
 * Shows a tool assembly on Android: a spreadsheet of its items with title, notes, workshop filter
 * and free-form switch on one side, and a collapsible 3D viewer panel on the other. Views are
 * looked up lazily by resource id and cached in fields; OnDestroyView unhooks the handlers and
 * then drops the cached views. OnCreateView inflates through the binding context, and
 * OnInitialViewSetup sets texts, wires handlers and shows loading spinners while the presenter
 * model is still a task. Once that model arrives, OnModelLoadedOnUiThread sets DataContext,
 * applies MvvmCross bindings, builds the menu and then calls SetupViewerBindings, whose bound
 * setters (LoadedModelPath, ModelNotAvailable, ModelComplexityForBinding) drive the PaintingView.
 * Title and notes are bound one way, so user edits go back to the model from FocusChanged, and
 * several handlers read ModelTask.Result directly, so they expect the model task to have finished.
 */
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.AssemblyView;
using MiviNor.ThreeDCore;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.FinalScreens.ApplicationFrame;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.UI.Droid.Infrastructure.NonFragments;
using System;
using System.Drawing;
using System.IO;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Support.V4.View;
using Android.Text;
using Android.Text.Style;
using Android.Widget;
using MiviNor.MobilePresenters.Models;
using MvvmCross.Binding;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MiviNor.Common.Core;
using Bitmap = Android.Graphics.Bitmap;

namespace MiviNor.UI.Droid.FinalScreens.AssemblyView
{
    public class AssemblyViewFragment : FragmentModelBaseTaskbar<AssemblyViewPresenterModel>,
                                        INonFragmentContainer
    {
        /// <summary>
        /// Resolved from the container once per fragment instance; BindingLoadingTask hands
        /// unfinished loading tasks to it.
        /// </summary>
        readonly IWorkflowAggregator _workflowAggregator = Bootstrapper.Container.Resolve<IWorkflowAggregator>();

        /// <summary>
        /// Cached view references. Each one is filled the first time its property below is read and
        /// reset to null in OnDestroyView, so a recreated view hierarchy is searched again instead
        /// of reusing views from the destroyed one.
        /// </summary>
        LinearLayout _mainLayout;
        FlowLayout _menuLayoutTop;
        LinearLayout _nameLayout;
        EditText _titleEdit;
        DropDownList _workshopFilter;
        Infrastructure.Switch _freeFormSwitch;
        ImageViewEx _freeFormHint;
        LinearLayout _bottomLayout;
        TextViewFixingLinks _freeFormWarning;
        LinearLayout _assemblyViewErrors;
        TextView _notIncludedItemsNote;
        EditText _notesEdit;
        View _shadow;
        LinearLayout _viewerSeparator;
        TextView _viewerSeparatorText;
        ImageView _viewerSeparatorExpander;
        FrameLayout _viewerFrame;
        PaintingView _viewerPaintingView;
        ImageButton _selectViewButton;
        ImageButton _shareButton;
        LinearLayout _viewerErrors;
        TextView _viewerNotAvaliableText;
        Button _viewerReportProblem;
        FrameLayout _viewerProgress;
        ImageButton _lightModelButton;
        ImageButton _heavyModelButton;
        ImageButton _fullScreenButton;
        LinearLayout _progressBarMain;
        TextView _loadingMessageMain;
        SpreadSheetView _spreadSheetLayout;
        LinearLayout _progressBar;
        TextView _loadingMessage;

        /// <summary>
        /// Disposable returned by MenuHelper.CreateMenu for the top menu. It stays null until a
        /// model has loaded, which is why OnDestroyViewSpecific disposes it with a null-conditional
        /// call.
        /// </summary>
        IDisposable _menuHelperLeft;

        public LinearLayout MainLayout
        {
            // The ?? assignment returns the cached view or stores the lookup result on first
            // access; every view property below follows this same pattern.
            get { return _mainLayout ?? (_mainLayout = this.FindViewById<LinearLayout>(Resource.Id.layout_main)); }
        }

        public FlowLayout MenuLayoutTop
        {
            get { return _menuLayoutTop ?? (_menuLayoutTop = this.FindViewById<FlowLayout>(Resource.Id.layout_menu_assembly_top)); }
        }

        public LinearLayout NameLayout
        {
            get { return _nameLayout ?? (_nameLayout = this.FindViewById<LinearLayout>(Resource.Id.layout_name)); }
        }

        public EditText TitleEdit
        {
            get { return _titleEdit ?? (_titleEdit = this.FindViewById<EditText>(Resource.Id.edittext_name)); }
        }

        public DropDownList WorkshopFilter
        {
            get { return _workshopFilter ?? (_workshopFilter = this.FindViewById<DropDownList>(Resource.Id.dropdown_workshopfilter)); }
        }

        public Infrastructure.Switch FreeFormSwitch
        {
            get { return _freeFormSwitch ?? (_freeFormSwitch = this.FindViewById<Infrastructure.Switch>(Resource.Id.switch_freeform)); }
        }

        public ImageViewEx FreeFormHint
        {
            get { return _freeFormHint ?? (_freeFormHint = this.FindViewById<ImageViewEx>(Resource.Id.freeform_hint)); }
        }

        public LinearLayout BottomLayout
        {
            get { return _bottomLayout ?? (_bottomLayout = this.FindViewById<LinearLayout>(Resource.Id.layout_bottom)); }
        }

        public TextViewFixingLinks FreeFormWarning
        {
            get { return _freeFormWarning ?? (_freeFormWarning = this.FindViewById<TextViewFixingLinks>(Resource.Id.freeform_warning)); }
        }

        public LinearLayout AssemblyViewErrors
        {
            get { return _assemblyViewErrors ?? (_assemblyViewErrors = this.FindViewById<LinearLayout>(Resource.Id.errors_container)); }
        }

        public TextView NotIncludedItemsNote
        {
            get { return _notIncludedItemsNote ?? (_notIncludedItemsNote = this.FindViewById<TextView>(Resource.Id.not_included_items_note)); }
        }

        public EditText NotesEdit
        {
            get { return _notesEdit ?? (_notesEdit = this.FindViewById<EditText>(Resource.Id.edittext_notes)); }
        }

        public View Shadow
        {
            get { return _shadow ?? (_shadow = this.FindViewById<View>(Resource.Id.viewerShadow)); }
        }

        public LinearLayout ViewerSeparator
        {
            get { return _viewerSeparator ?? (_viewerSeparator = this.FindViewById<LinearLayout>(Resource.Id.viewerSeparator)); }
        }

        public TextView ViewerSeparatorText
        {
            get { return _viewerSeparatorText ?? (_viewerSeparatorText = this.FindViewById<TextView>(Resource.Id.viewerSeparatorText)); }
        }

        public ImageView ViewerSeparatorExpander
        {
            get { return _viewerSeparatorExpander ?? (_viewerSeparatorExpander = this.FindViewById<ImageView>(Resource.Id.viewerSeparatorExpander)); }
        }

        public FrameLayout ViewerFrame
        {
            get { return _viewerFrame ?? (_viewerFrame = this.FindViewById<FrameLayout>(Resource.Id.viewerLayout)); }
        }

        public PaintingView ViewerPaintingView
        {
            get { return _viewerPaintingView ?? (_viewerPaintingView = this.FindViewById<PaintingView>(Resource.Id.viewerPaintingView)); }
        }

        public ImageButton SelectViewButton
        {
            get { return _selectViewButton ?? (_selectViewButton = this.FindViewById<ImageButton>(Resource.Id.viewerSelectButton)); }
        }

        public ImageButton ShareButton
        {
            get { return _shareButton ?? (_shareButton = this.FindViewById<ImageButton>(Resource.Id.viewerShareButton)); }
        }

        public LinearLayout ViewerErrors
        {
            get { return _viewerErrors ?? (_viewerErrors = this.FindViewById<LinearLayout>(Resource.Id.viewerErrors)); }
        }

        public TextView ViewerNotAvaliableText
        {
            get { return _viewerNotAvaliableText ?? (_viewerNotAvaliableText = this.FindViewById<TextView>(Resource.Id.viewerNotAvaliableText)); }
        }

        public Button ViewerReportProblem
        {
            get { return _viewerReportProblem ?? (_viewerReportProblem = this.FindViewById<Button>(Resource.Id.viewerReportProblem)); }
        }

        public FrameLayout ViewerProgress
        {
            get { return _viewerProgress ?? (_viewerProgress = this.FindViewById<FrameLayout>(Resource.Id.viewerProgress)); }
        }

        public ImageButton LightModelButton
        {
            get { return _lightModelButton ?? (_lightModelButton = this.FindViewById<ImageButton>(Resource.Id.button_light_model)); }
        }

        public ImageButton HeavyModelButton
        {
            get { return _heavyModelButton ?? (_heavyModelButton = this.FindViewById<ImageButton>(Resource.Id.button_heavy_model)); }
        }

        public ImageButton FullScreenButton
        {
            get { return _fullScreenButton ?? (_fullScreenButton = this.FindViewById<ImageButton>(Resource.Id.button_fullscreenView)); }
        }

        public LinearLayout ProgressBarMain
        {
            get { return _progressBarMain ?? (_progressBarMain = this.FindViewById<LinearLayout>(Resource.Id.progressBarMain)); }
        }

        public TextView LoadingMessageMain
        {
            get { return _loadingMessageMain ?? (_loadingMessageMain = this.FindViewById<TextView>(Resource.Id.loadingMessageMain)); }
        }

        public SpreadSheetView SpreadSheetLayout
        {
            get { return _spreadSheetLayout ?? (_spreadSheetLayout = this.FindViewById<SpreadSheetView>(Resource.Id.layout_spreadsheet)); }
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
        /// Handlers are detached first while the cached views are still set; once the fields are
        /// nulled, reading a property would start a fresh lookup instead of reaching the views the
        /// handlers were attached to.
        /// </summary>
        public override void OnDestroyView()
        {
            OnDestroyViewSpecific();
            _mainLayout = null;
            _menuLayoutTop = null;
            _nameLayout = null;
            _titleEdit = null;
            _workshopFilter = null;
            _freeFormSwitch = null;
            _freeFormHint = null;
            _bottomLayout = null;
            _freeFormWarning = null;
            _assemblyViewErrors = null;
            _notIncludedItemsNote = null;
            _notesEdit = null;
            _shadow = null;
            _viewerSeparator = null;
            _viewerSeparatorText = null;
            _viewerSeparatorExpander = null;
            _viewerFrame = null;
            _viewerPaintingView = null;
            _selectViewButton = null;
            _shareButton = null;
            _viewerErrors = null;
            _viewerNotAvaliableText = null;
            _viewerReportProblem = null;
            _viewerProgress = null;
            _lightModelButton = null;
            _heavyModelButton = null;
            _fullScreenButton = null;
            _progressBarMain = null;
            _loadingMessageMain = null;
            _spreadSheetLayout = null;
            _progressBar = null;
            _loadingMessage = null;
            base.OnDestroyView();
        }

        /// <summary>
        /// The presenter model is supplied as a task, so the layout can be inflated and show its
        /// loading state before the model exists.
        /// </summary>
        public AssemblyViewFragment(Task<AssemblyViewPresenterModel> model)
          : base(model, null, true) {}

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The binding context is initialised before inflation because BindingInflate goes
            // through AndroidBindingContext.
            InitBindingContext(inflater);
            return AndroidBindingContext.BindingInflate(Resource.Layout.fragment_assembly_view, container, false);
        }

        public override void OnInitialViewSetup()
        {
            // Runs before the model is available: it shows both progress areas and hides the name
            // layout, separator and not-included note, and OnModelLoadedOnUiThread reverses most
            // of this once the model loads.
            SpreadSheetLayout.SetBackgroundResource(Resource.Color.LightGray);
            SpreadSheetLayout.FixOneDpPadding();
            // Removing before adding keeps a single subscription if setup runs again on the same
            // view; the other handlers attached here have no such guard.
            ViewerSeparator.Click -= OnViewerSeparatorClick;
            ViewerSeparator.Click += OnViewerSeparatorClick;
            ViewerSeparatorText.Text = Resource.Viewer3D;
            ViewerSeparatorText.AdjustVerticalViewWidth();
            ViewerNotAvaliableText.Text = Resource.ToolAssemblyUnavailable;
            // The separator stays hidden until the model loads, because clicking it toggles the
            // viewer through ModelTask.Result.
            ViewerSeparator.Visibility = ViewStates.Gone;

            // The viewer panel gets 40 percent of the screen width, truncated to whole pixels; for
            // example a 1920 px wide display gives 768 px.
            ViewerFrame.LayoutParameters.Width = (int)(MainActivity.Instance.Resources.DisplayMetrics.WidthPixels * 0.4);

            LoadingMessage.Text = Resource.WaitMessageFor3DViewer;

            // Both complexity buttons share one click handler and one long-click handler, and each
            // handler tells the buttons apart by comparing sender.
            HeavyModelButton.Click += OnChangeModelComplexity;
            HeavyModelButton.LongClick += ButtonLongClick;
            LightModelButton.Click += OnChangeModelComplexity;
            LightModelButton.LongClick += ButtonLongClick;
            FullScreenButton.Click += FullScreenClick;
            SelectViewButton.Click += FillSelectButtons;
            ShareButton.Click += CaptureImage;

            ProgressBar.Visibility = ViewStates.Visible;

            NotIncludedItemsNote.Visibility = ViewStates.Gone;

            NameLayout.Visibility = ViewStates.Gone;

            LoadingMessageMain.Text = Resource.LoadingAssembly;

            ProgressBarMain.Visibility = ViewStates.Visible;

            // Title and notes are bound one way from the model, so edits are written back only
            // when a field loses focus.
            NotesEdit.FocusChange += FocusChanged;
            TitleEdit.FocusChange += FocusChanged;

            // The title's editor action key commits the text the same way as losing focus.
            TitleEdit.EditorAction += EditorAction;

            FreeFormSwitch.LeftCheckedChanged += FreeFormSwitchOnLeftCheckedChanged;

            // The warning ends in a clickable span that runs the presenter's details command; the
            // lambda reads DataContext when clicked, so it relies on a loaded model.
            FreeFormWarning.SetTextWithAClickableSpan(
                Resource.FreeFormToolWarning + " ",
                Resource.ClickHereForDetails,
                "",
                v => DataContext.DalModel.ClickHereForDetailsCommand.Execute());

            FreeFormHint.Click += FreeFormHintOnClick;

            WorkshopFilter.DropDownClosed += WorkshopFilterOnDropDownClosed;
        }

        void FreeFormHintOnClick(object sender, EventArgs eventArgs)
        {
            // The tooltip call's returned task is not awaited.
            TooltipHelper.ShowTooltip(DataContext.FreeFormTooltip, FreeFormHint, GravityFlags.Bottom).AndDoNothing();
        }

        void FreeFormSwitchOnLeftCheckedChanged(object sender, EventArgs eventArgs)
        {
            // Left checked means always free form and right means connect mode, the same mapping
            // the ConnectionMode setter uses in the other direction.
            ToolItemConnectionMode desiredMode = FreeFormSwitch.LeftChecked
                                                   ? ToolItemConnectionMode.AlwaysFreeForm
                                                   : ToolItemConnectionMode.ConnectOrFreeFormWhenNecessary;

            // If setting the switch from the ConnectionMode setter raises this event, the desired
            // mode already equals the model value and nothing is written back.
            if (desiredMode == DataContext.DalModel.DefaultAssemblyToolItemEditMode)
            {
                // nothing to do
                return;
            }

            // The model property is assigned on a background task. The continuation runs whether
            // or not that assignment threw, then posts to the switch's UI thread and sets
            // ConnectionMode from whatever value the model now holds, so the switch shows the
            // stored mode.
            TaskHelper.StartNew(() => DataContext.DalModel.DefaultAssemblyToolItemEditMode = desiredMode)
                      .ContinueWith(t => FreeFormSwitch.Post(() => ConnectionMode = DataContext.DalModel.DefaultAssemblyToolItemEditMode));
        }

        void ButtonLongClick(object sender, View.LongClickEventArgs longClickEventArgs)
        {
            // Stays null for any sender other than the two model buttons, and then no tooltip is
            // shown.
            string message = null;

            if (sender == HeavyModelButton)
            {
                message = Resource.Heavy_3D_Models;
            }

            if (sender == LightModelButton)
            {
                message = Resource.Light_Simulation_3D_Models;
            }

            if (!message.IsNullOrEmpty())
            {
                // The tooltip opens to the left of the pressed button, with 3000 passed as the
                // last argument.
                TooltipHelper.ShowTooltip(message, sender as View, GravityFlags.Left, 3000)
                             .AndDoNothing();
            }
        }

        void FullScreenClick(object sender, EventArgs eventArgs)
        {
            // MainLayout's visibility decides the direction of the toggle. Entering full screen
            // hides the main layout, shadow and separator and aligns the viewer frame to the
            // parent's left edge. Leaving removes that rule and restores them. In both directions
            // the frame is hidden first and shown again in a posted action.
            if (MainLayout.Visibility == ViewStates.Visible)
            {
                // start fullscreen: hide the 2D viewer so that the 3D viewer takes up the entire screen
                ViewerFrame.Visibility = ViewStates.Gone;

                MainLayout.Visibility = Shadow.Visibility = ViewerSeparator.Visibility = ViewStates.Gone;
                ((RelativeLayout.LayoutParams)ViewerFrame.LayoutParameters).AddRule(LayoutRules.AlignParentLeft);

                // Making the frame visible in a posted action defers it until after the current
                // event, once the new alignment rule has been set.
                MainLayout.Post(() => ViewerFrame.Visibility = ViewStates.Visible);
            }
            else
            {
                // AddRule with 0 removes the AlignParentLeft rule added when entering full screen,
                // letting the frame return to its normal position.
                ViewerFrame.Visibility = ViewStates.Gone;

                ((RelativeLayout.LayoutParams)ViewerFrame.LayoutParameters).AddRule(LayoutRules.AlignParentLeft, 0);

                ViewerFrame.Post(() =>
                {
                    MainLayout.Visibility = Shadow.Visibility = ViewerSeparator.Visibility = ViewStates.Visible;
                    ViewerFrame.Visibility = ViewStates.Visible;
                });
            }
        }

        void CaptureImage(object sender, EventArgs e)
        {
            // The 2D capture is taken on the UI thread at click time; the callback passed to
            // Capture2DModel receives a filename and writes the bitmap there.
            Bitmap screenshot = ViewerPaintingView.Capture2DModel();
            DataContext.Capture2DModel(
                filename =>
                {
                    using (var file = new FileStream(filename, FileMode.Create))
                    {
                        // For PNG the quality argument of Compress is ignored by Android, because
                        // the format is lossless.
                        screenshot.Compress(Bitmap.CompressFormat.Png, 100, file);
                    }
                    // The bitmap is disposed once it has been written, since this file is its only
                    // use.
                    screenshot.Dispose();
                    return null;
                });
        }

        void FillSelectButtons(object sender, EventArgs eventArgs)
        {
            // The popup is 200 dp wide, and the orientation items are sized to the pressed button.
            // ShowAsDropDown normally places the popup below its anchor, so a y offset of minus
            // the button height minus 5 dp puts its top edge 5 dp above the button's top. For
            // example, a 96 px button at 2x density gives -96 - 10 = -106.
            int padding = ViewHelper.DpToPx(200);
            int height = ((ImageButton)sender).Height;
            int width = ((ImageButton)sender).Width;

            var adjustedSize = new Size(width, height);

            var menuItems = DataContext.GetViewerOrientationMenu(
                    o =>
                    {
                        // Choosing an orientation item turns the 3D view to that direction.
                        ViewerPaintingView.Set3DView(o);
                    },
                    adjustedSize);

            var taskWindow = new PopupTaskWindow(Activity);
            taskWindow.Init(padding, ViewGroup.LayoutParams.WrapContent, menuItems, false);
            int margin = ViewHelper.DpToPx(5);
            taskWindow.ShowAsDropDown(SelectViewButton, -margin, -height - margin);
        }

        /// <summary>
        /// Builds a focus-lost event (HasFocus false), so FocusChanged commits the title exactly as
        /// if the field had been left.
        /// </summary>
        void EditorAction(object sender, TextView.EditorActionEventArgs editorActionEventArgs) =>
            FocusChanged(sender, new View.FocusChangeEventArgs(false, false));

        void FocusChanged(object sender, View.FocusChangeEventArgs e)
        {
            // Only losing focus commits anything, and edits made before a model has loaded are
            // ignored because DataContext is still null.
            if (!e.HasFocus)
            {
                if (DataContext == null)
                {
                    return;
                }

                if (sender == NotesEdit)
                {
                    // A value is written only when the text differs. The inner test skips the case
                    // where both sides are null or empty; for example, Notes null and field text
                    // "" differ as strings, but no assignment is made.
                    if (DataContext.Notes != NotesEdit.Text)
                    {
                        if (!DataContext.Notes.IsNullOrEmpty() || !NotesEdit.Text.IsNullOrEmpty())
                        {
                            DataContext.Notes = NotesEdit.Text;
                        }
                    }
                }
                else if (sender == TitleEdit)
                {
                    // Same rule as for notes, applied to the assembly title on DalModel.
                    if (DataContext.DalModel.ToolAssemblyTitle != TitleEdit.Text)
                    {
                        if (!DataContext.DalModel.ToolAssemblyTitle.IsNullOrEmpty() || !TitleEdit.Text.IsNullOrEmpty())
                        {
                            DataContext.DalModel.ToolAssemblyTitle = TitleEdit.Text;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null complexity counts as Heavy here. Only a real switch changes the model: Light plus
        /// the heavy button gives Heavy, and Heavy plus the light button gives Light, while
        /// pressing the already active button changes nothing. ModelTask.Result is read directly,
        /// so this relies on the model task having finished.
        /// </summary>
        void OnChangeModelComplexity(object sender, EventArgs e)
        {
            ModelComplexity mc = ModelTask.Result.ModelComplexity ?? ModelComplexity.Heavy;

            if (mc == ModelComplexity.Light
                && sender == HeavyModelButton)
            {
                ModelTask.Result.ModelComplexity = ModelComplexity.Heavy;
            }
            else if (mc == ModelComplexity.Heavy
                     && sender == LightModelButton)
            {
                ModelTask.Result.ModelComplexity = ModelComplexity.Light;
            }

            UpdateModelComplexityButtons();
        }

        void UpdateModelComplexityButtons()
        {
            // Activated mirrors the model's current complexity; if it is null, neither button is
            // activated, although OnChangeModelComplexity treats null as Heavy.
            HeavyModelButton.Activated = ModelTask.Result.ModelComplexity == ModelComplexity.Heavy;
            LightModelButton.Activated = ModelTask.Result.ModelComplexity == ModelComplexity.Light;
        }

        protected override void OnModelLoadedOnUiThread(AssemblyViewPresenterModel model)
        {
            // DataContext is assigned before the binding set is created so that the bindings read
            // from this model.
            DataContext = model;

            MvxFluentBindingDescriptionSet<AssemblyViewFragment, AssemblyViewPresenterModel> bindset = this.CreateBindingSet<AssemblyViewFragment, AssemblyViewPresenterModel>();

            #region 2D Viewer

            // Column index 3 is the one stretched to fill the remaining width.
            SpreadSheetLayout.StretchColumn = 3;

            // Double-clicking a row acts like pressing the presenter's edit button.
            SpreadSheetLayout.RowDoubleClickOverride += () => model.EditButton.Click();

            bindset.Bind(SpreadSheetLayout).For(v => v.Model).To(m => m.SpreadSheet);

            // When the model exposes an unfinished loading task, the BindingLoadingTask setter
            // registers it and hides the soft keyboard.
            bindset.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);

            // One way only: model changes reach the field, and typed text goes back through
            // FocusChanged.
            bindset.Bind(NotesEdit)
                   .To(m => m.Notes)
                   .OneWay();

            bindset.Bind(TitleEdit)
                   .To(m => m.DalModel.ToolAssemblyTitle)
                   .OneWay();

            // The ConnectionMode setter moves the switch, and switch changes reach the model
            // through FreeFormSwitchOnLeftCheckedChanged.
            bindset.Bind().For(v => v.ConnectionMode).To(m => m.DalModel.DefaultAssemblyToolItemEditMode);

            bindset.Bind().For(v => v.MyWorkshopFilter).To(m => m.MyWorkshopFilter);

            // The model's expanded flag drives the ViewerFrameVisible setter, which rearranges the
            // layout and turns rendering on or off.
            bindset.Bind().For(v => v.ViewerFrameVisible).To(m => m.DalModel.IsGraphicViewExpanded);

            #endregion

            bindset.Apply();

            // Initial visibility comes from branding; SetupViewerBindings later also binds this
            // button's visibility to IsReportAssemblyProblemSupported.
            ViewerReportProblem.Visibility = model.DalModel.ClientBrandingInfo.CanReportAssemblyProblem ? ViewStates.Visible : ViewStates.Gone;

            #region GUI Additions

            ProgressBarMain.Visibility = ViewStates.Gone;

            NameLayout.Visibility = ViewStates.Visible;

            ViewerSeparator.Visibility = ViewStates.Visible;
            // The expander arrow is at 0 degrees when the viewer is open and 180 when it is
            // collapsed, and the current frame state is then written back so the model and the
            // view agree.
            ViewerSeparatorExpander.Rotation = ViewerFrameVisible ? 0 : 180;

            DataContext.DalModel.IsGraphicViewExpanded = ViewerFrameVisible;

            // The top menu is built from the model's menu; the returned disposable is kept so
            // OnDestroyViewSpecific can release it.
            _menuHelperLeft = MenuHelper.CreateMenu(MenuLayoutTop, model.Menu, false);

            // Removing before adding keeps one ShowDownloadMenu subscription per model; both this
            // and PropertyChanged are detached in OnDestroy.
            model.ShowDownloadMenu -= ModelOnShowDownloadMenu;
            model.ShowDownloadMenu += ModelOnShowDownloadMenu;
            model.PropertyChanged += ModelOnPropertyChanged;

            ViewerReportProblem.Click += ViewerReportProblemClick;

            // Errors and warnings are inflated into their container once, at load time.
            ErrorsAndWarningsHelper.InflateMessages(model.ErrorsAndWarnings, AssemblyViewErrors);

            NotIncludedItemsNote.Text = Resource.ItemsAreNotIncluded;
            UpdateNotIncludedItemsNoteVisibility();

            #endregion

            #region 3D Viewer

            // Viewer bindings are applied after the main set, so the frame visibility bound above
            // is already set when the LoadedModelPath setter calls ShowModelOrFailure.
            SetupViewerBindings();

            #endregion
        }

        public override void OnPause()
        {
            // Rendering stops while paused; OnResume turns it back on only if the painting view is
            // visible, so a collapsed viewer stays idle.
            ViewerPaintingView.ShouldRender = false;

            base.OnPause();
        }

        public override void OnResume()
        {
            if (ViewerPaintingView.Visible)
            {
                ViewerPaintingView.ShouldRender = true;
            }

            base.OnResume();
        }

        public MyWorkshopFilterMobileViewModel MyWorkshopFilter
        {
            get
            {
                return null;
            }

            // The previous adapter's SetSelectedItemsFunc is cleared first so it can no longer
            // push selections into the filter it was built for. A null filter installs an empty
            // simple adapter, and otherwise the new adapter takes its values, initial selection
            // and setter from the filter.
            set
            {
                if (WorkshopFilter.DropDownAdapter is DropDownListMyWorkshopAdapter dropDownListMyWorkshopAdapter)
                {
                    dropDownListMyWorkshopAdapter.SetSelectedItemsFunc = null;
                }

                if (value == null)
                {
                    WorkshopFilter.DropDownAdapter = new DropDownListSimpleAdapter(null);
                }
                else
                {
                    WorkshopFilter.DropDownAdapter = new DropDownListMyWorkshopAdapter
                    {
                        SupportsMultiselect = value.SupportsMultiselect,
                        ValuesLazyTask = value.GetSelectableValues(),
                        InitialSelectedValues = value.GetSelectedValues(),
                        SetSelectedItemsFunc = value.SetSelectedValues
                    };
                }
            }
        }

        void WorkshopFilterOnDropDownClosed(object sender, EventArgs e)
        {
            // Tells the filter model that the dropdown closed; this relies on DataContext and its
            // MyWorkshopFilter being set.
            DataContext.MyWorkshopFilter.ComboBoxWasClosed();
        }

        public ToolItemConnectionMode ConnectionMode
        {
            get { return DataContext.DalModel.DefaultAssemblyToolItemEditMode; }

            set
            {
                // Any value other than these two cases leaves the switch as it is.
                switch (value)
                {
                    case ToolItemConnectionMode.ConnectOrFreeFormWhenNecessary:
                        FreeFormSwitch.RightChecked = true; // Connect mode is the "normal" mode. We want right to be "checked" when the
                        // normal mode is selected.
                        break;

                    case ToolItemConnectionMode.AlwaysFreeForm:
                        FreeFormSwitch.LeftChecked = true; // And we want left to be checked when free form is selected.
                        break;
                }
            }
        }

        private void SetupViewerBindings()
        {
            MvxFluentBindingDescriptionSet<AssemblyViewFragment, AssemblyViewPresenterModel> bindset = this.CreateBindingSet<AssemblyViewFragment, AssemblyViewPresenterModel>();

            // The progress overlay follows IsBusy through the VisibleOrGone converter.
            bindset.Bind(ViewerProgress).For(x => x.Visibility).To(x => x.DalModel.GraphicsViewModel.IsBusy).WithConversion("VisibleOrGone", null);
            bindset.Bind().For(x => x.IsBusy).To(x => x.DalModel.GraphicsViewModel.IsBusy);
            // Care needs to be taken with these property bindings to maintain the correct order of operations.
            // Changing the name of the DalModel.GraphicsViewModel.IsModelAvailable property will be caught using refactoring, so that's
            // OK. However changing the order of these two statements will cause a bug.
            bindset.Bind().For(x => x.ModelNotAvailable).To("DalModel.GraphicsViewModel.IsModelAvailable && Not(DalModel.GraphicsViewModel.IsBusy)");
            // A new model path loads the file into the viewer; complexity changes refresh the
            // buttons, and report-problem visibility follows the graphics model.
            bindset.Bind().For(x => x.LoadedModelPath).To(x => x.DalModel.GraphicsViewModel.LoadedModelPath);
            bindset.Bind().For(x => x.ModelComplexityForBinding).To(x => x.DalModel.GraphicsViewModel.ModelComplexity);
            bindset.Bind(ViewerReportProblem).For("Visible").To(x => x.DalModel.GraphicsViewModel.IsReportAssemblyProblemSupported);
            bindset.Apply();
        }

        public bool IsBusy
        {
            get { return true; }
            set { System.Console.WriteLine("IsBusy: " + value); }
        }

        public bool _modelNotAvailable;

        private ModelComplexity _modelComplexityForBinding;

        /// <summary>
        /// True clears the painting view and shows the unavailable text, while false only hides the
        /// text and leaves the painting view as it is.
        /// </summary>
        public bool ModelNotAvailable
        {
            get { return _modelNotAvailable; }
            set
            {
                _modelNotAvailable = value;
                if (ModelNotAvailable)
                {
                    ShowModelNotAvaliable();
                }
                else
                {
                    ViewerNotAvaliableText.Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// The stored value is not read when the buttons refresh, because
        /// UpdateModelComplexityButtons reads ModelTask.Result.ModelComplexity; this setter only
        /// triggers that refresh.
        /// </summary>
        public ModelComplexity ModelComplexityForBinding
        {
            get
            {
                return _modelComplexityForBinding;
            }

            set
            {
                _modelComplexityForBinding = value;
                UpdateModelComplexityButtons();
            }
        }

        private string _loadedModelFile;

        /// <summary>
        /// Assigning the same path again is ignored, so a repeated binding update does not reload
        /// the STL file; any other value, including null, goes through ShowModelOrFailure.
        /// </summary>
        public string LoadedModelPath
        {
            get { return _loadedModelFile; }

            set
            {
                if (_loadedModelFile == value)
                {
                    return;
                }
                _loadedModelFile = value;
                ShowModelOrFailure();
            }
        }

        /// <summary>
        /// Only DataContext is null-checked, and DalModel and GraphicsViewModel are read as they
        /// are.
        /// </summary>
        void ViewerReportProblemClick(object sender, EventArgs eventArgs) =>
            DataContext?.DalModel.GraphicsViewModel.RaiseOnReportProblemHandler();

        /// <summary>
        /// The getter reads the task from DataContext. In the setter, a null or already completed
        /// task is ignored; an unfinished one is registered with the workflow aggregator, and the
        /// soft keyboard is hidden for the fragment's window.
        /// </summary>
        public override Task BindingLoadingTask
        {
            get { return DataContext.LoadingTask; }
            set
            {
                if (value != null && !value.IsCompleted)
                {
                    _workflowAggregator.StartLoading(value);
                    ((InputMethodManager)Activity.GetSystemService(Context.InputMethodService)).HideSoftInputFromWindow(FragmentView.WindowToken, HideSoftInputFlags.None);
                }
            }
        }

        /// <summary>
        /// The ?? binds tighter than the conditional, so this reads (DataContext?.ShowPartLegend ??
        /// false) ? Visible : Gone, and a null DataContext hides the note.
        /// </summary>
        void UpdateNotIncludedItemsNoteVisibility() =>
            NotIncludedItemsNote.Visibility = DataContext?.ShowPartLegend ?? false ? ViewStates.Visible : ViewStates.Gone;

        /// <summary>
        /// Only ShowPartLegend changes re-evaluate the note; other property changes are ignored
        /// here.
        /// </summary>
        void ModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DataContext.ShowPartLegend))
            {
                UpdateNotIncludedItemsNoteVisibility();
            }
        }

        /// <summary>
        /// Detaches the handlers added in OnInitialViewSetup and OnModelLoadedOnUiThread and
        /// disposes the menu; OnDestroyView calls it before clearing the view fields.
        /// </summary>
        void OnDestroyViewSpecific()
        {
            _menuHelperLeft?.Dispose();

            FreeFormSwitch.LeftCheckedChanged -= FreeFormSwitchOnLeftCheckedChanged;

            ViewerReportProblem.Click -= ViewerReportProblemClick;

            ViewerSeparator.Click -= OnViewerSeparatorClick;
            HeavyModelButton.Click -= OnChangeModelComplexity;
            HeavyModelButton.LongClick -= ButtonLongClick;
            LightModelButton.Click -= OnChangeModelComplexity;
            LightModelButton.LongClick -= ButtonLongClick;
            FullScreenButton.Click -= FullScreenClick;
            ShareButton.Click -= CaptureImage;
            SelectViewButton.Click -= FillSelectButtons;

            NotesEdit.FocusChange -= FocusChanged;
            NotesEdit.EditorAction -= EditorAction;
            TitleEdit.FocusChange -= FocusChanged;
            TitleEdit.EditorAction -= EditorAction;
            FreeFormHint.Click -= FreeFormHintOnClick;

            WorkshopFilter.DropDownClosed -= WorkshopFilterOnDropDownClosed;
        }

        public override void OnDestroy()
        {
            // Model subscriptions are removed only when the task ran to completion with a non-null
            // result, so Result is never read from an unfinished or faulted task; the status test
            // short-circuits first.
            if (ModelTask.Status == TaskStatus.RanToCompletion && ModelTask.Result != null)
            {
                ModelTask.Result.ShowDownloadMenu -= ModelOnShowDownloadMenu;
                ModelTask.Result.PropertyChanged -= ModelOnPropertyChanged;
            }

            base.OnDestroy();
        }

        void OnViewerSeparatorClick(object sender, EventArgs eventArgs)
        {
            // Clicks are ignored when the model task produced null; the separator itself becomes
            // visible only in OnModelLoadedOnUiThread.
            if (ModelTask.Result == null)
            {
                return;
            }

            ViewerFrameVisible = !ViewerFrameVisible;
        }

        public bool ViewerFrameVisible
        {
            // Only Visible counts as open; both Invisible and Gone read as false.
            get { return ViewerFrame.Visibility == ViewStates.Visible; }

            set
            {
                // The setter does nothing when IsAlive reports false.
                if (!IsAlive())
                {
                    return;
                }

                // Collapsing uses Invisible, which keeps the frame in the layout, whereas
                // full-screen mode uses Gone.
                ViewerFrame.Visibility = value ? ViewStates.Visible : ViewStates.Invisible;

                if (value)
                {
                    // When open, the separator sits left of the viewer frame and its
                    // AlignParentRight rule is removed by passing 0.
                    var rules = (RelativeLayout.LayoutParams)ViewerSeparator.LayoutParameters;
                    rules.AddRule(LayoutRules.LeftOf, ViewerFrame.Id);
                    rules.AddRule(LayoutRules.AlignParentRight, 0);
                }
                else
                {
                    // When collapsed, the LeftOf rule is removed and AlignParentRight is set with
                    // -1, RelativeLayout's value for true, so the separator moves to the right
                    // edge.
                    var rules = (RelativeLayout.LayoutParams)ViewerSeparator.LayoutParameters;
                    rules.AddRule(LayoutRules.LeftOf, 0);
                    rules.AddRule(LayoutRules.AlignParentRight, -1);
                }
                // When opening, the menu, name and bottom layouts are fixed at their last measured
                // pixel sizes. Collapsing restores MatchParent and WrapContent so they fill the
                // width again.
                MenuLayoutTop.LayoutParameters.Width = value ? MenuLayoutTop.MeasuredWidth : ViewGroup.LayoutParams.MatchParent;
                MenuLayoutTop.LayoutParameters.Height = value ? MenuLayoutTop.MeasuredHeight : ViewGroup.LayoutParams.WrapContent;
                NameLayout.LayoutParameters.Width = value ? NameLayout.MeasuredWidth : ViewGroup.LayoutParams.MatchParent;
                BottomLayout.LayoutParameters.Width = value ? BottomLayout.MeasuredWidth : ViewGroup.LayoutParams.MatchParent;

                Shadow.Visibility = value ? ViewStates.Visible : ViewStates.Gone;

                var p = (ViewGroup.MarginLayoutParams)SpreadSheetLayout.LayoutParameters;
                // The spreadsheet has no right margin when the viewer is open and a 10 dp margin
                // when it is collapsed.
                p.RightMargin = value ? 0 : ViewHelper.DpToPx(10);

                ViewerSeparatorExpander.Rotation = value ? 0 : 180;
                // The separator's rules were changed in place, so a layout pass is requested for
                // them to take effect.
                ViewerSeparator.RequestLayout();

                // The model is told the new state when present, keeping the IsGraphicViewExpanded
                // binding consistent with the view.
                if (DataContext != null)
                {
                    DataContext.DalModel.IsGraphicViewExpanded = value;
                }

                // Rendering follows visibility, so a collapsed viewer stops drawing.
                ViewerPaintingView.ShouldRender = value;
            }
        }

        void ShowModelOrFailure()
        {
            // Loading happens only while the fragment is alive and the viewer is open; otherwise
            // only a debug message is written.
            if (IsAlive() && ViewerFrameVisible)
            {
                bool previewUi = false;
                Debug("ShowModelOrFailure: Showing!");

                // With an empty path, previewUi stays false: nothing loads, viewer errors are
                // hidden, the light button is left unchanged and the heavy button is enabled.
                if (!_loadedModelFile.IsNullOrEmpty())
                {
                    try
                    {
                        // The load task is not awaited; rendering is switched on straight away and
                        // previewUi marks the model as shown.
                        ViewerPaintingView.LoadStl(_loadedModelFile).AndDoNothing();
                        ViewerPaintingView.ShouldRender = true;

                        previewUi = true;
                    }
                    catch (Exception ex)
                    {
                        // A failure while loading is logged and the unavailable state is shown
                        // instead of the model.
                        Logger.Log.Error("Model is too large: " + ex, new object[] { });
                        ShowModelNotAvaliable();
                    }
                }

                // The missing-component error appears only when a model preview is showing; both
                // operands are plain bools, so & gives the same result as &&.
                if (ModelTask.Result.IsModelComponentMissing & previewUi)
                {
                    ViewerErrors.Visibility = ViewStates.Visible;
                    ErrorsAndWarningsHelper.InflateMessages(new[] { ModelTask.Result.ModelComponentMissingError }, ViewerErrors);
                }
                else
                {
                    ViewerErrors.Visibility = ViewStates.Gone;
                }

                if (previewUi)
                {
                    // The light button is usable only when a lightweight model exists, and its
                    // alpha comes from the presenter.
                    LightModelButton.Enabled = ModelTask.Result.DalModel.GraphicsViewModel.HasLightWeightModel;
                    LightModelButton.Clickable = ModelTask.Result.DalModel.GraphicsViewModel.HasLightWeightModel;
                    LightModelButton.Alpha = DataContext.LightModelButtonAlpha;
                }

                HeavyModelButton.Enabled = true;
            }
            else
            {
                Debug("ShowModelOrFailure: Invalid state, postponing!");
            }
        }

        void ShowModelNotAvaliable()
        {
            // The model is cleared and the unavailable text shown; rendering is switched off 500
            // ms later rather than at once.
            ViewerPaintingView.ClearModel();
            ViewerNotAvaliableText.Visibility = ViewStates.Visible;

            ViewerPaintingView.PostDelayed(() => ViewerPaintingView.ShouldRender = false, 500);
        }

        /// <summary>
        /// Each event opens a new dialog listing the event's download menu items.
        /// </summary>
        void ModelOnShowDownloadMenu(object sender, ShowDownloadMenuEventArgs e)
        {
            // show the download link
            var downloadModelDialog = new DownloadModelDialog(Activity);
            downloadModelDialog.Show(e.MenuItems);
        }

        /// <summary>
        /// The fragment's root view serves as the container view group.
        /// </summary>
        public ViewGroup AsViewGroup() => (ViewGroup)FragmentView;

        public void SetViewFragment(View child, NonFragment fragment) {}
    }
}
