/*
 * Models a spreadsheet whose rows form a tree but are kept in one flat list, which the reordering
 * and root-lookup code treat as depth-first order (each parent followed by all its descendants).
 * The views read a visible subset built from each row's IsVisible flag. Assigning the full row
 * list does several things: it rewires row expand/collapse events, resets header sorting and
 * filters, pads the headers to the column count and links children to their parents, then rebuilds
 * the visible rows. Filtering narrows the rows header by header and marks the rows that are left
 * out. Each root row then post-processes its subtree so that folders with matching descendants
 * stay shown. Rows raise ExpandCollapseStateChanged, and the model answers by rebuilding the
 * visible rows unless that is suppressed during filter post-processing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MiviNor.MobilePresenters.Components.Spreadsheet;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using MiviNor.MobilePresenters.Models;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    /// <summary>
    /// Carries an index into VisibleRows, not into AllRowsIncludingHidden, as produced by
    /// ScrollToSelected.
    /// </summary>
    public class ScrollToRowEventArgs : EventArgs
    {
        public int RowIndex { get; set; }
        public ScrollToRowEventArgs(int rowIndex)
        {
            this.RowIndex = rowIndex;
        }
    }

    public class SpreadSheetModel : NotifyPropertyChangedBase, IDisposable
    {
        /// <summary>
        /// When true, FilterRowsByHeaders keeps a rejected child whose parent still passes, and
        /// filter post-processing expands found folders and unfilters their children instead of
        /// collapsing them.
        /// </summary>
        public bool AlwaysShowChildrenWhenFiltering { get; set; }

        public bool UseHeaders2 { get; set; }

        public event EventHandler<ScrollToRowEventArgs> ScrollToRow;

        /// <summary>
        /// Raises ScrollToRow with the given visible-row index; does nothing when there are no
        /// subscribers.
        /// </summary>
        public virtual void OnScrollToRow(int e)
        {
            if (ScrollToRow != null)
            {
                ScrollToRow(this, new ScrollToRowEventArgs(e));
            }
        }


        public event EventHandler ResizeColumns;

        internal virtual void OnResizeColumns()
        {
            if (ResizeColumns != null)
            {
                ResizeColumns(this, EventArgs.Empty);
            }
        }

        public Action DoubleTapAction { get; set; }

        /// <summary>
        /// Runs DoubleTapAction if one is set; otherwise the tap is ignored.
        /// </summary>
        public void DoubleTap()
        {
            if (this.DoubleTapAction != null)
            {
                this.DoubleTapAction();
            }
        }

        /// <summary>
        /// Counts the plain string Headers, not Headers2 and not the cells of any row, so it can
        /// differ from the number of columns actually shown.
        /// </summary>
        public int ColumnsNumber
        {
            get
            {
                return this.Headers.Count;
            }
        }

        /// <summary>
        /// Counts only rows currently visible, so collapsed or filtered-out rows are excluded.
        /// </summary>
        public int RowsNumber
        {
            get
            {
                return this.VisibleRows.Count;
            }
        }

        private IList<string> _headers;

        public IList<string> Headers
        {
            get
            {
                return this._headers;
            }
            internal set
            {
                this._headers = value;
                this.OnPropertyChanged("Headers");
            }
        }

        private IList<SpreadSheetHeaderBase> _headers2;

        /// <summary>
        /// Must not be null when rows are assigned, because the AllRowsIncludingHidden setter
        /// iterates and pads it, and RefreshVisibleRows and filtering read it too.
        /// </summary>
        public IList<SpreadSheetHeaderBase> Headers2
        {
            get
            {
                return this._headers2;
            }
            set
            {
                this._headers2 = value;
                this.OnPropertyChanged("Headers2");
            }
        }

        /// <summary>
        /// Set while FilterRows post-processes root rows, so that each Expand or Collapse raised
        /// there does not rebuild VisibleRows; FilterRows rebuilds once at the end instead.
        /// </summary>
        private bool _suppressExpandCollapseRefreshingVisibleRows = false;

        private List<SpreadSheetRow> _visibleRows;
        /// <summary>
        /// Holds every row, root and child, whether visible or not.
        /// </summary>
        private List<SpreadSheetRow> _allRowsIncludingHidden;

        public List<SpreadSheetRow> AllRowsIncludingHidden
        {
            get
            {
                return this._allRowsIncludingHidden;
            }
            internal set
            {

                // Declared as null first so that the lambda can call itself recursively.
                Action<SpreadSheetRow, IEnumerable<SpreadSheetRow>> fillChildToParentRelationshipsRecursive = null;
                fillChildToParentRelationshipsRecursive = (parent, rows) =>
                {
                    foreach (var row in rows)
                    {
                        row.ParentRow = parent; // must be done before adding because adding calls OnPropertyChanged
                        fillChildToParentRelationshipsRecursive(row, row.ChildRows);
                    }
                };

                // In sort mode the new list must be a reordering of the same rows, so only the
                // count is checked and the existing event subscriptions, headers and initial order
                // are left untouched.
                if (this._settingAllRowsSorted)
                {
                    if (value.Count != this._allRowsIncludingHidden.Count)
                    {
                        throw new System.InvalidProgramException("Sorting resulted in different number of rows!");
                    }
                }
                else
                {
                    if (this._allRowsIncludingHidden != null)
                    {
                        // Unsubscribes from the outgoing rows so that their expand/collapse
                        // changes no longer rebuild this model's visible rows.
                        foreach (var row in this._allRowsIncludingHidden)
                        {
                            row.ExpandCollapseStateChanged -= this.SpreadSheetRowOnExpandCollapseStateChanged;
                        }
                    }
                }

                this._allRowsIncludingHidden = value;

                if (!this._settingAllRowsSorted)
                {
                    // Records the list as given on every non-sort assignment, including the ones
                    // made by the move methods; SetAllRowsSorted leaves this reference unchanged.
                    this.AllRowsInitialOrder = this.AllRowsIncludingHidden;

                    if (this._allRowsIncludingHidden != null)
                    {
                        foreach (var row in this._allRowsIncludingHidden)
                        {
                            row.ExpandCollapseStateChanged += this.SpreadSheetRowOnExpandCollapseStateChanged;
                        }
                    }

                    // A fresh row set invalidates any previous sort direction and filter, so every
                    // concrete header is reset.
                    foreach (var header2 in this.Headers2)
                    {
                        if (header2 is SpreadSheetHeader)
                        {
                            var header = (SpreadSheetHeader)header2;
                            header.ResetSortingState();
                            header.ResetFilter();
                        }
                    }

                    // Pads Headers2 with unnamed headers up to the first row's column count. For
                    // example, 5 columns and 3 headers adds headers indexed 3 and 4; extra headers
                    // are never removed.
                    if (this._allRowsIncludingHidden.Count > 0)
                    {
                        int columnsCount = this._allRowsIncludingHidden[0].Columns.Count;
                        while (this.Headers2.Count < columnsCount)
                        {
                            this.Headers2.Add(new SpreadSheetHeader(this, "", this.Headers2.Count));
                        }
                    }

                    // Starts from rows not marked IsChild with a null parent, so root rows get
                    // ParentRow null and every row reachable through ChildRows gets its direct
                    // parent.
                    fillChildToParentRelationshipsRecursive(null, this.AllRowsIncludingHidden.Where(x => !x.IsChild));

                    this.OnPropertyChanged("Headers2");
                }

                this.OnPropertyChanged("AllRowsIncludingHidden");
                this.RefreshVisibleRows();
            }
        }

        /// <summary>
        /// Keeps VisibleRows in step with row expand/collapse, except while filter post-processing
        /// has suppression turned on.
        /// </summary>
        private void SpreadSheetRowOnExpandCollapseStateChanged(object sender, EventArgs eventArgs)
        {
            if (this._suppressExpandCollapseRefreshingVisibleRows)
            {
                return;
            }
            this.RefreshVisibleRows();
        }

        /// <summary>
        /// Starts as an empty list, then is replaced by the constructor's first row assignment.
        /// </summary>
        internal List<SpreadSheetRow> AllRowsInitialOrder { get; private set; } = new List<SpreadSheetRow>();

        /// <summary>
        /// Headers and Headers2 are created before the rows are assigned, because the row setter
        /// iterates Headers2; null rows become an empty list.
        /// </summary>
        public SpreadSheetModel(List<SpreadSheetRow> rows)
        {
            this.Headers = new List<string>();
            this.Headers2 = new List<SpreadSheetHeaderBase>();
            this.AllRowsIncludingHidden = rows ?? new List<SpreadSheetRow>();
        }

        /// <summary>
        /// Looks for the first selected row among visible rows only; if it is hidden or none is
        /// selected, no event is raised.
        /// </summary>
        public void ScrollToSelected()
        {
            var indexOfSelectedRow = this.VisibleRows.FindIndex(x => x.IsSelected);
            if (indexOfSelectedRow > -1)
            {
                this.OnScrollToRow(indexOfSelectedRow);
            }
        }

        /// <summary>
        /// Resets every row to unfiltered, makes roots visible and restores child visibility from
        /// each root's drop-down state. Only then does it apply the active header filters, so a
        /// previous filter never lingers.
        /// </summary>
        internal void FilterRows()
        {
            foreach (var row in this.AllRowsIncludingHidden)
            {
                row.IsFiltered = false;
                if (!row.IsChild)
                {
                    row.IsVisible = true;
                    row.SynchronizeChildRowsVisibilityToDropDownState();
                }
            }

            if (this.Headers2.OfType<SpreadSheetHeader>().Any(h => h.HeaderFilterState == HeaderFilterState.Active)) // otherwise nothing is to be filtered
            {
                // The set contains the rows that survive all headers, plus parents and children
                // that FilterRowsByHeaders restores for the hierarchy.
                var filteredRows = this.FilterRowsByHeaders(this.Headers2);

                foreach (var row in this.AllRowsIncludingHidden)
                {
                    // A row is marked filtered exactly when it is absent from the surviving set.
                    row.IsFiltered = !filteredRows.Contains(row);
                }

                try
                {
                    this._suppressExpandCollapseRefreshingVisibleRows = true;
                    foreach (var row in this.AllRowsIncludingHidden.Where(r => !r.IsChild)) // only root rows
                    {
                        // PostProcessFilterStatus recurses into ChildRows, so calling it on root
                        // rows covers the whole tree.
                        row.PostProcessFilterStatus(this.AlwaysShowChildrenWhenFiltering);
                    }
                }
                finally
                {
                    this._suppressExpandCollapseRefreshingVisibleRows = false;
                }
            }

            this.RefreshVisibleRows();
        }

        /// <summary>
        /// Applies the headers one after another, each seeing only the rows earlier headers kept,
        /// and removes what each header rejects. After each header, rejected children of still-kept
        /// parents can be restored, and rejected rows with a kept direct child are restored as
        /// folders. For example, if a header rejects folder F but keeps its child C, then F is
        /// re-added and remembered in foldersWithFilteredDescendants.
        /// </summary>
        private HashSet<SpreadSheetRow> FilterRowsByHeaders(IList<SpreadSheetHeaderBase> headers)
        {
            var remainingRows = new HashSet<SpreadSheetRow>(this.AllRowsIncludingHidden);
            var foldersWithFilteredDescendants = new HashSet<SpreadSheetRow>();
            foreach (var header in headers.OfType<SpreadSheetHeader>())
            {
                var filteredRows = header.ReturnFilteredRows(remainingRows);
                foreach (var filteredRow in filteredRows)
                {
                    remainingRows.Remove(filteredRow);
                }

                if (filteredRows.Count > 0 && this.AlwaysShowChildrenWhenFiltering)
                {
                    // Iterates over a copy because the loop removes entries from filteredRows.
                    foreach (var filteredRow in filteredRows.ToList())
                    {
                        var parent = filteredRow.ParentRow;
                        // A child comes back only if its parent is still kept on its own merits. A
                        // parent kept only because some descendant matched does not pull back its
                        // other rejected children. If the parent was rejected by this same header,
                        // the child stays out.
                        if (parent != null && remainingRows.Contains(parent) && !foldersWithFilteredDescendants.Contains(parent))
                        {
                            remainingRows.Add(filteredRow);
                            filteredRows.Remove(filteredRow);
                        }
                    }
                }

                if (filteredRows.Count > 0)
                {
                    foreach (var filteredRow in filteredRows)
                    {
                        // Checks direct children only. A rejected row reappears as a folder if at
                        // least one direct child is still among the remaining rows.
                        if (filteredRow.ChildRows.Any(childRow => remainingRows.Contains(childRow)))
                        {
                            remainingRows.Add(filteredRow);
                            foldersWithFilteredDescendants.Add(filteredRow);
                        }
                    }
                }
            }

            return remainingRows;
        }

        /// <summary>
        /// Returns the rows that survive every header except the given one. With
        /// AlwaysShowChildrenWhenFiltering, every descendant of a surviving row is added as well.
        /// </summary>
        internal IEnumerable<SpreadSheetRow> FilterRowsExceptForCurrentHeader(SpreadSheetHeader header)
        {
            var headersExcept = this.Headers2.ToList();
            headersExcept.Remove(header);
            var rows = this.FilterRowsByHeaders(headersExcept);

            void IncludeFilteredChildren(IEnumerable<SpreadSheetRow> childRows)
            {
                foreach (var child in childRows)
                {
                    if (!rows.Contains(child))
                    {
                        rows.Add(child);
                    }

                    IncludeFilteredChildren(child.ChildRows);
                }
            }

            if (this.AlwaysShowChildrenWhenFiltering)
            {
                // Walks a copy because IncludeFilteredChildren adds to rows while descending.
                IncludeFilteredChildren(rows.ToList());
            }

            return rows;
        }

        /// <summary>
        /// Rebuilds VisibleRows in flat-list order from each row's IsVisible flag. Only the first
        /// header with CollapseAvailable refreshes its collapse state before listeners are
        /// notified.
        /// </summary>
        public void RefreshVisibleRows()
        {
            this._visibleRows = this.AllRowsIncludingHidden.Where(x => x.IsVisible).ToList();
            this.Headers2.OfType<SpreadSheetHeader>().FirstOrDefault(x => x.CollapseAvailable)?.RefreshCollapseState();
            this.OnPropertyChanged("VisibleRows");
        }

        public List<SpreadSheetRow> VisibleRows
        {
            get { return this._visibleRows; }
        }

        /// <summary>
        /// Builds the root list by jumping over each root's descendant count, swaps the active root
        /// with its neighbour and flattens again, so a whole subtree moves together. For example,
        /// the flat list [A, A1, A2, B, B1, C] yields roots [A, B, C]; moving B up gives [B, B1, A,
        /// A1, A2, C]. The reassignment goes through the non-sort setter, so header sorting and
        /// filters are reset and the result becomes the new initial order.
        /// </summary>
        public void MoveRowUpOrDown(SpreadSheetRow activeRow, bool up)
        {
            // zkonvertovat AllRowsIncludingHidden na RootRowsOnly
            List<SpreadSheetRow> rootRowsOnly = new List<SpreadSheetRow>();
            int i = 0;
            while (i < this.AllRowsIncludingHidden.Count)
            {
                rootRowsOnly.Add(this.AllRowsIncludingHidden[i]);
                var childrenCount = this.GetChildrenCountRecursive(this.AllRowsIncludingHidden[i]);
                i += childrenCount + 1;
            }

            for (int i2 = 0; i2 < rootRowsOnly.Count; i2++)
            {
                if (rootRowsOnly[i2] != activeRow)
                {
                    continue;
                }

                int newIndex = up ? i2 - 1 : i2 + 1;
                // Moving the first root up or the last root down leaves the order unchanged, but
                // the list is still rebuilt and reassigned.
                if (newIndex < 0 || newIndex >= rootRowsOnly.Count)
                {
                    break;
                }

                rootRowsOnly.Remove(activeRow);
                rootRowsOnly.Insert(newIndex, activeRow);

                break;
            }

            // zkonvertovat RootRowsOnly na AllRowsIncludingHidden
            this.AllRowsIncludingHidden = this.ExpandRowsFromHierarchy(rootRowsOnly);
            this.RefreshVisibleRows();
        }

        /// <summary>
        /// Same root-list rebuild as MoveRowUpOrDown, but by any offset. Because insertion happens
        /// after removal, the row ends at index i2 + positionDiff. For example, roots [A, B, C, D]
        /// with A moved by +2 become [B, C, A, D].
        /// </summary>
        public void MoveRootRowUpOrDown2(SpreadSheetRow activeRow, int positionDiff)
        {
            // zkonvertovat AllRowsIncludingHidden na RootRowsOnly
            List<SpreadSheetRow> rootRowsOnly = new List<SpreadSheetRow>();
            int i = 0;
            while (i < this.AllRowsIncludingHidden.Count)
            {
                rootRowsOnly.Add(this.AllRowsIncludingHidden[i]);
                var childrenCount = this.GetChildrenCountRecursive(this.AllRowsIncludingHidden[i]);
                i += childrenCount + 1;
            }

            for (int i2 = 0; i2 < rootRowsOnly.Count; i2++)
            {
                if (rootRowsOnly[i2] != activeRow)
                {
                    continue;
                }

                int newIndex = i2 + positionDiff;
                // An offset that would land outside the root list leaves the order unchanged,
                // without clamping.
                if (newIndex < 0 || newIndex >= rootRowsOnly.Count)
                {
                    break;
                }

                rootRowsOnly.Remove(activeRow);
                rootRowsOnly.Insert(newIndex, activeRow);

                break;
            }

            // zkonvertovat RootRowsOnly na AllRowsIncludingHidden
            this.AllRowsIncludingHidden = this.ExpandRowsFromHierarchy(rootRowsOnly);
            this.RefreshVisibleRows();
        }

        /// <summary>
        /// Counts all descendants, not just direct children. For example, A with children A1 (which
        /// has A1a) and A2 gives 2 + 1 + 0 = 3.
        /// </summary>
        private int GetChildrenCountRecursive(SpreadSheetRow spreadSheetRow)
        {
            if (spreadSheetRow.ChildRows == null)
            {
                return 0;
            }

            int count = spreadSheetRow.ChildRows.Count;
            foreach (var childRow in spreadSheetRow.ChildRows)
            {
                count += this.GetChildrenCountRecursive(childRow);
            }

            return count;
        }

        /// <summary>
        /// Flattens roots in pre-order, each row followed by its subtree, which is the layout the
        /// root-skipping loops rely on.
        /// </summary>
        private List<SpreadSheetRow> ExpandRowsFromHierarchy(List<SpreadSheetRow> rootRows)
        {
            var result = new List<SpreadSheetRow>();

            this.AddRowsRecursive(result, rootRows);

            return result;
        }

        private void AddRowsRecursive(List<SpreadSheetRow> result, List<SpreadSheetRow> childRows)
        {
            foreach (var childRow in childRows)
            {
                result.Add(childRow);
                if (childRow.ChildRows != null)
                {
                    this.AddRowsRecursive(result, childRow.ChildRows);
                }
            }
        }

        /// <summary>
        /// Walks root positions by skipping each subtree until the index passes the row. For
        /// example, in [A, A1, A2, B, B1], B1 at index 4 visits A (then index 2), then B (then
        /// index 4), and returns B. A row not in the list gives -1, the loop never runs and null is
        /// returned.
        /// </summary>
        public SpreadSheetRow FindRootRowForChild(SpreadSheetRow row)
        {
            var indexOfSelectedRow = this.AllRowsIncludingHidden.IndexOf(row);
            if (indexOfSelectedRow == 0)
            {
                return row;
            }

            int rowIndex = -1;
            SpreadSheetRow parent = null;
            while (rowIndex < indexOfSelectedRow)
            {
                rowIndex++;
                parent = this.AllRowsIncludingHidden[rowIndex];
                rowIndex += this.GetChildrenCountRecursive(parent);
            }

            return parent;
        }

        /// <summary>
        /// Disposes only cells that implement IDisposable; row event subscriptions and the row
        /// lists themselves are left as they are.
        /// </summary>
        public void Dispose()
        {
            foreach (var row in this.AllRowsIncludingHidden)
            {
                foreach (var column in row.Columns)
                {
                    if (column is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// True only for the duration of SetAllRowsSorted; it switches the row setter into sort
        /// mode.
        /// </summary>
        bool _settingAllRowsSorted;

        /// <summary>
        /// The finally block clears sort mode even when the count check throws, so later
        /// assignments take the normal path again.
        /// </summary>
        public void SetAllRowsSorted(List<SpreadSheetRow> allRowsSorted)
        {
            this._settingAllRowsSorted = true;
            try
            {
                this.AllRowsIncludingHidden = allRowsSorted;
            }
            finally
            {
                this._settingAllRowsSorted = false;
            }
        }
    }

    /// <summary>
    /// Exposes the untyped base Model as T. The getter casts, so a Model of another type throws
    /// InvalidCastException when read.
    /// </summary>
    public class SpreadSheetRow<T> : SpreadSheetRow
    {
        public new T Model
        {
            get { return (T)base.Model; }
            set { base.Model = value; }
        }

        public SpreadSheetRow(T model)
        {
            this.Model = model;
            base.Model = model;
        }
    }

    /// <summary>
    /// Provides a row of a row based spreadsheet
    /// </summary>
    public class SpreadSheetRow : NotifyPropertyChangedBase
    {
        public object Model { get; set; }

        /// <summary>
        /// Gets Model as specific type
        /// </summary>
        public T ModelAs<T>()
        {
            return (T)this.Model; // Model is as object because of limitations on Xamarin Forms Binding
        }

        /// <summary>
        /// Provides a list of columns contained in this row
        /// </summary>
        public List<ISpreadSheetCellModel> Columns { get; internal set; }

        private bool _isSelected;

        /// <summary>
        /// Indicates whether or not this row is in a selected state
        /// </summary>
        public virtual bool IsSelected
        {
            get
            {
                return this._isSelected;
            }
            internal set
            {
                if (this._isSelected == value)
                {
                    return;
                }

                this._isSelected = value;


                this.Columns.ForEach(x => x.IsSelected = value);

                this.OnPropertyChanged("IsSelected");

            }
        }

        public event EventHandler ExpandCollapseStateChanged;

        protected virtual void OnExpandCollapseStateChanged()
        {
            if (this.ExpandCollapseStateChanged != null)
            {
                this.ExpandCollapseStateChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A row without ClickAction but with children toggles expand/collapse. A row with
        /// ClickAction always runs it and never toggles; a row with neither completes immediately.
        /// </summary>
        public Task Click()
        {
            if (this.ClickAction == null && this.ChildRows.Any()) // use expanding/collapsing of child rows
            {
                this.ChangeExpandCollapseState();
                return Helpers.TaskHelper.CompletedTask;
            }

            if (this.ClickAction == null)
            {
                return Helpers.TaskHelper.CompletedTask;
            }
            else
            {
                return this.ClickAction(this);
            }
        }

        /// <summary>
        /// Reads the state from the first non-checkable FirstCellModel and reports Hidden when the
        /// row has no such cell.
        /// </summary>
        public DropDownState DropDownState => this.GetFirstCell()?.DropDownState ?? DropDownState.Hidden;

        /// <summary>
        /// Rows without children neither toggle nor raise the event.
        /// </summary>
        public void ChangeExpandCollapseState()
        {
            if (!this.ChildRows.Any())
            {
                return;
            }

            this.ChangeExpandCollapseStateForChildRows();
            this.OnExpandCollapseStateChanged();
        }

        /// <summary>
        /// Hides the whole subtree and leaves drop-down states alone, so re-showing can restore
        /// nested expansion.
        /// </summary>
        internal void HideRowsRecursively()
        {
            this.IsVisible = false;
            if (this.ChildRows != null)
            {
                foreach (var row in this.ChildRows)
                {
                    row.HideRowsRecursively();
                }
            }
        }

        /// <summary>
        /// Needs a FirstCellModel cell; an Expanded state hides the children, and any other state
        /// shows them.
        /// </summary>
        private void ChangeExpandCollapseStateForChildRows()
        {
            var expanded = this.GetFirstCell().DropDownState == DropDownState.Expanded;
            this.ChangeChildRowsVisibility(visible: !expanded);
        }

        /// <summary>
        /// Return first cell of row except for <see cref="CheckableCellModel"/> and its variants
        /// </summary>
        private FirstCellModel GetFirstCell()
        {
            return this.Columns.OfType<FirstCellModel>().FirstOrDefault(x => !(x is CheckableCellModel));
        }

        /// <summary>
        /// Affects only unfiltered children. Hiding cascades to all descendants, while showing
        /// re-opens grandchildren only under children whose own cell is Expanded, so nested folders
        /// keep their state. Recursive calls pass changeDropDownState false so that only the row
        /// acted on changes its arrow.
        /// </summary>
        internal void ChangeChildRowsVisibility(bool visible, bool changeDropDownState = true)
        {
            if (changeDropDownState)
            {
                var firstCell = this.GetFirstCell();
                if (firstCell != null)
                {
                    if (this.ChildRows.Count(row => !row.IsFiltered) > 0) // toggle button present
                    {
                        // If every child is filtered out, the drop-down state is left as it was.
                        firstCell.DropDownState = visible ? DropDownState.Expanded : DropDownState.Collapsed;

                        // Mirrors the new expansion into the model when it implements
                        // IExpandableKeyValueModel.
                        if (this.Model is Client.Infrastructure.Data.IExpandableKeyValueModel expandable)
                        {
                            expandable.IsExpanded = visible;
                        }
                    }
                }
            }


            // Filtered children are neither shown nor hidden here; filter post-processing handles
            // them.
            foreach (var childRow in this.ChildRows.Where(row => !row.IsFiltered))
            {
                childRow.IsVisible = visible;
                if (!visible)
                {
                    childRow.ChangeChildRowsVisibility(false, false);
                }
                else if (childRow.ChildRows.Any())
                {
                    var firstCell = childRow.GetFirstCell();
                    if (firstCell != null && firstCell.DropDownState == DropDownState.Expanded)
                    {
                        if (childRow.ChildRows.Count(row => !row.IsFiltered) > 0)
                        {
                            childRow.ChangeChildRowsVisibility(visible: true, changeDropDownState: false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the action which will be performed when the row is clicked
        /// </summary>
        public Func<SpreadSheetRow, Task> ClickAction { get; set; }

        /// <summary>
        /// If true, this row will be hidden me default (until an expanding row is clicked)
        /// </summary>
        public virtual bool IsChild { get; internal set; }

        private bool _isVisible;

        /// <summary>
        /// If true, this row will be shown. Important when rows are "hidden" (=grouped, these rows will not be visible)
        /// </summary>
        public virtual bool IsVisible
        {
            get
            {
                return this._isVisible;
            }
            // Raises a change notification only when the value differs.
            set
            {
                if (this._isVisible == value)
                {
                    return;
                }

                this._isVisible = value;

                this.OnPropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Indicates whether SpreadSheetTable has been filtered out. 
        /// </summary>
        public virtual bool IsFiltered { get; set; }

        /// <summary>
        /// Will be used for the ordering of rows: the default order is this row's group - parent' group...
        /// </summary>
        public int SortGroup { get; set; }
        public long ParentId { get; internal set; }
        public long ItemId { get; internal set; }

        public RowType RowType { get; set; }

        public List<SpreadSheetRow> ChildRows { get; internal set; }

        private static int _stableIdCounter;
        /// <summary>
        /// Each new row atomically increments a shared counter and shifts it left 16 bits. For
        /// example, the third row created gets 3 &lt;&lt; 16 = 196608, so the low 16 bits are
        /// always zero.
        /// </summary>
        public long StableId { get; } = (long)Interlocked.Increment(ref _stableIdCounter) << 16;
        public SpreadSheetRow ParentRow { get; internal set; }

        /// <summary>
        /// Looks at direct children only, not deeper descendants.
        /// </summary>
        public bool HasVisibleChildRows
        {
            get
            {
                if (this.ChildRows != null)
                {
                    return this.ChildRows.Any(row => row.IsVisible);
                }

                return false;
            }
        }

        /// <summary>
        /// Rows start visible, with empty child and cell lists.
        /// </summary>
        public SpreadSheetRow()
        {
            this._isVisible = true;
            this.ChildRows = new List<SpreadSheetRow>();
            this.Columns = new List<ISpreadSheetCellModel>();
        }

        /// <summary>
        /// Call this after changing parent row's drop down state to change visibility of children correctly
        /// </summary>
        public void SynchronizeChildRowsVisibilityToDropDownState()
        {
            // Only ever makes rows visible, never hides them. A hidden row stops the walk, and
            // children are shown only under a row whose first cell is Expanded, which must then
            // exist.
            if (!this.IsVisible)
            {
                return;
            }

            if (this.ChildRows != null && this.ChildRows.Any() && this.GetFirstCell().DropDownState == DropDownState.Expanded)
            {
                foreach (var child in this.ChildRows)
                {
                    child.IsVisible = true;
                    child.SynchronizeChildRowsVisibilityToDropDownState();
                }
            }
        }

        /// <summary>
        /// Clears IsFiltered across every descendant without changing anyone's visibility.
        /// </summary>
        private void UnfilterChildren()
        {
            foreach (var child in this.ChildRows)
            {
                child.IsFiltered = false;
                if (child.ChildRows?.Count > 0)
                {
                    child.UnfilterChildren();
                }
            }
        }

        /// <summary>
        /// Works bottom-up, children first, so a match deep in a subtree un-filters every ancestor
        /// on the way back. For example, a filtered root R with a matching child C gets C returning
        /// true, and then R is unfiltered, shown and marked or made expanded.
        /// </summary>
        public bool PostProcessFilterStatus(bool doNotCollapseFoundFolders) // returns false when row should be filtered
        {
            bool anyChildFound = false;
            if (this.ChildRows?.Count > 0)
            {
                foreach (var childRow in this.ChildRows)
                {
                    anyChildFound |= childRow.PostProcessFilterStatus(doNotCollapseFoundFolders);
                }
            }

            if (anyChildFound)
            {
                // without checking this.DropDownButtonState since some child of some sub-row may has been found
                // but nevertheless mark this row as "filter-relevant" so it will not be removed from visible rows
                this.IsFiltered = false;
                this.IsVisible = true; // should never hide when child is found
                // Found folders are fully opened with all descendants unfiltered. Otherwise only
                // the arrow is set to Expanded, and the children keep the visibility their own
                // post-processing gave them.
                if (doNotCollapseFoundFolders)
                {
                    this.UnfilterChildren();
                    this.Expand();
                }
                else
                {
                    this.SetDropDownButtonStateWithoutTouchingChildren(DropDownState.Expanded);
                }
            }
            else if (this.IsFiltered)
            {
                // A filtered row with no matching descendant disappears together with its whole
                // subtree.
                this.HideRowsRecursively();
            }
            else
            {
                this.IsVisible = true; // this row is being hidden inside method HideRowsRecursively if it is not found

                // A matching row clears the filter on all descendants. It then either restores
                // visibility from the drop-down states or collapses, depending on
                // doNotCollapseFoundFolders.
                this.UnfilterChildren();
                if (doNotCollapseFoundFolders)
                {
                    this.SynchronizeChildRowsVisibilityToDropDownState();
                }
                else
                {
                    this.Collapse();
                }
            }


            return !this.IsFiltered;
        }

        /// <summary>
        /// Sets the ChildRow state, which changes only the cell's state and not the visibility of
        /// any row.
        /// </summary>
        public void HideDropDownButton()
        {
            this.SetDropDownButtonStateWithoutTouchingChildren(DropDownState.ChildRow);
        }

        public void SetDropDownButtonStateWithoutTouchingChildren(DropDownState state)
        {
            var firstCell = this.GetFirstCell();
            if (firstCell != null)
            {
                firstCell.DropDownState = state;
            }
        }

        /// <summary>
        /// Shows unfiltered children and raises ExpandCollapseStateChanged, which the owning model
        /// answers by rebuilding its visible rows unless suppressed.
        /// </summary>
        public void Expand()
        {
            this.ChangeChildRowsVisibility(visible: true);
            this.OnExpandCollapseStateChanged();
        }

        /// <summary>
        /// Hides unfiltered descendants and raises ExpandCollapseStateChanged, which triggers the
        /// same visible-row rebuild in the model.
        /// </summary>
        public void Collapse()
        {
            this.ChangeChildRowsVisibility(visible: false);
            this.OnExpandCollapseStateChanged();
        }
    }
}
