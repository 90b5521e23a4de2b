/*
 * A cloneable list of filter groups with selected and flattened filter views and a lock object. It
 * also holds the unit and quick search text, clears all selections, and updates one filter's
 * selectable values from a tools source.
 */
using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Interface
{
    public interface IGroupedFilters : IList<IFilterGroup<IFilterBase>>, ICloneable
    {
        IList<IFilterBase> SelectedFilters { get; }
        IList<IFilterBase> FlatFilters { get; }
        void ClearSelectionOnAllFilter();
        object SyncLock { get; }
        Enumerations.Constants.Units Unit { get; set; }
        string QuickSearchString { get; set; }
        void UpdateFilterSelectableValues(IFilterBase filter, IToolsSourceInfo toolsSourceInfo);
    }
}
