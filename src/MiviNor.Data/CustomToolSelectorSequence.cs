/*
 * Adds custom tool configuration parameter pairs to a tool selector sequence, and passes info,
 * feature and operations to ToolSelectorSequenceExt unchanged. The pairs are kept as the given
 * enumerable and exposed read-only, so a lazy query would be evaluated again on every enumeration.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.DataContractsInterface.RuleEngine;

namespace MiviNor.Data
{
    public class CustomToolSelectorSequence : ToolSelectorSequenceExt
    {
        private readonly IEnumerable<IStringPair> _customToolConfigParameterValues;
        public IEnumerable<IStringPair> CustomToolConfigParameterValues { get { return _customToolConfigParameterValues; } }

        public CustomToolSelectorSequence(IToolSelectorSequence info, IMachiningFeature feature, IList<IToolSelectorOperation> operations, IEnumerable<IStringPair> customToolConfigParameterValues)
            : base(info, feature, operations)
        {
            _customToolConfigParameterValues = customToolConfigParameterValues;
        }
    }
}
