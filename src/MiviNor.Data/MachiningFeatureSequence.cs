/*
 * Holds a fixed bundle made of a tool-selector sequence, feature parameters, feature, machine and
 * component ids, and a unit. All of these are set once in the constructor and then only read. The
 * object is never a root page, and its display text is the sequence name.
 */
using System;
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class MachiningFeatureSequence : IMachiningFeatureSequence
    {
        private IToolSelectorSequenceExt _sequence;
        
        private Dictionary<string, string> _parameters;
        private long _featureId;
        private long _machineId;
        private long _componentId;
        private Units _unit;

        public IToolSelectorSequenceExt Sequence { get { return _sequence; } }
        public Dictionary<string, string> FeatureParameters { get { return _parameters; } }
        public long MachineId { get { return _machineId; } }
        public long MachineComponentId { get { return _componentId; } }
        public long FeatureId { get { return _featureId; } }
        public Units Unit { get { return _unit; } }

        /// <summary>
        /// A null sequence or parameters throws ArgumentNullException. The parameters dictionary is
        /// stored by reference, so later changes by the caller show through FeatureParameters.
        /// </summary>
        public MachiningFeatureSequence(IToolSelectorSequenceExt sequence, Dictionary<string, string> parameters, long featureId, Units unit, long machineId, long componentId)
        {
            if (sequence == null) throw new ArgumentNullException("sequence");
            if (parameters == null) throw new ArgumentNullException("parameters");

            _sequence = sequence;
            _featureId = featureId;
            _parameters = parameters;
            _unit = unit;
            _machineId = machineId;
            _componentId = componentId;
        }
        /// <summary>
        /// Always return false for sequence.
        /// </summary>
        public bool IsRootPage
        {
            get { return false; }
        }
        public override string ToString()
        {
            // Reads the name through Info on each call.
            return _sequence.Info.SequenceName;
        }
    }
}
