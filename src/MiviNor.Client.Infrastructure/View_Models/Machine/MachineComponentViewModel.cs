/*
 * Gives a spindle's name, maximum power, torque and speed, preferring values being edited over
 * stored ones. Each getter looks up a property in Properties by a PropId supplied by the subclass.
 * If no suitable property is found, it falls back to the stored spindle, and then to null or zero.
 * Properties starts empty, so stored values show until UpdateProperties builds the block through
 * MachineHelper. From then on, every property's change events are re-raised from this object under
 * the same name. Deletion only calls DeleteNotification, leaving the decision to the owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface.NcMachine;

namespace MiviNor.Client.Infrastructure.View_Models.Machine
{
    /// <summary>
    /// A spindle of a machine. Once its property block is built, the values shown are the ones
    /// being edited there; until then they are those of the stored spindle.
    /// </summary>
    public abstract class MachineComponentViewModel : NotifyObject
    {
        private readonly INcSpindle _component;
        /// <summary>
        /// These ids select which block properties stand for the name, power, torque and speed;
        /// each subclass passes its own set.
        /// </summary>
        private readonly PropId _nameId;
        private readonly PropId _powerId;
        private readonly PropId _torqueId;
        private readonly PropId _speedId;
        private ICommand _deleteCommand;

        protected MachineComponentViewModel(INcSpindle component, PropId nameId, PropId powerId, PropId torqueId, PropId speedId)
        {
            _component = component;
            _nameId = nameId;
            _powerId = powerId;
            _torqueId = torqueId;
            _speedId = speedId;
            Properties = new List<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>>();
        }

        public IList<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> Properties { get; private set; }

        /// <summary>
        /// Called to delete this component; the owner decides whether it really goes.
        /// </summary>
        public Action<MachineComponentViewModel> DeleteNotification { get; set; }

        /// <summary>
        /// The command is built once on first use, and it does nothing while DeleteNotification is
        /// null.
        /// </summary>
        public ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new SimpleCommand(p => DeleteNotification?.Invoke(this)));

        /// <summary>
        /// A found string property wins even when its value is null. Only a missing or non-string
        /// property falls back to the stored name, and a null component gives null.
        /// </summary>
        public string ComponentName => FindProperty(_nameId) is MachiningFeatureStringPropertyViewModel name ? name.Value : _component?.Name;

        /// <summary>
        /// The value comes from the edited number, then the stored value, then 0. A numeric
        /// property whose value is null also falls back to the stored value.
        /// </summary>
        public decimal MaximumPower => GetNumber(_powerId) ?? _component?.MaxPower ?? 0m;

        public decimal MaximumTorque => GetNumber(_torqueId) ?? _component?.MaxTorque ?? 0m;

        /// <summary>
        /// The decimal is cast to int, which drops the fraction: 1234.9 becomes 1234. A value
        /// outside the int range throws OverflowException.
        /// </summary>
        public int MaximumSpindleSpeed => (int)(GetNumber(_speedId) ?? _component?.MaxSpeed ?? 0);

        /// <summary>
        /// Builds the editable properties of the block from the stored values.
        /// </summary>
        public void UpdateProperties(IMachiningFeaturePropertyGroupOfProperties group, Dictionary<PropId, IObjectPropertyValue> propertyMap, Units unit)
        {
            // The old properties are unsubscribed before the list is replaced. This stops them
            // from raising events through this object and avoids double handlers on repeated
            // calls.
            foreach (var property in Properties)
            {
                property.PropertyChanged -= OnPropertyValueChanged;
            }
            Properties = MachineHelper.CreateBlockProperties(group, propertyMap, unit);
            foreach (var property in Properties)
            {
                property.PropertyChanged += OnPropertyValueChanged;
            }
            // Raised after the new list is wired, so bindings refresh to the new properties and
            // the values derived from them.
            RaisePropertyChanged(nameof(Properties));
        }

        protected decimal? GetNumber(PropId id)
        {
            // A missing property, or one that is not numeric, gives null so that callers can use
            // their fallback.
            return (FindProperty(id) as MachiningFeatureNumericPropertyViewModel)?.Value;
        }

        protected IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> FindProperty(PropId id)
        {
            // The first property whose PropertyId equals the enum's integer value is returned, or
            // null if there is none.
            return Properties.FirstOrDefault(p => p.Property.PropertyId == (int)id);
        }

        private void OnPropertyValueChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The name is forwarded unchanged, so listeners see the inner property's name rather
            // than ComponentName or the other getters.
            RaisePropertyChanged(e.PropertyName);
        }
    }
}
