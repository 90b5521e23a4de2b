/*
 * Display form of an active workpiece-material filter. The constructor copies the filter name and
 * the descriptions of the values currently selected in the view model. ToString renders them as
 * "Name: a, b".
 */
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Interface;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.CommonMobile.Presenters.Filters.ActiveFilters
{
    public class ActiveFilterMaterial : ActiveFilterBase
    {
        public string       PropertyName { get; internal set; }
        public List<string> SelectedValues { get; internal set; }

        public ActiveFilterMaterial(FilterWorkpieceMaterialViewModel dalFilter) : base(dalFilter.Filter)
        {
            var filter   = dalFilter.Filter;

            PropertyName   = filter.Name;

            // The descriptions keep the order of SelectedSelectableValues and are captured once,
            // so later selection changes aren't reflected.
            var list = dalFilter.SelectedSelectableValues.Select(x => x.ObjectData.Description).ToList();
            SelectedValues = list.ToList();
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}", PropertyName, string.Join(", ", SelectedValues));
        }
    }
}
