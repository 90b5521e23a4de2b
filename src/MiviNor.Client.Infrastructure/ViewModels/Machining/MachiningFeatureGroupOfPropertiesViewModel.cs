/*
 * Wraps one feature property group: it creates a property view model for each of the group's
 * properties in the given unit and subscribes to every one of them. The first property starts
 * selected. Changes raised by the child view models are relayed as notifications of the group
 * itself.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// One group of feature properties. A changed drop down selection becomes the group's
    /// selected property and is announced as DropDownSelectedValue; a changed enum choice also
    /// announces NeedsRefresh, because the visible child properties change with it. A property's
    /// changed validity is announced as IsValid, so the page checks its own again.
    /// </summary>
    public class MachiningFeatureGroupOfPropertiesViewModel : NotifyObject, IMachiningFeaturePropertyGroupViewModel<IMachiningFeaturePropertyGroupOfProperties>
    {
        private bool _isSelected;
        private IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> _selectedProperty;

        public MachiningFeatureGroupOfPropertiesViewModel(IMachiningFeaturePropertyGroupOfProperties group, Units unit = Units.Metric)
        {
            FeatureGroup = group;
            // A group whose FeatureProperties is null yields an empty list instead of throwing.
            FeatureProperties = (group.FeatureProperties ?? new List<IMachiningFeatureProperty>())
                .Select(p => MachiningViewModelProvider.CreatePropertyViewModel(p, unit, false)).ToList();
            foreach (var property in FeatureProperties)
            {
                // Without this subscription, selection and validity changes inside the children
                // would never reach the group.
                property.PropertyChanged += OnFeaturePropertyChanged;
            }
            // Null when the group has no properties.
            _selectedProperty = FeatureProperties.FirstOrDefault();
        }

        public IMachiningFeaturePropertyGroupOfProperties FeatureGroup { get; }

        public string Name => FeatureGroup.FeaturePropertyGroupName;

        public IList<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> FeatureProperties { get; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value, nameof(IsSelected)); }
        }

        public IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> SelectedProperty
        {
            get { return _selectedProperty; }
            set { SetProperty(ref _selectedProperty, value, nameof(SelectedProperty)); }
        }

        private void OnFeaturePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>.IsValid))
            {
                // Raised again under the same name, IsValid, so anything listening to the group
                // hears about the child's validity change.
                RaisePropertyChanged(e.PropertyName);
            }
            // The match is by string, so it covers any child that raises SelectedValue, such as
            // the enum property view model when its choice changes.
            if (e.PropertyName != "SelectedValue")
            {
                return;
            }
            // The sender is always one of the subscribed children, so the cast holds, and the
            // child that changed becomes the selected property.
            SelectedProperty = (IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>)sender;
            RaisePropertyChanged("DropDownSelectedValue");
            if (sender is MachiningFeatureEnumValuePropertyViewModel)
            {
                RaisePropertyChanged("NeedsRefresh");
            }
        }
    }
}
