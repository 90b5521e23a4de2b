/*
 * Sequences found by a rule evaluation sequence search, together with the feature id, sequence id,
 * type and configuration parameter values of a custom tool.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts.RuleEngine
{
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]
    [KnownType(typeof(ToolSelectorSequence))]
    [KnownType(typeof(StringPair))]

    public class RuleEvaluationSequenceSearchResult : IRuleEvaluationSequenceSearchResult
    {
        [DataMember]
        public IEnumerable<IToolSelectorSequence> RuleSequences { get; set; }
        [DataMember]
        public Int32 CustomToolFeatureId { get; set; }
        [DataMember]
        public Int32 CustomToolSequenceId { get; set; }
        /// <summary>
        /// The serializer writes this private Int16 field and not the enum property, which has no
        /// DataMember, so the wire carries a plain number; both directions cast without checks, so
        /// any Int16 value passes whether or not the enum defines it.
        /// </summary>
        [DataMember]
        private Int16 _customToolType;
        public UserCustomToolType CustomToolType
        {
            get
            {
                return (UserCustomToolType)_customToolType;
            }
            set
            {
                _customToolType = (Int16)value;
            }
        }

        /// <summary>
        /// Elements are read as StringPair, which is registered as a known type, just as sequences
        /// are read as ToolSelectorSequence.
        /// </summary>
        [DataMember]
        public IEnumerable<IStringPair> CustomToolConfigParameterValues { get; set; }
     }
}
