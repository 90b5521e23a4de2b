/*
 * Extends the numeric property with high and low tolerance texts; each change starts editing
 * first, then writes the text and reassigns Value to itself.
 */
using MiviNor.Client.Infrastructure.ViewModels.Machining;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    public class NumericFeaturePagePropertyWithTolerance: NumericFeaturePageProperty
    {
        public string HighTolerance
        {
            get { return Property.HighToleranceStringValue; }
            set
            {
                // Unlike the Value setter, editing is signalled before the write.
                StartEditing();
                Property.HighToleranceStringValue = value;
                Property.Value = Property.Value;
            }
        }

        public string LowTolerance
        {
            get { return Property.LowToleranceStringValue; }
            set
            {
                StartEditing();
                Property.LowToleranceStringValue = value;
                Property.Value = Property.Value;
            }
        }

        public NumericFeaturePagePropertyWithTolerance(MachiningFeatureNumericPropertyViewModel numericProperty) : base(numericProperty)
        {
        }

        public override string ToString()
        {
            // For "Depth - 10" with tolerances "0.2" and "-0.1" this gives "Depth - 10/0.2/-0.1".
            return string.Format("{0} - {1}/{2}", base.ToString(), HighTolerance, LowTolerance);
        }
    }
}
