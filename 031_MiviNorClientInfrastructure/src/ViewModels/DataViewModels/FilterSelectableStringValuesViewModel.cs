using MiviNor.Data;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
    /// <summary>
    /// String-typed selectable-values view model with no behaviour beyond its generic base.
    /// </summary>
    public class FilterSelectableStringValuesViewModel:FilterSelectableValuesViewModel<IObjectDisplayInfo<string>>
    {
        public FilterSelectableStringValuesViewModel(FilterStringValueDescriptionPairs<string> filterStringValues)
            : base(filterStringValues)
        {
        }

    }
}
