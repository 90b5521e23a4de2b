/*
 * Adapts a multi-select view model for a feature page by exposing its selectable items, the
 * currently selected ones and its select-all command. Writing `SelectedSelectableValues` rewrites
 * the `IsSelected` flag of every item. The constructor turns list changes and `SelectedValues`
 * changes on the wrapped view model into a `SelectableValues` notification, so bound lists redraw.
 */
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Interface;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    public class MultiSelectFeaturePageProperty : FeaturePagePropertyBase<MachiningFeatureMultiSelectValuePropertyViewModel, IMachiningFeatureMultiValuePropertyExt>
    {
        /// <summary>
        /// This is compared against the property names raised by the wrapped view model's
        /// `PropertyChanged` event.
        /// </summary>
        private static readonly string SelectedValuesPropertyName = "SelectedValues";

        public string SelectedDisplayValues
        {
            get { return Property.SelectedDisplayValues; }
        }

        public IEnumerable<ISelectableObject<IMachiningFeatureEnumItem>> SelectedSelectableValues
        {
            get { return Property.SelectedSelectableValues; }
            set
            {
                // Assigning null is ignored and leaves the current selection untouched, so
                // clearing the selection takes an empty sequence rather than null.
                if (value == null)
                {
                    return;
                }

                // Every flag is cleared first, so items missing from the new value end up
                // unselected. For example, with A, B and C where A is selected, assigning {B, C}
                // leaves A false and B and C true.
                foreach (var selectableValue in SelectableValues)
                {
                    selectableValue.IsSelected = false;
                }

                // Flags are set on the objects passed in, so they only affect the list if they are
                // the same instances held in `SelectableValues`.
                foreach (var selectedValue in value)
                {
                    selectedValue.IsSelected = true;
                }
                // Editing is reported only after all flags hold the new selection.
                OnEditingStarted();
            }
        }
        public IList<ISelectableObject<IMachiningFeatureEnumItem>> SelectableValues
        {
            get { return Property.SelectableValues; }
        }

        public SimpleCommand SelectAllCommand
        {
            get { return Property.SelectAllCommand; }
        }

        public MultiSelectFeaturePageProperty(MachiningFeatureMultiSelectValuePropertyViewModel multiProperty) : base(multiProperty)
        {
            Title = Property.Caption;
            // Any `ListChanged` event on the wrapped list is re-raised as a change of
            // `SelectableValues`.
            multiProperty.SelectableValues.ListChanged += (s, e) =>
            {
                OnPropertyChanged(() => SelectableValues);
            };

            multiProperty.PropertyChanged += (s, e) =>
            {
                // Only `SelectedValues` is forwarded, and it is forwarded under the name
                // `SelectableValues`, since the selection lives in the items' flags. Other
                // property names are ignored.
                if (e.PropertyName == SelectedValuesPropertyName)
                {
                    OnPropertyChanged(() => SelectableValues);
                }
            };
        }

        public override string ToString()
        {
            // Gives "Title - selected display values", taken live from the wrapped view model.
            return string.Format("{0} - {1}", Title, Property.SelectedDisplayValues);
        }
    }
}
