using MiviNor.Data;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
    /// <summary>
    /// Decimal-typed selectable-values view model with no behaviour beyond its generic base.
    /// </summary>
    public class FilterSelectableDecimalValuesViewModel : FilterSelectableValuesViewModel<IObjectDisplayInfo<decimal>>
    {
        public FilterSelectableDecimalValuesViewModel(FilterStringValueDescriptionPairs<decimal> filterStringValues) : base(filterStringValues)
        {
        }
    }
}
