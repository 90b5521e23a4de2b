/*
 * Binds the generic selectable-values view model to string value–description pairs. It adds
 * GetLazyTask, which builds a new Lazy whose first Value access runs LoadItems on the thread pool.
 * The task then copies SelectableValues into a list, or yields null when SelectableValues is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Data;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
    public class FilterSelectableStringValuesViewModel:FilterSelectableValuesViewModel<IObjectDisplayInfo<string>>
    {
        /// <summary>
        /// Only passes the pairs on; LoadItems and SelectableValues come from the base.
        /// </summary>
        public FilterSelectableStringValuesViewModel(FilterStringValueDescriptionPairs<string> filterStringValues)
            : base(filterStringValues)
        {
        }

        /// <summary>Loads the values in the background when first asked for.</summary>
        public Lazy<Task<List<ISelectableObject<IObjectDisplayInfo<string>>>>> GetLazyTask() =>
            new Lazy<Task<List<ISelectableObject<IObjectDisplayInfo<string>>>>>(() => Task.Run(() => { LoadItems(null); return SelectableValues?.ToList(); }));
    }
}
