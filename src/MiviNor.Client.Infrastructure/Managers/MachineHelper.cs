namespace MiviNor.Client.Infrastructure.Managers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MiviNor.Client.Infrastructure.View_Models.Machine;
    using MiviNor.Client.Infrastructure.ViewModels.Machining;
    using MiviNor.Common.Core;
    using MiviNor.Data;
    using MiviNor.Data.NcMachine;
    using MiviNor.DataContractsInterface;
    using MiviNor.DataContractsInterface.MachiningFeature;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Interface.NcMachine;

    /// <summary>
    /// The machine helper.
    /// </summary>
    public static class MachineHelper
    {
        /// <summary>
        /// Updates existing properties based on updated properties and adds new ones.
        /// </summary>
        /// <param name="propertyMap">Existing properties.</param>
        /// <param name="updatedProperties">The updated properties.</param>
        public static void UpdateProperties(
            Dictionary<PropId, IObjectPropertyValue> propertyMap,
            IList<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> updatedProperties)
        {
            // Entries are only added or changed, never removed, so a property that is no longer in
            // the edited list keeps its old stored value. If the list holds the same PropertyId
            // twice, the later item is applied over the earlier one.
            foreach (IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> updatedProperty in updatedProperties)
            {
                var confirmedAssignedProperty = updatedProperty;
                IObjectPropertyValue existingProperty;
                // The return value is ignored; a missing key and a key mapped to null both leave
                // existingProperty null and are handled the same way.
                propertyMap.TryGetValue((PropId)confirmedAssignedProperty.Property.PropertyId, out existingProperty);
                if (existingProperty == null)
                {
                    // The key is set only when TryGetValue found nothing or found a null entry.
                    // A null entry under an existing key is replaced by the new value.
                    propertyMap[(PropId)updatedProperty.Property.PropertyId] = confirmedAssignedProperty.ToObjectPropertyValue();
                }
                else
                {
                    UpdatePropertyValue(existingProperty, updatedProperty);
                }
            }
        }

        /// <summary>
        /// Extracts turret data from turretViewModel and sets it to a new or existing NcTurret object which is returned.
        /// </summary>
        /// <param name="turretViewModel"> The turret View Model. </param>
        /// <param name="machine"> The machine. </param>
        /// <returns>
        /// New or existing NcTurret object whose data has been updated based on the provided turretViewModel data.
        /// </returns>
        public static INcTurret ExtractUpdatedNcTurret(
            this MachineTurretViewModel turretViewModel,
            INcMachine machine)
        {
            // An id of 0 is passed for a new turret, and GetComponentId also returns 0 when there
            // is no stored turret, so 0 stands for a component that has not been saved.
            INcTurret turret = null;
            if (turretViewModel.Turret != null)
            {
                // existing turret
                turret = turretViewModel.Turret;
                turret.Name = turretViewModel.ComponentName;
                turret.MaxPower = turretViewModel.MaximumPower;
                turret.MaxTorque = turretViewModel.MaximumTorque;
                turret.MaxSpeed = turretViewModel.MaximumSpindleSpeed;
                turret.MaxToolCapacity = turretViewModel.NumberOfTools;
                // Existing turrets get the same fields as the constructor gets for new ones; a
                // field added to one path has to be added to the other.
                turret.Connections = turretViewModel.PreferredCoupling;
            }
            else
            {
                // new turret
                turret = new NcTurret(
                    machine,
                    0,
                    turretViewModel.ComponentName,
                    turretViewModel.MaximumSpindleSpeed,
                    turretViewModel.MaximumPower,
                    turretViewModel.MaximumTorque,
                    turretViewModel.NumberOfTools,
                    turretViewModel.PreferredCoupling);
            }

            // UpdateProperties adds to the map directly, so the map has to exist first. This
            // covers a new turret and an existing turret stored without properties.
            if (turret.Properties == null)
            {
                turret.Properties = new Dictionary<PropId, IObjectPropertyValue>();
            }

            UpdateProperties(turret.Properties, turretViewModel.Properties);

            return turret;
        }

        /// <summary>
        /// Extracts spindle data from spindleViewModel and sets it to a new or existing NcSpindle object which is returned.
        /// </summary>
        /// <param name="spindleViewModel"> The spindle View Model. </param>
        /// <param name="machine"> The machine. </param>
        /// <returns>
        /// New or existing NcSpindle object whose data has been updated based on the provided spindleViewModel data.
        /// </returns>
        public static INcSpindle ExtractUpdatedNcSpindle(
            this MachineSpindleViewModel spindleViewModel,
            INcMachine machine)
        {
            INcSpindle spindle;
            if (spindleViewModel.Spindle != null)
            {
                // existing spindle
                spindle = spindleViewModel.Spindle;
                spindle.Name = spindleViewModel.ComponentName;
                spindle.MaxPower = spindleViewModel.MaximumPower;
                spindle.MaxTorque = spindleViewModel.MaximumTorque;
                spindle.MaxSpeed = spindleViewModel.MaximumSpindleSpeed;
            }
            else
            {
                // new spindle
                spindle = new NcSpindle(
                    machine,
                    0,
                    spindleViewModel.ComponentName,
                    spindleViewModel.MaximumSpindleSpeed,
                    spindleViewModel.MaximumPower,
                    spindleViewModel.MaximumTorque);
            }

            // Same as for turrets: the map must exist before UpdateProperties adds to it.
            if (spindle.Properties == null)
            {
                spindle.Properties = new Dictionary<PropId, IObjectPropertyValue>();
            }

            UpdateProperties(spindle.Properties, spindleViewModel.Properties);

            return spindle;
        }

        /// <summary>
        /// Create the Turret or Spindle View Model based on the type of the spindle.
        /// </summary>
        /// <param name="spindle"> The spindle. </param>
        /// <returns>
        /// A new MachineSpindleViewModel or MachineTurretViewModel object with data based on the spindle.
        /// </returns>
        public static MachineComponentViewModel ToTurretOrSpindleViewModel(this INcSpindle spindle)
        {
            if (spindle == null)
            {
                throw new ArgumentNullException("spindle");
            }

            // The turret check has to come first, because a turret is also passed in as an
            // INcSpindle and would otherwise get a plain spindle form.
            if (spindle is INcTurret)
            {
                return new MachineTurretViewModel(spindle as INcTurret);
            }

            return new MachineSpindleViewModel(spindle);
        }

        /// <summary>
        /// Gets the id of the spindle or turret based on the component type.
        /// </summary>
        /// <param name="component"> The component. </param>
        /// <returns> The id of the spindle or turret based on the component type. </returns>
        public static long GetComponentId(MachineComponentViewModel component)
        {
            if (component == null)
            {
                return 0;
            }

            // The turret form is tested first. If MachineTurretViewModel derives from
            // MachineSpindleViewModel, this order keeps a turret from being read through the
            // spindle branch.
            if (component is MachineTurretViewModel)
            {
                var turretWrapper = component as MachineTurretViewModel;
                if (turretWrapper.Turret != null)
                {
                    return turretWrapper.Turret.Id;
                }
            }
            else if (component is MachineSpindleViewModel)
            {
                var spindleWrapper = component as MachineSpindleViewModel;
                if (spindleWrapper.Spindle != null)
                {
                    return spindleWrapper.Spindle.Id;
                }
            }

            // Returned for a null component, a form with no stored record, or an unknown form
            // type, so callers cannot tell these cases apart.
            return 0;
        }

        /// <summary>
        /// Create properties.
        /// </summary>
        /// <param name="propertyGroup">
        /// The property Group.
        /// </param>
        /// <param name="propertyMap">
        /// The property Map.
        /// </param>
        /// <param name="unit">
        /// The unit.
        /// </param>
        /// <returns>
        /// List of <see cref="IMachiningFeatureProperty"/>.
        /// </returns>
        public static List<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> CreateBlockProperties(
            IMachiningFeaturePropertyGroupOfProperties propertyGroup,
            Dictionary<PropId, IObjectPropertyValue> propertyMap,
            Units unit)
        {
            // FeatureDescription is never offered for editing and gets no form entry, whatever the
            // group contains.
            var ignoreProperties = new HashSet<PropId>()
                                       {
                                           PropId.FeatureDescription
                                       };
            List<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> assignedProperties = new List<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>>();
            foreach (var property in propertyGroup.FeatureProperties)
            {
                if (!ignoreProperties.Contains((PropId)property.PropertyId))
                {
                    // The group's property is cloned so that values set on the new form below do
                    // not change the shared group definition.
                    var propertyClone = MachiningFeaturesHelper.Clone(property);
                    var newProperty = MachiningViewModelProvider.CreatePropertyViewModel(propertyClone, unit, true);

                    // The form is added before any stored value is applied, so a property with no
                    // stored value still appears with its cloned default.
                    assignedProperties.Add(newProperty);

                    if (propertyMap.ContainsKey((PropId)property.PropertyId))
                    {
                        var existingProperty = propertyMap[(PropId)property.PropertyId];
                        // A key mapped to null leaves the cloned default in place, the same as a
                        // missing key.
                        if (existingProperty != null)
                        {
                            if (newProperty is MachiningFeatureNumericPropertyViewModel)
                            {
                                (newProperty as MachiningFeatureNumericPropertyViewModel).StringValue = existingProperty.NumericValue.HasValue ? existingProperty.NumericValue.Value.ToStringTrimmed() : 0.0M.ToString();
                            }
                            else if (newProperty is MachiningFeatureStringPropertyViewModel)
                            {
                                (newProperty as MachiningFeatureStringPropertyViewModel).Value = existingProperty.StringValue;
                            }
                        }
                    }
                }
            }

            return assignedProperties;
        }

        /// <summary>
        /// The to object property value.
        /// </summary>
        /// <param name="property">
        /// The property.
        /// </param>
        /// <returns>
        /// The <see cref="ObjectPropertyValueExtended"/>.
        /// </returns>
        public static IObjectPropertyValue ToObjectPropertyValue(
            this IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }

            var propertyValue = new ObjectPropertyValueExtended()
            {
                PropertyId = (PropId)property.Property.PropertyId
            };

            if (property.Property is MachiningFeatureNumericPropertyExt)
            {
                // Same rule as in UpdatePropertyValue: the stored number is DefaultValue, and a
                // DefaultValue without a value throws here rather than storing null.
                propertyValue.NumericValue = (property.Property as MachiningFeatureNumericPropertyExt).DefaultValue.Value;
            }
            else
            {
                propertyValue.StringValue = property.GetStringValue();
            }

            return propertyValue;
        }

        /// <summary>
        /// The update property value.
        /// </summary>
        /// <param name="propertyToUpdate">
        /// The property to update.
        /// </param>
        /// <param name="property">
        /// The property.
        /// </param>
        public static void UpdatePropertyValue(this IObjectPropertyValue propertyToUpdate, IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> property)
        {
            if (property.Property is MachiningFeatureNumericPropertyExt)
            {
                // Numeric values are taken from the property's DefaultValue, not from the edited
                // string value, so the view model must have pushed its edit into DefaultValue
                // before this runs. Reading .Value throws when DefaultValue has no value.
                propertyToUpdate.NumericValue = (property.Property as MachiningFeatureNumericPropertyExt).DefaultValue.Value;
            }
            else
            {
                propertyToUpdate.StringValue = property.GetStringValue();
            }
        }
    }
}
