/*
 * Edits a numeric feature property as text, mapping an empty entry to null and marking the
 * property as being edited after each change.
 */
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    public class NumericFeaturePageProperty: FeaturePagePropertyBase<MachiningFeatureNumericPropertyViewModel, IMachiningFeatureNumericProperty>, IFeaturePagePropertyWithUnits
    {
        public string Value
        {
            get { return Property.StringValue; }
            set
            {
                Property.StringValue = string.IsNullOrEmpty(value) ? null : value;
                // Reassigns Value to itself so its setter runs again after the text changes.
                Property.Value = Property.Value;
                StartEditing();
            }
        }

        public NumericFeaturePageProperty(MachiningFeatureNumericPropertyViewModel numericProperty) : base(numericProperty)
        {
        }

        public override string ToString()
        {
            // For Title "Depth" and Value "10" this gives "Depth - 10".
            return string.Format("{0} - {1}", Title, Value);
        }
    }
}
