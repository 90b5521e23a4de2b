/*
 * Shows a product's details either embedded in a screen or as a dialog, using the same inflated
 * layout in both cases. OnCreateDialog or OnCreateView inflates the layout, and OnInitialViewSetup
 * puts each section into its loading state and connects the scroll helpers.
 * OnModelLoadedOnUiThread then fills the title, brands, branding and bindings, and starts two
 * background loads: the spreadsheet and the application icons. Their continuations check IsAlive
 * and move back to the UI thread before touching views. Views are looked up lazily and cached in
 * fields. OnDestroyView first unhooks handlers and then clears every cache, so a recreated view is
 * looked up again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.Enumerations.Constants;
using MvvmCross.Binding.BindingContext;
using Java.Lang;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.UI.Droid.FinalScreens.ProductView;
using Object = Java.Lang.Object;
using Dialog = Android.App.Dialog;
using MiviNor.CommonMobile.Helpers;
using Android.Content.Res;
using MiviNor.MobilePresenters.Presenters.AssemblyView;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.UI.Droid.FinalScreens.ProductView
{
    /// <summary>
    /// Takes its model as a Task. Later methods read ModelTask.Result, and they are reached only
    /// from code that runs after OnModelLoadedOnUiThread.
    /// </summary>
    public class ProductViewFragment : FragmentModelBaseTaskbar<ProductViewModel>
    {
        /// <summary>
        /// Edge length in dp of each application icon. InitLayoutParameters converts it to pixels
        /// for _lp3 and _lp10.
        /// </summary>
        private const int SIZE = 48;
        // Layout parameters for the application icons. Dynamically added in code.
        private LinearLayout.LayoutParams _lp3;
        /// <summary>
        /// Same icon size with a 10 dp right margin. It is used after icons whose tooltip contains
        /// the bullet character, and for the "..." button.
        /// </summary>
        private LinearLayout.LayoutParams _lp10;
        /// <summary>
        /// Smaller 15 x 15 dp cell. FillViewWithIcons picks it for one specific image path.
        /// </summary>
        private LinearLayout.LayoutParams _lpSeparator;

        // Disposable items need disposal at dispose time.
        private IDisposable _menu;
        /// <summary>
        /// Assigned on the UI thread from the completed ApplicationIcons2 task before
        /// OnApplicationIconsModelLoaded runs. FillViewWithIcons reads it, and it is cleared on
        /// view destruction.
        /// </summary>
        private List<ImageCellModel> _applicationIcons;
        /// <summary>
        /// Recreated each time the "..." dialog opens. OnApplicationIconClick uses it to find the
        /// index of an icon that is not in the main icon row.
        /// </summary>
        private FlowLayout _iconContainer;
        /// <summary>
        /// The most recent overflow icon dialog, kept so OnDestroyViewSpecific can dispose it.
        /// </summary>
        private Android.App.AlertDialog _dialog;

        /// <summary>
        /// Cache for the MainLayout property below. Like the other view fields that follow, it is
        /// filled on first access and reset to null in OnDestroyView.
        /// </summary>
        private FrameLayout _mainLayout;
        private SnappingScrollView _scrollFrame;
        private FlowLayout _titleLayout;
        private TextView _title;
        private LinearLayout _applicationIconsLayout;
        private Android.Widget.ProgressBar _applicationIconsProgress;
        private Android.Support.V7.Widget.GridLayout _topFrame;
        private LinearLayout _productBrands;
        private LinearLayout _imagesFrame;
        private LinearLayout _calloutImageContainer;
        private ImageViewEx _firstImage;
        private ImageView _firstImageOverlay;
        private LinearLayout _imageNavigationLayout;
        private FrameLayout _imageNavigationBackButton;
        private TextView _imageNavigationText;
        private FrameLayout _imageNavigationForwardButton;
        private LinearLayout _toolImageContainer;
        private ImageViewEx _secondImage;
        private ImageView _secondImageOverlay;
        private LinearLayout _secondImageNavigationLayout;
        private FrameLayout _secondImageNavigationBackButton;
        private TextView _secondImageNavigationText;
        private FrameLayout _secondImageNavigationForwardButton;
        private ImageViewEx _brandingBottomImage;
        private LinearLayout _descriptionFrame;
        private Android.Support.V4.Widget.NestedScrollView _descriptionScrollContainer;
        private TextView _description;
        private ImageViewEx _brandingLogo;
        private FrameLayout _brandingDescriptionBottom;
        private LinearLayout _topPanelBottomRow;
        private UnitSwitch _unitsSwitch;
        private TextViewFixingLinks _supportLink;
        private FlowLayout _menuLayoutTop;
        private FrameLayout _spreadSheetProgress;
        private TextView _calculatedWarning;
        private Android.Widget.GridLayout _menuLayoutRight;
        private Button _buttonOk;
        private FrameLayout _bottomOverlay;
        private ImageView _bottomArrow;
        private FrameLayout _topOverlay;
        private ImageView _topArrow;
        private SidebarLayout _sidebar;
        private SpreadSheetView _spreadSheetLayout;
        private FrameLayout _progressBar;
        private TextView _loadingMessage;

        /// <summary>
        /// Constructor used when the Android runtime creates the managed wrapper. The new managed
        /// instance has no layout parameters yet, so they are built here too.
        /// </summary>
        protected ProductViewFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            InitLayoutParameters();
        }

        /// <summary>
        /// Passes the pending model task to the base class, which later delivers the result through
        /// OnModelLoadedOnUiThread.
        /// </summary>
        public ProductViewFragment(Task<ProductViewModel> model) : base(model)
        {
            InitLayoutParameters();
        }

        /// <summary>
        /// Builds an AlertDialog around the inflated layout. DialogView is stored so that
        /// OnCreateView knows the view already exists and returns null.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Debug("OnCreateDialog");
            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(Activity);
            InitBindingContext(Activity.LayoutInflater);
            // No root is passed because the AlertDialog supplies the container once SetView is
            // called.
            var view = this.AndroidBindingContext.BindingInflate(Resource.Layout.FinalScreens_ProductView_View, null);
            builder.SetView(view);
            // The "Details" title is added only on tall devices.
            if (ViewHelper.IsDeviceTall)
            {
                builder.SetTitle(ClientLocalizableResources.Resource.Details);
            }
            var dialog = builder.Create();
            DialogView = view;
            return dialog;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Debug("OnCreateView");

            // In dialog mode the dialog already holds the inflated view. Returning null stops the
            // same layout from being inflated a second time.
            if (DialogView != null)
            {
                return null;
            }

            InitBindingContext(inflater);
            // attachToRoot is false, so the container attaches the returned view itself.
            return this.AndroidBindingContext.BindingInflate(Resource.Layout.FinalScreens_ProductView_View, container, false);
        }

        public override void OnResume()
        {
            base.OnResume();
            if (ShowsDialog)
            {
                // Makes the dialog as wide as the point halfway between the 600 dp sidebar width
                // and the full screen width. Example: if 600 dp is 1200 px on a 2000 px screen,
                // (2000 - 1200) / 2 + 1200 = 1600 px. The height wraps its content.
                int siderMenuWidth = ViewHelper.DpToPx(600);
                int longSide = (Activity.Resources.DisplayMetrics.WidthPixels - siderMenuWidth) / 2 + siderMenuWidth;
                Dialog.Window.SetLayout(longSide, WindowManagerLayoutParams.WrapContent);
            }
        }

        /// <summary>
        /// Puts every section into its loading state: the top frame is hidden, the main progress is
        /// shown, and the spreadsheet, icons, image navigation and support link are hidden. It also
        /// wires the unit switch and the scroll helpers, which differ for dialog mode and for tall
        /// devices.
        /// </summary>
        public override void OnInitialViewSetup()
        {
            SpreadSheetLayout.SetBackgroundResource(Resource.Color.SpreadSheetBackground);
            ViewHelper.FixOneDpPadding(SpreadSheetLayout);
            SpreadSheetLayout.Visibility = ViewStates.Gone;
            Sidebar.HasShadow = true;
            Description.MovementMethod = ScrollingMovementMethod.Instance;
            LoadingMessage.Text = ClientLocalizableResources.Resource.LoadingData;
            TopFrame.Visibility = ViewStates.Gone;
            ProgressBar.Visibility = ViewStates.Visible;

            // Gives the spreadsheet placeholder its default 100 dp height, hides the sheet and
            // makes the unit switch Invisible.
            SetSpreadSheetUiLoading(true);

            SpreadSheetProgress.Visibility = ViewStates.Gone;
            ImageNavigationLayout.Visibility = ViewStates.Gone;
            SecondImageNavigationLayout.Visibility = ViewStates.Gone;
            ApplicationIconsLayout.Visibility = ViewStates.Gone;
            ApplicationIconsProgress.Visibility = ViewStates.Gone;
            // Invisible, not Gone, so the switch keeps its space in the row. It becomes Visible in
            // OnSpreadSheetModelLoaded only when the model allows unit toggling.
            UnitsSwitch.Visibility = ViewStates.Invisible;

            UnitsSwitch.UnitsChanged += (sender, args) =>
            {
                // Changes made while the switch is hidden are ignored; the switch is hidden during
                // every reload. If assigning Units in OnSpreadSheetModelLoaded raises this event,
                // ChangeUnits returns early because the value matches the model's current unit.
                if (UnitsSwitch.Visibility == ViewStates.Visible)
                {
                    ChangeUnits(UnitsSwitch.Units);
                }
            };
            SupportLink.Visibility = ViewStates.Gone;
            CalculatedWarning.Text = ClientLocalizableResources.Resource.CalculatedValues;
            CalculatedWarning.Visibility = ViewStates.Gone;
            
            // Registers the description frame with the snapping scroll frame in every mode. The
            // other views are registered only outside dialog mode.
            ScrollFrame.ProcessView(DescriptionFrame);
            if (!DialogMode)
            {
                ScrollFrame.ProcessView(SpreadSheetLayout);
                ScrollFrame.ProcessView(DescriptionScrollContainer);
                // On devices that are not tall, the top and bottom overlays appear only while the
                // scroll frame can scroll that way, and their arrows scroll it. The images frame
                // and the parent of the right menu also join the scroll frame.
                if (!ViewHelper.IsDeviceTall)
                {
                    ScrollFrame.ScrollableDownChanged += (s, e) => {BottomOverlay.Visibility = ScrollFrame.ScrollableDown ? ViewStates.Visible : ViewStates.Gone;};
                    ScrollFrame.ScrollableUpChanged += (s, e) => {TopOverlay.Visibility = ScrollFrame.ScrollableUp ? ViewStates.Visible : ViewStates.Gone;};
                    TopArrow.Click += (s, e) => {ScrollFrame.ScrollUp();};
                    BottomArrow.Click += (s, e) => {ScrollFrame.ScrollDown();};
                    ScrollFrame.ProcessView(ImagesFrame);
                    // Casts the menu's parent to View. The layout is expected to nest
                    // MenuLayoutRight inside another view.
                    ScrollFrame.ProcessView((View)MenuLayoutRight.Parent);
                }
                else
                {
                    // Temporary height on tall devices; OnSpreadSheetModelLoaded replaces it with
                    // the measured height.
                    SpreadSheetLayout.LayoutParameters.Height = ViewHelper.DpToPx(100);
                }
            }
            else
            {
                // In dialog mode the padding is removed. The weights are set to 0 so the sheet and
                // its placeholder size to their content instead of sharing the leftover space.
                MainLayout.SetPadding(0, 0, 0, 0);
                SpreadSheetLayout.LayoutParameters.Height = ViewGroup.LayoutParams.WrapContent;
                ((LinearLayout.LayoutParams)SpreadSheetLayout.LayoutParameters).Weight = 0;
                
                // Replaces the 100 dp placeholder height set by SetSpreadSheetUiLoading with 72
                // dp. This lasts until SetSpreadSheetUiLoading runs again during a unit change.
                SpreadSheetProgress.LayoutParameters.Height = ViewHelper.DpToPx(72);
                ((LinearLayout.LayoutParams)SpreadSheetProgress.LayoutParameters).Weight = 0;
            }
            TitleLayout.TrailingIntoLastLine = true;
            // The sidebar stays empty until the loaded model assigns SidePanelMobileViewModel at
            // the end of OnModelLoadedOnUiThread.
            Sidebar.Model = null;
            // Each image property change re-evaluates the zoom overlay and the click handler.
            // These subscriptions are removed in OnDestroyViewSpecific.
            FirstImage.PropertyChanged += ImagesPropertyChanged;
            SecondImage.PropertyChanged += ImagesPropertyChanged;
        }

        /// <summary>
        /// Runs once the model task completes. It returns without doing anything if the view has
        /// already been destroyed.
        /// </summary>
        protected override void OnModelLoadedOnUiThread(ProductViewModel model)
        {
            if (FragmentView == null)
            {
                return;
            }

            ProgressBar.Visibility = ViewStates.Gone;
            TopFrame.Visibility = ViewStates.Visible;

            // The null-conditional Count comparison is false for a null list, so a null list is
            // handled the same as an empty one and no brand images are added.
            if (model.ProductBrandRows?.Count > 0)
            {
                ProductBrands.Visibility = ViewStates.Visible;
                foreach (var cell in model.ProductBrandRows)
                {
                    // Each brand gets its own image. Tapping it shows that brand's tooltip above
                    // the image for 2000 ms, and the returned task is deliberately not awaited.
                    ImageViewEx image = new ImageViewEx(Context) { ForceDesktopDensity = true };
                    ProductBrands.AddView(image, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
                    ImageHelper.SetUrlDrawable(image, cell.ImagePath, null, false, false);
                    image.Click += (s, e) => TaskHelper.AndDoNothing(TooltipHelper.ShowTooltip(cell.Tooltip, image, GravityFlags.Top, 2000));
                }
            }

            Title.Text = model.Title;
            // The OK button exists only in dialog mode, and its click closes the dialog.
            if (ShowsDialog)
            {
                MenuLayoutRight.Visibility = ViewStates.Visible;
                ButtonOk.Text = ClientLocalizableResources.Resource.OK;
                ButtonOk.Click += delegate
                {
                    Dismiss();
                };
            }

            // The returned disposable is kept so OnDestroyViewSpecific can release the menu.
            _menu = MenuHelper.CreateMenu(MenuLayoutTop, model.Menu, false);
            Description.Text = model.Description;
            SpreadSheetLayout.RowDoubleClickOverride += model.OnItemDoubleTap;
            // DataContext must be set before the bindings are applied, because the TileLogoRight
            // setter reads DataContext.Branding.
            DataContext = model;
            // Bind() calls without a target view bind this fragment's own properties, such as
            // FirstImagePath and ImageNavigationVisible. Their setters push values into the views,
            // and their getters return constants.
            var set = this.CreateBindingSet<ProductViewFragment, ProductViewModel>();
            set.Bind(CalculatedWarning).For("Visible").To(m => m.DalViewModel.HasConvertedValues);
            set.Bind(ProgressBar).For("Visible").To(vm => vm.DalViewModel.IsBusy);
            set.Bind(LoadingMessage).For(v => v.Text).To(vm => vm.DalViewModel.WaitMessage);

            // The callout container is hidden through the VisibleIfNotEmpty conversion when the
            // current callout image has an empty absolute URI.
            set.Bind(CalloutImageContainer).For(v => v.Visibility).To(m => m.DalViewModel.CalloutPagerViewModel.CurrentToolImage.ImageName.AbsoluteUri).WithConversion("VisibleIfNotEmpty", null);
            set.Bind().For(v => v.FirstImagePath).To(m => m.DalViewModel.CalloutPagerViewModel.CurrentToolImage.ImageName);
            set.Bind().For(v => v.SecondImagePath).To(m => m.DalViewModel.ToolPagerViewModel.CurrentToolImage.ImageName);
            set.Bind().For(v => v.TileLogoRight).To(m => m.TileLogoRight);
            set.Bind(ImageNavigationText).To(m => m.DalViewModel.CalloutPagerViewModel.PagerDisplay);
            set.Bind(SecondImageNavigationText).To(m => m.DalViewModel.ToolPagerViewModel.PagerDisplay);
            set.Bind(ImageNavigationBackButton).For("ClickWithAlpha").To(m => m.DalViewModel.CalloutPagerViewModel.GoToPreviousCommand);
            set.Bind(ImageNavigationForwardButton).For("ClickWithAlpha").To(m => m.DalViewModel.CalloutPagerViewModel.GoToNextCommand);
            set.Bind(SecondImageNavigationBackButton).For("ClickWithAlpha").To(m => m.DalViewModel.ToolPagerViewModel.GoToPreviousCommand);
            set.Bind(SecondImageNavigationForwardButton).For("ClickWithAlpha").To(m => m.DalViewModel.ToolPagerViewModel.GoToNextCommand);
            set.Bind().For(v => v.ImageNavigationVisible).To(m => m.DalViewModel.CalloutPagerViewModel.IsVisible);
            set.Bind().For(v => v.SecondImageNavigationVisible).To(m => m.DalViewModel.ToolPagerViewModel.IsVisible);
            set.Apply();
            // Removing the handler before adding it keeps exactly one subscription, even if this
            // method runs again for the same model.
            model.ShowDownloadMenu -= ModelOnShowDownloadMenu;
            model.ShowDownloadMenu += ModelOnShowDownloadMenu;

            // The continuation runs only if the spreadsheet task ran to completion. If it faults
            // or is cancelled, the placeholder progress stays visible.
            SpreadSheetProgress.Visibility = ViewStates.Visible;
            model.SpreadSheetViewModel.Value.ContinueWith(task =>
                {
                    // The continuation may run off the UI thread. It therefore checks IsAlive
                    // before touching Activity and marshals the view work to the UI thread.
                    if ((task == null) || !IsAlive()) return;
                    Activity.RunOnUiThread(() => OnSpreadSheetModelLoaded(task.Result));
                },
                TaskContinuationOptions.OnlyOnRanToCompletion);

            ApplicationIconsProgress.Visibility = ViewStates.Visible;
            model.ApplicationIcons2.Value.ContinueWith(task =>
            {
                if (task == null || !IsAlive()) return;
                Activity.RunOnUiThread(() =>
                {
                    // The field is set before OnApplicationIconsModelLoaded reads it, on the same
                    // UI thread callback.
                    _applicationIcons = task.Result;
                    OnApplicationIconsModelLoaded();
                });
            }, TaskContinuationOptions.OnlyOnRanToCompletion);

            // The support link is built only when a hyperlink exists. Its text is the start, the
            // clickable text and the end, and tapping it opens the link in a view intent.
            if (!string.IsNullOrEmpty(model.DalViewModel.HyperLink))
            {
                ViewHelper.SetTextWithAClickableSpan(SupportLink, model.DalViewModel.HyperLinkStart, model.DalViewModel.HyperLinkText,
                    model.DalViewModel.HyperLinkEnd, 
                    (v) => 
                    {
                        var uri = Android.Net.Uri.Parse(model.DalViewModel.HyperLink);
                        Android.Content.Intent intent = new Android.Content.Intent (Android.Content.Intent.ActionView, uri);
                        try
                        {
                            // Any exception from StartActivity is swallowed, for example when no
                            // app can handle the link, so a tap never crashes the screen.
                            MainActivity.Instance.StartActivity (intent);
                        }
                        catch{};
                    });
            }

            // Applies the branding: bottom artwork, description margins, a transparent images
            // frame bordered by the artwork border thickness, and the description background with
            // a 1-pixel border.
            var branding = model.Branding;
            ImageHelper.SetUrlDrawable(BrandingBottomImage, branding.ArtworkBottom);
            ViewHelper.SetMargins(DescriptionFrame.LayoutParameters, branding.FeaturesBorderMargin);

            var bgImages = DrawableHelper.GetBackground(new SolidColor(CommonMobile.Models.Color.Transparent),
                branding.ArtworkBorderColor, (float)branding.ArtworkBorderThickness.Left);
            ImagesFrame.Background = bgImages;

            var bgDescription = DrawableHelper.GetBackground(branding.DescriptionBackgroundBrush,
                branding.ArtworkBorderColor, 1);
            DescriptionFrame.Background = bgDescription;
            // DescriptionBottomHeight is given in dp and converted to pixels here.
            BrandingDescriptionBottom.LayoutParameters.Height = ViewHelper.DpToPx(branding.DescriptionBottomHeight);
            BrandingDescriptionBottom.Background = DrawableHelper.GetBackground(branding.DescriptionBottomBrush, CommonMobile.Models.Color.Transparent, 1);
            Description.SetTextColor(branding.DescriptionTextColor.ToAndroidColor());
            // Assigned last, after every other section of the screen is populated.
            Sidebar.Model = model.SidePanelMobileViewModel;
        }

        /// <summary>
        /// Shared handler for both images that picks the overlay belonging to the sender. Events
        /// from any other sender are ignored.
        /// </summary>
        private void ImagesPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ImageViewEx image;
            ImageView overlay;

            if (sender == FirstImage)
            {
                image = FirstImage;
                overlay = FirstImageOverlay;
            }
            else if (sender == SecondImage)
            {
                image = SecondImage;
                overlay = SecondImageOverlay;
            }
            else
            {
                return;
            }

            // A downscaled image shows its overlay and opens a zoom view on tap. Removing the
            // handler before adding it prevents duplicates, because this runs on every property
            // change.
            if (image.IsImageDownscaled)
            {
                overlay.Visibility = ViewStates.Visible;
                image.Click -= ImageOnClick;
                image.Click += ImageOnClick;
            }
            else
            {
                overlay.Visibility = ViewStates.Gone;
                // The handler stays attached, but the view no longer accepts clicks.
                image.Clickable = false;
            }
        }

        private void ImageOnClick(object sender, EventArgs e)
        {
            // The zoom is hosted in MainLayout's parent, which is cast to FrameLayout.
            ImageZoomHelper.ShowFrom((ImageView)sender, (FrameLayout)MainLayout.Parent);
        }

        private void ModelOnShowDownloadMenu(object sender, ShowDownloadMenuEventArgs e)
        {
            var dialog = new DownloadModelDialog(Activity);
            // Opens a separate download dialog listing the menu items carried by the event.
            dialog.Show(e.MenuItems);
        }
        /// <summary>
        /// Once a navigation bar has been visible, hiding it uses Invisible to keep its space.
        /// Before that it is Gone. On a device that is not tall: false gives Gone, true gives
        /// Visible, and a later false gives Invisible. Tall devices start with the flag set, so
        /// they never use Gone.
        /// </summary>
        private bool _imageNavigationEverWasVisible = ViewHelper.IsDeviceTall;
        private bool _secondimageNavigationEverWasVisible = ViewHelper.IsDeviceTall;

        public bool ImageNavigationVisible
        {
            get
            {
                // Constant getter; the binding only writes this property.
                return false;
            }
            set
            {
                _imageNavigationEverWasVisible |= value;
                ImageNavigationLayout.Visibility = value ? ViewStates.Visible : _imageNavigationEverWasVisible ? ViewStates.Invisible : ViewStates.Gone;
            }
        }

        public bool SecondImageNavigationVisible
        {
            get
            {
                return false;
            }
            set
            {
                _secondimageNavigationEverWasVisible |= value;
                SecondImageNavigationLayout.Visibility = value ? ViewStates.Visible : _secondimageNavigationEverWasVisible ? ViewStates.Invisible : ViewStates.Gone;
            }
        }

        public string FirstImagePath
        {
            get { return null; }
            // Uses the mobile image path when StringToMobileImagePath returns one. Otherwise it
            // falls back to the raw value.
            set { ImageHelper.SetUrlDrawable(FirstImage, value.StringToMobileImagePath() ?? value, null, true); }
        }

        public string SecondImagePath
        {
            get { return null; }
            set { ImageHelper.SetUrlDrawable(SecondImage, value.StringToMobileImagePath() ?? value, null, true); }
        }

        public string TileLogoRight
        {
            get { return null; }
            set
            {
                // Logos of one particular branding type are scaled to 66 percent; all other logos
                // are shown at full size.
                BrandingLogo.ScaleMultiplier = DataContext.Branding is MiviNor.MobilePresenters.Branding.RaptorBranding ? .66f : 1;
                ImageHelper.SetUrlDrawable(BrandingLogo, value);
            }
        }

        /// <summary>
        /// Rebuilds the icon row from _applicationIcons. It shows at most 9 icons and adds a "..."
        /// button when there are more. Example: 12 icons give 9 icons plus "...", and the button's
        /// dialog lists all 12.
        /// </summary>
        private void OnApplicationIconsModelLoaded()
        {
            Debug("OnApplicationIconsModelLoaded");
            if(!IsAlive()) return;
            ApplicationIconsProgress.Visibility = ViewStates.Gone;
            ApplicationIconsLayout.Visibility = ViewStates.Visible;
            // Handlers are removed before RemoveAllViews so the discarded views no longer
            // reference this fragment.
            for (int i = 0; i < ApplicationIconsLayout.ChildCount; i++)
            {
                ApplicationIconsLayout.GetChildAt(i).Click -= OnApplicationIconClick;
            }

            ApplicationIconsLayout.RemoveAllViews();

            FillViewWithIcons(ApplicationIconsLayout, 9);

            if (_applicationIcons.Count > 9)
            {
                var moreButton = new Button(Activity, null, Android.Resource.Attribute.BorderlessButtonStyle) { Text = "..."};
                ViewHelper.SetTextApppearanceApiIndependent(moreButton, Context);
                moreButton.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent) {Gravity = GravityFlags.Center};
                moreButton.SetPadding(0, 0, 0, 0);
                moreButton.Click += OnShowMoreIconsClick;
                View button = moreButton;
                ApplicationIconsLayout.AddView(button, _lp10);
            }
            // The link is hidden when no hyperlink exists. When units can be toggled, it copies
            // the unit switch visibility so both appear together; otherwise it is always visible.
            SupportLink.Visibility = string.IsNullOrEmpty(ModelTask.Result.DalViewModel.HyperLink) ? ViewStates.Gone : ModelTask.Result.AllowUnitToggle ? UnitsSwitch.Visibility : ViewStates.Visible;
        }

        /// <summary>
        /// Looks up the tooltip of the tapped icon by its child index. Both the row and the dialog
        /// add icons in list order, so the index maps straight into the icon list.
        /// </summary>
        private void OnApplicationIconClick(object sender, EventArgs eventArgs)
        {
            var s = (ImageView) sender;

            View p = s;
            if (p.Parent is FrameLayout)
            {
                p = p.Parent as View; // Dirty solution.
            }

            string tooltip;
            // An index of -1 means the icon is not in the main row, so it must belong to the
            // overflow dialog's container.
            if (ApplicationIconsLayout.IndexOfChild(p) > -1)
            {
                tooltip = ModelTask.Result.ApplicationIcons2.Value.Result[ApplicationIconsLayout.IndexOfChild(p)].Tooltip;
            }
            else
            {
                tooltip = ModelTask.Result.ApplicationIcons2.Value.Result[_iconContainer.IndexOfChild(p)].Tooltip;
            }
            // Icons with no tooltip show nothing when tapped.
            if (!string.IsNullOrEmpty(tooltip))
            {
                // Put the bullet separator items on a new line and with a longer delay to read them all.
                TaskHelper.AndDoNothing(TooltipHelper.ShowTooltip(tooltip, s, GravityFlags.Bottom,
                    tooltip.Contains("●") ? -1 /* Leave on screen */ : 3000 /* 3 Second delay */));
            }
        }
        /// <summary>
        /// Sizes and shows the loaded spreadsheet, restores the unit switch, and then adjusts
        /// scrolling once layout has run. It is called for the first load and again after every
        /// unit change.
        /// </summary>
        private void OnSpreadSheetModelLoaded(SpreadSheetModel spreadSheetModel)
        {
            Debug("ProductViewFragment OnSpreadSheetModelLoaded start");
            if (!IsAlive()) return;
            // Outside dialog mode a non-null model is limited to 4 rows; otherwise -1 is passed.
            // The paddings are added on top. Example: a 400 px row height with 2 px padding at top
            // and bottom gives 404 px.
            var height = ViewHelper.GetHeightOfSpreadsheet(SpreadSheetLayout, spreadSheetModel, !ShowsDialog && spreadSheetModel != null ? 4 : -1);
            SpreadSheetLayout.LayoutParameters.Height = height + SpreadSheetLayout.PaddingBottom + SpreadSheetLayout.PaddingTop;
            SetSpreadSheetUiLoading(false);
            if (ModelTask.Result.AllowUnitToggle)
            {
                UnitsSwitch.Visibility = ViewStates.Visible;
                UnitsSwitch.Units = ModelTask.Result.DalViewModel.Unit;
                // When units can be toggled and a hyperlink exists, the support link copies the
                // icon row's visibility.
                if (!string.IsNullOrEmpty(ModelTask.Result.DalViewModel.HyperLink))
                {
                    SupportLink.Visibility = ApplicationIconsLayout.Visibility;
                }
            }
            SpreadSheetLayout.Model = spreadSheetModel;
            // Posting defers the shading and scrolling until after the sheet has been laid out
            // with its new height.
            SpreadSheetLayout.Post(() =>
            {
                if (!ShowsDialog)
                {
                    ScrollFrame.ShadeView(SpreadSheetLayout);
                }
                // If any visible row is selected, the frame scrolls down to bring the sheet into
                // view.
                if (SpreadSheetLayout.Model.VisibleRows.Exists(r => r.IsSelected))
                {
                    ScrollFrame.ScrollDown();
                }
            });
        }

        /// <summary>
        /// Swaps the spreadsheet and its progress placeholder. With hideMenu set, the placeholder
        /// gets the fixed 100 dp height. Otherwise it copies the sheet's current height, so a unit
        /// change does not shift the layout. Example: a 404 px sheet gets a 404 px placeholder.
        /// </summary>
        private void SetSpreadSheetUiLoading(bool loading, bool hideMenu = true)
        {
            SpreadSheetProgress.LayoutParameters.Height = hideMenu ? ViewHelper.DpToPx(100) : SpreadSheetLayout.LayoutParameters.Height;
            SpreadSheetProgress.Visibility = loading ? ViewStates.Visible : ViewStates.Gone;
            SpreadSheetLayout.Visibility = loading ? ViewStates.Gone : ViewStates.Visible;
            // Hiding the switch while loading also stops further unit changes, through the
            // visibility guard in OnInitialViewSetup. It is shown again only by
            // OnSpreadSheetModelLoaded.
            if (loading) UnitsSwitch.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Reloads the spreadsheet in the chosen units. Selecting the current unit again does
        /// nothing.
        /// </summary>
        private void ChangeUnits(Units units)
        {
            if (units == ModelTask.Result.DalViewModel.Unit)
            {
                return;
            }

            SetSpreadSheetUiLoading(true, false);

            ModelTask.Result.SetUnits(units).ContinueWith((t) =>
            {
                // The cast succeeds only when the task from SetUnits is a Task<SpreadSheetModel>.
                // Otherwise the null-conditional call skips the reload.
                var result = t as Task<SpreadSheetModel>;
                // The inner continuation uses OnlyOnRanToCompletion, so t2.Result is only read
                // when the reload completed.
                result?.ContinueWith((t2) =>
                {
                    // Like the first load, the result is applied on the UI thread and only while
                    // the fragment is alive.
                    if(!IsAlive()) return;
                    Activity.RunOnUiThread(() => OnSpreadSheetModelLoaded(t2.Result));
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
            });
        }

        /// <summary>
        /// Shows every icon in a scrollable, centred flow layout inside an AlertDialog with an OK
        /// button. _iconContainer is replaced each time so the tooltip lookup uses the current
        /// dialog's children.
        /// </summary>
        private void OnShowMoreIconsClick(object sender, EventArgs eventArgs)
        {
            _iconContainer = new FlowLayout(Context, GravityFlags.CenterHorizontal);
            FlowLayout.LayoutParams params2 = new FlowLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
            {
                Gravity = GravityFlags.CenterHorizontal
            };
            _iconContainer.LayoutParameters = params2;
            // SetPadding takes raw pixels, so these 10-pixel paddings are not scaled by density.
            _iconContainer.SetPadding(0, 10, 0, 10);
            FillViewWithIcons(_iconContainer);
            Android.Support.V4.Widget.NestedScrollView scroll = new Android.Support.V4.Widget.NestedScrollView(Activity) { FillViewport = true};
            scroll.AddView(_iconContainer);
            scroll.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(Activity);
            builder.SetView(scroll);
            builder.SetPositiveButton(ClientLocalizableResources.Resource.OK, delegate(object o, Android.Content.DialogClickEventArgs args) { ((Android.App.Dialog)o).Dismiss(); });
            _dialog = builder.Create();
            _dialog.Show();
        }

        /// <summary>
        /// In dialog mode an error closes the dialog, and null is returned so no error container is
        /// used. Embedded views use the base behaviour.
        /// </summary>
        protected override ViewGroup GetExceptionContainer(object exceptionMessage)
        {
            if (ShowsDialog)
            {
                Dismiss();
                return null;
            }

            return base.GetExceptionContainer(exceptionMessage);
        }

        /// <summary>
        /// Adds an image view for each icon to the given group: all icons when numberToTake is
        /// null, otherwise the first numberToTake.
        /// </summary>
        private void FillViewWithIcons(ViewGroup viewGroup, int? numberToTake = null)
        {
            var icons = new List<ImageCellModel>();
            if (numberToTake.HasValue)
            {
                // Take returns every item when the list is shorter than the requested count.
                icons = _applicationIcons.Take(numberToTake.Value).ToList();
            }
            else
            {
                icons = new List<ImageCellModel>(_applicationIcons);
            }
            
            foreach (var item in icons)
            {
                ImageViewEx image = new ImageViewEx(Activity);
                ImageHelper.SetUrlDrawable(image, item.ImagePath);
                image.Click += OnApplicationIconClick;
                View view = image;
                // One fixed image path gets the small separator cell. Tooltips containing the
                // bullet character get the 10 dp margin, and all other icons get 3 dp. A null
                // tooltip counts as empty.
                viewGroup.AddView(view, item.ImagePath == "Zalvivia/110938" ? _lpSeparator : (item.Tooltip ?? string.Empty).Contains("●") ? _lp10 : _lp3);
            }
        }

        /// <summary>
        /// Builds the three layout parameter sets once per instance, converting dp to pixels.
        /// Example: at density 2, the 48 dp icons become 96 px, the margins become 6 and 20 px, and
        /// the separator becomes 30 px.
        /// </summary>
        private void InitLayoutParameters()
        {
            var size = ViewHelper.DpToPx(SIZE);
            _lp3 = new LinearLayout.LayoutParams(size, size)
            {
                RightMargin = ViewHelper.DpToPx(3)
            };
            _lp10 = new LinearLayout.LayoutParams(size, size)
            {
                RightMargin = ViewHelper.DpToPx(10)
            };
            _lpSeparator = new LinearLayout.LayoutParams(ViewHelper.DpToPx(15), ViewHelper.DpToPx(15))
            {
                RightMargin = ViewHelper.DpToPx(3)
            };
        }

        /// <summary>
        /// Releases resources tied to the current view. It must run before the cached fields are
        /// cleared, because it reads them.
        /// </summary>
        private void OnDestroyViewSpecific()
        {
            _menu?.Dispose();
            _sidebar?.Dispose();
            // Both image subscriptions were made together in OnInitialViewSetup, so both are
            // removed together.
            if (_firstImage != null)
            {
                _firstImage.PropertyChanged -= ImagesPropertyChanged;
                _secondImage.PropertyChanged -= ImagesPropertyChanged;
            }

            if (_applicationIconsLayout != null)
            {
                for (int i = 0; i < ApplicationIconsLayout.ChildCount; i++)
                {
                    var child = ApplicationIconsLayout.GetChildAt(i);
                    // The only Button in the row is the "..." button; every other child is an
                    // icon.
                    if (ApplicationIconsLayout.GetChildAt(i) is Button)
                    {
                        child.Click -= OnShowMoreIconsClick;
                    }
                    else
                    {
                        child.Click -= OnApplicationIconClick;
                    }
                }
                ApplicationIconsLayout.RemoveAllViews();
            }

            if (_iconContainer != null)
            {
                for (int i = 0; i < _iconContainer.ChildCount; i++)
                {
                    _iconContainer.GetChildAt(i).Click -= OnApplicationIconClick;
                }
                _iconContainer.RemoveAllViews();
            }

            // Clearing these fields leaves no icon data or dialog container tied to the destroyed
            // view.
            _iconContainer = null;
            _applicationIcons = null;
            _dialog?.Dispose();
            // Clearing DialogView lets a later OnCreateView inflate normally.
            DialogView = null;
        }

        public FrameLayout MainLayout
        {
            // Returns the cached view or finds it by id and caches it. The properties that follow
            // work the same way, and the cache is reset in OnDestroyView.
            get { return _mainLayout ?? (_mainLayout = AndroidDesignerExtensions.FindViewById<FrameLayout>(this, Resource.Id.MainLayout)); }
        }

        public SnappingScrollView ScrollFrame
        {
            get { return _scrollFrame ?? (_scrollFrame = AndroidDesignerExtensions.FindViewById<SnappingScrollView>(this, Resource.Id.ScrollFrame)); }
        }

        public FlowLayout TitleLayout
        {
            get { return _titleLayout ?? (_titleLayout = AndroidDesignerExtensions.FindViewById<FlowLayout>(this, Resource.Id.TitleLayout)); }
        }

        public TextView Title
        {
            get { return _title ?? (_title = AndroidDesignerExtensions.FindViewById<TextView>(this, Resource.Id.Title)); }
        }

        public LinearLayout ApplicationIconsLayout
        {
            get { return _applicationIconsLayout ?? (_applicationIconsLayout = AndroidDesignerExtensions.FindViewById<LinearLayout>(this, Resource.Id.ApplicationIconsLayout)); }
        }

        public Android.Widget.ProgressBar ApplicationIconsProgress
        {
            get { return _applicationIconsProgress ?? (_applicationIconsProgress = AndroidDesignerExtensions.FindViewById<Android.Widget.ProgressBar>(this, Resource.Id.ApplicationIconsProgress)); }
        }

        public Android.Support.V7.Widget.GridLayout TopFrame
        {
            get { return _topFrame ?? (_topFrame = AndroidDesignerExtensions.FindViewById<Android.Support.V7.Widget.GridLayout>(this, Resource.Id.TopFrame)); }
        }

        public LinearLayout ProductBrands
        {
            get { return _productBrands ?? (_productBrands = AndroidDesignerExtensions.FindViewById<LinearLayout>(this, Resource.Id.ProductBrands)); }
        }

        public LinearLayout ImagesFrame
        {
            get { return _imagesFrame ?? (_imagesFrame = AndroidDesignerExtensions.FindViewById<LinearLayout>(this, Resource.Id.ImagesFrame)); }
        }

        public LinearLayout CalloutImageContainer
        {
            get { return _calloutImageContainer ?? (_calloutImageContainer = AndroidDesignerExtensions.FindViewById<LinearLayout>(this, Resource.Id.CalloutImageContainer)); }
        }

        public ImageViewEx FirstImage
        {
            get { return _firstImage ?? (_firstImage = AndroidDesignerExtensions.FindViewById<ImageViewEx>(this, Resource.Id.FirstImage)); }
        }

        public ImageView FirstImageOverlay
        {
            get { return _firstImageOverlay ?? (_firstImageOverlay = AndroidDesignerExtensions.FindViewById<ImageView>(this, Resource.Id.FirstImageOverlay)); }
        }

        public LinearLayout ImageNavigationLayout
        {
            get { return _imageNavigationLayout ?? (_imageNavigationLayout = AndroidDesignerExtensions.FindViewById<LinearLayout>(this, Resource.Id.ImageNavigationLayout)); }
        }

        public FrameLayout ImageNavigationBackButton
        {
            get { return _imageNavigationBackButton ?? (_imageNavigationBackButton = AndroidDesignerExtensions.FindViewById<FrameLayout>(this, Resource.Id.ImageNavigationBackButton)); }
        }

        public TextView ImageNavigationText
        {
            get { return _imageNavigationText ?? (_imageNavigationText = AndroidDesignerExtensions.FindViewById<TextView>(this, Resource.Id.ImageNavigationText)); }
        }

        public FrameLayout ImageNavigationForwardButton
        {
            get { return _imageNavigationForwardButton ?? (_imageNavigationForwardButton = AndroidDesignerExtensions.FindViewById<FrameLayout>(this, Resource.Id.ImageNavigationForwardButton)); }
        }

        public LinearLayout ToolImageContainer
        {
            get { return _toolImageContainer ?? (_toolImageContainer = AndroidDesignerExtensions.FindViewById<LinearLayout>(this, Resource.Id.ToolImageContainer)); }
        }

        public ImageViewEx SecondImage
        {
            get { return _secondImage ?? (_secondImage = AndroidDesignerExtensions.FindViewById<ImageViewEx>(this, Resource.Id.SecondImage)); }
        }

        public ImageView SecondImageOverlay
        {
            get { return _secondImageOverlay ?? (_secondImageOverlay = AndroidDesignerExtensions.FindViewById<ImageView>(this, Resource.Id.SecondImageOverlay)); }
        }

        public LinearLayout SecondImageNavigationLayout
        {
            get { return _secondImageNavigationLayout ?? (_secondImageNavigationLayout = AndroidDesignerExtensions.FindViewById<LinearLayout>(this, Resource.Id.SecondImageNavigationLayout)); }
        }

        public FrameLayout SecondImageNavigationBackButton
        {
            get { return _secondImageNavigationBackButton ?? (_secondImageNavigationBackButton = AndroidDesignerExtensions.FindViewById<FrameLayout>(this, Resource.Id.SecondImageNavigationBackButton)); }
        }

        public TextView SecondImageNavigationText
        {
            get { return _secondImageNavigationText ?? (_secondImageNavigationText = AndroidDesignerExtensions.FindViewById<TextView>(this, Resource.Id.SecondImageNavigationText)); }
        }

        public FrameLayout SecondImageNavigationForwardButton
        {
            get { return _secondImageNavigationForwardButton ?? (_secondImageNavigationForwardButton = AndroidDesignerExtensions.FindViewById<FrameLayout>(this, Resource.Id.SecondImageNavigationForwardButton)); }
        }

        public ImageViewEx BrandingBottomImage
        {
            get { return _brandingBottomImage ?? (_brandingBottomImage = AndroidDesignerExtensions.FindViewById<ImageViewEx>(this, Resource.Id.BrandingBottomImage)); }
        }

        public LinearLayout DescriptionFrame
        {
            get { return _descriptionFrame ?? (_descriptionFrame = AndroidDesignerExtensions.FindViewById<LinearLayout>(this, Resource.Id.DescriptionFrame)); }
        }

        public Android.Support.V4.Widget.NestedScrollView DescriptionScrollContainer
        {
            get { return _descriptionScrollContainer ?? (_descriptionScrollContainer = AndroidDesignerExtensions.FindViewById<Android.Support.V4.Widget.NestedScrollView>(this, Resource.Id.DescriptionScrollContainer)); }
        }

        public TextView Description
        {
            get { return _description ?? (_description = AndroidDesignerExtensions.FindViewById<TextView>(this, Resource.Id.Description)); }
        }

        public ImageViewEx BrandingLogo
        {
            get { return _brandingLogo ?? (_brandingLogo = AndroidDesignerExtensions.FindViewById<ImageViewEx>(this, Resource.Id.BrandingLogo)); }
        }

        public FrameLayout BrandingDescriptionBottom
        {
            get { return _brandingDescriptionBottom ?? (_brandingDescriptionBottom = AndroidDesignerExtensions.FindViewById<FrameLayout>(this, Resource.Id.BrandingDescriptionBottom)); }
        }

        public LinearLayout TopPanelBottomRow
        {
            get { return _topPanelBottomRow ?? (_topPanelBottomRow = AndroidDesignerExtensions.FindViewById<LinearLayout>(this, Resource.Id.TopPanelBottomRow)); }
        }

        public UnitSwitch UnitsSwitch
        {
            get { return _unitsSwitch ?? (_unitsSwitch = AndroidDesignerExtensions.FindViewById<UnitSwitch>(this, Resource.Id.UnitsSwitch)); }
        }

        public TextViewFixingLinks SupportLink
        {
            get { return _supportLink ?? (_supportLink = AndroidDesignerExtensions.FindViewById<TextViewFixingLinks>(this, Resource.Id.SupportLink)); }
        }

        public FlowLayout MenuLayoutTop
        {
            get { return _menuLayoutTop ?? (_menuLayoutTop = AndroidDesignerExtensions.FindViewById<FlowLayout>(this, Resource.Id.MenuLayoutTop)); }
        }

        public FrameLayout SpreadSheetProgress
        {
            get { return _spreadSheetProgress ?? (_spreadSheetProgress = AndroidDesignerExtensions.FindViewById<FrameLayout>(this, Resource.Id.SpreadSheetProgress)); }
        }

        public TextView CalculatedWarning
        {
            get { return _calculatedWarning ?? (_calculatedWarning = AndroidDesignerExtensions.FindViewById<TextView>(this, Resource.Id.CalculatedWarning)); }
        }

        public Android.Widget.GridLayout MenuLayoutRight
        {
            get { return _menuLayoutRight ?? (_menuLayoutRight = AndroidDesignerExtensions.FindViewById<Android.Widget.GridLayout>(this, Resource.Id.MenuLayoutRight)); }
        }

        public Button ButtonOk
        {
            get { return _buttonOk ?? (_buttonOk = AndroidDesignerExtensions.FindViewById<Button>(this, Resource.Id.ButtonOk)); }
        }

        public FrameLayout BottomOverlay
        {
            get { return _bottomOverlay ?? (_bottomOverlay = AndroidDesignerExtensions.FindViewById<FrameLayout>(this, Resource.Id.BottomOverlay)); }
        }

        public ImageView BottomArrow
        {
            get { return _bottomArrow ?? (_bottomArrow = AndroidDesignerExtensions.FindViewById<ImageView>(this, Resource.Id.BottomArrow)); }
        }

        public FrameLayout TopOverlay
        {
            get { return _topOverlay ?? (_topOverlay = AndroidDesignerExtensions.FindViewById<FrameLayout>(this, Resource.Id.TopOverlay)); }
        }

        public ImageView TopArrow
        {
            get { return _topArrow ?? (_topArrow = AndroidDesignerExtensions.FindViewById<ImageView>(this, Resource.Id.TopArrow)); }
        }

        public SidebarLayout Sidebar
        {
            get { return _sidebar ?? (_sidebar = AndroidDesignerExtensions.FindViewById<SidebarLayout>(this, Resource.Id.Sidebar)); }
        }

        public SpreadSheetView SpreadSheetLayout
        {
            get { return _spreadSheetLayout ?? (_spreadSheetLayout = AndroidDesignerExtensions.FindViewById<SpreadSheetView>(this, Resource.Id.SpreadSheetLayout)); }
        }

        public FrameLayout ProgressBar
        {
            get { return _progressBar ?? (_progressBar = AndroidDesignerExtensions.FindViewById<FrameLayout>(this, Resource.Id.ProgressBar)); }
        }

        public TextView LoadingMessage
        {
            get { return _loadingMessage ?? (_loadingMessage = AndroidDesignerExtensions.FindViewById<TextView>(this, Resource.Id.LoadingMessage)); }
        }

        public override void OnDestroyView()
        {
            // Runs first because it still needs the cached fields. They are then cleared before
            // the base class tears down the view.
            OnDestroyViewSpecific();
            _mainLayout = null;
            _scrollFrame = null;
            _titleLayout = null;
            _title = null;
            _applicationIconsLayout = null;
            _applicationIconsProgress = null;
            _topFrame = null;
            _productBrands = null;
            _imagesFrame = null;
            _calloutImageContainer = null;
            _firstImage = null;
            _firstImageOverlay = null;
            _imageNavigationLayout = null;
            _imageNavigationBackButton = null;
            _imageNavigationText = null;
            _imageNavigationForwardButton = null;
            _toolImageContainer = null;
            _secondImage = null;
            _secondImageOverlay = null;
            _secondImageNavigationLayout = null;
            _secondImageNavigationBackButton = null;
            _secondImageNavigationText = null;
            _secondImageNavigationForwardButton = null;
            _brandingBottomImage = null;
            _descriptionFrame = null;
            _descriptionScrollContainer = null;
            _description = null;
            _brandingLogo = null;
            _brandingDescriptionBottom = null;
            _topPanelBottomRow = null;
            _unitsSwitch = null;
            _supportLink = null;
            _menuLayoutTop = null;
            _spreadSheetProgress = null;
            _calculatedWarning = null;
            _menuLayoutRight = null;
            _buttonOk = null;
            _bottomOverlay = null;
            _bottomArrow = null;
            _topOverlay = null;
            _topArrow = null;
            _sidebar = null;
            _spreadSheetLayout = null;
            _progressBar = null;
            _loadingMessage = null;
            base.OnDestroyView();
        }
    }
}
