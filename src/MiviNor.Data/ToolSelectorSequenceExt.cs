/*
 * Wraps a tool-selector sequence together with the machining feature and operation list it was
 * built with, exposing them read-only and showing the sequence name as its text.
 */
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using System;
using System.Collections.Generic;

namespace MiviNor.Data
{
    public class ToolSelectorSequenceExt : IToolSelectorSequenceExt
    {
        private readonly IToolSelectorSequence _info;
        private IList<IToolSelectorOperation> _operations;
        private readonly IMachiningFeature _feature;

        public IMachiningFeature Feature => _feature;

        public IToolSelectorSequence Info => _info;
        public IList<IToolSelectorOperation> Operations
        {
            get => _operations;
        }

        public ToolSelectorSequenceExt(IToolSelectorSequence info, IMachiningFeature feature, IList<IToolSelectorOperation> operations)
        {
            // Only the sequence is required, because ToString reads its name; feature and
            // operations may be null.
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }
            _feature = feature;
            _info = info;
            _operations = operations;
        }

        public override string ToString()
        {
            return _info.SequenceName;
        }
    }
}
