/*
 * Shows the tool library as one of two spreadsheets, assemblies or items, chosen by the view
 * model's IsToolsView, and handles dragging rows of the assemblies sheet onto folders.
 * OnInitialViewSetup shows the progress overlay and hides the switch until data arrives.
 * OnModelLoadedOnUiThread then builds the menu, sizes the sheets, binds the model and subscribes
 * to ShowDownloadMenu. The bound write-only properties swap which sheet is visible and assign
 * models only to the visible one. Drag callbacks forward to a FolderDragDropHelper working on
 * whichever sheet is active, and OnDestroyViewSpecific disposes the menu and unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Views;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.MyTools;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.UI.Droid.Infrastructure;
using static MiviNor.UI.Droid.Infrastructure.SpreadSheetView;
using MiviNor.UI.Droid.Infrastructure.SpreadSheet;
using MvvmCross.Binding.BindingContext;
using LocalizableResource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.UI.Droid.FinalScreens.MyTools
{
    public partial class MyToolsFragment: FragmentModelBase<ToolLibraryMobileViewModel>, IDragCallback
    {
        private IDisposable _menuHelper;
        /// <summary>
        /// Pixel offset added to every leftOffset from CanDropTo: 48dp plus the theme's
        /// actionBarSize, computed in OnInitialViewSetup.
        /// </summary>
        private int _leftOffsetBase;
        /// <summary>
        /// The lambdas tell the helper how to read an item's nesting level and whether a folder is
        /// expanded.
        /// </summary>
        private readonly FolderDragDropHelper<AssemblyFolderViewModel, ParentViewModel> _folderDragDropHelper =
            new FolderDragDropHelper<AssemblyFolderViewModel, ParentViewModel>(i => i.Level, f => f.IsExpanded);

        public MyToolsFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public MyToolsFragment(Task<ToolLibraryMobileViewModel> model, ModelBase parentModel = null) : base(model, parentModel) { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            InitBindingContext(inflater);

            return AndroidBindingContext.BindingInflate(Resource.Layout.ToolBrowser, null);
        }

        public override void OnInitialViewSetup()
        {
            // Until the model arrives, the progress overlay shows the loading text and the switch
            // and its caption stay hidden. OnModelLoadedOnUiThread makes them visible after
            // binding.
            ProgressBar.Visibility = ViewStates.Visible;
            LoadingMessage.Text = LocalizableResource.LoadingList;
            NotIncludedItemsNote.Visibility = ViewStates.Gone;
            NotIncludedItemsNote.Text = LocalizableResource.ItemsAreNotIncluded;
            SpreadsheetSwitch.Visibility = ViewStates.Gone;
            SwitchCaption.Text = LocalizableResource.ViewWithColon;
            SwitchCaption.Visibility = ViewStates.Gone;
            SpreadsheetSwitch.LeftText = LocalizableResource.Assemblies;
            SpreadsheetSwitch.RightText = LocalizableResource.ItemsView;

            // The TypedArray has to be recycled after reading. GetDimensionPixelOffset falls back
            // to 0 if the theme defines no actionBarSize. If DpToPx(48f) gives 96 and the bar is
            // 112 px, the base is 208.
            var styledAttributes = Context.ObtainStyledAttributes(new[] { Resource.Attribute.actionBarSize });
            _leftOffsetBase = ViewHelper.DpToPx(48f) + styledAttributes.GetDimensionPixelOffset(0, 0);
            styledAttributes.Recycle();
        }

        protected override void OnModelLoadedOnUiThread(ToolLibraryMobileViewModel model)
        {
            // The returned handle is kept so that OnDestroyViewSpecific can dispose it.
            _menuHelper = MenuHelper.CreateMenu(MenuLayoutTop, model.Menu, false);

            // Column 1 of each sheet stretches into spare width but is capped at 250dp converted
            // to pixels.
            SpreadSheetItemsContent.StretchColumn = 1;
            SpreadSheetItemsContent.ColumnMaxWidths = new Dictionary<int, int> { { 1, ViewHelper.DpToPx(250f) } };

            SpreadSheetAssembliesContent.StretchColumn = 1;
            SpreadSheetAssembliesContent.ColumnMaxWidths = new Dictionary<int, int> { { 1, ViewHelper.DpToPx(250f) } };

            // Only the assemblies sheet is given this fragment as its DragCallback; the items
            // sheet gets none here.
            SpreadSheetAssembliesContent.DragCallback = this;

            // Set before binding because the bound setters below read DataContext.DalViewModel,
            // DataContext.SpreadSheetItems and DataContext.SpreadSheetAssemblies.
            DataContext = model;

            var bindingSet = this.CreateBindingSet<MyToolsFragment, ToolLibraryMobileViewModel>();

#pragma warning disable CS0618 // Type or member is obsolete
            // IsToolsView drives both BindingShowsTools and the switch's LeftChecked, so checking
            // the left (Assemblies) side corresponds to showing the assemblies sheet.
            bindingSet.Bind().For(x => x.BindingShowsTools).To(m => m.DalViewModel.IsToolsView);
            bindingSet.Bind(NotIncludedItemsNote).For("Visible").To(m => m.DalViewModel.ShowPartLegend);

            bindingSet.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);
            bindingSet.Bind(LoadingMessage).For(v => v.Text).To(m => m.DalViewModel.WaitMessage);
            bindingSet.Bind(SpreadsheetSwitch).For(v => v.LeftChecked).To(m => m.DalViewModel.IsToolsView);


            bindingSet.Bind().For(v => v.SpreadSheetAssemblies).To(m => m.SpreadSheetAssemblies);
            bindingSet.Bind().For(v => v.SpreadSheetItems).To(m => m.SpreadSheetItems);
#pragma warning restore CS0618 // Type or member is obsolete

            bindingSet.Apply(); // Apply the bindings

            // This handler is removed again in OnDestroyViewSpecific.
            model.ShowDownloadMenu += ModelOnShowDownloadMenu;

            SpreadsheetSwitch.Visibility = ViewStates.Visible;
            SwitchCaption.Visibility = ViewStates.Visible;
        }

        protected override void OnLoadingTaskStateChanged(bool isRunning, bool justStopped)
        {
            // The overlay is visible only while the loading task runs.
            ProgressBar.Visibility = isRunning ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Write-only binding target whose getter always returns null. The setter applies a new
        /// assemblies model only while IsToolsView is true and the value differs from the current
        /// one, so the hidden sheet is left alone.
        /// </summary>
        public SpreadSheetModel SpreadSheetAssemblies
        {
            get => null;
            set
            {
                if (DataContext.DalViewModel.IsToolsView && value != SpreadSheetAssembliesContent.Model)
                    SpreadSheetAssembliesContent.Model = value;
            }
        }

        /// <summary>
        /// Same rule for the items sheet: a value arriving while IsToolsView is true is ignored.
        /// BindingShowsTools assigns DataContext.SpreadSheetItems later when the items sheet is
        /// shown, but only if that sheet still has no model.
        /// </summary>
        public SpreadSheetModel SpreadSheetItems
        {
            get => null;
            set
            {
                if (!DataContext.DalViewModel.IsToolsView && value != SpreadSheetItemsContent.Model)
                    SpreadSheetItemsContent.Model = value;
            }
        }

        /// <summary>
        /// True shows the assemblies sheet and hides the items sheet, and false does the reverse.
        /// The sheet being shown gets its model from DataContext if it has none yet; for example,
        /// the first switch to items assigns DataContext.SpreadSheetItems.
        /// </summary>
        public bool BindingShowsTools
        {
            get => false;
            set
            {
                SpreadSheetItemsContent.Visibility = value ? ViewStates.Gone : ViewStates.Visible;
                if (!value && SpreadSheetItemsContent.Model == null)
                    SpreadSheetItemsContent.Model = DataContext.SpreadSheetItems;

                SpreadSheetAssembliesContent.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                if (value && SpreadSheetAssembliesContent.Model == null)
                    SpreadSheetAssembliesContent.Model = DataContext.SpreadSheetAssemblies;
            }
        }

        /// <summary>
        /// The sheet that drag-and-drop works on follows IsToolsView, read from DataContext on
        /// every call.
        /// </summary>
        private SpreadSheetModel ActiveSpreadSheet => !DataContext.DalViewModel.IsToolsView
                                                          ? DataContext.SpreadSheetItems
                                                          : DataContext.SpreadSheetAssemblies;

        private void OnDestroyViewSpecific()
        {
            _menuHelper?.Dispose();

            // DataContext is null if the view is destroyed before the model loaded, in which case
            // no handler was added.
            if (DataContext != null)
                DataContext.ShowDownloadMenu -= ModelOnShowDownloadMenu;
        }

        private void ModelOnShowDownloadMenu(object sender, ShowDownloadMenuEventArgs e)
        {
            // A new dialog is created for each event and shown with that event's menu items.
            var downloadModel = new MiviNor.MobilePresenters.Presenters.AssemblyView.DownloadModelDialog(Activity);

            downloadModel.Show(e.MenuItems);
        }

        public bool DropBetweenRows => false;

        public bool CanDragRow(int rowIndex)
        {
            // Any row may start a drag; whether a drop is allowed is decided in CanDropTo.
            return true;
        }

        public bool CanDropTo(int rowIndex, View feedbackView, out int dropBefore, out int leftOffset)
        {
            // The helper decides against the active sheet and DalViewModel and fills dropBefore
            // and leftOffset. The base is then added, so a helper offset of 40 with a base of 208
            // gives 248 px.
            var result = _folderDragDropHelper.CanDropTo(ActiveSpreadSheet, DataContext.DalViewModel, rowIndex, feedbackView,
                                                         out dropBefore,
                                                         out leftOffset);
            leftOffset += _leftOffsetBase;

            return result;
        }

        public void Drop()
        {
            // ActiveSpreadSheet is read again here, so the drop acts on the sheet selected by
            // IsToolsView at the moment of the drop.
            _folderDragDropHelper.Drop(ActiveSpreadSheet, DataContext.DalViewModel);
        }
    }
}
