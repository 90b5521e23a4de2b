/*
 * A combobox feature-page property that is not bound to any machining view model. It holds its own
 * item list and selection, raises `SelectedValueChanged` and then `PropertyChanged` when the
 * selection changes, and always reports itself as valid. `StartEditing` raises `EditingStarted`
 * with null, because no view model stands behind it. An optional command and command title can be
 * attached for the view to show next to the combobox.
 */
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using ClientInfrastructure = MiviNor.Client.Infrastructure;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    public class UnboundComboboxFeaturePageProperty : NotifyPropertyChangedBase, IComboboxFeaturePageProperty, IComboboxCommand
    {
        #region selected value
        /// <summary>
        /// Backing field for `SelectedValue`. It stays null until a value is assigned.
        /// </summary>
        IMachiningFeatureEnumItem _selectedValue;

        public event EventHandler SelectedValueChanged;
        protected virtual void OnSelectedValueChanged()
        {
            var handler = SelectedValueChanged;
            if (handler != null) handler.Invoke(this, EventArgs.Empty);
        }

        public IMachiningFeatureEnumItem SelectedValue
        {
            get
            {
                return _selectedValue;
            }
            set
            {
                // The comparison uses reference identity, not `Equals`. Assigning a distinct but
                // equal item still raises both events, while reassigning the same instance, or
                // null over null, is silent.
                if (ReferenceEquals(_selectedValue, value)) return;
                _selectedValue = value;
                // `SelectedValueChanged` subscribers run before data-binding listeners see
                // `PropertyChanged`.
                OnSelectedValueChanged();
                OnPropertyChanged("SelectedValue");
            }
        }

        #endregion
        #region selectable values
        IList<IMachiningFeatureEnumItem> _selectableValues;
        public IList<IMachiningFeatureEnumItem> SelectableValues
        {
            get { return _selectableValues; }
            // The list reference is stored as given, not copied, and the notification fires even
            // when the same list is assigned again.
            set
            {
                _selectableValues = value;
                OnPropertyChanged("SelectableValues");
            }
        }
        #endregion
        #region image

        public string Image { get; set; }
        #endregion
        #region ctor
        public UnboundComboboxFeaturePageProperty(string title)
        {
            Title = title;
            IsVisible = true;
            // Starts with an empty list so the view can enumerate it before any items are
            // supplied. It becomes null only if someone assigns null later.
            SelectableValues = new List<IMachiningFeatureEnumItem>();
        }
        #endregion
        #region base members

        public string Title { get; private set; }
        /// <summary>
        /// Validity is fixed at true and has no setter, so this property never shows as invalid.
        /// </summary>
        public bool IsValid { get { return true; } }
        public bool ShowIsValid { get; set; }
        public bool IsVisible { get; set; }

        /// <summary>
        /// Passes null as the view model. Handlers of `EditingStarted` must therefore accept null
        /// for unbound properties.
        /// </summary>
        public void StartEditing()
        {
            OnEditingStarted(null);
        }

        public event Action<ClientInfrastructure.ViewModels.Machining.IMachiningFeaturePropertyViewModel<MiviNor.DataContractsInterface.MachiningFeature.IMachiningFeatureProperty>> EditingStarted;
        protected virtual void OnEditingStarted(ClientInfrastructure.ViewModels.Machining.IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> obj)
        {
            var handler = EditingStarted;
            if (handler != null) handler.Invoke(obj);
        }

        public override string ToString()
        {
            // Uses `base.ToString()` rather than `Title`. With no selection the conditional yields
            // null, which `string.Format` renders as empty, so the text ends in " - ".
            return string.Format("{0} - {1}", base.ToString(), SelectedValue == null ? null : SelectedValue.Caption);
        }
        #endregion
        #region command

        /// <summary>
        /// `CommandTitle` and `Command` are only stored here. Nothing in this class runs the
        /// command.
        /// </summary>
        public string CommandTitle { get; set; }

        public ICommand Command { get; set; }

        #endregion
    }
}
