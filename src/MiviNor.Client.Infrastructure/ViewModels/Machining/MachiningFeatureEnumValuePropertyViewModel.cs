/*
 * Builds the value list from the source property's valid enum values and creates one view model
 * for every child property that any value maps to. It then settles on a starting value and writes
 * its key back into Property.Value. Changing SelectedValue updates Property.Value, marks the
 * property as used, clears SelectedProperty and raises notifications so that bindings read
 * Properties again for the new value's children.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Data;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// Choice between values of an enum property, each value bringing its own child properties.
    /// The children of every value are built once; Properties holds those of the selected value.
    /// </summary>
    public class MachiningFeatureEnumValuePropertyViewModel : MachiningFeaturePropertyViewModel<IMachiningFeatureMetaEnumProperty>
    {
        /// <summary>
        /// Keyed by the child property instance, so a child that several enum values share has a
        /// single view model that keeps its state when the selection moves between those values.
        /// </summary>
        private readonly Dictionary<IMachiningFeatureProperty, IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> _children =
            new Dictionary<IMachiningFeatureProperty, IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>>();
        private IMachiningFeatureEnumItem _selectedValue;
        private IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> _selectedProperty;

        public MachiningFeatureEnumValuePropertyViewModel(IMachiningFeatureMetaEnumProperty property, Units unit)
            : base(property)
        {
            Values = property.SourceProperty.ValidEnumValue.ToFeatureEnumItems();
            if (property.ChildPropertiesMap != null)
            {
                // Distinct is needed because Dictionary.Add throws on a duplicate key, and the
                // same child can appear under more than one value.
                foreach (var child in property.ChildPropertiesMap.Values.SelectMany(p => p).Distinct())
                {
                    _children.Add(child, MachiningViewModelProvider.CreatePropertyViewModel(child, unit, false));
                }
            }
            AvailableProperties = _children.Values.ToList();
            // Looks for the value whose Key equals the stored Value; if none matches, including
            // when Value is null, the first value is used, and the result is null only when Values
            // is empty.
            _selectedValue = Values.FirstOrDefault(p => Equals(p.Key, property.Value)) ?? Values.FirstOrDefault();
            // Writes the chosen key back, so a stored value that matched nothing becomes the key
            // of the first value.
            property.Value = _selectedValue?.Key?.ToString();
        }

        public IList<IMachiningFeatureEnumItem> Values { get; }

        public IList<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> AvailableProperties { get; }

        /// <summary>
        /// The child properties of the selected value, in the order the value lists them.
        /// </summary>
        public IList<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> Properties
        {
            get
            {
                IList<IMachiningFeatureProperty> children;
                // A fresh empty list is returned when no value is selected, there is no map, the
                // map has no entry for the key, or the entry is null.
                if (_selectedValue == null || Property.ChildPropertiesMap == null
                    || !Property.ChildPropertiesMap.TryGetValue(_selectedValue.Key.ToString(), out children) || children == null)
                {
                    return new List<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>>();
                }
                // Returns the view models built in the constructor, so every read yields the same
                // instances in the value's own order.
                return children.Select(p => _children[p]).ToList();
            }
        }

        public IMachiningFeatureEnumItem SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                // Setting the same value again returns early, so it neither marks the property as
                // used nor clears SelectedProperty.
                if (Equals(_selectedValue, value))
                {
                    return;
                }
                _selectedValue = value;
                Property.Value = value?.Key?.ToString();
                IsUsed = true;
                // The previous selection belonged to the old value's children, so it is dropped.
                _selectedProperty = null;
                RaisePropertyChanged(nameof(SelectedValue));
                RaisePropertyChanged(nameof(Properties));
                RaisePropertyChanged(nameof(SelectedProperty));
            }
        }

        public IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> SelectedProperty
        {
            get { return _selectedProperty; }
            set { SetProperty(ref _selectedProperty, value, nameof(SelectedProperty)); }
        }

        /// <summary>
        /// Returns the key of the selected value as a string, or null when none is chosen.
        /// </summary>
        public override string GetStringValue()
        {
            return Property.Value;
        }
    }
}
