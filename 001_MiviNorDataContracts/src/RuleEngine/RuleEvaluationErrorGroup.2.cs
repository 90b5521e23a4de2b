using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts.RuleEngine
{
    /// <inheritdoc />
    [DataContract (Namespace = "MiviNor.DataContracts.RuleEngine")]
    [KnownType(typeof(RuleEvaluationError))]
    public class RuleEvaluationErrorGroup : IRuleEvaluationErrorGroup
    {
        /// <value type="productgroup">Product Group of assebmly for which the error occured</value> 
        [DataMember] public ProductGroup ProductGroup { get; set; }
        /// <value type="toolassemblytype">Tool Assembly Type for which rule evaluation failed</value> 
        [DataMember] public ToolAssemblyType TypeOfToolAssembly { get; set; }
        /// <value type="ruleevaluationerrorvalue">Evaluation errors</value> 
        [DataMember] public List<IRuleEvaluationError> EvaluationErrors { get; set; }
    }
}
