/*
 * Holds the presentation-side types for a product view. ProductItem and PropertyInfo carry item
 * data, while Model exposes image paging, lazily started spreadsheet and icon tasks, and a toolbar
 * backed by a DAL artwork page view model. Assigning Model.DalViewModel runs Initialize, which
 * builds the buttons and menu, copies command and visibility state into them, and subscribes to
 * the view model's changes. DalPropertyChanged then relays selected changes as the model's own
 * notifications. Unit changes go through an IProductViewUnitsChanger that produces a new
 * spreadsheet task, and Close cancels filter loading and leaves the view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using MiviNor.Client;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.Filters;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.CommonMobile.WritableModels;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Branding;
using MiviNor.MobilePresenters.Models;
using MiviNor.MobilePresenters.Models.UiModelsBase;

using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor._Stubs;
using ApiItemBase = MiviNor.Client.Serializable.Api.ItemBase;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    /// <summary>
    /// Container for the nested product view types and two image path constants; it declares no
    /// instance members of its own.
    /// </summary>
    public abstract class ProductViewPresenterBase
    {
        /// <summary>
        /// CurrentImagePath returns this when the current image number is outside the image list.
        /// </summary>
        public const string NoProductImage = "";
        /// <summary>
        /// Relative icon path, not produced by any member here.
        /// </summary>
        public const string FootnotesImage = "/Icons/FromDesktop/details.png";

        /// <summary>
        /// One product's data: the API item, its display properties, primary and additional
        /// material lists, grade, model key and DAL values keyed by PropId. All setters are
        /// internal to this assembly.
        /// </summary>
        public class ProductItem
        {
            public ApiItemBase Item { get; internal set; }

            public List<PropertyInfo> Properties { get; internal set; }

            public List<MaterialItem> PrimaryMaterials { get; internal set; }

            public List<MaterialItem> AdditionalMaterials { get; internal set; }

            public string Grade { get; internal set; }

            public string ModelKey { get; internal set; }

            internal Dictionary<PropId, string> DalProperties { get; set; }

            public bool IsNew { get; internal set; }
        }

        /// <summary>
        /// One displayed property; ToString formats it as [PropertyId-PropertyName=PropertyValue].
        /// </summary>
        public class PropertyInfo
        {
            public PropId PropertyId { get; set; }

            public string PropertyName { get; set; }

            public string PropertyValue { get; set; }

            public override string ToString()
            {
                return string.Format("[{0}-{1}={2}]", PropertyId, PropertyName, PropertyValue);
            }
        }

        /// <summary>
        /// Presentation-level model of current shown product data
        /// </summary>
        public class Model : ModelBase, IModel, ITaskPanelToolAssemblyButtonProvider, IModelWithDalViewModel
        {
            private readonly ISession _session;
            /// <summary>
            /// May be null, in which case SetUnits does nothing.
            /// </summary>
            private readonly IProductViewUnitsChanger _unitsChanger;
            /// <summary>
            /// 1-based position in AllImages, not a 0-based index.
            /// </summary>
            private int _currentImageNumber;

            /// <summary>
            /// Starts at image 1 with empty image and menu lists, so the image getters and Menu
            /// work before data arrives. The toolbar buttons stay null until DalViewModel is
            /// assigned.
            /// </summary>
            public Model(ISession session, IProductViewUnitsChanger unitsChanger)
            {
                CurrentImageNumber = 1;
                _session = session;
                _unitsChanger = unitsChanger;
                AllImages = new List<string>();
                Menu = new List<ButtonWithImageModel>();
            }

            public FiltersIntegration Filters { get; internal set; }

            /// <summary>
            /// Branding that should be applied to the current active tab
            /// </summary>
            public IBranding Branding { get; internal set; }

            public bool AllowUnitToggle { get; internal set; }

            public List<ButtonWithImageModel> Menu { get; internal set; }

            #region Image swithers
            public int ImagesCount { get { return AllImages.Count; } }

            /// <summary>
            /// The setter does no range check; NextImage and PreviousImage keep it in range. Every
            /// set raises notifications for all four properties derived from it, so the path,
            /// counter text and arrow states refresh together.
            /// </summary>
            public int CurrentImageNumber
            {
                get { return _currentImageNumber; }
                set
                {
                    _currentImageNumber = value;
                    OnPropertyChanged("CurrentImagePath");
                    OnPropertyChanged("ImageNumberString");
                    OnPropertyChanged("NextImageEnabled");
                    OnPropertyChanged("PreviousImageEnabled");
                }
            }

            public string CurrentImagePath
            {
                get
                {
                    // Converts the 1-based number to a list index. With 3 images, number 3 reads
                    // AllImages[2], while 0 or 4 falls back to NoProductImage.
                    if (CurrentImageNumber <= AllImages.Count && CurrentImageNumber > 0)
                        return AllImages[CurrentImageNumber - 1];
                    return NoProductImage;
                }
            }

            /// <summary>
            /// For example "2 of 5".
            /// </summary>
            public string ImageNumberString { get { return string.Format("{0} of {1}", CurrentImageNumber, ImagesCount); } }

            /// <summary>
            /// Replacing this list raises no notification by itself; the AllImages notification
            /// comes from DalPropertyChanged when the DAL CalloutImages change.
            /// </summary>
            public List<string> AllImages { get; internal set; }

            public bool NextImageEnabled { get { return CurrentImageNumber < AllImages.Count; } }

            public bool PreviousImageEnabled { get { return CurrentImageNumber > 1; } }

            /// <summary>
            /// Advances only while a next image exists. With 3 images at number 3, 4 &lt;= 3 fails
            /// and the number stays at 3.
            /// </summary>
            public void NextImage()
            {
                if (CurrentImageNumber + 1 <= AllImages.Count)
                    CurrentImageNumber += 1;
            }
            /// <summary>
            /// Stops at 1, so this method never takes the number to 0.
            /// </summary>
            public void PreviousImage()
            {
                if (CurrentImageNumber - 1 > 0)
                    CurrentImageNumber -= 1;
            }

            /// <summary>
            /// The switcher is shown only when there are at least two images.
            /// </summary>
            public bool ImageSwitcherVisible { get { return AllImages.Count > 1; } }
            #endregion

            /// <summary>
            /// Spread sheet model - lazy as can be slow (relatively)
            /// </summary>
            public Lazy<Task<SpreadSheetModel>> SpreadSheetViewModel { get; set; }

            /// <summary>
            /// Application icons using for tooltip with app icons
            /// </summary>
            public Lazy<Task<List<ApplicationInfo>>> ApplicationIcons { get; set; }

            /// <summary>
            /// Application icons using for "Product details" view
            /// </summary>
            public Lazy<Task<List<ImageCellModel>>> ApplicationIcons2 { get; set; }

            public List<ImageCellModel> ProductBrandRows { get; set; }

            /// <summary>
            /// True only once ApplicationIcons2 has been started, its task has completed
            /// successfully, and it yielded at least one cell. IsValueCreated is checked before
            /// Value, so reading this never starts the lazy task.
            /// </summary>
            public bool ApplicationIconsExist { get { return ApplicationIcons2 != null && ApplicationIcons2.IsValueCreated && ApplicationIcons2.Value.Status == TaskStatus.RanToCompletion && ApplicationIcons2.Value.Result.Any(); } }

            /// <summary>
            /// Item description - in case if set, shows instead of spread sheet view
            /// </summary>
            public string Description { get; set; }
            /// <summary>
            /// Its notification is raised when the DAL ArtworkImageName changes; SecondImage's is
            /// raised when ToolImages changes.
            /// </summary>
            public string FirstImage { get; internal set; }
            public string SecondImage { get; internal set; }

            /// <summary>
            /// ViewModel for navigation bar translation
            /// </summary>
            public NavigationBarModel NavigationBarModel { get; set; }

            public string NavigationString { get; set; }
            public string Title { get; set; }


            public bool IsDetailsView { get; set; }

            /// <summary>
            /// Defines equipped tool elements
            /// </summary>
            public CheckboxCellTemplateSelector<ToolItemViewModel> CheckableCellTemplateSelector { get; set; }

            public SidePanelContainerModel SidePanelMobileViewModel { get; set; }

            public ButtonWithImageModel AddToConfiguratorButton { get; set; }

            public ButtonWithImageModel AddItemToButton { get; set; }

            public ButtonWithImageModel ConfigureCustomToolButton { get; set; }

            public ButtonWithImageModel CheckAvailabilityButton { get; set; }

            public ButtonWithImageModel AddToCartButton { get; set; }

            /// <summary>
            /// Starts true. SetUnits hides the spreadsheet during a units change and shows it again
            /// when the change task finishes.
            /// </summary>
            private bool _spreadViewVisible = true;

            public bool SpreadViewVisible
            {
                get { return _spreadViewVisible; }
                set
                {
                    _spreadViewVisible = value;
                    OnPropertyChanged("SpreadViewVisible");
                }
            }

            /// <summary>
            /// Set of strings for description commonly needs to be shown in bullets
            /// </summary>
            public IList<string> DescriptionBullets { get; set; }

            /// <summary>
            /// Without a units changer this returns a completed task and changes nothing. Otherwise
            /// it hides the spreadsheet and swaps in a new lazy spreadsheet task. Reading Value
            /// starts that task at once, and the task is returned so callers can await the new
            /// model.
            /// </summary>
            public Task SetUnits(Units units)
            {
                if (_unitsChanger != null)
                {
                    SpreadViewVisible = false;
                    // The continuation runs whether or not the change faulted. It shows the
                    // spreadsheet again and refreshes the buttons, then turns a faulted task or a
                    // null result into an empty spreadsheet. For example,
                    // ProductViewUnitsChangerDefault returns null, so it yields an empty model.
                    SpreadSheetViewModel = new Lazy<Task<SpreadSheetModel>>(() => _unitsChanger.ChangeUnits(units).ContinueWithSynchronously(x =>
                    {
                        SpreadViewVisible = true;
                        RefreshButtonsState();

                        if (x.IsFaulted || x.Result == null)
                            return new SpreadSheetModel(new List<SpreadSheetRow>());

                        return x.Result;
                    }));

                    return SpreadSheetViewModel.Value;
                }

                return TaskHelper.CompletedTask;
            }

            /// <summary>
            /// Only saves the base unit to the user's preferences; unlike SetUnits, it does not
            /// rebuild the spreadsheet.
            /// </summary>
            public void UpdateBaseUnits(Units units)
            {
                _session.UpdateUserPreferences(_session.Info.User, new UserPreferencesWritable { BaseUnit = units });
            }

            /// <summary>
            /// Each assignment runs Initialize, which reads the new value at once, so it must not
            /// be null.
            /// </summary>
            public ToolItemArtworkPageViewModel DalViewModel
            {
                get { return _dalViewModel; }
                set { _dalViewModel = value; Initialize(); }
            }

            /// <summary>
            /// A double tap clicks the add-to-configurator button when it is enabled. This needs
            /// DalViewModel to have been set, since Initialize creates that button.
            /// </summary>
            public void OnItemDoubleTap()
            {
                if (AddToConfiguratorButton.Enabled)
                    AddToConfiguratorButton.Click();
            }

            private ToolItemArtworkPageViewModel _dalViewModel;
            /// <summary>
            /// True while an add-to-configurator command runs, so a second click arriving meanwhile
            /// returns at once.
            /// </summary>
            private bool _handlingClick;

            /// <summary>
            /// Creates the five toolbar buttons from the DAL view model and puts them in Menu in
            /// display order. It then syncs their state and subscribes to DAL changes. Click
            /// handlers start their command on a long-running task and return a completed task at
            /// once, so the caller does not wait for the command.
            /// </summary>
            private void Initialize()
            {
                AddToConfiguratorButton = new ButtonWithImageModel(Consts.GetDesktopIconPath("assembly.png"), DalViewModel.AddItemToText,
                    () =>
                    {
                        TaskHelper.StartNewLongRunning(()=>
                        {
                        if (_handlingClick)
                            return TaskHelper.CompletedTask;
                        // The flag is cleared in finally, so a command that throws does not block
                        // later clicks.
                        _handlingClick = true;

                        try
                        {
                            DalViewModel.AddToConfiguratorCommand.Execute(null);
                        }
                        finally
                        {
                            _handlingClick = false;
                        }

                        return TaskHelper.CompletedTask;
                        });
                        return TaskHelper.CompletedTask;
                    }
                    );

                CheckAvailabilityButton = new ButtonWithImageModel(Consts.GetDesktopIconPath("availability.png"), Resource.CheckAvailability,
                    () =>
                    {
                        TaskHelper.StartNewLongRunning(() => DalViewModel.CheckAvailabilityCommand.Execute(null));
                        return TaskHelper.CompletedTask;
                    }
                    );

                // This button has no click action. Opening its submenu runs the add-to-cart
                // command, then returns the entries from MenuItems.ShowMenuItems.
                AddToCartButton = new ButtonWithImageModel(Consts.GetDesktopIconPath("newshoppingcart.png"), Resource.AddItemToCart)
                {
                    GetSubmenuItems = () =>
                    {
                        DalViewModel.AddItemToCartCommand.Execute(null);
                        return DalViewModel.MenuItems.ShowMenuItems();
                    }
                };

                AddItemToButton = new ButtonWithImageModel(Consts.GetDesktopIconPath("briefcaseadd.png"), Resource.AddTo)
                {
                    GetSubmenuItems = () =>
                    {
                        // Runs the command first, then builds the submenu from MenuItems as they
                        // stand then, keeping only visible entries. Picking an entry runs its
                        // command on a long-running task.
                        DalViewModel.AddItemToCommand.Execute(null);

                        return DalViewModel.MenuItems.Where(x => x.Visible).Select(x =>
                            new TaskPanelSubmenuItem(x.Name, x.Image.Url,
                                z =>
                                {
                                    TaskHelper.StartNewLongRunning(() => x.SelectedCommand.Execute(null), true, false, true, default(TaskHelper.StartTaskParameters).DoNotWaitForTasksInTests());
                                })).ToList();
                    }
                };

                ConfigureCustomToolButton = new ButtonWithImageModel(
                    Consts.GetDesktopIconPath("configurecustomtoolicon.png"), Resource.Configure,
                    () =>
                    {
                        // The loading text is set first, and LoadingTask then holds the running
                        // configure command.
                        LoadingMessage = Resource.LoadingData;
                        LoadingTask = TaskHelper.StartNewLongRunning(() => DalViewModel.ConfigureCustomToolCommand.Execute(null));
                        return TaskHelper.CompletedTask;
                    }
                    );

                // Menu order is toolbar order; RefreshButtonsState decides which of them are
                // visible.
                Menu = new List<ButtonWithImageModel>
                {
                    AddToConfiguratorButton,
                    AddItemToButton,
                    CheckAvailabilityButton,
                    ConfigureCustomToolButton,
                    AddToCartButton,
                };

                // Runs before subscribing, so the first state is taken from the view model as it
                // is now.
                RefreshButtonsState();

                SubscribeToDalModelPropertyChanged(DalViewModel);
            }

            /// <summary>
            /// Copies each command's CanExecute into the button's Enabled flag and the view model's
            /// flags into Visible. Calls made before Initialize has created the buttons return
            /// without effect. SetUnits calls this again after each units change.
            /// </summary>
            public void RefreshButtonsState()
            {
                if (AddToConfiguratorButton == null)
                    return;

                AddToConfiguratorButton.Enabled = DalViewModel.AddToConfiguratorCommand.CanExecute(null);
                AddToConfiguratorButton.Visible = DalViewModel.IsForModuleView;
                AddToConfiguratorButton.Title = DalViewModel.AddItemToText;

                AddItemToButton.Visible = DalViewModel.IsAddItemToVisible;
                AddItemToButton.Enabled = DalViewModel.AddItemToCommand.CanExecute(null);

                CheckAvailabilityButton.Enabled = DalViewModel.CheckAvailabilityCommand.CanExecute(null);
                CheckAvailabilityButton.Visible = DalViewModel.IsCheckAvailabilityVisible;

                ConfigureCustomToolButton.Visible = DalViewModel.IsConfigureCustomToolVisible;
                ConfigureCustomToolButton.Enabled = DalViewModel.ConfigureCustomToolCommand.CanExecute(null);

                AddToCartButton.Enabled = DalViewModel.AddItemToCartCommand.CanExecute(null);
                AddToCartButton.Visible = DalViewModel.IsAddToCartAllowed;
            }

            /// <summary>
            /// Mirrors a new ItemToBeSelected into the spreadsheet selection, and re-raises
            /// image-related DAL changes under the model's own property names.
            /// </summary>
            protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs args)
            {
                base.DalPropertyChanged(sender, args);

                switch (args.PropertyName)
                {
                    case "ItemToBeSelected":
                        // Acts only once the spreadsheet task has started; reading Result then
                        // waits for that task to finish.
                        if (SpreadSheetViewModel.IsValueCreated)
                        {
                            var model = SpreadSheetViewModel.Value.Result;
                            if (CheckableCellTemplateSelector != null)
                            {
                                CheckableCellTemplateSelector.SelectSingleNodeOnDalSynchronization(DalViewModel.ItemToBeSelected);

                                // After the selection is synced, the view scrolls to the first
                                // selected visible row.
                                var selected = model.VisibleRows.FirstOrDefault(x => x.IsSelected);

                                model.OnScrollToRow(model.VisibleRows.IndexOf(selected));
                            }
                        }
                        break;

                    case "CalloutImages":
                        OnPropertyChanged("AllImages");
                        break;
                    case "ArtworkImageName":
                        OnPropertyChanged("FirstImage");
                        break;
                    case "ToolImages":
                        OnPropertyChanged("SecondImage");
                        break;
                }
            }

            /// <summary>
            /// Exposes the same view model through the IModelWithDalViewModel interface.
            /// </summary>
            IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel
            {
                get { return DalViewModel; }
            }

            /// <summary>
            /// Closes the base model, then cancels filter loading and leaves the DAL view model.
            /// Each of these two steps is skipped when its object is null.
            /// </summary>
            public override Task Close()
            {
                base.Close();
                if (Filters != null)
                    Filters.FiltersLoadingCancellationToken.Cancel();

                if (DalViewModel != null)
                    DalViewModel.Leave();

                return TaskHelper.CompletedTask;
            }
        }

        /// <summary>
        /// Description and image path for one application icon, as listed by ApplicationIcons.
        /// </summary>
        public class ApplicationInfo
        {
            public string Description { get; internal set; }
            public string Image { get; internal set; }
        }

        /// <summary>
        /// Sorts material letters in the rank order P, M, K, N, S, H, with every other string after
        /// them. Instance is one shared comparer.
        /// </summary>
        public class MaterialOrderComparer : IComparer<string>
        {
            private static readonly MaterialOrderComparer _instance = new MaterialOrderComparer();
            public static MaterialOrderComparer Instance { get { return _instance; } }

            private static readonly Dictionary<string, int> Order = new Dictionary<string, int>
            {
                {"P", 1}, {"M", 2}, {"K", 3}, {"N", 4}, {"S", 5}, {"H", 6}
            };

            /// <summary>
            /// Unknown strings rank 100, so they sort after the known letters and compare equal to
            /// each other. For example, Compare("K","P") = 3 - 1 = 2, which puts P first, and
            /// Compare("C","O") = 0. Lookup is case-sensitive.
            /// </summary>
            public int Compare(string x, string y)
            {
                var x1Rank = 100;
                // TryGetValue writes 0 to the out value on a miss, so the fallback rank has to be
                // set again.
                if (!Order.TryGetValue(x, out x1Rank))
                    x1Rank = 100;
                var y1Rank = 100;
                if (!Order.TryGetValue(y, out y1Rank))
                    y1Rank = 100;

                return x1Rank - y1Rank;
            }
        }
    }
}
