/*
 * Combobox filter with string values that takes loading, selection and apply behaviour from the
 * string NonDecimalFilterBase. It adds an internally set select type and a multiselect flag fixed
 * at construction, which is assigned only after the base constructor has loaded values.
 */
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using Enum = MiviNor.Enumerations.Enum;

namespace MiviNor.CommonMobile.Presenters.Filters.SingleFilters
{
    public class SingleFilterCombobox :NonDecimalFilterBase,IComboboxFilter<string>
    {
        public FilterSelectType FilterSelectType { get; internal set; }
        public bool SupportsMultiselect { get; private set; }
        public SingleFilterCombobox(FilterSelectableStringValuesViewModel filter, bool supportsMultiselect, Enum.Brand brand) : base(filter, brand) {
            SupportsMultiselect = supportsMultiselect;
        }
    }
}
