/*
 * Input for validating a feature parameter script for a named rule and a tool item within a query
 * context, with the previous and original feature parameters and values passed as strings.
 */
using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.RuleEngine
{
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class ValidateFeatureParameterScriptInput
    {
        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }
        [DataMember]
        public Int64 ToolItemId { get; set; }
        [DataMember]
        public string FeatureParameterScript { get; set; }
        [DataMember]
        public string RuleName { get; set; }
        [DataMember]
        public string OptPrevFeatureParameters { get; set; }
        [DataMember]
        public string OptPrevFeatureValues { get; set; }
        [DataMember]
        public string OptOrigFeatureParameters { get; set; }
        [DataMember]
        public string OptOrigFeatureValues { get; set; }
        /// <summary>
        /// The provider ids come as one comma-separated string, so splitting it into ids is left to
        /// the code that receives it.
        /// </summary>
        [DataMember]
        public string ToolAdvisorProviderIdCsv { get; set; }
    }
}
