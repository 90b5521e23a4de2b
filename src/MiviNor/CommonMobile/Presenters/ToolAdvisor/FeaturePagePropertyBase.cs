/*
 * Base for one editable property row on a feature page: it wraps a typed property view model,
 * exposes its caption, unit and validity, and tracks its own visibility. The wrapped view model's
 * IsValid change notifications are re-raised as IsValid and Image changes for binding.
 * StartEditing marks the view model selected and raises EditingStarted, which an owning enum
 * property uses to record the active subproperty.
 */
using System;
using System.ComponentModel;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Common.Core.Helpers;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.MobilePresenters.Models;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    public abstract class FeaturePagePropertyBase<T, T1> : NotifyPropertyChangedBase, IInternalFeaturePagePropertyBase, 
        IFeaturePagePropertyWithUnits
        where T : class, IMachiningFeaturePropertyViewModel<T1> 
        where T1 : IMachiningFeatureProperty
    {
        public string Title { get; internal set; }
        public bool IsValid
        {
            get { return Property.IsValid; }
        }

        public string Unit
        {
            get { return Property.Unit; }
        }

        public virtual bool ShowIsValid { get; set; }

        private bool _isVisible;

        public virtual bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                // Raised on every set, even when the value is unchanged.
                OnPropertyChanged("IsVisible");
            }
        }

        public string Image
        {
            get
            {
                // Empty string when valid, otherwise the path of the invalid icon.
                return Property.IsValid ? "" : "/Icons/FromDesktop/is_invalid.png";
            }
        }

        public void StartEditing()
        {
            Property.IsSelected = true;
            OnEditingStarted();
        }

        public event Action<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> EditingStarted;

        protected virtual void OnEditingStarted()
        {
            var handler = EditingStarted;
            // The as-cast passes null if Property is not that interface type.
            if (handler != null) handler.Invoke(Property as IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>);
        }

        public T Property { get; private set; }

        public FeaturePagePropertyBase(T property)
        {
            Property = property;
            Property.PropertyChanged += PropertyOnPropertyChanged;
            Title = Property.Caption;
            // Example: caption "Depth" with code "D" gives "Depth (D)"; an empty code or one equal
            // to the caption leaves just the caption.
            if (Property.Code != Property.Caption && !string.IsNullOrEmpty(Property.Code))
            {
                Title = $"{Property.Caption} ({Property.Code})";
            }
            // IsVisible is virtual, so a derived override runs here before the derived constructor
            // body.
            IsVisible = true;
            ShowIsValid = true;
        }

        protected virtual void PropertyOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == FeaturePagePropertyHelper.IsValidPropertyName)
            {
                PropertyValueChanged();
            }
        }

        protected virtual void PropertyValueChanged()
        {
            OnPropertyChanged("Image");
            OnPropertyChanged("IsValid");
        }

        public IMachiningFeatureProperty DalProperty => Property.Property;

        public override string ToString()
        {
            return $"{Title}";
        }
    }
}
