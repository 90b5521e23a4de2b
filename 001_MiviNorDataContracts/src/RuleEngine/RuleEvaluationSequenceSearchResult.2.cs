using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.User;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.RuleEngine
{
    /// <inheritdoc />
    [DataContract (Namespace = "MiviNor.DataContracts.RuleEngine")]
    [KnownType(typeof(ToolSelectorSequence))]
    [KnownType(typeof(StringPair))]
    public class RuleEvaluationSequenceSearchResult : IRuleEvaluationSequenceSearchResult
    {
        /// <summary>
        /// Only this short is serialized; CustomToolType carries no DataMember and just casts to
        /// and from it.
        /// </summary>
        [DataMember] private short _customToolType;
        /// <inheritdoc />
        [DataMember]
        public IEnumerable<IToolSelectorSequence> RuleSequences { get; set; }

        /// <inheritdoc />
        [DataMember]
        public int CustomToolFeatureId { get; set; }

        /// <inheritdoc />
        [DataMember]
        public int CustomToolSequenceId { get; set; }

        /// <inheritdoc />
        public UserCustomToolType CustomToolType
        {
            // A short with no named UserCustomToolType member still casts through without error.
            get => (UserCustomToolType)_customToolType;
            set => _customToolType = (short)value;
        }

        /// <inheritdoc />
        [DataMember]
        public IEnumerable<IStringPair> CustomToolConfigParameterValues { get; set; }
    }
}
