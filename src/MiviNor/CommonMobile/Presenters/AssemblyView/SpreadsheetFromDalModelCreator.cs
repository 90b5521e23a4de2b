/*
 * Builds spreadsheet models from trees of row view models.
 * CreateSpreadsheetFromListOfKeyValueModels sets the target sheet and builds the headers, then
 * CreateRow turns each model and its children into rows whose cells come from the column
 * definitions' template selectors. Rows are flattened depth first, and child rows start hidden.
 * When UpdateGridWhenPropertyChanges is set, each row's model gets a PropertyChanged listener, and
 * HandleModelPropertyChanged rewrites the cells of regenerable columns and refreshes the sheet.
 * Deep-level-aware selectors share a nesting counter that Cleanup zeroes and CreateRow raises and
 * lowers around children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    /// <summary>
    /// Non-generic shortcut that fixes the row type to KeyValueModel.
    /// </summary>
    public class SpreadsheetFromDalModelCreator : SpreadsheetFromDalModelCreator<KeyValueModel>
    {
        public SpreadsheetFromDalModelCreator(
            AsyncEnabledViewModel activityViewModel,
            IEnumerable<SpreadsheetColumnDefinition<KeyValueModel>> columnDefinitions) : base(activityViewModel,
            columnDefinitions)
        {
        }
    }

    public class SpreadsheetFromDalModelCreator<TRow> : IDisposable where TRow : NotifyObject
    {
        /// <summary>
        /// Column definitions in display order. Cell i of every row comes from definition i, which
        /// HandleModelPropertyChanged relies on when it indexes row.Columns.
        /// </summary>
        private readonly IList<SpreadsheetColumnDefinition<TRow>> _columnDefinitions;

        /// <summary>
        /// Maps each listened-to model to every row built from it, because the same model instance
        /// can appear in more than one row; it is filled only when UpdateGridWhenPropertyChanges is
        /// true.
        /// </summary>
        private readonly Dictionary<TRow, List<SpreadSheetRow>> _modelsToRows =
            new Dictionary<TRow, List<SpreadSheetRow>>();

        /// <summary>
        /// Selectors whose DeepLevel tracks nesting depth; Cleanup rebuilds this list on every row
        /// build and CreateRow adjusts their DeepLevel.
        /// </summary>
        private List<IDeepLevelAwareTemplateSelector> _deepLevelAwareTemplateSelectors;

        /// <summary>
        /// Accumulates one unsubscribe delegate per attached listener; it starts as a no-op so it
        /// can always be invoked.
        /// </summary>
        private Action _unsubscribeAction = () => { };

        public SpreadsheetFromDalModelCreator(
            AsyncEnabledViewModel activityViewModel,
            IEnumerable<SpreadsheetColumnDefinition<TRow>> columnDefinitions)
        {
            // Copied to a list so the column order is fixed and the source sequence is enumerated
            // only once.
            _columnDefinitions = columnDefinitions.ToList();
        }

        public SpreadSheetModel SpreadSheet { get; private set; }
        /// <summary>
        /// Must be set before rows are built, because listeners are attached only during
        /// CreateSpreadsheetRowsFromListOfKeyValueModels.
        /// </summary>
        public bool UpdateGridWhenPropertyChanges { get; set; }

        /// <summary>
        /// Each row's ClickAction reads this at click time, so it can be assigned after the rows
        /// exist.
        /// </summary>
        public Func<SpreadSheetRow, Task> RowClickAction { get; set; }

        /// <summary>
        /// Runs on each row after its children, columns and expansion are set up, and before the
        /// row's selection is copied to its cells.
        /// </summary>
        public Action<SpreadSheetRow> PostProcessRowFunc { get; set; }

        /// <summary>
        /// When not null, this overrides every column's own EnableNeutralSorting in CreateHeaders2.
        /// </summary>
        public bool? EnableNeutralSorting { get; set; }

        /// <summary>
        /// Cleans up any PropertyChanged handlers that are attached to the model classes of the old spreadsheet rows and dictionaries to track the model classes
        /// </summary>
        private void ClearOldModelPropertyChanges()
        {
            // Runs every accumulated unsubscribe delegate, then resets the chain and the model map
            // so old rows stop receiving updates.
            try
            {
                _unsubscribeAction();
                _unsubscribeAction = () => { };
                _modelsToRows.Clear();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Converts a list of any view models inheriting from key value model into <see cref="SpreadSheetRow"/> Objects.
        /// </summary>
        /// <param name="items">List of view models extending keyvaluemodel</param>
        /// <param name="model">The model to bind to</param>
        /// <returns>List of SpreadsheetRow</returns>
        public List<SpreadSheetRow> CreateSpreadsheetRowsFromListOfKeyValueModels(IEnumerable<TRow> items,
            SpreadSheetModel model = null)
        {
            // Old listeners are detached before the null check, so passing null still stops
            // updates for the previous rows and returns an empty list.
            ClearOldModelPropertyChanges();
            // A null model keeps the current SpreadSheet as the refresh target.
            if (model != null)
            {
                SpreadSheet = model;
            }
            List<SpreadSheetRow> rowsWithNested = new List<SpreadSheetRow>();
            if (items == null)
            {
                return rowsWithNested;
            }

            // Cleanup runs once per build, so DeepLevel starts at 0 for the root models.
            Cleanup();
            try
            {
                // An InvalidOperationException anywhere in this loop ends it, and the rows
                // gathered so far are returned; other exceptions propagate to the caller.
                foreach (TRow keyValueModel in items)
                {
                    SpreadSheetRow rowForModel = CreateRow(keyValueModel);
                    // Pre-order flattening: the root row first, then each child subtree in turn.
                    IEnumerable<SpreadSheetRow> includingNestedRows = GetAllNestedRows(rowForModel);

                    rowsWithNested.AddRange(includingNestedRows);
                    AssemblyNodeViewModel assemblyNode = keyValueModel as AssemblyNodeViewModel;
                    // Assembly nodes flagged IsExpanded are expanded here, after their whole
                    // subtree of rows exists.
                    if (assemblyNode != null && assemblyNode.IsExpanded)
                    {
                        rowForModel.Expand();
                    }

                    // Listeners cover every row in the subtree, not just the root.
                    AddPropertyChangedListeners(includingNestedRows);
                }
            }
            catch (InvalidOperationException)
            {
            }

            return rowsWithNested;
        }

        /// <summary>
        /// Zeroes DeepLevel on selectors that report IsDeepLevelAware and records them for
        /// CreateRow, and calls Reset on resettable selectors; a selector implementing both
        /// interfaces gets both treatments.
        /// </summary>
        private void Cleanup()
        {
            //call RESET on all selectors that implement it.  used for testing if a selector is required on certain levels/conditions etc
            _deepLevelAwareTemplateSelectors = new List<IDeepLevelAwareTemplateSelector>();
            foreach (SpreadsheetColumnDefinition<TRow> spreadsheetColumnDefinition in _columnDefinitions)
            {
                ICellTemplateSelector templateSelector = spreadsheetColumnDefinition.CellTemplateSelector;
                IDeepLevelAwareTemplateSelector deepLevelSelector = templateSelector as IDeepLevelAwareTemplateSelector;
                IResetableTemplateSelector resetableTemplateSelector = templateSelector as IResetableTemplateSelector;
                if (deepLevelSelector != null && deepLevelSelector.IsDeepLevelAware)
                {
                    _deepLevelAwareTemplateSelectors.Add(deepLevelSelector);
                    deepLevelSelector.DeepLevel = 0;
                }
                if (resetableTemplateSelector != null)
                {
                    resetableTemplateSelector.Reset();
                }
            }
        }

        /// <summary>
        /// Adds event listeners for every child model and all of their child models in the rowsWithNested collection if UpdateGridWhenPropertyChanges is true
        /// </summary>
        /// <param name="rowsWithNested">All rows to attach event listeners to</param>
        private void AddPropertyChangedListeners(IEnumerable<SpreadSheetRow> rowsWithNested)
        {
            // With the flag off, nothing is subscribed or mapped, so HandleModelPropertyChanged
            // never runs for these rows.
            if (UpdateGridWhenPropertyChanges)
            {
                foreach (SpreadSheetRow row in rowsWithNested)
                {
                    TRow model = row.Model as TRow;
                    if (model != null)
                    {
                        // The handler is attached with this creator as host, and the returned
                        // delegate is chained onto _unsubscribeAction so
                        // ClearOldModelPropertyChanges can remove it later.
                        _unsubscribeAction += this.SetPropertyChangedHandler(
                            handler => model.PropertyChanged += handler,
                            handler => model.PropertyChanged -= handler,
                            (host, sender, e) => host.HandleModelPropertyChanged(sender, e));
                    }

                    // A model shown in several rows collects all of them, so one change updates
                    // each of those rows.
                    if (!_modelsToRows.ContainsKey(model))
                    {
                        _modelsToRows[model] = new List<SpreadSheetRow>();
                    }

                    _modelsToRows[model].Add(row);
                }
            }
        }

        private void HandleModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Expansion toggles do not regenerate cells.
            if (e.PropertyName == "IsExpanded")
            {
                return;
            }
            try
            {
                TRow model = sender as TRow;
                if (model == null)
                {
                    return;
                }
                // A model with no mapped rows makes this indexer throw, and the catch below logs
                // the exception.
                List<SpreadSheetRow> rows = _modelsToRows[model];
                bool somethingFoundToUpdate = false;
                foreach (SpreadSheetRow row in rows)
                {
                    int index = -1;
                    // The index follows the definition order, matching the cell positions that
                    // CreateColumns produced.
                    foreach (SpreadsheetColumnDefinition<TRow> spreadsheetColumnDefinition in _columnDefinitions)
                    {
                        index++;
                        // Only selectors reporting CanRegenerateOnPropertyChange are rerun;
                        // others, such as ImageCellTemplateSelector, keep the cell they built at
                        // creation.
                        if (spreadsheetColumnDefinition.CellTemplateSelector.CanRegenerateOnPropertyChange)
                        {
                            CellModelBase newCellModel = spreadsheetColumnDefinition.CellTemplateSelector.GetCellFor(row, model,
                                spreadsheetColumnDefinition.GetCellValue(model));
                            // Existing cells are updated in place rather than replaced. A first
                            // cell takes only the new text, and a string cell takes only the new
                            // value. If the old and new cell kinds differ, the old cell is left
                            // untouched.
                            ISpreadSheetCellModel cellThatNeedsUpdating = row.Columns[index];
                            StringCellModel cell = cellThatNeedsUpdating as StringCellModel;
                            FirstCellModel firstCell = cellThatNeedsUpdating as FirstCellModel;
                            if (firstCell != null)
                            {
                                FirstCellModel newFirstCell = newCellModel as FirstCellModel;
                                if (newFirstCell != null)
                                {
                                    // The flag is set when the old and new text differ and stays
                                    // set for later cells, so any changed cell triggers the
                                    // refresh.
                                    somethingFoundToUpdate |= firstCell.Text != newFirstCell.Text;
                                    firstCell.Text = newFirstCell.Text;
                                }
                            }
                            else if (cell != null)
                            {
                                StringCellModel newCell = newCellModel as StringCellModel;
                                if (newCell != null)
                                {
                                    somethingFoundToUpdate |= cell.StringValue != newCell.StringValue;
                                    cell.Value = newCell.Value;
                                }
                            }
                        }
                    }
                }
                // At most one refresh happens per change event, and none when every compared text
                // already matched.
                if (somethingFoundToUpdate && SpreadSheet != null)
                {
                    SpreadSheet.RefreshVisibleRows();
                }
            }
            catch (Exception exception)
            {
                // Any exception during the update is logged rather than rethrown, so it does not
                // escape to the code that raised PropertyChanged.
                Logger.Log.Error("Error handling property change for spreadsheet {0}", exception);
            }
        }


        /// <summary>
        /// Converts a list of any view models inheriting from key value model into a complete <see cref="SpreadSheetModel"/> Object.
        /// </summary>
        /// <param name="items">List of view models extending keyvaluemodel</param>
        public SpreadSheetModel CreateSpreadsheetFromListOfKeyValueModels(IEnumerable<TRow> items)
        {
            SpreadSheetModel spreadSheet = new SpreadSheetModel(new List<SpreadSheetRow>());
            // SpreadSheet is set before the rows are built, so later property-change refreshes
            // target this sheet.
            SpreadSheet = spreadSheet;
            CreateHeaders(spreadSheet);
            CreateHeaders2(spreadSheet);
            spreadSheet.AllRowsIncludingHidden = CreateSpreadsheetRowsFromListOfKeyValueModels(items);

            return spreadSheet;
        }

        public void CreateHeaders2(SpreadSheetModel spreadsheet)
        {
            // Rich headers are built only when at least one column has a header provider, a
            // filter, sorting, collapsing or a header source; otherwise only the plain Headers
            // list exists.
            if (_columnDefinitions.Any(
                    x =>
                        x.CellTemplateSelector is ISpreadSheetHeaderProvider || x.IsFilterable ||
                        x.IsSortable || x.IsCollapsable || x.HeaderSource != null))
            {
                spreadsheet.Headers2.Clear();
                int columnNumber = 0;
                foreach (SpreadsheetColumnDefinition<TRow> colDef in _columnDefinitions)
                {
                    ISpreadSheetHeaderProvider headerProvider =
                        colDef.CellTemplateSelector as ISpreadSheetHeaderProvider;

                    if (headerProvider != null)
                    {
                        spreadsheet.Headers2.Add(headerProvider.GetHeader());
                        // Provider columns are counted too, so each header's column number equals
                        // its definition index. For example, a provider in column 0 makes the next
                        // built header number 1.
                        columnNumber++;
                    }
                    else
                    {
                        var headerModel = new SpreadSheetHeader(
                            spreadsheet,
                            colDef.Header,
                            columnNumber++,
                            colDef.IsFilterable,
                            colDef.FilterDataType)
                        {
                            SortingAvailable = colDef.IsSortable,
                            SortNestedRows = colDef.SortNestedRows,
                            EnableNeutralSorting = this.EnableNeutralSorting ?? colDef.EnableNeutralSorting,
                            CollapseAvailable = colDef.IsCollapsable,
                            Tooltip = colDef.Tooltip
                        };

                        if(colDef.HeaderSource != null)
                        {
                            var propertyChangedDefinition = colDef.HeaderSource;
                            // The title is read once here and then kept in sync by the handler
                            // below; the value Getter returns must be a string or null.
                            headerModel.Title = (string)propertyChangedDefinition.Getter();
                            headerModel.SetPropertyChangedHandler(propertyChangedDefinition.Source,
                                (s, e) =>
                                {
                                    // Only changes to one of the listed property names are
                                    // considered.
                                    if (Array.IndexOf(propertyChangedDefinition.PropertyNames, e.PropertyName) >= 0)
                                    {
                                        string newTitle = null;
                                        // If Getter throws, newTitle stays null and the header
                                        // title is cleared.
                                        try
                                        {
                                            newTitle = (string)propertyChangedDefinition.Getter();
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        // Columns are resized only when the title text actually
                                        // changes.
                                        if (headerModel.Title != newTitle)
                                        {
                                            headerModel.Title = newTitle;
                                            spreadsheet.OnResizeColumns();
                                        }
                                    }
                                }
                            );
                        }

                        spreadsheet.Headers2.Add(headerModel);
                    }
                }

                // Tells the sheet to use Headers2 instead of the plain Headers list.
                spreadsheet.UseHeaders2 = true;
            }
        }

        private void CreateHeaders(SpreadSheetModel spreadsheet)
        {
            // One header string per definition, in column order, with null where Header is unset;
            // this list is always built, while Headers2 is built only conditionally.
            spreadsheet.Headers = _columnDefinitions.Select(x => x.Header).ToList();
        }

        private IEnumerable<SpreadSheetRow> GetAllNestedRows(SpreadSheetRow rowForModel)
        {
            List<SpreadSheetRow> rows = new List<SpreadSheetRow>();
            rows.Add(rowForModel);
            // Example: A with children B and D, where B has child C, yields the rows A, B, C, D.
            foreach (SpreadSheetRow spreadSheetRow in rowForModel.ChildRows)
            {
                rows.AddRange(GetAllNestedRows(spreadSheetRow));
            }
            return rows;
        }

        private SpreadSheetRow CreateRow(TRow keyValueModel)
        {
            SpreadSheetRow row = new SpreadSheetRow();
            var viewModelWithItems = keyValueModel as ToolItemViewModel;
            var assemblyNodeViewModel = keyValueModel as AssemblyNodeViewModel;
            var modelWithChildren = keyValueModel as IModelWithChildren<TRow>;
            var expandableModel = keyValueModel as IExpandableKeyValueModel;
            var folderViewModel = keyValueModel as FolderViewModel;
            var requestResultMessageViewModel = keyValueModel as RequestResultMessageViewModel;
            var shoppingCartNodeViewModel = keyValueModel as ShoppingCartNodeViewModel;
            var jobFeatureViewModel = keyValueModel as MiviNor.Client.Infrastructure.ViewModels.Job.JobFeatureViewModel;

            IEnumerable<TRow> items = null;
            List<SpreadSheetRow> childSpreadSheetRows = new List<SpreadSheetRow>();
            // The child source is chosen from the first type that matches, in this order. A
            // collection that is not assignable to IEnumerable<TRow> casts to null, and the row
            // then gets no children.
            if (viewModelWithItems != null)
            {
                items = viewModelWithItems.Items as IEnumerable<TRow>;
            }
            else if (folderViewModel != null)
            {
                items = folderViewModel.ChildrenModels as IEnumerable<TRow>;
            }
            else if (assemblyNodeViewModel != null)
            {
                items = assemblyNodeViewModel.Items as IEnumerable<TRow>;
            }
            else if (modelWithChildren != null)
            {
                items = modelWithChildren.Children;
            }
            else if (requestResultMessageViewModel != null)
            {
                items = requestResultMessageViewModel.Children as IEnumerable<TRow>;
            }
            else if (shoppingCartNodeViewModel != null)
            {
                items = shoppingCartNodeViewModel.Children as IEnumerable<TRow>;
            }
            else if (jobFeatureViewModel != null)
            {
                items = jobFeatureViewModel.Items as IEnumerable<TRow>;
            }

            row.Model = keyValueModel;
            if (items != null)
            {
                // DeepLevel is raised only around non-empty children. A root at level 0 builds its
                // children at 1 and its grandchildren at 2, and it is back at 0 before its own
                // columns are created.
                bool hasChildren = items.Any();
                if (hasChildren)
                {
                    _deepLevelAwareTemplateSelectors.ForEach(x => x.DeepLevel++);
                }
                foreach (TRow item in items)
                {
                    SpreadSheetRow childRow = CreateRow(item);
                    childRow.IsChild = true;
                    //all start off true and then are toggled
                    childRow.IsVisible = false;
                    //by default all of the child rows of the children are expanded.  in this case they are not visible so set them up for not visible
                    childRow.ChangeChildRowsVisibility(false, changeDropDownState: false);
                    childSpreadSheetRows.Add(childRow);
                }
                // ChildRows is replaced only when a child source was found, even if that source is
                // empty.
                row.ChildRows = childSpreadSheetRows;
                if (hasChildren)
                {
                    _deepLevelAwareTemplateSelectors.ForEach(x => x.DeepLevel--);
                }
            }

            try
            {
                // CreateColumns runs after the children are built, when DeepLevel is back at this
                // row's own level.
                CreateColumns(row, keyValueModel);
            }
            catch (Exception)
            {
                Logger.Log.Error("Error creating row");
                throw;
            }

            // Folder rows get SortGroup 1; all other rows keep the default.
            if (folderViewModel != null || keyValueModel is AssemblyFolderViewModel)
            {
                row.SortGroup = 1;
            }

            // With no RowClickAction, the click returns a completed task. A synchronous exception
            // from RowClickAction is logged and a completed task is returned, while faults inside
            // the returned task pass through to the caller.
            row.ClickAction = x =>
            {
                if (RowClickAction == null)
                {
                    return TaskHelper.CompletedTask;
                }

                try
                {
                    return RowClickAction.Invoke(x);
                }
                catch (Exception ex)
                {
                    Logger.Log.Error("Error clicking on a row! {0}", ex);
                    return TaskHelper.CompletedTask;
                }
            };

            // Shopping cart nodes always start expanded; other expandable models follow their
            // IsExpanded flag.
            if ((expandableModel != null) && expandableModel.IsExpanded || shoppingCartNodeViewModel != null)
            {
                row.Expand();
            }

            PostProcessRowFunc?.Invoke(row);

            // Selection set on the row, for example by PostProcessRowFunc, is copied to all its
            // cells.
            if (row.IsSelected)
            {
                row.Columns.ForEach(x => x.IsSelected = true);
            }
            return row;
        }

        private void CreateColumns(SpreadSheetRow row, TRow keyValueModel)
        {
            // Exactly one cell is added per definition, even on failure, so cell indices stay
            // aligned with the definitions.
            foreach (SpreadsheetColumnDefinition<TRow> spreadsheetColumnDefinition in _columnDefinitions)
            {
                try
                {
                    object value = null;
                    // A failing value getter is logged, and the selector still runs with a null
                    // value.
                    try
                    {
                        value = spreadsheetColumnDefinition.GetCellValue(keyValueModel);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log.Error(
                            $"Error getting cell value {keyValueModel}, ex: {ex}");
                    }
                    CellModelBase cellModel =
                        spreadsheetColumnDefinition.CellTemplateSelector.GetCellFor(row, keyValueModel, value);

                    row.Columns.Add(cellModel);
                }
                catch (Exception)
                {
                    // A failing selector yields an empty text cell in that column.
                    var cell = new StringCellModel("");
                    row.Columns.Add(cell);
                }
            }
        }

        public void Dispose()
        {
            // Detaches every model listener from the last build and clears the model map.
            ClearOldModelPropertyChanges();
        }
    }
}
