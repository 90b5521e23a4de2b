/*
 * Wraps a multi value property for a drop down: Values reads the property's items, and
 * SelectedValue reads and writes the property's Value directly, so the view model keeps no copy of
 * the selection.
 */
using System.Collections.Generic;
using MiviNor.Data;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// Drop down of the property's values; the selection is kept in the property's Value.
    /// </summary>
    public class MachiningFeatureMultiValuePropertyViewModel : MachiningFeaturePropertyViewModel<IMachiningFeatureMultiValuePropertyExt>
    {
        public MachiningFeatureMultiValuePropertyViewModel(IMachiningFeatureMultiValuePropertyExt property)
            : base(property)
        {
        }

        public IList<IMachiningFeatureEnumItem> Values => Property.Values;

        public IMachiningFeatureEnumItem SelectedValue
        {
            get { return Property.Value; }
            set
            {
                // Choosing the item already held does nothing, so the property is not marked used
                // and no change is raised.
                if (Equals(Property.Value, value))
                {
                    return;
                }
                Property.Value = value;
                IsUsed = true;
                RaisePropertyChanged(nameof(SelectedValue));
            }
        }

        public override string GetStringValue()
        {
            // With no item selected the value text is null, and ExtractPropertyValue is not
            // called.
            return Property.Value == null ? null : Property.ExtractPropertyValue();
        }
    }
}
