/*
 * Builds the mobile product page model from a ToolItemArtworkPageViewModel: navigation, branding,
 * description text, application and brand icons, side panel tabs, and a spreadsheet of product
 * rows. The spreadsheet is produced by configuring an off-screen RadTreeListView with the page
 * data, then reading its visible columns and its ItemsSource dictionaries and turning each cell
 * into a cell model chosen by column type or cell template name. One CheckboxCellTemplateSelector,
 * created lazily, tracks checkbox state and selection for every row and header; it is dropped
 * whenever CreateModel receives a different page view model. ChangeUnits reuses the page view
 * model stored by the last CreateModel call to rebuild only the spreadsheet, so CreateModel must
 * run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using MiviNor.Client.Infrastructure;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Assemblies;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.Filters;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.CommonMobile.Tasks;
using MiviNor.MobilePresenters.Branding;
using MiviNor.MobilePresenters.Components.Spreadsheet;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using MiviNor.MobilePresenters.Components.Spreadsheet.Helpers;
using MiviNor.WPFControls.Converters;
using MiviNor.WPFControls.Helpers;
using Telerik.Windows.Controls;
using MiviNor.Interface;
using System.Collections;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Interface.ApplicationData;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.MobilePresenters.ComponentsOverrides.SpreadSheet.CellModels;
using MiviNor.Data;
using MiviNor.Client.Infrastructure.View_Models.Items;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.Material;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    /// <summary>
    /// Passes itself to every ProductViewModel it creates, so unit changes made from that model
    /// come back through ChangeUnits.
    /// </summary>
    public class ProductViewPresenter3 : IProductViewUnitsChanger
    {
        /// <summary>
        /// Page view model of the most recent CreateModel call; the selector callback, the download
        /// link handlers and ChangeUnits all read this field when they run, so a later CreateModel
        /// call retargets them.
        /// </summary>
        private ToolItemArtworkPageViewModel _toolItemArtworkViewModel;
        protected readonly IWorkflowAggregator _workflowAggregator;
        protected readonly INavigationBarModelProducer2 _navigationBarModelProducer;
        protected readonly CreateTempToolAssemblyTask _createTempToolAssemblyTask;
        protected readonly FiltersPresenter _filtersPresenter;
        protected readonly ISession _session;
        protected readonly IUser _user;
        protected readonly Client.ServicesInterface.Remote.IMiviNorClient _miviNorClient;
        protected Client.Infrastructure.Services.IInventoryService _inventoryService;
        /// <summary>
        /// Backing field for CheckableCellTemplateSelector; set to null by CreateModel when the
        /// page view model changes, so the next access builds a selector over the new model's
        /// SelectedItems.
        /// </summary>
        private CheckboxCellTemplateSelector<ToolItemViewModel> _checkableCellTemplateSelector;

        private CheckboxCellTemplateSelector<ToolItemViewModel> CheckableCellTemplateSelector
        {
            get
            {
                // Created on first use and kept while the same page view model is shown; the selection
                // callback wraps the row in an expando with a Model property, the shape
                // SelectedItem is given here.
                return _checkableCellTemplateSelector ?? (_checkableCellTemplateSelector =
                new CheckboxCellTemplateSelector<ToolItemViewModel>(_toolItemArtworkViewModel.SelectedItems, row =>
                {
                    dynamic expando = new System.Dynamic.ExpandoObject();
                    expando.Model = row;
                    _toolItemArtworkViewModel.SelectedItem = expando;
                }));
            }
        }

        /// <summary>
        /// Wraps the synchronous CreateModel overload in a task from
        /// TaskHelper.StartNewFromCreateModel, so callers await the finished model.
        /// </summary>
        public Task<ProductViewModel> CreateModelAsync(ITreeItemsLeafSourceInfo item, long? targetChildId = null)
        {
            return TaskHelper.StartNewFromCreateModel(() =>
            {
                return CreateModel(item, targetChildId);
            });
        }

        /// <summary>
        /// Copied from the page view model in CreateModel; when true, the navigation bar, DAL
        /// registration, filters, side panel and the automatic selection of the searched row are
        /// all skipped.
        /// </summary>
        protected bool IsDetailsView { get; set; }

        /// <summary>
        /// Shared by every 2D/3D download cell: the visibility converter decides whether a link is
        /// shown, the extension converter gives the link text.
        /// </summary>
        private ModelDownloadVisibilityConverter _modelDownloadVisibilityConverter = new ModelDownloadVisibilityConverter();
        private ModelExtensionConverter _modelExtensionConverter = new ModelExtensionConverter();

        public ProductViewPresenter3(Client.ServicesInterface.Remote.IMiviNorClient miviNorClient, IWorkflowAggregator workflowAggregator,
             ISession session, IUser user,
            INavigationBarModelProducer2 navigationBarModelProducer, CreateTempToolAssemblyTask createTempToolAssemblyTask, FiltersPresenter filtersPresenter)
        {
            _workflowAggregator = workflowAggregator;
            _navigationBarModelProducer = navigationBarModelProducer;
            _createTempToolAssemblyTask = createTempToolAssemblyTask;
            _filtersPresenter = filtersPresenter;
            _session = session;
            _user = user;
            _miviNorClient = miviNorClient;
            // The inventory service is built from the same session the presenter keeps.
            _inventoryService = InventoryService.Create(_session);
        }

        /// <summary>
        /// Builds a fresh page view model: gets the material service from the application object
        /// provider, makes sure the user's temporary job and tool assembly exist, initializes with
        /// the tree item, target child and that assembly's selected search result, then renders it
        /// with setToDal true.
        /// </summary>
        public virtual ProductViewModel CreateModel(ITreeItemsLeafSourceInfo item, long? targetChildId = null)
        {
            var materialService = Common.Core.ApplicationObjectsProvider.Instance.Get<IWorkpieceMaterialService>();
            var toolItemArtworkViewModel = new ToolItemArtworkPageViewModel(_workflowAggregator.ApplicationContext, _workflowAggregator.Activity, materialService);
            var toolAssembly = _createTempToolAssemblyTask.CheckAndCreateTempJobAndToolAssemblyIfNeeded(_user);
            toolItemArtworkViewModel.Initialize(item, targetChildId, toolAssembly.SelectedSearchResultId);
            return CreateModel(toolItemArtworkViewModel, true);
        }

        public ProductViewModel CreateModel(ToolItemArtworkPageViewModel toolItemArtworkViewModel, bool setToDal = false)
        {
            _session.SynchronizePropertyCacheAccess(() => { });
            // Only a different instance clears the selector; passing the same page view model
            // again keeps the existing checkbox and selection state.
            if (!ReferenceEquals(_toolItemArtworkViewModel, toolItemArtworkViewModel))
            {
                _checkableCellTemplateSelector = null;
            }
            _toolItemArtworkViewModel = toolItemArtworkViewModel;
            IsDetailsView = _toolItemArtworkViewModel.IsDetailsView;
            var descriptions = _toolItemArtworkViewModel.Descriptions;
            _session.SynchronizePropertyCacheAccess(() => { });
            var toolAssembly = toolItemArtworkViewModel.GetCurrentAssembly();
            // Stays null in details view, so the model gets no navigation bar there.
            NavigationBarModel navigationBarModel = null;
            if (!IsDetailsView)
            {
                navigationBarModel = _navigationBarModelProducer.GenerateNavigation(toolAssembly, descriptions);
            }

            // Only the CreateModel(item) path passes setToDal true; direct callers of this
            // overload leave the DAL's active view model unchanged unless they ask for it.
            if (!IsDetailsView && setToDal)
            {
                _workflowAggregator.SetActiveViewModelForDal(toolItemArtworkViewModel);
            }

            var model = new ProductViewModel(_session, this)
            {
                IsDetailsView = IsDetailsView,
                Branding = _workflowAggregator.GetBrandingForBrand(descriptions.Brand),
                DalViewModel = toolItemArtworkViewModel
            };
            object obj;
            // UpdateData's out value is not used; failures are read from ExecuteAsyncException
            // below.
            toolItemArtworkViewModel.UpdateData(out obj);

            // Any exception whose stack trace does not mention UpdateBrandSwitch ends the build
            // early: the model then carries only the error view model, branding and DalViewModel,
            // with no spreadsheet, icons, selector or unit toggle. Exceptions from
            // UpdateBrandSwitch are tolerated and building continues.
            if (toolItemArtworkViewModel.ExecuteAsyncException != null && !toolItemArtworkViewModel.ExecuteAsyncException.StackTrace.Contains("UpdateBrandSwitch"))
            {
                model.ExceptionMessage = Bootstrapper.CreateErrorViewModel(toolItemArtworkViewModel.ExecuteAsyncException);
                return model;
            }
            // The same selector instance is used by the spreadsheet cells built next, so the model
            // and the cells share checkbox state.
            model.CheckableCellTemplateSelector = CheckableCellTemplateSelector;
            SpreadSheetModel result = null;
            try
            {
                // Any exception from building the spreadsheet propagates to the caller unchanged.
                result = CreateSpreadSheetModel2(toolItemArtworkViewModel);
                // Taken into a local so the subscribe and unsubscribe lambdas stay bound to this
                // selector even if the field is reset by a later CreateModel call.
                var checkbox = CheckableCellTemplateSelector;
                // The handler is registered through the weak event manager and its removal is
                // added to UnsubscribeAction, so the selector, which may outlive the page
                // model, does not keep the page model alive.
                model.UnsubscribeAction += WeakEventManager.SetAnyHandler(model, eh => checkbox.CheckableStateChanged += eh, eh => checkbox.CheckableStateChanged -= eh, (host, sender, e) =>
                {
                    // Each checkbox change refreshes the host's buttons and reloads the page
                    // images for the new selection.
                    host.RefreshButtonsState();
                    host.DalViewModel.UpdateImagesAsyncPublic();
                });
                // Sets the initial button state from whatever selection exists after the rows were
                // built.
                model.RefreshButtonsState();
            }
            catch (Exception)
            {
                throw;
            }
            // The spreadsheet is already built; the Lazy only hands out a completed task, fitting
            // the lazy async shape of the model's properties.
            var resultTask = TaskHelper.FromResult(result);
            var spreadSheetModel = new Lazy<Task<SpreadSheetModel>>(() =>
            {
                return resultTask;
            });

            List<ProductViewPresenterBase.ApplicationInfo> applicationIcons = new List<ProductViewPresenterBase.ApplicationInfo>();
            List<ImageCellModel> applicationIcons2 = new List<ImageCellModel>();
            if (toolItemArtworkViewModel.ApplicationRows != null)
            {
                // Rows are grouped by their value (image id and brand), so rows sharing one value
                // give a single icon whose description is the key of the first row in the group;
                // e.g. three rows with two distinct values yield two icons.
                var applicationRows = toolItemArtworkViewModel.ApplicationRows.GroupBy(x => x.Value);
                applicationIcons = applicationRows
                    .Select(x => new ProductViewPresenterBase.ApplicationInfo()
                    {
                        Description = x.First().Key,
                        Image = ImagePathProvider.Instance.GetImagePath(x.Key.ImageId, x.Key.Brand)
                    })
                    .ToList();

                // applicationRows is a deferred LINQ query, so the grouping runs again here to
                // build the cell-model form of the same icons, with the first key as tooltip.
                applicationIcons2 = applicationRows.Select(x => new ImageCellModel(ImagePathProvider.Instance.GetImagePath(x.Key.ImageId, x.Key.Brand))
                {
                    Tooltip = x.First().Key,
                    AccountForMultiplicationFactor = true
                }).ToList();
            }

            List<string> descriptionBullets = toolItemArtworkViewModel.InformationBullets;

            // Bullets are shown unless branding explicitly sets ShowBulletsInArtworkView to false;
            // with no branding or no branding item the comparison is true, so bullets stay on.
            var description = ConvertDescriptionToHtml(descriptionBullets, toolItemArtworkViewModel.SecondaryName, model.Branding?.DescriptionTextColor, showBullets: model.Branding?.BrandingItem?.ShowBulletsInArtworkView != false);

            model.SpreadSheetViewModel = spreadSheetModel;
            
            model.ApplicationIcons = new Lazy<Task<List<ProductViewPresenterBase.ApplicationInfo>>>(() => TaskHelper.FromResult(applicationIcons));
            
            model.ApplicationIcons2 = new Lazy<Task<List<ImageCellModel>>>(() => TaskHelper.FromResult(applicationIcons2));

            // Brand rows are not grouped: each entry becomes one icon with its key as tooltip.
            model.ProductBrandRows = toolItemArtworkViewModel.ProductBrandRows
                .Select(x => new ImageCellModel(ImagePathProvider.Instance.GetImagePath(x.Value.ImageId, x.Value.Brand))
                {
                    Tooltip = x.Key,
                    AccountForMultiplicationFactor = true
                }).ToList();

            // Access the results to possibly throw exceptions before trying to update the collection on a different thread than UI
            TaskHelper.GetValue(model.ApplicationIcons2);
            // Raised after ApplicationIcons2 is assigned and evaluated, so listeners see the final
            // icon list.
            model.OnPropertyChanged(nameof(model.ApplicationIconsExist));

            model.Description = description;
            model.Title = toolItemArtworkViewModel.Name;
            // Takes the tree node detail header, not the InformationBullets used for Description
            // above.
            model.DescriptionBullets = toolItemArtworkViewModel.Descriptions.TreeNodeChildDetailHeader;
            model.NavigationBarModel = navigationBarModel;
            // Null in details view; CreateSidePanelModel returns before reading Filters in that
            // case.
            model.Filters = IsDetailsView ? null : new FiltersIntegration(_filtersPresenter, _session, toolAssembly, descriptions);
            CreateSidePanelModel(model, toolItemArtworkViewModel);
            toolItemArtworkViewModel.Transfer(new int[] { }, new int[] { });
            // Only reached on the non-error path, so models returned early above never allow unit
            // toggling.
            model.AllowUnitToggle = true;
            return model;
        }

        /// <summary>
        /// Produces plain text rather than markup: each bullet on its own line, prefixed with "● "
        /// when showBullets is true, with the trailing line break removed. For ["A", "B"] the
        /// result is "● A", Environment.NewLine, "● B". Null or empty input gives an empty string.
        /// </summary>
        protected string ConvertDescriptionToHtml(IList<string> descriptionBullets, string secondaryName, Color? textColor = default(Color?), bool showBullets = true)
        {
            if (descriptionBullets == null)
            {
                descriptionBullets = new List<string>();
            }

            var description = new StringBuilder();
            if (descriptionBullets.Count > 0)
            {

                foreach (var item in descriptionBullets)
                {
                    description.AppendLine((showBullets ? "● " : "") + item);
                }

                // AppendLine adds Environment.NewLine after every item; removing that many
                // characters from the end strips only the last one.
                var bulletsAsLink = Environment.NewLine.Length;
                description.Remove(description.Length - bulletsAsLink, bulletsAsLink);
            }

            return description.ToString();
        }

        private void CreateSidePanelModel(ProductViewModel model, ToolItemArtworkPageViewModel toolItemArtworkViewModel)
        {
            if (IsDetailsView)
            {
                return;
            }
            // Receives model.Filters, which is non-null here because Filters is set to null only
            // in details view.
            model.SidePanelMobileViewModel = CreateSidePanelMobileModel(toolItemArtworkViewModel.TabsCollection, model.Filters);
        }

        /// <summary>
        /// Turns the page's side panel tabs into mobile tabs: filter tabs are always kept,
        /// information tabs only when visible, documents tabs only when visible and the selected
        /// brand shows additional documents; other tab types are dropped. Each kept selected tab
        /// overwrites ActivePanel, so the last selected one wins. filtersIntegration must not be
        /// null since FiltersShown is read first.
        /// </summary>
        public static SidePanelContainerModel CreateSidePanelMobileModel(ICollection<Client.Infrastructure.View_Models.Workbench.SidePanelTabViewModel> tabs, FiltersIntegration filtersIntegration)
        {
            var sidePanelModel = new SidePanelContainerModel()
            {
                IsShown = filtersIntegration.FiltersShown,
                Panels = new System.Collections.ObjectModel.ObservableCollection<ISidePanelTabMobileViewModel>()
            };
            foreach (var panel in tabs)
            {
                ISidePanelTabMobileViewModel tab = null;
                var filterTab = panel as Client.Infrastructure.ViewModels.FilterSelectionViewModel;
                if (filterTab != null)
                {
                    tab = new MobileTab<Client.Infrastructure.ViewModels.FilterSelectionViewModel>(filterTab);
                    if (filterTab.IsSelected)
                    {
                        sidePanelModel.ActivePanel = tab;
                    }
                }
                else
                {
                    var infoTab = panel as Client.Infrastructure.View_Models.Workbench.SidePanelInformationTabViewModel;
                    if (infoTab != null && panel.IsVisible)
                    {
                        tab = new MobileTab<Client.Infrastructure.View_Models.Workbench.SidePanelInformationTabViewModel>(infoTab);
                        if (infoTab.IsSelected)
                        {
                            sidePanelModel.ActivePanel = tab;
                        }
                    }
                    else
                    {
                        var documentsTab = panel as Client.Infrastructure.View_Models.Workbench.SidePanelDocumentsTabViewModel;
                        if (documentsTab != null && ClientBranding.Instance.SelectedBrand.ShowAdditionalDocuments && panel.IsVisible)
                        {
                            tab = new MobileTab<Client.Infrastructure.View_Models.Workbench.SidePanelDocumentsTabViewModel>(documentsTab);
                            if (documentsTab.IsSelected)
                            {
                                sidePanelModel.ActivePanel = tab;
                            }
                        }
                    }
                }

                if (tab != null)
                {
                    sidePanelModel.Panels.Add(tab);
                }
            }

            return sidePanelModel;
        }

        /// <summary>
        /// Keeps only visible materials; supported ones get their supported materials joined with
        /// ", " (e.g. "P, M"), unsupported ones get null for that text.
        /// </summary>
        public static List<MaterialItem> ConvertMaterials(IEnumerable<Client.Infrastructure.Material.MaterialItem> materials)
        {
            return materials.Where(x => x.IsVisible)
                .Select(x => new MaterialItem(x.MaterialName, x.IsSupported, x.IsSupported ? string.Join(", ", x.SupportedMaterials) : null))
                .ToList();
        }

        /// <summary>
        /// Returns an empty model with no headers when there is no page model or no artwork items.
        /// Otherwise the tree view is given the page's data transfer object and branding, with
        /// filtering, distinct value loading, sorting and initial selection turned off, and
        /// InitializeRadTreeListView builds its columns and ItemsSource from the items.
        /// </summary>
        SpreadSheetModel CreateSpreadSheetModel2(ToolItemArtworkPageViewModel toolItemArtworkViewModel)
        {
            List<SpreadSheetRow> rows = new List<SpreadSheetRow>();
            var spreadSheet = new SpreadSheetModel(rows) { Headers = new List<string>() };
            if (toolItemArtworkViewModel == null || toolItemArtworkViewModel.ArtworkToolItems == null || !toolItemArtworkViewModel.ArtworkToolItems.Any())
            {
                return spreadSheet;
            }

            var radTreeView = new RadTreeListView
            {
                DataContext = toolItemArtworkViewModel.DataTransfer
            };

            radTreeView.SetValue(KeyValueListToRadTreeListViewSourceHelper.ClientBrandingInfoProperty, toolItemArtworkViewModel.ClientBrandingInfo);
            radTreeView.SetValue(KeyValueListToRadTreeListViewSourceHelper.IsFilteringAllowedProperty, false);
            radTreeView.SetValue(KeyValueListToRadTreeListViewSourceHelper.SupportsDistinctValuesLoadingProperty, false);
            radTreeView.SetValue(KeyValueListToRadTreeListViewSourceHelper.CanUserSortProperty, false);
            radTreeView.SetValue(KeyValueListToRadTreeListViewSourceHelper.InitializeSelectedItemProperty, false);
            KeyValueListToRadTreeListViewSourceHelper.InitializeRadTreeListView(radTreeView, toolItemArtworkViewModel.ArtworkToolItems.Cast<KeyValueModel>().ToList());

            // Without e-commerce access and without Add-item-to, the checkbox column is removed;
            // rows then never meet a GridViewSelectColumn and are registered with the selector
            // after their cells are built instead.
            if (!KeyValueListToRadTreeListViewSourceHelper.GetClientBrandingInfo(radTreeView).CanAccessECommerce && !toolItemArtworkViewModel.IsAddItemToVisible)
            {
                var checkboxColumn = radTreeView.Columns["MultiSelectCheckBoxColumn"];
                radTreeView.Columns.Remove(checkboxColumn);
            }

            // One header text per visible column, in column order; columns without header content
            // get an empty string.
            spreadSheet.Headers = radTreeView.Columns.Where(x => x.IsVisible).Select(x => x.Header?.Content ?? "").ToList();

            // Headers2 is filled with the same selector, so a header checkbox acts on the same
            // selection as the row checkboxes.
            SpreadSheetModelHelper.FillHeaders2<ToolItemViewModel>(spreadSheet, radTreeView, CheckableCellTemplateSelector);
            foreach (var header in spreadSheet.Headers2)
            {
                var imageHeader = header as ImageSpreadSheetHeader;
                if (imageHeader != null)
                {
                    imageHeader.HorizontalAlignment = HorizontalAlignment.Left;
                }
            }

            // Lets rows without a checkbox cell still be selected by clicking them.
            CheckableCellTemplateSelector.AllowSelectionForNonCheckboxedItems = true;

            // Each ItemsSource entry is a dictionary that must contain a "Children" entry. Entries
            // without children become plain product rows; entries with children become a parent
            // row followed by its child rows in the flat list, with the children also kept in the
            // parent's ChildRows.
            foreach (IDictionary<string, object> rowToCreate in (IEnumerable<IDictionary<string, object>>)radTreeView.ItemsSource)
            {
                IEnumerable<IDictionary<string, object>> children = rowToCreate["Children"] as IEnumerable<IDictionary<string, object>>;
                if (children == null || !children.Any())
                {
                    // Simple product row
                    var row = CreateRowForSimpleProduct(spreadSheet, rowToCreate, radTreeView.Columns, toolItemArtworkViewModel, RowType.ProductRow);
                    rows.Add(row);
                }
                else
                {
                    // Composite product row
                    var compositeRow = CreateRowForSimpleProduct(spreadSheet, rowToCreate, radTreeView.Columns, toolItemArtworkViewModel, RowType.CompositeProductRowParent);
                    rows.Add(compositeRow);

                    bool expandParentRow = false;

                    foreach (var childRow in children)
                    {
                        var childSpreadSheetRow = CreateRowForSimpleProduct(spreadSheet, childRow, radTreeView.Columns, toolItemArtworkViewModel, RowType.CompositeProductRowChild);
                        compositeRow.ChildRows.Add(childSpreadSheetRow);
                        rows.Add(childSpreadSheetRow);

                        // Child rows start hidden, so a parent whose child comes out selected is
                        // expanded to reveal it.
                        if (childSpreadSheetRow.IsSelected)
                        {
                            expandParentRow = true;
                        }
                    }

                    if (expandParentRow)
                    {
                        compositeRow.Expand();
                    }
                }
            }

            // Includes the hidden child rows, using the same list passed to the model's
            // constructor.
            spreadSheet.AllRowsIncludingHidden = rows;

            // Only the first sort descriptor is shown. Its column's position among the visible
            // columns indexes Headers2, so Headers2 must hold one header per visible column in
            // that order.
            var sortedColumn = radTreeView.SortDescriptors.FirstOrDefault();

            if (sortedColumn != null)
            {
                var visibleColumns = radTreeView.Columns.Where(c => c.IsVisible).ToList();
                (spreadSheet.Headers2[visibleColumns.IndexOf((GridViewColumn)sortedColumn.Column)] as SpreadSheetHeader)?.ApplySorting(sortedColumn.SortDirection == ListSortDirection.Ascending);
            }

            return spreadSheet;
        }

        /// <summary>
        /// Returns null when the column has no DataMemberBinding, an empty string when the row
        /// lacks the binding's Name key or holds null there, and otherwise the raw value, which
        /// need not be a string.
        /// </summary>
        public object GetStringValue(IDictionary<string, object> toolItemRow, GridViewDataColumn gridViewDataColumn)
        {
            if (gridViewDataColumn.DataMemberBinding != null)
            {
                if (toolItemRow.TryGetValue(gridViewDataColumn.DataMemberBinding.Name, out var val))
                {
                    if (val == null)
                    {
                        return string.Empty;
                    }

                    return val;
                }

                return string.Empty;
            }

            return null;
        }

        /// <summary>
        /// Builds one spreadsheet row. Child rows start hidden and flagged as children; ItemId is 0
        /// when the view model has no ToolItem; ParentId is 0 for composite parents and otherwise
        /// the page's target child id, or 0 when none.
        /// </summary>
        private SpreadSheetRow CreateRowForSimpleProduct(SpreadSheetModel spreadSheet, IDictionary<string, object> toolItemRow, IList<GridViewColumn> columnDefinitions,
                                                 ToolItemArtworkPageViewModel toolItemArtworkViewModel, RowType rowType)
        {
            var data = new List<ISpreadSheetCellModel>();
            var toolItemVM = toolItemRow["Model"] as ToolItemViewModel;

            var row = new SpreadSheetRow
            {
                Model = toolItemVM,
                IsVisible = rowType != RowType.CompositeProductRowChild,
                IsChild = rowType == RowType.CompositeProductRowChild,
                RowType = rowType,
                ItemId = toolItemVM.ToolItem == null ? 0 : toolItemVM.ToolItem.Item.ID,
                ParentId = rowType == RowType.CompositeProductRowParent ? 0 : (toolItemArtworkViewModel.__targetChildId ?? 0)
            };

            var foundCheckBoxColumn = false;
            var isFirstColumn = true;

            foreach (GridViewDataColumn column in columnDefinitions.Where(x => x.IsVisible))
            {
                CellModelBase model = null;

                // The first visible column becomes the first cell, with a collapsed drop-down for
                // composite parents and a hidden one otherwise. For other row types a leading
                // checkbox or empty-header icon column is rendered normally instead; for composite
                // parents it is always replaced by the first cell.
                if (isFirstColumn &&
                    ((rowType == RowType.CompositeProductRowParent) ||
                    !(column is GridViewSelectColumn || column.CellTemplate?.TemplateName == "ArtworkViewEmptyHeaderColumnDataTemplate")))
                {
                    var dropDownState = rowType == RowType.CompositeProductRowParent ? DropDownState.Collapsed : DropDownState.Hidden;

                    model = new FirstCellModel(GetStringValue(toolItemRow, column)?.ToString() ?? "", dropDownState, 0);
                }
                else
                {
                    // Child rows are indented one level in their checkbox cell.
                    int deepLevel = rowType == RowType.CompositeProductRowChild ? 1 : 0;

                    if (column is GridViewSelectColumn)
                    {
                        // GetCellFor registers the row with the selector and returns its checkbox
                        // model; foundCheckBoxColumn prevents a second registration after the
                        // loop.
                        var checkableModel = (CheckableCellModel)CheckableCellTemplateSelector.GetCellFor(row, toolItemVM, null);
                        checkableModel.DeepLevel = deepLevel;
                        foundCheckBoxColumn = true;
                        model = checkableModel;
                    }
                    else if (column is MaterialNumberDataColumn materialNumberDataColumn)
                    {
                        string stringVal = GetStringValue(toolItemRow, column)?.ToString();

                        // With a hyperlink map the number becomes a clickable link; when the
                        // number is not in the map, hyperLink stays null and is passed on as null.
                        if (materialNumberDataColumn.MaterialNumberToHyperlink.Count > 0)
                        {
                            var userMessageModel = UserMessageCellModel.ForDownloadLink();

                            string hyperLink = null;
                            materialNumberDataColumn.MaterialNumberToHyperlink.TryGetValue(stringVal, out hyperLink);

                            userMessageModel.ListTextToFormat = new List<ITextFormat>
                            {
                                new HyperLinkFormat(stringVal, value =>
                                {
                                    var materialNumberViewModel =
                                        new Client.Infrastructure.View_Models.Artwork.MaterialNumberViewModel(materialNumberDataColumn.BrandingItem, stringVal, hyperLink);
                                    // Clicking builds a material number view model for the
                                    // column's branding and runs its click command.
                                    materialNumberViewModel.ClickCommand.Execute(null);
                                })
                            };
                            model = userMessageModel;
                        }
                        else
                        {
                            model = new StringCellModel(stringVal) { TextAlignment = column.TextAlignment };
                        }
                    }
                    else if (column.CellTemplate != null)
                    {
                        if (column.CellTemplate.TemplateName == "ArtworkViewEmptyHeaderColumnDataTemplate")
                        {
                            var imageList = new List<ImageCellModel>();

                            // The row must hold boolean IsMakeToOrder and IsToolLibraryVisible
                            // entries; the casts fail otherwise.
                            if ((bool)toolItemRow["IsMakeToOrder"])
                            {
                                imageList.Add(new ImageCellModel("/Icons/FromDesktop/maketoorder.png") { Tooltip = Resource.MakeToOrder });
                            }

                            if ((bool)toolItemRow["IsToolLibraryVisible"])
                            {
                                imageList.Add(new ImageCellModel(((string)toolItemRow["ToolLibraryImageSource"]).StringToMobileImagePath()) { Tooltip = (string)toolItemRow["ToolLibraryToolTip"] });
                            }

                            model = new MultiImageCellModel(imageList);
                        }
                        else if (column.CellTemplate.TemplateName == "PreferredToolCellTemplate")
                        {
                            var toolItemInfo = (PreferredItemViewModel)toolItemRow["PreferredToolInfo"];
                            // No preferred tool info, or no image map, gives an empty image cell
                            // rather than a string cell.
                            if (toolItemInfo?.ImageIdToDescription == null)
                            {
                                model = new MultiImageCellModel(Array.Empty<ImageCellModel>());
                            }
                            else
                            {
                                var cache = ApplicationObjectsProvider.Instance.Get<IImageCacheService>();
                                var images = new List<ImageCellModel>();
                                foreach (var item in toolItemInfo.ImageIdToDescription)
                                {
                                    // Each image id is resolved synchronously in the small image
                                    // group of the cache, and its absolute URI becomes the image
                                    // path.
                                    var fileName = cache.FindSynchronous(item.Key, Enumerations.Constants.ImageGroup.Small);
                                    images.Add(new ImageCellModel(fileName.AbsoluteUri) { Tooltip = item.Value });
                                }

                                model = new MultiImageCellModel(images);
                            }
                        }
                        else if(column.CellTemplate.TemplateName == "MaterialFirstChoiceDataTemplate")
                        {
                            model = new MaterialCellModel(ConvertMaterials(toolItemVM.Materials));
                        }
                        else if (column.CellTemplate.TemplateName == "MaterialAlternateChoiceDataTemplate")
                        {
                            model = new MaterialCellModel(ConvertMaterials(toolItemVM.AlternateMaterials));
                        }
                        else if (column.CellTemplate.TemplateName == "ToolItemStatusDataTemplate")
                        {
                            var imageList = new List<ImageCellModel>();

                            // The row must hold boolean IsStatusVisible and IsBestFitVisible
                            // entries; the best-fit icon also takes a string tooltip from the row.
                            if ((bool)toolItemRow["IsStatusVisible"])
                            {
                                imageList.Add(new ImageCellModel(Helpers.Consts.GetDesktopIconPath("new.png")));
                            }

                            if ((bool)toolItemRow["IsBestFitVisible"])
                            {
                                imageList.Add(new ImageCellModel(Helpers.Consts.GetDesktopIconPath("bestfit.png")) { Tooltip = (string)toolItemRow["BestFitTooltip"] });
                            }

                            model = new MultiImageCellModel(imageList);
                        }
                        else if (column.CellTemplate.TemplateName == "descriptionDataTemplate")
                        {
                            model = new FirstCellModel((string)toolItemRow["Description"], DropDownState.Hidden, 0) { Image = ((string)toolItemRow["ImageName"]).StringToMobileImagePath() };
                        }
                        else if (column.CellTemplate.TemplateName == "ConfigureCustomToolDataTemplate")
                        {
                            // Skips the rest of the loop body, so this row gets no cell for the
                            // column and isFirstColumn keeps its current value.
                            continue;
                        }
                        else if(column.CellTemplate.TemplateName == "2DDownloadTemplate" || 
                            column.CellTemplate.TemplateName == "3DDetailedDownloadTemplate" ||
                            column.CellTemplate.TemplateName == "3DLightDownloadTemplate")
                        {
                            // The column's Tag names the row property that holds the model file
                            // data; when the converter does not report Visible, the cell is an
                            // empty download link cell with no link text.
                            string propertyName = column.Tag.ToString();
                            object value = toolItemRow[propertyName];

                            if ((Visibility)_modelDownloadVisibilityConverter.Convert(value, null, null, null) != Visibility.Visible)
                            {
                                model = UserMessageCellModel.ForDownloadLink();
                            }
                            else
                            {
                                var userMessageModel = UserMessageCellModel.ForDownloadLink();

                                userMessageModel.ListTextToFormat = new List<ITextFormat>
                                    {
                                        new HyperLinkFormat((string)_modelExtensionConverter.Convert(value, null, null, null), async (x) =>
                                        {
                                            // Clicking first asks for file write permission and
                                            // downloads only if granted, passing the row
                                            // dictionary as an ExpandoObject and the property
                                            // name.
                                            var isPermissionGranted = await _workflowAggregator.RequestFileWritePermission();
                                            if (isPermissionGranted)
                                            {
                                                _toolItemArtworkViewModel.DownloadItemFile((ExpandoObject)toolItemRow, propertyName);
                                            }
                                        })
                                    };

                                model = userMessageModel;
                            }
                        }
                        else if (column.CellTemplate.TemplateName == "CatalogNumberNoImageDataTemplate" || column.CellTemplate.TemplateName == "GradeDataTemplate" || column.CellTemplate.TemplateName == "GradeDescriptionTemplate")
                        {
                        }
                        else
                        {
                            // Any other template name fails the whole spreadsheet build; the
                            // catalog number and grade templates above leave model null and
                            // receive a string cell below.
                            throw new InvalidOperationException("Unknown template name " + column.CellTemplate.TemplateName);
                        }
                    }
                }

                // Any column still without a cell model gets its plain value as text; when
                // GetStringValue returns null, a null entry is added for that column.
                if (model == null)
                {
                    var value = GetStringValue(toolItemRow, column);
                    if (value != null)
                    {
                        model = new StringCellModel(value) { TextAlignment = column.TextAlignment };
                    }
                }

                isFirstColumn = false;
                data.Add(model);
            }

            // Rows that have sub-items are registered without a checkbox; other rows, when the
            // checkbox column is absent, are registered through GetCellFor so selection still
            // works.
            if (toolItemVM.Items?.Any() == true)
            {
                CheckableCellTemplateSelector.AddRowWithoutCheckboxesIfNotExists(row, toolItemVM);
            }
            else if (!foundCheckBoxColumn)
            {
                CheckableCellTemplateSelector.GetCellFor(row, toolItemVM, null);
            }

            row.Columns = data;
            // A click first updates selection through the selector, then toggles expand or
            // collapse, completing synchronously.
            row.ClickAction = (clickedRow) =>
            {
                CheckableCellTemplateSelector.HandleSelectionOnRowClick(clickedRow);
                clickedRow.ChangeExpandCollapseState();
                return TaskHelper.CompletedTask;
            };

            // Selecting correct rows
            if (!IsDetailsView && toolItemVM.ToolItem != null && toolItemArtworkViewModel.SelectedSearchResultId == toolItemVM.ToolItem.Item.ID)
            {
                CheckableCellTemplateSelector.SelectedStateChanged(true, toolItemVM);
            }

            return row;
        }

        /// <summary>
        /// Needs a prior CreateModel call, since it works on the stored page view model. On a
        /// long-running task it sets the unit, reruns UpdateData with its out value ignored, clears
        /// selection in the selector and page model, and rebuilds only the spreadsheet. The
        /// selector is reset rather than replaced, so the handlers CreateModel attached to it stay
        /// connected.
        /// </summary>
        public Task<SpreadSheetModel> ChangeUnits(MiviNor.Enumerations.Constants.Units units)
        {
            return TaskHelper.StartNewLongRunning(() =>
            {
                this._toolItemArtworkViewModel.Unit = units;

                object errors = null;
                this._toolItemArtworkViewModel.UpdateData(out errors);

                CheckableCellTemplateSelector.Reset();
                _toolItemArtworkViewModel.SelectedItem = null;
                this._toolItemArtworkViewModel.SelectedItems.Clear();

                return this.CreateSpreadSheetModel2(this._toolItemArtworkViewModel);
            });
        }

    }
}
