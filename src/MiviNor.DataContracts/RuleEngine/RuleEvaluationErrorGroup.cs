/*
 * Groups rule evaluation errors under one product group and one tool assembly type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts.RuleEngine
{
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]
    [KnownType(typeof(RuleEvaluationError))]
    public class RuleEvaluationErrorGroup : IRuleEvaluationErrorGroup
    {
        [DataMember]
        public ProductGroup ProductGroup { get; set; }

        [DataMember]
        public ToolAssemblyType TypeOfToolAssembly { get; set; }

        /// <summary>
        /// The list is typed by interface, and RuleEvaluationError is the registered known type
        /// used to read its elements.
        /// </summary>
        [DataMember]
        public List<IRuleEvaluationError> EvaluationErrors { get; set; }
    }
}
