/*
 * Holds a machining feature with its parameters, units, machine and component ids, and grouped
 * sequence results. Its display text is the localized MachiningStrategy name.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class MachiningFeatureStrategy : IMachiningFeatureStrategy
    {
        private string _name;
        /// <summary>
        /// The setter is private and the constructor never assigns it, so it stays false.
        /// </summary>
        public bool IsRootPage { get; private set; }
        public IMachiningFeature MachiningFeature { get; private set; }
        public Dictionary<string, string> FeatureParameters { get; set; }
        public Units Units { get; set; }
        public long MachineId { get; private set; }
        public long MachineComponentId { get; private set; }
        public IList<IMachiningSequenceGroup> GroupResults { get; set; }

        public MachiningFeatureStrategy(IMachiningFeature feature, Dictionary<string, string> parameters, Units units, long machineId, long machineComponentId)
        {
            MachiningFeature = feature;
            FeatureParameters = parameters;
            Units = units;
            MachineId = machineId;
            MachineComponentId = machineComponentId;
            // Read once at construction, so if the tag is not yet registered, ToString returns
            // null for the life of this object.
            _name = LocalizedResources.Get(LocalizedResources.Tags.MachiningStrategy);
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
