/*
 * Holds what every machining feature property view model shares: the wrapped property, display
 * text read straight from it, and change-notifying state for error message, selection, use and
 * unit label. Subclasses validate by setting ErrorMessage, and IsValid is derived from it. Each
 * subclass supplies GetStringValue to turn its input into value text.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// Shared part of the machining feature property view models: caption, code, validity,
    /// selection and use state of the wrapped property.
    /// </summary>
    public abstract class MachiningFeaturePropertyViewModel<T> : NotifyObject, IMachiningFeaturePropertyViewModel<T> where T : IMachiningFeatureProperty
    {
        private string _errorMessage;
        private bool _isSelected;
        private bool _isUsed;
        private string _unit;

        protected MachiningFeaturePropertyViewModel(T property)
        {
            Property = property;
            // A mandatory property always takes part in the evaluation.
            _isUsed = property.IsMandatory;
        }

        public T Property { get; }

        public string Caption => Property.Caption;

        public string Code => Property.DisplaySymbol;

        public string Description => Property.ShortDescription;

        public bool IsMandatory => Property.IsMandatory;

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                // IsValid has no field of its own, so it is raised here and only when the message
                // actually changed.
                if (SetProperty(ref _errorMessage, value, nameof(ErrorMessage)))
                {
                    RaisePropertyChanged(nameof(IsValid));
                }
            }
        }

        /// <summary>
        /// A null message and an empty one both count as valid.
        /// </summary>
        public bool IsValid => string.IsNullOrEmpty(_errorMessage);

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value, nameof(IsSelected)); }
        }

        public bool IsUsed
        {
            get { return _isUsed; }
            set { SetProperty(ref _isUsed, value, nameof(IsUsed)); }
        }

        public string Unit
        {
            get { return _unit; }
            set { SetProperty(ref _unit, value, nameof(Unit)); }
        }

        /// <summary>
        /// The display image is used when it is set; otherwise the property image is used.
        /// </summary>
        public int ImageId => Property.DisplayImageId ?? Property.PropertyImageId;

        /// <summary>
        /// HasImage is false for an id of 0 or below.
        /// </summary>
        public bool HasImage => ImageId > 0;

        public abstract string GetStringValue();
    }
}
