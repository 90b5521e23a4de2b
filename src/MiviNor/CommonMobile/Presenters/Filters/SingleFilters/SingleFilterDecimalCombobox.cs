/*
 * Combobox filter with decimal values that takes loading, selection and apply behaviour from
 * NonDecimalFilterBase of decimal. It adds an internally set select type and a multiselect flag
 * assigned after the base constructor has loaded values.
 */
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using Enum = MiviNor.Enumerations.Enum;

namespace MiviNor.CommonMobile.Presenters.Filters.SingleFilters
{
	public class SingleFilterDecimalCombobox :NonDecimalFilterBase<decimal>,IComboboxFilter<decimal>
	{
		public FilterSelectType FilterSelectType { get; internal set; }
		public bool SupportsMultiselect { get; private set; }
		public SingleFilterDecimalCombobox(FilterSelectableDecimalValuesViewModel filter, bool supportsMultiselect, Enum.Brand brand) : base(filter, brand) {
			SupportsMultiselect = supportsMultiselect;
		}
	}
}
