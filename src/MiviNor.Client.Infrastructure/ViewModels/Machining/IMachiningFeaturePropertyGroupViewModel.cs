/*
 * View model for a group of machining feature properties. It exposes the group's name, a selection
 * flag, the underlying group and the selected property. T is covariant (out), so a view model over
 * a derived group type can be used where one over a base group type is expected.
 */
using MiviNor.DataContractsInterface.MachiningFeature;
using System.ComponentModel;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    public interface IMachiningFeaturePropertyGroupViewModel<out T> : INotifyPropertyChanged where T : IMachiningFeaturePropertyGroup
    {
        bool IsSelected { get; set; }
        string Name { get; }

        T FeatureGroup { get; }
        IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> SelectedProperty { get; set; }
    }
}
