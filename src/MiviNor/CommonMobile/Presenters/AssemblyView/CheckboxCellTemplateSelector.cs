/*
 * Keeps checkbox selection for spreadsheet rows in step across four places: the caller's
 * ObservableCollection of selected T models, each row's IsSelected flag, each checkbox's IsChecked
 * and an optional select-all header. GetCellFor and the AddRow methods register each row either as
 * checkable (in _checkboxes and _selectableRows) or as a row without a checkbox. Checkbox toggles,
 * header toggles, row clicks and SelectSingleNode all funnel into SelectedStateChangedInternal,
 * SelectAll or DeselectAll. OnCheckableStateChanged then passes the first selected model to the
 * setter and raises CheckableStateChanged. _doNotHandleSelectedStateChanged blocks the feedback
 * that arises when this class writes IsChecked itself, and _muteCheckableStateChanged lets
 * composite operations hold the event until their end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
	public class CheckboxCellTemplateSelector<T> : ICellTemplateSelector, IDisposable, ISpreadSheetHeaderProvider,
		IResetableTemplateSelector
		where T : NotifyObject
	{
		/// <summary>
		/// Owned by the caller and changed in place; the constructor rejects null.
		/// </summary>
		private readonly ObservableCollection<T> _selectedItems;
		/// <summary>
		/// Receives the first selected model, or null when nothing is selected; cleared by Dispose.
		/// </summary>
		private Action<NotifyObject> _selectedItemSetter;
		/// <summary>
		/// Models that are registered as selectable. Their count against _selectedItems decides
		/// IsEverythingSelected, and VerifyThatAllSelectedItemsExistInTable prunes selected items
		/// against this list.
		/// </summary>
		private List<T> _selectableRows = new List<T>();
		private readonly List<SpreadSheetRow> _allRowsWithoutCheckboxes = new List<SpreadSheetRow>();
		/// <summary>
		/// Filled only by SelectAll or by row clicks while AllowSelectionForNonCheckboxedItems is
		/// true.
		/// </summary>
		private readonly List<SpreadSheetRow> _selectedRowsWithoutCheckboxes = new List<SpreadSheetRow>();
		/// <summary>
		/// Maps each selectable model to its row and checkbox. The checkbox is null for entries
		/// added through AddRowIfNotExists.
		/// </summary>
		private Dictionary<T, RowWithCheckbox> _checkboxes =
			new Dictionary<T, RowWithCheckbox>();

		private bool _doNotHandleSelectedStateChanged;
		private CheckableSpreadSheetHeader _checkableHeader;
		private bool _muteCheckableStateChanged;

		public CheckableCellSelectorType SelectorType { get; set; }

		/// <summary>
		/// Whether to only allow selection for items with checkboxes or allow selection for all items
		/// </summary>
		public bool AllowSelectionForNonCheckboxedItems { get; set; }

        public bool CanRegenerateOnPropertyChange => false;

        public CheckboxCellTemplateSelector(ObservableCollection<T> selectedItems,
			Action<NotifyObject> selectedItemSetter)
		{
			if (selectedItems == null)
			{
				throw new InvalidOperationException("selectedItems could not be null");
			}
			_selectedItems = selectedItems;
			_selectedItemSetter = selectedItemSetter;

			SelectorType = CheckableCellSelectorType.Checkbox;
		}

		public Func<T, bool> CheckboxVisibleFunc { get; set; }

		/// <summary>
		/// SetSelected writes only values that differ and skips a null row or checkbox. Because the
		/// struct holds only references, copies taken from the dictionary still update the real row
		/// and cell.
		/// </summary>
		struct RowWithCheckbox
		{
			public SpreadSheetRow Row { get; set; }
			public CheckableCellModel Checkbox { get; set; }


			public void SetSelected(bool selected)
			{
				if (Row != null && Row.IsSelected != selected)
				{
					Row.IsSelected = selected;
				}
				if (Checkbox != null && Checkbox.IsChecked != selected)
				{
					Checkbox.IsChecked = selected;
				}
			}
		}

		public CellModelBase GetCellFor(SpreadSheetRow spreadSheetRow, NotifyObject row, object columnValue)
		{
			var toolItemRow = row as T;
			// Non-T rows, and rows hidden by CheckboxVisibleFunc, get an invisible cell and are
			// counted as rows without checkboxes.
			if (toolItemRow == null || (CheckboxVisibleFunc != null && !CheckboxVisibleFunc(toolItemRow)))
			{
				var cellModel = new CheckableCellModel("", DropDownState.ChildRow, 0)
				{
					SelectorType = SelectorType,
					Visible = false
				};

				_allRowsWithoutCheckboxes.Add(spreadSheetRow);

				return cellModel;
			}

			var checkableCell = new CheckableCellModel("", DropDownState.ChildRow, 0) { SelectorType = SelectorType };

			// The Contains check keeps the list unique when cells are regenerated for the same
			// model.
			if (!_selectableRows.Contains(toolItemRow))
				_selectableRows.Add(toolItemRow);

			// The initial check state is set before the PropertyChanged handler is attached, so it
			// does not loop back into SelectedStateChanged.
			if (_selectedItems.Contains(toolItemRow))
			{
				spreadSheetRow.IsSelected = true;
				checkableCell.IsChecked = true;
			}

            // DropDownState was just set to ChildRow, so Checkbox selectors always end up with a
            // Hidden dropdown.
            if (checkableCell.SelectorType == CheckableCellSelectorType.Checkbox &&
				checkableCell.DropDownState == DropDownState.ChildRow)
            {
	            checkableCell.DropDownState = DropDownState.Hidden;
            }

			// Routes IsChecked changes of this cell to SelectedStateChanged through
			// WeakEventManager, which hands the selector in as host.
			WeakEventManager.SetPropertyChangedHandler(this, e => checkableCell.PropertyChanged += e, e => checkableCell.PropertyChanged -= e,
				(host, sender, e) =>
				{
					if (e.PropertyName == nameof(checkableCell.IsChecked))
					{
						host.SelectedStateChanged(((CheckableCellModel)sender).IsChecked, toolItemRow);
					}
				});

			lock (_checkboxes)
			{
				// The indexer replaces any earlier entry, so the newest cell and row for a model
				// win.
				_checkboxes[toolItemRow] = new RowWithCheckbox { Checkbox = checkableCell, Row = spreadSheetRow };
			}

			return checkableCell;
		}

        public event EventHandler CheckableStateChanged;

        protected virtual void OnCheckableStateChanged(EventArgs e)
		{
            if (_muteCheckableStateChanged)
                return;

            // Example: with no checked items but one selected row without a checkbox, the setter
            // gets that row's Model. With both lists empty, it gets null.
            if (_selectedItemSetter != null)
			{
				if (_selectedItems.Count == 0)
				{
					if (_selectedRowsWithoutCheckboxes.Count == 0)
					{
						_selectedItemSetter(null);
					}
					else
					{
						_selectedItemSetter(_selectedRowsWithoutCheckboxes[0].Model as NotifyObject);
					}
				}
				else
				{
					_selectedItemSetter(_selectedItems[0]);
				}
			}

			CheckableStateChanged?.Invoke(this, e);
		}

		public void ClearAllRows()
		{
			lock (_selectableRows)
			{
				_selectableRows.Clear();
				lock (_checkboxes)
				{
					_checkboxes.Clear();
					_allRowsWithoutCheckboxes.Clear();
				}
			}
		}

		/// <summary>
		/// A null model passes the cast and returns. A non-null model that is not a T throws
		/// InvalidCastException.
		/// </summary>
		public void AddRowWithoutCheckboxesIfNotExists(SpreadSheetRow spreadSheetRow, NotifyObject model)
		{
			var toolItemRow = (T)model;
			if (toolItemRow == null)
                return;
			if (_checkboxes.ContainsKey(toolItemRow))
                return;

            _allRowsWithoutCheckboxes.Add(spreadSheetRow);
        }

		public void AddRowIfNotExists(SpreadSheetRow spreadSheetRow, NotifyObject model)
		{
            var toolItemRow = (T)model;

            if (_checkboxes.ContainsKey(toolItemRow))
				return;

			_selectableRows.Add(toolItemRow);

			lock (_checkboxes)
			{
				// With a null checkbox, SetSelected later touches only the row.
				_checkboxes[toolItemRow] = new RowWithCheckbox { Checkbox = null, Row = spreadSheetRow };
			}
		}

		/// <summary>
		/// Each call replaces the remembered header. Header toggles call ChangeSelectionStateForAll
		/// unless this class is the one changing state.
		/// </summary>
		public CheckableSpreadSheetHeader CreateHeader()
		{
			var checkableHeader = new CheckableSpreadSheetHeader();
			_checkableHeader = checkableHeader;

			WeakEventManager.SetAnyHandler(this,
				e => checkableHeader.CheckedChanged += e, e => checkableHeader.CheckedChanged -= e,
				(host, sender, e) =>
				{
					if (host._doNotHandleSelectedStateChanged)
						return;
					host.ChangeSelectionStateForAll(checkableHeader.IsChecked);
				});

			return checkableHeader;
		}

		private bool IsEverythingSelected
		{
			get
			{
				// Compares counts only. For example, 3 selectable and 3 selected with 0/0 rows
				// without checkboxes gives true; an empty table also gives true.
				return _selectedItems.Count == _selectableRows.Count &&
				       _selectedRowsWithoutCheckboxes.Count == _allRowsWithoutCheckboxes.Count;
			}
		}

		/// <summary>
		/// Rebuilds _selectedItems from every key in _checkboxes. The guard flag stops each
		/// checkbox's IsChecked change from re-entering SelectedStateChangedInternal.
		/// </summary>
		private void SelectAll()
		{
			var muteOldValue = _muteCheckableStateChanged;

			try
			{
                _doNotHandleSelectedStateChanged = true;

                _selectedItems.Clear();
                _selectedRowsWithoutCheckboxes.Clear();

                lock (_checkboxes)
				{
					foreach (var keyValuePair in _checkboxes)
					{
						_selectedItems.Add(keyValuePair.Key);
						keyValuePair.Value.SetSelected(true);
					}

                    foreach (var row in _allRowsWithoutCheckboxes)
                    {
	                    row.IsSelected = true;
	                    _selectedRowsWithoutCheckboxes.Add(row);
                    }
                }
			}
			finally
			{
				_doNotHandleSelectedStateChanged = false;
				_muteCheckableStateChanged = muteOldValue;
			}

            OnCheckableStateChanged(EventArgs.Empty);
		}

        public void DeselectAll()
        {
	        var muteOldValue = _muteCheckableStateChanged;

	        try
	        {
                _doNotHandleSelectedStateChanged = true;
                // Muting makes the final call below the only event raised, unless the caller is
                // itself muted.
                _muteCheckableStateChanged = true;

                lock (_checkboxes)
                {
                    foreach (var keyValuePair in _checkboxes)
                    {
                        keyValuePair.Value.SetSelected(false);
                    }

                    foreach (var row in _allRowsWithoutCheckboxes.Where(x => x != null))
                    {
                        row.IsSelected = false;
                    }
                }

                _selectedRowsWithoutCheckboxes?.Clear();
                _selectedItems?.Clear();
            }
	        finally
	        {
		        _muteCheckableStateChanged = muteOldValue;
		        _doNotHandleSelectedStateChanged = false;
	        }

            OnCheckableStateChanged(EventArgs.Empty);
        }

		private void ChangeSelectionStateForAll(bool select)
		{
		    // Nothing happens when the header already matches the current state, for example
		    // checking it while everything is selected.
		    if (IsEverythingSelected == select)
                return;

            if (select)
		        SelectAll();
		    else
		        DeselectAll();
		}

		public void SelectedStateChanged(bool selected, T toolItemRow)
		{
			SelectedStateChangedInternal(selected, toolItemRow);
		}

		private void SelectedStateChangedInternal(bool selected, T toolItemRow)
		{
            // When SetSelected below changes a checkbox's IsChecked, that cell's PropertyChanged
            // comes back here and is ignored.
            if (_doNotHandleSelectedStateChanged)
                return;
            
            try
			{
				_doNotHandleSelectedStateChanged = true;

				if (toolItemRow == null)
				{
					return;
				}

				RowWithCheckbox checkbox;
				// Models never registered in _checkboxes are ignored.
				if (_checkboxes.TryGetValue(toolItemRow, out checkbox))
				{
					UpdateSelectedItems(selected, toolItemRow);

					// force is needed because the guard flag is already set on this path.
					UpdateHeaderState(force: true);

					checkbox.SetSelected(selected);

					OnCheckableStateChanged(EventArgs.Empty);
				}
			}
			finally
			{
				_doNotHandleSelectedStateChanged = false;
			}
		}

		private void UpdateSelectedItems(bool selected, T toolItemRow)
		{
			//sync selected items with checkboxes
			var isChecked = _selectedItems.Contains(toolItemRow);
			// Adds or removes only on a real change, so _selectedItems never gets the same model
			// twice from here.
			if (selected != isChecked)
			{
				if (selected)
				{
					_selectedItems.Add(toolItemRow);
				}
				else
				{
					_selectedItems.Remove(toolItemRow);
				}
			}
		}

		private void UpdateHeaderState(bool force = false)
		{
			// The header is written with the guard set, so its CheckedChanged handler does not
			// trigger SelectAll or DeselectAll. The previous flag value is restored afterwards.
			if (_doNotHandleSelectedStateChanged && !force)
				return;
			var old = _doNotHandleSelectedStateChanged;
			try
			{
				_doNotHandleSelectedStateChanged = true;

				if (_checkableHeader != null)
				{
					_checkableHeader.IsChecked = IsEverythingSelected;
				}
			}
			finally
			{
				_doNotHandleSelectedStateChanged = old;
			}
		}

		/// <summary>
		/// The caller's _selectedItems collection is left untouched.
		/// </summary>
		public void Dispose()
		{
			lock (_checkboxes)
			{
				_checkboxes.Clear();
			}
			_selectableRows.Clear();
			_checkableHeader = null;
			_selectedItemSetter = null;
		}

		public SpreadSheetHeaderBase GetHeader()
		{
			return CreateHeader();
		}

		/// <summary>
		/// Mutes the event while deselecting and then selecting, so listeners see one
		/// CheckableStateChanged. Only models registered in _checkboxes end up selected.
		/// </summary>
		public void SelectSingleNode(T rowModel)
		{
			if (rowModel == null)
				return;
			
			var muteOldValue = _muteCheckableStateChanged;

			try
			{
				_muteCheckableStateChanged = true;

				DeselectAll();
				SelectedStateChangedInternal(true, rowModel);
			}
			finally
			{
				_muteCheckableStateChanged = muteOldValue;
			}
            OnCheckableStateChanged(EventArgs.Empty);
		}
		/// <summary>
		/// if item isn't already selected, select it as single selection
		/// </summary>
		public bool SelectSingleNodeOnDalSynchronization(T rowModel)
		{
			if (rowModel == null)
			{
				return false;
			}

			//have do deal with selected item because it could be updated after operations
			var alreadySelected = _selectedItems.Contains(rowModel);
			if (alreadySelected)
			{
				return false;
			}

			var alreadySelectedInNonTableViews = _selectedRowsWithoutCheckboxes.Any(x => x.Model == rowModel);
			if (alreadySelectedInNonTableViews)
			{
				return false;
			}

			SelectSingleNode(rowModel);

			return true;
		}

		/// <summary>
		/// With more than one selection, a click toggles the clicked row. Otherwise a click on an
		/// unselected row replaces the selection with it. Example: with two rows selected, clicking
		/// one of them leaves the other selected. Clicking the only selected row changes nothing
		/// but still raises the event.
		/// </summary>
		public void HandleSelectionOnRowClick(SpreadSheetRow row)
		{
			var muteOldValue = _muteCheckableStateChanged;

			try
			{
				_muteCheckableStateChanged = true;

				var rowModel = row.Model as T;

				if (_selectedItems.Count + _selectedRowsWithoutCheckboxes.Count > 1)
				{
					if (row.IsSelected)
					{
						DeselectRow( row, rowModel);
					}
					else
					{
						bool checkableStateChangedAlreadyCalled;
						SelectRow(row, rowModel, out checkableStateChangedAlreadyCalled);
						if (checkableStateChangedAlreadyCalled)
						{
							// SelectRow already raised CheckableStateChanged for a row without a
							// checkbox, so the final event is skipped; the finally block still
							// restores the mute flag.
							return;
						}
					}
				}
				else
				{
					if (!row.IsSelected)
					{
						DeselectAll();

						bool checkableStateChangedAlreadyCalled;
						SelectRow(row, rowModel, out checkableStateChangedAlreadyCalled);
						if (checkableStateChangedAlreadyCalled)
						{
							return;
						}
					}
				}
			}
			finally
			{
				_muteCheckableStateChanged = muteOldValue;
			}

            OnCheckableStateChanged(EventArgs.Empty);
		}

		private RowWithCheckbox GetRowByModel(T rowModel)
		{
			RowWithCheckbox checkbox;
			if (rowModel == null || !_checkboxes.TryGetValue(rowModel, out checkbox))
			{
				return new RowWithCheckbox();
			}
			return checkbox;
		}

		private void SelectRow(SpreadSheetRow row, T rowModel, out bool checkableStateChangedAlreadyCalled)
		{
			checkableStateChangedAlreadyCalled = false;
			RowWithCheckbox checkbox;
			if (rowModel == null || !_checkboxes.TryGetValue(rowModel, out checkbox))
			{
				if (AllowSelectionForNonCheckboxedItems)
				{
					_selectedItemSetter?.Invoke(row.Model as NotifyObject);

					row.IsSelected = true;

					_selectedRowsWithoutCheckboxes.Add(row);
				}

				// Invoked directly rather than through OnCheckableStateChanged, so it fires even
				// while muted and does not call the setter again.
				CheckableStateChanged?.Invoke(this, EventArgs.Empty);
				UpdateHeaderState(force: false);
				checkableStateChangedAlreadyCalled = true;
				return;
			}
			SelectedStateChangedInternal(true, rowModel);
		}

		private void DeselectRow(SpreadSheetRow row, T rowModel)
		{
			RowWithCheckbox checkbox;
			if (rowModel == null || !_checkboxes.TryGetValue(rowModel, out checkbox))
			{
				if (AllowSelectionForNonCheckboxedItems)
				{
					row.IsSelected = false;

					_selectedRowsWithoutCheckboxes.Remove(row);

					// When reached from HandleSelectionOnRowClick this call is muted; the click
					// handler raises the event at its end.
					OnCheckableStateChanged(EventArgs.Empty);
					UpdateHeaderState(force: false);
					UpdateSelectedItems(false, rowModel);
				}
				return;
			}
			SelectedStateChangedInternal(false, rowModel);
		}

		/// <summary>
		/// Forgets row registrations but keeps the selected items.
		/// </summary>
		public void Reset()
		{
            ClearAllRows();
        }
        
        /// <summary>
        /// Drops selected models that are no longer selectable, for example after ClearAllRows and
        /// a regeneration that did not recreate them. It raises the event even when nothing was
        /// removed.
        /// </summary>
        public void VerifyThatAllSelectedItemsExistInTable()
        {
            var itemsToRemove = new List<T>();
            foreach (var selectedItem in _selectedItems)
            {
                if (!_selectableRows.Contains(selectedItem))
                    itemsToRemove.Add(selectedItem);
            }

            foreach (var itemToRemove in itemsToRemove)
                _selectedItems.Remove(itemToRemove);

            OnCheckableStateChanged(EventArgs.Empty);
        }
    }
}
