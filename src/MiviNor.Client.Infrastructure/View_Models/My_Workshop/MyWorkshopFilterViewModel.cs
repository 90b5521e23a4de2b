/*
 * View model for a multi-select My Workshop filter: it keeps a binding list of selectable filter
 * entries, shows the selection as comma-joined text, and passes the chosen filters to a callback
 * when they are applied. Initialize seeds the list with only the filters chosen earlier, each
 * marked selected, so the current choice can be shown before anything is loaded. LoadItemsCommand
 * rebuilds the list with two fixed library entries plus the user's workshop-visible MyTools
 * inventories, and re-marks the entries found in the _selectedValues snapshot. A list change
 * enables apply, and AddOrUpdateFilterCommand calls the callback and disables apply until the next
 * change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.My_Workshop
{
	public class MyWorkshopFilterViewModel : NotifyObject, ISelectableValuesProvider<IMyWorkshopFilterInfo>, ISelectableValues
	{
		/// <summary>
		/// The list is replaced as a whole by Initialize and by the rebuild, not edited in place.
		/// </summary>
		private BindingList<ISelectableObject<IMyWorkshopFilterInfo>> _selectableValues;
		/// <summary>
		/// This snapshot is rebuilt only in the SelectedSelectableValues getter.
		/// GetSelectedMyWorkshopFilters and the re-selection after a reload both read it.
		/// </summary>
		private BindingList<ISelectableObject<IMyWorkshopFilterInfo>> _selectedValues;
		private SimpleCommand _addOrUpdateFilterCommand;
		private SimpleCommand _loadItemsCommand;
		private IList<IInventoryInfo> _inventories;
		private bool _isApplyFilterEnabled;
		private readonly IActivity _activity;
		private readonly Action<List<IMyWorkshopFilterInfo>> _onApplyAction;

		public MyWorkshopFilterViewModel(IActivity activity, Action<List<IMyWorkshopFilterInfo>> onApplyAction = null, List<IMyWorkshopFilterInfo> selectedMyWorkshopFilters = null)
		{
			_activity = activity;
			_onApplyAction = onApplyAction;
			Initialize(selectedMyWorkshopFilters);
		}

		public SimpleCommand AddOrUpdateFilterCommand
		{
			get
			{
				return _addOrUpdateFilterCommand ?? (_addOrUpdateFilterCommand = new SimpleCommand(ApplyFilter));
			}
		}

		public SimpleCommand LoadItemsCommand
		{
			get
			{
				return _loadItemsCommand ?? (_loadItemsCommand = new SimpleCommand(LoadValues));
			}
		}

		public bool ShowTextInsideColoredRectangle { get; }
		public object SelectedValues { get; }

		public object SelectedDisplayValues
		{
			get { return GetSelectedDisplayValues(); }
		}

		public FilterSelectType SelectType { get; }

		public BindingList<ISelectableObject<IObjectDisplayInfo<string>>> LoadingValues { get; }
		public bool? ShouldGetSelectableValues { get; set; }

		public bool IsApplyFilterEnabled
		{
			get
			{
				return _isApplyFilterEnabled;
			}
			set
			{
				SetProperty(ref _isApplyFilterEnabled, value, () => IsApplyFilterEnabled);
			}
		}

		public void CleanupSelection()
		{
			if (_selectableValues != null)
			{
				_selectableValues.ForEach(x => x.IsSelected = false);
			}
		}

		/// <summary>
		/// Reading this property has a side effect: it replaces _selectedValues with the entries
		/// selected now. With no list it returns an empty list and leaves the snapshot as it was.
		/// </summary>
		public List<ISelectableObject<IMyWorkshopFilterInfo>> SelectedSelectableValues
		{
			get
			{
				if (_selectableValues != null)
				{
					_selectedValues = new BindingList<ISelectableObject<IMyWorkshopFilterInfo>>(_selectableValues
						.Where(x => x.IsSelected)
						.ToList());

					return _selectedValues.ToList();
				}

				return new List<ISelectableObject<IMyWorkshopFilterInfo>>();
			}
		}

		public BindingList<ISelectableObject<IMyWorkshopFilterInfo>> SelectableValues
		{
			get
			{
				return _selectableValues;
			}
		}
		
		public bool ValuesInformationIsPartial { get; set; }

		public void Initialize(List<IMyWorkshopFilterInfo> selectedMyWorkshopFilters)
		{
			// Inventories are fetched only here, so the rebuild uses whatever was current at the
			// last Initialize.
			_inventories = _activity.InventorySystemActions.GetCurrentUserInventories(true);

			_selectedValues?.Clear();

			_selectableValues = new BindingList<ISelectableObject<IMyWorkshopFilterInfo>>();

			if (selectedMyWorkshopFilters == null)
			{
				CleanupSelection();
			}

			// Copies of the given filters are added pre-selected; the new list has no ListChanged
			// handler yet, so this does not enable apply.
			selectedMyWorkshopFilters?.ForEach(s => _selectableValues.Add(new SelectableObject<IMyWorkshopFilterInfo>(
				new MyWorkshopFilterInfo(s.DisplayText, s.ToolLibraryType, s.Id, s.FilterStringCompareValue), true)));

			RaisePropertyChanged(() => SelectedDisplayValues);
			RaisePropertyChanged(() => SelectedSelectableValues);
		}

		public List<IMyWorkshopFilterInfo> GetSelectedMyWorkshopFilters()
		{
			return _selectedValues?.Select(s => s.ObjectData).ToList();
		}

		private void GetMyWorkshopFilterSelectableValues()
		{
			// A rebuild must not count as a user change, so apply is disabled here. The handler is
			// also moved off the old list and attached to the new one only after the selection is
			// restored.
			IsApplyFilterEnabled = false;

			if (_selectableValues != null)
			{
				_selectableValues.ListChanged -= SelectableValuesListChanged;
			}

			// Both fixed library entries use Id 0, which the matching below treats as a match by
			// library type.
			_selectableValues = new BindingList<ISelectableObject<IMyWorkshopFilterInfo>>
			{
				new SelectableObject<IMyWorkshopFilterInfo>(
					new MyWorkshopFilterInfo(Resource.MyToolsLibraryCaption, ToolLibraryType.MyToolsLibrary, 0, "MyToolsInternalFilterValue")),
				new SelectableObject<IMyWorkshopFilterInfo>(
					new MyWorkshopFilterInfo(Resource.MyWorkholdingsCaption, ToolLibraryType.MyWorkholdingsLibrary, 0, "MyWorkholdingsInternalFilterValue"))
			};

			_inventories.Where(i => i.DisplayItemsInWorkshop == true && i.InventorySystemInfo.Type == InventorySystemType.MyTools)
				.ForEach(inventory =>
				{
					_selectableValues.Add(new SelectableObject<IMyWorkshopFilterInfo>(
						new MyWorkshopFilterInfo(inventory.InventoryName, ToolLibraryType.MyInventory, inventory.UserInventoryId, inventory.UserInventoryId.ToString())));
				});

			if (_selectedValues != null)
			{
				_selectableValues.ForEach(x =>
				{
					// An Id of 0 matches by ToolLibraryType, and any other Id matches by Id. For
					// example, a stored MyInventory filter with Id 42 re-selects the inventory
					// entry whose UserInventoryId is 42.
					var selectedItem = x.ObjectData.Id == 0
						? _selectedValues.FirstOrDefault(s => s.ObjectData.ToolLibraryType == x.ObjectData.ToolLibraryType)
						: _selectedValues.FirstOrDefault(s => s.ObjectData.Id == x.ObjectData.Id);

					if (selectedItem != null)
					{
						x.IsSelected = true;
					}
				});
			}

			_selectableValues.ListChanged += SelectableValuesListChanged;

			RaisePropertyChanged(() => SelectableValues);
			RaisePropertyChanged(() => SelectedDisplayValues);
		}

		private void SelectableValuesListChanged(object sender, ListChangedEventArgs e)
		{
			RaisePropertyChanged(() => SelectedDisplayValues);
			RaisePropertyChanged(() => SelectedSelectableValues);

			IsApplyFilterEnabled = true;
		}

		/// <summary>
		/// Selected entries with display texts "A" and "B" give "A, B"; with nothing selected or no
		/// list, the result is an empty string.
		/// </summary>
		private object GetSelectedDisplayValues()
		{
			if (_selectableValues == null)
			{
				return string.Empty;
			}

			var displayValues =
				_selectableValues.Where(t => t.IsSelected)
					.Select(s => s.ObjectData.DisplayText)
					.ToList();

			return string.Join(", ", displayValues);
		}

		private void LoadValues(object obj)
		{
			GetMyWorkshopFilterSelectableValues();
		}

		private void ApplyFilter(object obj)
		{
			// The flag also guards the call: after one apply it stays false until the list changes
			// again. The callback gets null if SelectedSelectableValues was never read.
			if (IsApplyFilterEnabled)
			{
				IsApplyFilterEnabled = false;

				_onApplyAction?.Invoke(GetSelectedMyWorkshopFilters());
			}
		}
	}
}
