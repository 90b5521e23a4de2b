/*
 * Multi-select checkbox filter for materials, which also parses "group - description" text.
 * Selected values are read from the wrapped view model's SelectedSelectableValues rather than from
 * the filter passed in. A child selection is dropped when its one-character parent is also
 * selected. Loading and refresh come from the string NonDecimalFilterBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MiviNor.Enumerations.Enum;
using EnumeratedEnums = MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Data;
using MiviNor.Interface.ApplicationData;
using Enum = MiviNor.Enumerations.Enum;

namespace MiviNor.CommonMobile.Presenters.Filters.SingleFilters
{
    public class SingleFilterMaterials : NonDecimalFilterBase, IComboboxFilter<string> {
        /// <summary>
        /// The greedy first group splits at the last " - ": "A - B - C" gives group "A - B" and
        /// description "C".
        /// </summary>
        private static readonly Regex _materialGroupAndDescriptionRegex = new Regex("^(?<group>.*) - (?<description>.*)$");

        public static MaterialGroupAndDescriptionExtracted ExtractMaterialGroupAndDescriptionFromFullText(string fullDescription) {
            // Text without " - " throws InvalidOperationException. The group is upper-cased and
            // the description is kept as it is.
            var match = _materialGroupAndDescriptionRegex.Match(fullDescription);
            if (!match.Success)
            {
                throw new InvalidOperationException(string.Format("Invalid material description '{0}'", fullDescription));
            }
            return new MaterialGroupAndDescriptionExtracted()
			{
                   MaterialGroup = match.Groups["group"].Value.ToUpper(), 
                   Description = match.Groups["description"].Value
            };
        }

        public class MaterialGroupAndDescriptionExtracted
        {
            public string MaterialGroup { get; internal set; }
            public string Description { get; internal set; }

        }

        private bool _updatingSelections;
        public bool ShowAdvanced { get { return Filter.ShowMore; } }
        public bool UseSubgroups { get; set; }
        protected override List<ISelectableObject<IObjectDisplayInfo<string>>> UpdateSelectableValuesFromFilter(IFilterBase filter) {
            return base.UpdateSelectableValuesFromFilter(filter);
        }

        public SingleFilterMaterials(FilterSelectableStringValuesViewModel filter, Enumerations.Enum.Brand brand) : base(filter, brand) { }
        /// <summary>
        /// Always checkboxes and multiselect, whatever the construction arguments.
        /// </summary>
        public EnumeratedEnums.FilterSelectType FilterSelectType { get { return EnumeratedEnums.FilterSelectType.Checkboxes; } }
        public bool SupportsMultiselect { get { return true; } }

        /// <summary>
        /// Example: selected texts "A", "A1" and "B2" give "A" and "B2". "A1" is dropped because
        /// its first character "A" is a selected parent, while "B2" stays because "B" is not
        /// selected. Each DisplayText must be non-empty, or Substring throws.
        /// </summary>
        protected override void FillSelectedValues(IFilterBase filter) {
            var allValues = Filter.SelectedSelectableValues;
            var parentSelectedValues = allValues.Where(x => x.ObjectData.DisplayText.Length == 1).Select(x => x.ObjectData.DisplayText).ToList();
            _selectedValues = allValues.Where(x => x.ObjectData.DisplayText.Length == 1 || !parentSelectedValues.Contains(x.ObjectData.DisplayText.Substring(0, 1))).ToList();
        }
    }
}
