using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MiviNor.DataContracts.Filters;

namespace MiviNor.DataContracts.RuleEngine
{
    /// <summary>
    /// Mixes public fields and properties; DataContractSerializer treats both the same once they
    /// carry DataMember.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class SmartSearchRankingInput
    {
        [DataMember]
        public ClientFilterContext FilterContext { get; set; }  // Coming from client-UI
        [DataMember]
        public List<Int64> InsertObjectIds;  // A list of all insert IDs for which rankning needs to be performed.
        /// <summary>
        /// Being optional, a null here should pair with AdjustForNcMachine false, as the field's
        /// own note states.
        /// </summary>
        [DataMember]
        public Dictionary<string, string> NcMachParameters; // Optional - could be null.
        [DataMember]
        public Boolean AdjustForNcMachine;     // The UI will always set this to true - unless a null was passed above
        [DataMember]
        public Dictionary<string, string> RankingInputParameters;  // Coming from client-UI
        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }
        [DataMember]
        public Int64 CutterObjectId { get; set; }

    }
}
