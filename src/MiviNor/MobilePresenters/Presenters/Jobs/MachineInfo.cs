/*
 * Builds, entirely in the constructor, the machine's image link and a list of titled groups of
 * label/value pairs. The first group has the machine's own fields. The components are then walked
 * in order, and each turret or spindle adds its own group while any other component type adds
 * nothing. Component numbers are turned into text with the current culture. Both exposed
 * properties are set once and are read-only afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MiviNor.Client.Infrastructure.View_Models.Machine;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.MobilePresenters.Presenters.Jobs
{
    /// <summary>
    /// A job's machine as the views show it: its image and groups of name/value rows, the general
    /// fields first and then one group per turret or spindle, in component order. The rows are the
    /// same for both kinds of screen.
    /// </summary>
    public class MachineInfo
    {
        public enum Kind
        {
            MachineList,
            JobMachine
        }

        public MachineInfo(MachineViewModel machine, IEnumerable<MachineComponentViewModel> components, Kind kind)
        {
            Image = machine.ImageUri;
            // The general group is always added first, so Informations is never empty, even when
            // there are no components.
            var informations = new List<MachineInfoItem>
            {
                new MachineInfoItem
                {
                    // The title is an empty string rather than null, so the general group has no
                    // heading text.
                    Title = "",
                    Properties =
                    {
                        new MachineInfoPropety(Resource.MachineName, machine.Name),
                        new MachineInfoPropety(Resource.MachineHourlyCost + ":", machine.MachineHourlyCost),
                        new MachineInfoPropety(Resource.MachineEfficiency + ":", machine.Efficiency),
                        new MachineInfoPropety(Resource.CreatedBy + ":", machine.MachineExt.Machine.MachineInfo.CreatedBy),
                        new MachineInfoPropety(Resource.LastModifiedBy + ":", machine.MachineExt.Machine.MachineInfo.LastModifiedBy),
                        new MachineInfoPropety(Resource.Notes + ":", machine.Comments)
                    }
                }
            };

            foreach (var component in components)
            {
                // The turret type is tested first; a component matching neither type is skipped
                // without a group.
                if (component is MachineTurretViewModel turret)
                {
                    informations.Add(new MachineInfoItem(Resource.TurretToolSpindle)
                    {
                        Properties =
                        {
                            new MachineInfoPropety(Resource.ComponentName, turret.ComponentName),
                            new MachineInfoPropety(Resource.MaximumPower, turret.MaximumPower.ToString(CultureInfo.CurrentCulture)),
                            new MachineInfoPropety(Resource.MaximumTorque, turret.MaximumTorque.ToString(CultureInfo.CurrentCulture))
                        }
                    });
                }
                else if (component is MachineSpindleViewModel spindle)
                {
                    informations.Add(new MachineInfoItem(Resource.Spindle)
                    {
                        Properties =
                        {
                            new MachineInfoPropety(Resource.ComponentName, spindle.ComponentName),
                            new MachineInfoPropety(Resource.SpeedAtMaxPower, spindle.MaximumSpindleSpeed.ToString(CultureInfo.CurrentCulture)),
                            new MachineInfoPropety(Resource.MaximumPower, spindle.MaximumPower.ToString(CultureInfo.CurrentCulture)),
                            new MachineInfoPropety(Resource.MaximumTorque, spindle.MaximumTorque.ToString(CultureInfo.CurrentCulture))
                        }
                    });
                }
            }

            // The list built here is exposed as IList; this class does not change it afterwards.
            Informations = informations;
        }

        public Uri Image { get; }

        public IList<MachineInfoItem> Informations { get; }
    }
}
