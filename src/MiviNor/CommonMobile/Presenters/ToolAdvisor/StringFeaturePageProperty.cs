using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    /// <summary>
    /// Free text box for a string feature property; the text is read from and written to the
    /// wrapped property.
    /// </summary>
    public class StringFeaturePageProperty : FeaturePagePropertyBase<MachiningFeatureStringPropertyViewModel, IMachiningFeatureStringProperty>
    {
        public string Value
        {
            get { return Property.Value; }
            set
            {
                Property.Value = value;
                StartEditing();
            }
        }

        public StringFeaturePageProperty(MachiningFeatureStringPropertyViewModel stringProperty) : base(stringProperty)
        {
        }

        public override string ToString()
        {
            return $"{Title} - {Value}";
        }
    }
}
