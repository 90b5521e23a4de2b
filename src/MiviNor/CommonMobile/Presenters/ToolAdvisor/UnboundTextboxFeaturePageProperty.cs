/*
 * A free-text feature-page property that is not bound to any machining view model. `Value` raises
 * only its own `ValueChanged` event when the text actually changes, while `IsValid` raises
 * `PropertyChanged` on every assignment. The constructor sets the property visible and valid, and
 * `StartEditing` reports editing with a null view model.
 */
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.MobilePresenters.Models;
using System;
using ClientInfrastructure = MiviNor.Client.Infrastructure;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    public class UnboundTextboxFeaturePageProperty : NotifyPropertyChangedBase, IFeaturePagePropertyBase
    {
        #region value
        /// <summary>
        /// Backing field for `Value`. It stays null until text is assigned.
        /// </summary>
        string _value;
        public event EventHandler ValueChanged;
        protected virtual void OnValueChanged()
        {
            EventHandler handler = ValueChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                // String `==` compares contents, so assigning identical text is silent. Null and
                // an empty string count as different, so switching between them raises the event.
                if (_value == value) return;
                _value = value;
                // Only `ValueChanged` is raised. No `PropertyChanged` is sent for `Value`, so
                // bindings on it are not notified by this setter.
                OnValueChanged();
            }
        }
        #endregion

        #region ctor
        public UnboundTextboxFeaturePageProperty(string title)
        {
            Title = title;
            IsVisible = true;
            // Set through the setter, so `PropertyChanged` for `IsValid` fires during
            // construction, before anyone can have subscribed.
            IsValid = true;
        }
        #endregion
        #region base members

        public string Title { get; private set; }
        public void StartEditing()
        {
            // Null stands in for the view model, because none exists behind this property.
            OnEditingStarted(null);
        }

        public event Action<ClientInfrastructure.ViewModels.Machining.IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> EditingStarted;
        protected virtual void OnEditingStarted(ClientInfrastructure.ViewModels.Machining.IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> obj)
        {
            var handler = EditingStarted;
            if (handler != null) handler.Invoke(obj);
        }

        /// <summary>
        /// This flag is only stored, for the view to decide between a single-line and a multi-line
        /// editor.
        /// </summary>
        public bool Multiline { get; set; }

        #region overrides

        public override string ToString()
        {
            // Gives "Title - Value". A null value renders as empty.
            return string.Format("{0} - {1}", Title, Value);
        }

        #endregion

        #region validity

        bool _isValid;
        /// <summary>
        /// Raises `PropertyChanged` on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsValid { get { return _isValid; } set { _isValid = value; OnPropertyChanged("IsValid"); } }
        public bool ShowIsValid { get; set; }

        #endregion

        public bool IsVisible { get; set; }
        #endregion
    }
}
