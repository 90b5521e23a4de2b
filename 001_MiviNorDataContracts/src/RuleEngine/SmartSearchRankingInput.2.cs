using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContracts.Filters;

namespace MiviNor.DataContracts.RuleEngine
{
    /// <summary>
    /// Unlike its neighbours, this contract has no interface, and InsertObjectIds,
    /// NcMachParameters, AdjustForNcMachine and RankingInputParameters are public fields, all
    /// serialized.
    /// </summary>
    [DataContract (Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class SmartSearchRankingInput
    {
        /// <value type="clientfiltercontext">
        /// hand over filter values
        /// </value>
        [DataMember]
        public ClientFilterContext FilterContext {get;set;}
        [DataMember]
        public QueryContextFields QueryContextFields {get;set;}
        [DataMember]
        public List<long> InsertObjectIds;
        [DataMember]
        public long CutterObjectId {get;set;}
        [DataMember]
        public Dictionary<string, string> NcMachParameters;
        [DataMember]
        public bool AdjustForNcMachine;
        [DataMember]
        public Dictionary<string, string> RankingInputParameters;
    }
}
