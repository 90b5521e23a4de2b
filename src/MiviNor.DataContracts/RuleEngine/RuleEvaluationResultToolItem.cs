/*
 * Base result for one tool item, holding its property values and an image name; the cutter,
 * insert, misc and adaptive classes derive from it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.RuleEngine;

namespace MiviNor.DataContracts.RuleEngine
{
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]
    [KnownType(typeof(ObjectPropertyValue))]
    [KnownType(typeof(ObjectPropertyValueWithPropertyLangSpecInfo))]
    public class RuleEvaluationResultToolItem : IRuleEvaluationResultToolItem
    {
        /// <summary>
        /// The values may be plain or language-specific property values, and both are registered as
        /// known types.
        /// </summary>
        [DataMember]
        public List<IObjectPropertyValue> ObjectPropertyValues { get; set; }
        
        [DataMember]
        public string ToolItemImageName { get; set; }
    }
}
