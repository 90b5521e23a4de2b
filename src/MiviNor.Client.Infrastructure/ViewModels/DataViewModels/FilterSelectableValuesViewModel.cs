/*
 * Generic view model for a filter whose values the user picks from a list of T. Most members
 * forward to Filter when it implements ISelectableValuesProvider<T>; otherwise they return an
 * empty list, null, false or FilterSelectType.None. Loading is deferred: ShouldGetSelectableValues
 * starts null, and LoadItems sets it to true and raises SelectableValues. That getter refreshes
 * the values under a lock when needed and then subscribes to list changes. Each list change marks
 * the view model modified and raises the selection notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using ISelectableValues = MiviNor.Interface.ISelectableValues;

namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
	public class FilterSelectableValuesViewModel<T> : FilterBaseViewModel, ISelectableValuesProvider<T>, ISelectableValues where T : IObjectDisplayInfo
	{
		/// <summary>
		/// Returns the raw flag, whereas ShowCheckBox also requires loading to have started.
		/// </summary>
		public bool ShowCheckBoxTruly { get { return _showCheckBox; } }

		public bool ShowTextInsideColoredRectangle { get; protected set; }

		public bool HasImages
		{
			get
			{
				var selectableValuesProvider = Filter as ISelectableValuesProvider<T>;
				if (selectableValuesProvider != null)
				{
					// True only if some value's ObjectData is an IObjectDisplayInfo<string> with a
					// nonzero ImageId. Values of other types count as having no image.
					return selectableValuesProvider.SelectableValues.Select(current => current.ObjectData as IObjectDisplayInfo<string>).Any(info => info != null && info.ImageId != 0);
				}

				return false;
			}
		}

		private bool _showCheckBox;

		public virtual List<ISelectableObject<T>> SelectedSelectableValues
		{
			get
			{
				var selectableValuesProvider = Filter as ISelectableValuesProvider<T>;
				if (selectableValuesProvider != null)
				{
					// Returns a new list of the currently selected items, so adding to or removing
					// from it leaves the filter unchanged.
					return new List<ISelectableObject<T>>(selectableValuesProvider.SelectableValues.Where(item => item.IsSelected).ToList());
				}

				return new List<ISelectableObject<T>>();
			}
		}

		public Action<object> AddItemToSelectableValues { get; set; }

		public object SelectedValues
		{
			get
			{
				var selectableValuesProvider = Filter as ISelectableValuesProvider<T>;
				return selectableValuesProvider == null ? null : selectableValuesProvider.SelectedValues;
			}
		}

		public object SelectedDisplayValues
		{
			get
			{
				var selectableValuesProvider = Filter as ISelectableValuesProvider<T>;
				return selectableValuesProvider == null ? null : selectableValuesProvider.SelectedDisplayValues;
			}
		}

		public override bool IsAnyActionAvailable
		{
			// Also requires CurrentValueInformation to be non-null, so a modified filter with no
			// value information offers no action.
			get { return CurrentValueInformation != null && base.IsAnyActionAvailable; }
		}

		public FilterSelectType SelectType
		{
			get
			{
				var selectableValuesProvider = Filter as ISelectableValuesProvider<T>;
				return selectableValuesProvider == null ? FilterSelectType.None : selectableValuesProvider.SelectType;
			}
		}

		public void CleanupSelection()
		{
			var selectableValuesProvider = Filter as ISelectableValuesProvider<T>;
			if (selectableValuesProvider != null)
				selectableValuesProvider.CleanupSelection();
		}

		public BindingList<ISelectableObject<T>> SelectableValues
		{
			get
			{
				BindingList<ISelectableObject<T>> returnList = new BindingList<ISelectableObject<T>>();
				var filterUpdated = false;
				// The lock makes the test-and-reset of ShouldGetSelectableValues atomic, so
				// concurrent reads trigger at most one refresh per request.
				lock (_selectableValuesLock)
				{
					// While still null, before LoadItems has run, the getter returns the empty
					// list and does not subscribe.
					if (ShouldGetSelectableValues != null)
					{
						if (ShouldGetSelectableValues.Value && SelectableValuesHaveToBeUpdated)
						{
							//New values should be shown and we have to update the values.
							ShouldGetSelectableValues = false;
							UpdateFilterSelectableValues();
							var currentFilter = Filter as ISelectableValuesProvider<T>;
							if (currentFilter != null)
								currentFilter.ValuesInformationIsPartial = false;
							filterUpdated = true;
						}

						var filter = Filter as ISelectableValuesProvider<T>;
						SubscribeForValuesChanges(filter);
						// Null when Filter does not implement ISelectableValuesProvider<T>.
						returnList = filter == null ? null : filter.SelectableValues;
					}
				}

				// These notifications are raised after the lock is released and only when a
				// refresh actually ran.
				if (filterUpdated)
				{
					RaisePropertyChanged("SelectedSelectableValues");
					RaisePropertyChanged("HasImages");
				}

				// Raised on every read because ShowCheckBox depends on ShouldGetSelectableValues,
				// which may have just changed.
				RaisePropertyChanged("ShowCheckBox");

				return returnList;
			}
		}

		/// <summary>
		/// Indicates whether the values information is only partial and should be requeried while trying to get the values
		/// </summary>
		public bool ValuesInformationIsPartial { get; set; }

		public bool ShowCheckBox
		{
			// Stays false until LoadItems has given ShouldGetSelectableValues a value, even when
			// the checkbox flag is set.
			get { return ShouldGetSelectableValues.HasValue && _showCheckBox; }
			set
			{
				_showCheckBox = value;
				RaisePropertyChanged("ShowCheckBox");
			}
		}

		public bool IsApplyFilterEnabled
		{
			// Apply is enabled only when the filter is modified, has value information and shows
			// checkboxes.
			get { return IsAnyActionAvailable && ShowCheckBox; }
		}

		public bool? ShouldGetSelectableValues { get; set; }

		private bool _showMore;
		public bool ShowMore
		{
			get { return _showMore; }
			set
			{
				_showMore = value;
				RaisePropertyChanged("ShowMore");
			}
		}

		public virtual System.Windows.Input.ICommand MoreClickedCommand { get { return null; } }

		protected bool SelectableValuesHaveToBeUpdated
		{
			get
			{
				var filter = Filter as ISelectableValuesProvider<T>;

				// For example, an unselected filter with three complete, non-partial values yields
				// false and is not refreshed. An empty, null or partial list, or a selected
				// filter, yields true.
				return Filter.IsSelected || (filter != null && (filter.ValuesInformationIsPartial || filter.SelectableValues == null || !filter.SelectableValues.Any()));
			}
		}

		protected readonly object _selectableValuesLock;

		public FilterSelectableValuesViewModel(FilterSelectableValues<T> filterSelectableValues)
			: base(filterSelectableValues)
		{
			_showCheckBox = true;
			_selectableValuesLock = new object();
			// Checkboxes are shown only for Multi or Single select types; a non-provider filter
			// reports None and hides them.
			ShowCheckBox = SelectType == FilterSelectType.Multi || SelectType == FilterSelectType.Single;
		}

		protected override void LoadItems(object parameter)
		{
			// Acts only once: any value, true or false, makes later calls return immediately.
			if (ShouldGetSelectableValues != null)
				return;

			ShouldGetSelectableValues = true;

			RaisePropertyChanged("HasImages");
			RaisePropertyChanged("SelectableValues");
		}

		protected void SubscribeForValuesChanges(ISelectableValuesProvider<T> selectableValuesProvider)
		{
			if (selectableValuesProvider == null)
				return;

			// Removing before adding keeps a single subscription of this handler, although the
			// SelectableValues getter calls this on every read.
			selectableValuesProvider.SelectableValues.ListChanged -= NotifyListChanged;
			selectableValuesProvider.SelectableValues.ListChanged += NotifyListChanged;
		}

		protected void UnSubscribeForValuesChanges(ISelectableValuesProvider<T> selectableValuesProvider)
		{
			if (selectableValuesProvider == null)
				return;

			selectableValuesProvider.SelectableValues.ListChanged -= NotifyListChanged;
		}

		private void NotifyListChanged(object sender, ListChangedEventArgs e)
		{
			RaisePropertyChanged("SelectedDisplayValues");
			RaisePropertyChanged("SelectedSelectableValues");
			// Any list change, such as toggling a value's selection, marks the view model
			// modified, which in turn raises IsAnyActionAvailable and IsApplyFilterEnabled.
			IsModified = true;
		}
	}
}
