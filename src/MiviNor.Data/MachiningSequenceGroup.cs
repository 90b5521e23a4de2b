/*
 * Holds a named group of tool-selector sequences with the feature, machine, machine component,
 * unit system and feature parameter map they belong to, and gives a display label. Name, Sequences
 * and Unit are fixed once built, while the ids and parameters stay settable.
 */
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using System.Collections.Generic;

namespace MiviNor.Data
{
    public class MachiningSequenceGroup : IMachiningSequenceGroup
    {

        public string Name { get; private set; }

        public IList<IToolSelectorSequenceExt> Sequences { get; private set; }

        public Dictionary<string, string> FeatureParameters { get; set; }

        public long FeatureId { get; set; }

        public Units Unit { get; private set; }

        public long MachineId { get; set; }

        public long MachineComponentId { get; set; }

        public bool IsRootPage  => false;

        public MachiningSequenceGroup(string name, IList<IToolSelectorSequenceExt> sequences, long featureId, Dictionary<string, string> parameters, Units unit, long machineId, long machineComponentId)
        {
            Name = name;
            Sequences = sequences;
            FeatureId = featureId;
            FeatureParameters = parameters;
            MachineId = machineId;
            MachineComponentId = machineComponentId;
            Unit = unit;
        }

        public override string ToString()
        {
            // A null Name falls back to the localized machining-strategy text; an empty name is
            // still returned as it is.
            return Name ?? LocalizedResources.Get(LocalizedResources.Tags.MachiningStrategy);
        }
    }
}
