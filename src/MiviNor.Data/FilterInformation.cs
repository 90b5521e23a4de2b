/*
 * Holds the description of one filter: its select mode, special property type, its active, persist
 * and hidden flags, and the units-based filters it groups. The constructor sets most of these
 * once, but Operations, CurrentOperator and IsHidden stay writable. ToString renders a multi-line
 * summary with one indented line per grouped filter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Data
{
    public class FilterInformation : IFilterInformation<IFilterBase>
    {
        public FilterSelectType SelectType { get; private set; }

        public IList<string> Operations { get; set; }

        public string CurrentOperator { get; set; }

        public PropertySpecialType SpecialType { get; private set; }

        public bool IsActive { get; private set; }

        public IList<IFilterBase> UnitsBasedFilters { get; private set; }

        public bool Persist { get; private set; }

        public bool IsHidden { get; set; }

        public bool SingleValueMatchesAll { get; private set; }

        public FilterInformation(FilterSelectType selectType, 
            PropertySpecialType specialType, 
            IList<IFilterBase> unitsBasedFilters,
            bool isActive,
            bool persist,
            bool isHidden, 
            bool singleValueMatchesAll)
        {
            // The list reference is stored as given. ToString enumerates it, so a null list makes
            // ToString throw.
            UnitsBasedFilters = unitsBasedFilters;
            SpecialType = specialType;
            SelectType = selectType;
            IsActive = isActive;
            Persist = persist;
            IsHidden = isHidden;
            SingleValueMatchesAll = singleValueMatchesAll;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("SelectType={0}", SelectType);
            foreach (var f in UnitsBasedFilters)
            {
                // Each line is the label, then the current values joined by ", ", then the
                // selection state. The label and the first value have no separator between them. A
                // numeric value is used before the string value, and "(null)" appears when both
                // are missing. For example, label "Size" with values 3 and 4.5 selected gives
                // "Size3, 4.5, Selected".
                sb.AppendFormat("\n       {0}{1}, {2}", f.Label,
                    string.Join(", ", f.CurrentValueInformation.DenullOpt().Select(cvi => cvi.NumericValue?.ToStringInvariant() ?? cvi.StringValue ?? "(null)")),
                    f.IsSelected ? "Selected" : "Not Selected");
            }
            return sb.ToString();
        }
    }
}
