/*
 * Extends the typed single filter with combobox selection. It can toggle one value, replace the
 * whole selection, and report the select type and whether several values may be chosen.
 */
using System.Collections.Generic;
using MiviNor.Interface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.CommonMobile.Presenters.Filters.SingleFilters
{
	public interface IComboboxFilter<T> : ISingleFilterBase<T>
	{
		void SetSelection(ISelectableObject<IObjectDisplayInfo<T>> value, bool isSelected);
		void SetSelectedValues(IEnumerable<ISelectableObject<IObjectDisplayInfo<T>>> selectedValues);
		FilterSelectType FilterSelectType { get; }
		bool SupportsMultiselect { get; }
	}
}
