/*
 * Edits a free text machining feature parameter, keeping the text in the view model rather than on
 * the property; GetStringValue returns that text as it is.
 */
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// Free text input; a mandatory one must not be blank.
    /// </summary>
    public class MachiningFeatureStringPropertyViewModel : MachiningFeaturePropertyViewModel<IMachiningFeatureStringProperty>
    {
        private string _value;

        public MachiningFeatureStringPropertyViewModel(IMachiningFeatureStringProperty property)
            : base(property)
        {
            // The text is still null here, so a mandatory property starts with its error message.
            Validate();
        }

        public string Value
        {
            get { return _value; }
            set
            {
                // Assigning the same text again changes nothing: the property is not marked used
                // and is not validated again.
                if (SetProperty(ref _value, value, nameof(Value)))
                {
                    IsUsed = true;
                    Validate();
                }
            }
        }

        public override string GetStringValue()
        {
            return _value;
        }

        private void Validate()
        {
            ErrorMessage = IsMandatory && string.IsNullOrWhiteSpace(_value) ? Caption + " " + Resource.MandatoryField : null;
        }
    }
}
