/*
 * Adapter for drop-down lists whose items may hold sub-items. Setting AllValues flattens the tree
 * depth-first into the base list, records an expanded state for each group and subscribes to item
 * property changes. The filter hides children of collapsed groups and shows a group only when a
 * direct child passes the base filter. Selection keeps a group and its own children exclusive, and
 * in single-select mode it clears the previous SelectedValue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.Interface;

namespace MiviNor.UI.Droid.Infrastructure
{
	public abstract class DropDownListHierarchicalAdapter<T> : DropDownListAdapterBase<ISelectableObject<T>>
	{
		/// <summary>
		/// Holds an entry for every group found in the last AllValues assignment, plus any group
		/// toggled later.
		/// </summary>
		private readonly Dictionary<ISelectableObject<T>, bool> _groupsExpanded =
			new Dictionary<ISelectableObject<T>, bool>(); // key = group, value = state

		protected DropDownListHierarchicalAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		protected DropDownListHierarchicalAdapter()
		{
		}

		public bool GroupsExpandedByDefault { get; set; }

		protected bool HasGroups { get; private set; }

		public bool IsGroup(ISelectableObject<T> item)
		{
			if (item == null) return false;
			// An item counts as a group only if its SubGroups list is non-null and non-empty.
			return item.SubGroups?.Count > 0;
		}

		public bool GroupIsExpanded(ISelectableObject<T> item)
		{
			if (item == null || !IsGroup(item)) return false;
			if (_groupsExpanded.TryGetValue(item, out var ans))
			{
				return ans;
			}
			// A group with no stored state falls back to the default.
			return GroupsExpandedByDefault;
		}

		public virtual void ToggleExpanded(ISelectableObject<T> item)
		{
			if (IsGroup(item))
			{
				var expanded = GroupIsExpanded(item);
				_groupsExpanded[item] = !expanded;
				UpdateFilter(true);
				NotifyDataSetChanged();
			}
		}

		public override List<ISelectableObject<T>> AllValues
		{
			set
			{
				// Unsubscribes from the old items before they are replaced, so they no longer
				// drive selection.
				if (AllValues != null)
				{
					foreach (var v in AllValues)
					{
						v.PropertyChanged -= SelectableObjectSelectedChanged;
					}
				}
				_groupsExpanded.Clear();
				HasGroups = false;
				if (value == null)
				{
					base.AllValues = null;
					return;
				}

				var allValues = new List<ISelectableObject<T>>();

				// Parents come before their children, so A with children A1 and A2, followed by B,
				// becomes A, A1, A2, B.
				void AddRecursive(IEnumerable<ISelectableObject<T>> items)
				{
					if (items == null) return;
					foreach (var item in items)
					{
						allValues.Add(item);

						if (item.SubGroups?.Count > 0)
						{
							HasGroups = true;
							_groupsExpanded[item] = GroupsExpandedByDefault;
						}
						AddRecursive(item.SubGroups);
					}
				}
				AddRecursive(value);

				base.AllValues = allValues;

				foreach (var v in AllValues)
				{
					v.PropertyChanged += SelectableObjectSelectedChanged;
				}

				// Expands the parent of the current selection so the selected item is visible
				// after loading.
				if (SelectedValue?.ParentObject != null && !GroupIsExpanded(SelectedValue.ParentObject))
				{
					ToggleExpanded(SelectedValue.ParentObject);
				}

				UpdateFilter(false);
			}
		}

		protected void SelectableObjectSelectedChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsSelected")
			{
				var item = (ISelectableObject<T>)sender;
				foreach (var cb in CheckboxHolder.GetKeys(sender))
				{
					if (cb.IsShown)
					{
						cb.Checked = item.IsSelected;
					}
				}
				// After syncing the visible checkboxes, applies the group and child exclusivity
				// rules to the new state.
				SetItemSelected(item, item.IsSelected);
			}
		}

		protected override bool ValuePassesFilter(ISelectableObject<T> value)
		{
			var group = IsGroup(value); //group items will be shown if any of children pass filter
			var parentDisplayed = value.ParentObject == null || GroupIsExpanded(value.ParentObject);

			if (!group)
			{
				return parentDisplayed && base.ValuePassesFilter(value);
			}
			else
			{
				return parentDisplayed && value.SubGroups.Any(base.ValuePassesFilter);
			}
		}

		protected override bool AllValuesPassFilter()
		{
			// A collapsed group hides some items, so the shortcut that all values pass is offered
			// only when every group is expanded; with no groups, All returns true.
			if (_groupsExpanded.Values.All(x => x))
			{
				return base.AllValuesPassFilter();
			}
			return false;
		}

		#region selection
		protected override bool GetItemSelected(ISelectableObject<T> item)
		{
			return item.IsSelected;
		}

		protected override void SetItemSelected(ISelectableObject<T> item, bool value)
		{
			if (item.IsSelected != value)
			{
				item.IsSelected = value; //event changes checkbox
			}

			if (value)
			{
				ManageSubgroupSelection(item);
			}

			if (!SupportsMultiselect && value && item != SelectedValue)
			{
				if (SelectedValue != null)
				{
					SelectedValue.IsSelected = false;
				}

				SelectedValue = value ? item : null;
			}
		}

		/// <summary>
		/// The nested calls pass false, which skips this method, so clearing goes one level deep
		/// and does not recurse back.
		/// </summary>
		private void ManageSubgroupSelection(ISelectableObject<T> item)
		{
			if (IsGroup(item))
			{
				foreach (var itemSubGroup in item.SubGroups)
				{
					SetItemSelected(itemSubGroup, false);
				}
				return;
			}
			
			if (!IsGroup(item)
				&& item.ParentObject != null)
			{
				SetItemSelected(item.ParentObject, false);
			}
		}
		#endregion
	}
}
