/*
 * Mobile view model for a product page. It wraps a ToolItemArtworkPageViewModel and turns that
 * model's commands and flags into seven menu buttons. Assigning DalViewModel builds the buttons,
 * sets their enabled and visible state, and subscribes to the wrapped model's property changes. A
 * change of the item to select then syncs the grid selection and scrolls to it, and a logo change
 * is raised again as TileLogoRight. A unit change swaps in a new lazily started spreadsheet task
 * and hides the grid until it finishes. Closing cancels filter loading and leaves the wrapped
 * model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core.Helpers;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.AssemblyView.MenuItems;
using MiviNor.CommonMobile.Presenters.Filters;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Branding;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    public class ProductViewModel : ModelBase, IModel, ITaskPanelToolAssemblyButtonProvider, IModelWithDalViewModel
    {
        /// <summary>
        /// Raised by the download button with the menu-generation task, which may not have finished
        /// yet.
        /// </summary>
        public virtual event EventHandler<ShowDownloadMenuEventArgs> ShowDownloadMenu;

        protected virtual void OnShowDownloadMenu(ShowDownloadMenuEventArgs e)
        {
            ShowDownloadMenu?.Invoke(this, e);
        }

        private readonly ISession _session;
        /// <summary>
        /// This may be null; SetUnits then does nothing and returns a completed task.
        /// </summary>
        private readonly IProductViewUnitsChanger _unitsChanger;

        public FiltersIntegration Filters { get; internal set; }
        public IBranding Branding { get; internal set; }

        public bool AllowUnitToggle { get; internal set; }
        /// <summary>
        /// This starts as an empty list and is replaced by Initialize whenever DalViewModel is
        /// assigned.
        /// </summary>
        public List<ButtonWithImageModel> Menu { get; internal set; }
        /// <summary>
        /// The spreadsheet load starts only when Value is first read. SetUnits replaces this with a
        /// new Lazy and reads it at once.
        /// </summary>
        public Lazy<Task<SpreadSheetModel>> SpreadSheetViewModel { get; set; }
        public Lazy<Task<List<ProductViewPresenterBase.ApplicationInfo>>> ApplicationIcons { get; set; }
        public Lazy<Task<List<ImageCellModel>>> ApplicationIcons2 { get; set; }
        public List<ImageCellModel> ProductBrandRows { get; set; }
        /// <summary>
        /// This is true only when the icon load has already been started, has succeeded and
        /// returned at least one icon. It never starts the load, and the status check comes before
        /// Result, so it never waits.
        /// </summary>
        public bool ApplicationIconsExist => this.ApplicationIcons2 != null
                                             && this.ApplicationIcons2.IsValueCreated
                                             && this.ApplicationIcons2.Value.Status == TaskStatus.RanToCompletion
                                             && this.ApplicationIcons2.Value.Result.Any();

        public string Description { get; set; }

        public string TileLogoRight
        {
            get
            {
                // A Uri logo from the wrapped model is converted to a mobile image path. Otherwise
                // the branding default is used, so Branding must be set before this is read in
                // that case.
                if (DalViewModel.TileLogoRight is Uri tileLogoImage)
                {
                    return tileLogoImage.UriToMobileImagePath();
                }
                return Branding.TileLogoRight;
            }
        }

        public NavigationBarModel NavigationBarModel { get; set; }

        public string NavigationString { get; set; }

        /// <summary>
        /// This hides the base Title with an independent plain property.
        /// </summary>
        public new string Title { get; set; }

        public bool IsDetailsView { get; set; }

        public CheckboxCellTemplateSelector<ToolItemViewModel> CheckableCellTemplateSelector { get; set; }

        public SidePanelContainerModel SidePanelMobileViewModel { get; set; }

        public ButtonWithImageModel AddToConfiguratorButton { get; set; }
        public ButtonWithImageModel AddItemToButton { get; set; }
        public ButtonWithImageModel CheckAvailabilityButton { get; set; }
        public ButtonWithImageModel ConfigureCustomToolButton { get; set; }
        public ButtonWithImageModel AddToCartButton { get; set; }
        public ButtonWithImageModel DownloadModelButton { get; set; }
        public ButtonWithImageModel SendCopyToButton { get; set; }

        public ProductViewModel(ISession session, IProductViewUnitsChanger unitsChanger)
        {
            _session = session;
            _unitsChanger = unitsChanger;
            Menu = new List<ButtonWithImageModel>();
        }

        /// <summary>
        /// This starts true, so the grid shows until the first unit change.
        /// </summary>
        private bool _spreadViewVisible = true;

        public bool SpreadViewVisible
        {
            get => _spreadViewVisible;
            set
            {
                _spreadViewVisible = value;
                OnPropertyChanged(nameof(SpreadViewVisible));
            }
        }

        /// <summary>
        /// Returns the conversion task so the caller can await the new spreadsheet.
        /// </summary>
        public Task SetUnits(Units units)
        {
            if (_unitsChanger == null)
            {
                return TaskHelper.CompletedTask;
            }
            // The grid is hidden before the conversion starts and shown again in the continuation.
            SpreadViewVisible = false;
            SpreadSheetViewModel = new Lazy<Task<SpreadSheetModel>>(() => _unitsChanger.ChangeUnits(units).ContinueWithSynchronously(x =>
            {
                SpreadViewVisible = true;
                RefreshButtonsState();
                // Visibility and button state are restored whatever the outcome. A faulted or null
                // result becomes an empty spreadsheet, so the Lazy always yields a usable model
                // rather than an exception.
                return x.IsFaulted || x.Result == null ? new SpreadSheetModel(new List<SpreadSheetRow>()) : x.Result;
            }));
            // Reading Value here starts the conversion at once instead of waiting for the view to
            // ask.
            return SpreadSheetViewModel.Value;
        }

        public IList<string> DescriptionBullets { get; set; }

        private Client.Infrastructure.ViewModels.ToolItemArtworkPageViewModel _dalViewModel;

        /// <summary>
        /// Every assignment rebuilds all buttons and subscribes again. The value must be non-null,
        /// because Initialize reads from it at once.
        /// </summary>
        public Client.Infrastructure.ViewModels.ToolItemArtworkPageViewModel DalViewModel
        {
            get => _dalViewModel;
            set
            {
                _dalViewModel = value;
                Initialize();
            }
        }
        
        /// <summary>
        /// This must be called only after DalViewModel has been assigned, because the button does
        /// not exist before then.
        /// </summary>
        public void OnItemDoubleTap()
        {
            if (AddToConfiguratorButton.Enabled)
            {
                AddToConfiguratorButton.Click();
            }
        }
  
        /// <summary>
        /// Set while the add-to-configurator command runs, so a second tap during that time returns
        /// without running the command again.
        /// </summary>
        private bool _handlingClick = false;

        void Initialize()
        {
            // as per MN-241, Mobile should not have an "Add to assembly" but an "Add to configurator button"
            AddToConfiguratorButton = new ButtonWithImageModel
                (Consts.GetDesktopIconPath("assembly.png"), DalViewModel.AddItemToText, () =>
                {
                    // The command runs on a long-running background task, and the click returns a
                    // completed task straight away without waiting for it.
                    TaskHelper.StartNewLongRunning(() =>
                    {
                        if (_handlingClick)
                            return TaskHelper.CompletedTask;

                        _handlingClick = true;
                        try
                        {
                            DalViewModel.AddToConfiguratorCommand.Execute(null);
                        }
                        finally
                        {
                            // The flag is reset even when the command throws, so later taps still
                            // work.
                            _handlingClick = false;
                        }
                        
                        return TaskHelper.CompletedTask;
                    });
                    
                    return TaskHelper.CompletedTask;
                });
            // This button has no click action; its submenu is built each time it opens.
            // AddItemToCommand runs first, then each visible entry of MenuItems becomes a submenu
            // item with its name and image, and selecting it runs that entry's command on a
            // background task.
            AddItemToButton = new ButtonWithImageModel
                (Consts.GetDesktopIconPath("briefcaseadd.png"),
                Common.ClientLocalizableResources.Resource.AddTo, null)
            {
                GetSubmenuItems = () =>
                {
                    DalViewModel.AddItemToCommand.Execute(null);
                    return DalViewModel.MenuItems
                        .Where(x => x.Visible)
                        .Select(x => new TaskPanelSubmenuItem(
                            x.Name,
                            x.Image.Url,
                            z =>
                            {
                                var parameters = default(TaskHelper.StartTaskParameters);
                                TaskHelper.StartNewLongRunning(() =>
                                {
                                    x.SelectedCommand.Execute(null);
                                }, true, false, true, parameters.DoNotWaitForTasksInTests());
                            }))
                        .ToList();
                }
            };

            // Fire and forget: the availability check runs in the background and the click
            // completes at once.
            CheckAvailabilityButton = new ButtonWithImageModel
                (Consts.GetDesktopIconPath("availability.png"),
                Common.ClientLocalizableResources.Resource.CheckAvailability, () =>
                {
                    TaskHelper.StartNewLongRunning(() =>
                    {
                        DalViewModel.CheckAvailabilityCommand.Execute(null);
                    });
                    
                    return TaskHelper.CompletedTask;
                });

            ConfigureCustomToolButton = new ButtonWithImageModel
                (Consts.GetDesktopIconPath("configurecustomtoolicon.png"),
                Common.ClientLocalizableResources.Resource.Configure, () =>
                {
                    LoadingMessage = Resource.LoadingData;
                    // Unlike the other buttons, this one stores its background task in LoadingTask
                    // together with a loading message.
                    LoadingTask = TaskHelper.StartNewLongRunning(() =>
                    {
                        DalViewModel.ConfigureCustomToolCommand.Execute(null);
                    });
                    return TaskHelper.CompletedTask;
                });

            // Like AddItemToButton, this button runs its command before reading MenuItems, but it
            // builds the submenu with MenuButtonsExtension.ShowMenuItems.
            AddToCartButton = new ButtonWithImageModel
                (Consts.GetDesktopIconPath("newshoppingcart.png"),
                Common.ClientLocalizableResources.Resource.AddItemToCart, null)
            {
                GetSubmenuItems = () =>
                {
                    DalViewModel.AddItemToCartCommand.Execute(null);
                    return MenuButtonsExtension.ShowMenuItems(DalViewModel.MenuItems);
                }
            };

            // One generator is created per Initialize and shared by every later download click.
            var downloadModelDropDownGenerator = new DownloadModelDropDownGenerator();
            DownloadModelButton = new ButtonWithImageModel
                (Consts.GetDesktopIconPath("downloadmodel.png"),
                Common.ClientLocalizableResources.Resource.DownloadModel, () =>
                {
                    // Builds the menu for the currently selected tool item, with the
                    // download-object-file command mapped to the wrapped model's DownloadItemFile.
                    var dropDownTask = downloadModelDropDownGenerator.GenerateMenu(DalViewModel.SelectedToolItem, new Dictionary<RoutedUICommand, Action<FileMenuItem>>
                    {
                        {Commands.DownloadObjectFile , DalViewModel.DownloadItemFile},
                    });
                    //in the mobile web ui (BAZ-7217), the tasks are not registered by 'WebAsyncView.BeginLongRunningRequest', so we need to pass this (not yet resolved) Task for 'ClickableCellModel.Click' to be able to wait for it.
                    //for the android app, the dropDownTask will not be awaited.
                    OnShowDownloadMenu(new ShowDownloadMenuEventArgs(dropDownTask));
                    return dropDownTask;
                });

            SendCopyToButton = new ButtonWithImageModel
                (Consts.GetDesktopIconPath("sendjobbriefcase.png"),
                Common.ClientLocalizableResources.Resource.SendCopyTo, () =>
                {
                    // Unlike the other buttons, this command runs on the caller's thread before
                    // the completed task is returned.
                    DalViewModel.SendCopyToCommand.Execute(null);
                    return System.Threading.Tasks.Task.CompletedTask;
                });

            // This replaces the list from the constructor with the seven buttons in a fixed order.
            Menu = new List<ButtonWithImageModel>
            {
                AddToConfiguratorButton,
                AddItemToButton,
                CheckAvailabilityButton,
                ConfigureCustomToolButton,
                AddToCartButton,
                DownloadModelButton,
                SendCopyToButton
            };

            // This must run after every button exists, because it writes to all of them.
            RefreshButtonsState();

            SubscribeToDalModelPropertyChanged(DalViewModel);
        }

        // when changing selection on web SPC in web view (for example after applying filters or inserting custom parameters)
        // we have to update menu buttons according to updated DalModel
        public void RefreshButtonsState()
        {
            // A null button means Initialize has not run yet, which can happen when SetUnits
            // finishes first. All buttons are created together in Initialize before it calls this,
            // so checking one button is enough.
            if (AddToConfiguratorButton == null)
            {
                return;
            }

            // Enabled comes from each command's CanExecute(null) and Visible from the matching
            // flag. The download button gets only Enabled, from CanDownloadModel, and the
            // configurator button's title is also refreshed.
            AddToConfiguratorButton.Enabled = DalViewModel.AddToConfiguratorCommand.CanExecute(null);
            AddToConfiguratorButton.Visible = DalViewModel.IsAddToConfiguratorVisible;
            AddToConfiguratorButton.Title = DalViewModel.AddItemToText;
            AddItemToButton.Visible = DalViewModel.IsAddItemToVisible;
            AddItemToButton.Enabled = DalViewModel.AddItemToCommand.CanExecute(null);
            CheckAvailabilityButton.Enabled = DalViewModel.CheckAvailabilityCommand.CanExecute(null);
            CheckAvailabilityButton.Visible = DalViewModel.IsCheckAvailabilityVisible;
            ConfigureCustomToolButton.Visible = DalViewModel.IsConfigureCustomToolVisible;
            ConfigureCustomToolButton.Enabled = DalViewModel.ConfigureCustomToolCommand.CanExecute(null);
            AddToCartButton.Enabled = DalViewModel.AddItemToCartCommand.CanExecute(null);
            AddToCartButton.Visible = DalViewModel.IsAddToCartAllowed;
            DownloadModelButton.Enabled = DalViewModel.CanDownloadModel;
            SendCopyToButton.Visible = DalViewModel.IsSendCopyToVisible;
            SendCopyToButton.Enabled = DalViewModel.SendCopyToCommand.CanExecute(null);
        }

        protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            base.DalPropertyChanged(sender, args);
            // The grid is touched only if the spreadsheet load has already started. Result then
            // blocks until that load completes.
            if (args.PropertyName == nameof(ToolItemArtworkPageViewModel.ItemToBeSelected))
            {
                if (SpreadSheetViewModel.IsValueCreated)
                {
                    var grid = SpreadSheetViewModel.Value.Result;
                    if (CheckableCellTemplateSelector != null)
                    {
                        // The selector marks the requested item, and the first selected visible
                        // row is scrolled into view. If no row is selected, dataToSelect is null
                        // and its index is looked up as such.
                        CheckableCellTemplateSelector.SelectSingleNodeOnDalSynchronization(DalViewModel.ItemToBeSelected);
                        var dataToSelect = grid.VisibleRows.FirstOrDefault(x => x.IsSelected);
                        grid.OnScrollToRow(grid.VisibleRows.IndexOf(dataToSelect));
                    }
                }
            }
            else if (args.PropertyName == nameof(ToolItemArtworkPageViewModel.TileLogoRight))
            {
                OnPropertyChanged(nameof(TileLogoRight));
            }
        }

        /// <summary>
        /// Explicit interface member that exposes the same wrapped model as an
        /// IAsyncEnabledViewModel.
        /// </summary>
        _Stubs.IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => this.DalViewModel;

        /// <summary>
        /// Closes the base, cancels filter loading if filters exist and leaves the wrapped model if
        /// one is set. It returns an already completed task.
        /// </summary>
        public override Task Close()
        {
            base.Close();
            if (Filters != null)
            {
                Filters.FiltersLoadingCancellationToken.Cancel();
            }
            DalViewModel?.Leave();
            return TaskHelper.CompletedTask;
        }
    }
}
