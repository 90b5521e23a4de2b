/*
 * Mirrors the property's enum items as tickable entries. Each tick change is copied back to its
 * item, marks the property used and refreshes the joined captions. The commands only set ticks;
 * the per-entry handler subscribed in the constructor does the rest.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Data;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Machining
{
    /// <summary>
    /// Multi select list of the property's values. Ticking a value also marks the value itself,
    /// which is what the extracted parameter value is built from.
    /// </summary>
    public class MachiningFeatureMultiSelectValuePropertyViewModel : MachiningFeaturePropertyViewModel<IMachiningFeatureMultiValuePropertyExt>
    {
        private SimpleCommand _selectAllCommand;
        private SimpleCommand _selectOnlyCommand;

        public MachiningFeatureMultiSelectValuePropertyViewModel(IMachiningFeatureMultiValuePropertyExt property)
            : base(property)
        {
            // Initial ticks are taken from the items' own IsSelected.
            SelectableValues = new BindingList<ISelectableObject<IMachiningFeatureEnumItem>>(
                (property.Values ?? new List<IMachiningFeatureEnumItem>())
                .Select(p => (ISelectableObject<IMachiningFeatureEnumItem>)new SelectableObject<IMachiningFeatureEnumItem>(p, p.IsSelected)).ToList());
            foreach (var value in SelectableValues)
            {
                value.PropertyChanged += OnSelectableValueChanged;
            }
        }

        public BindingList<ISelectableObject<IMachiningFeatureEnumItem>> SelectableValues { get; }

        /// <summary>
        /// A new list is built on each read, in the order of SelectableValues.
        /// </summary>
        public List<ISelectableObject<IMachiningFeatureEnumItem>> SelectedSelectableValues => SelectableValues.Where(p => p.IsSelected).ToList();

        /// <summary>
        /// Captions are joined with a comma and a space, so ticked items A and B show "A, B"; with
        /// nothing ticked the result is an empty string.
        /// </summary>
        public string SelectedDisplayValues => string.Join(", ", SelectedSelectableValues.Select(p => p.ObjectData.Caption));

        public SimpleCommand SelectAllCommand => _selectAllCommand ?? (_selectAllCommand = new SimpleCommand(p =>
        {
            foreach (var value in SelectableValues)
            {
                value.IsSelected = true;
            }
        }));

        /// <summary>Selects the value given and deselects all others.</summary>
        public SimpleCommand SelectOnlyCommand => _selectOnlyCommand ?? (_selectOnlyCommand = new SimpleCommand(p =>
        {
            foreach (var value in SelectableValues)
            {
                // Entries are compared by reference to the command parameter, so a parameter that
                // is not one of the entries unticks all of them.
                value.IsSelected = value == p;
            }
        }));

        public override string GetStringValue()
        {
            return Property.ExtractPropertyValue();
        }

        private void OnSelectableValueChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only tick changes matter; other property changes of an entry are ignored.
            if (e.PropertyName != nameof(ISelectableObject<IMachiningFeatureEnumItem>.IsSelected))
            {
                return;
            }
            var value = (ISelectableObject<IMachiningFeatureEnumItem>)sender;
            // Copying the tick to the item keeps ExtractPropertyValue in step with the list.
            value.ObjectData.IsSelected = value.IsSelected;
            IsUsed = true;
            RaisePropertyChanged("SelectedValues");
            RaisePropertyChanged(nameof(SelectedDisplayValues));
        }
    }
}
