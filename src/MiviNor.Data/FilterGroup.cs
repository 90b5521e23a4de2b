/*
 * Holds a named, expandable group of filter information entries.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Data
{
	public class FilterGroup : IFilterGroup<IFilterBase>
	{
		public string GroupName { get; private set; }

		public bool IsExpanded { get; set; }

        public IList<IFilterInformation<IFilterBase>> Filters { get; set; }

		/// <summary>
		/// Stores the list it is given, so later changes to that list show in Filters.
		/// </summary>
		public FilterGroup(string groupName, bool isExpanded, IList<IFilterInformation<IFilterBase>> filters)
		{
            Filters = filters;
            IsExpanded = isExpanded;
            GroupName = groupName;
        }
	}
}
