using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.RuleEngine;

namespace MiviNor.DataContracts.RuleEngine
{

    /// <inheritdoc />
    [DataContract (Namespace = "MiviNor.DataContracts.RuleEngine")]
    [KnownType(typeof(ObjectPropertyValue))]
    [KnownType(typeof(ObjectPropertyValueWithPropertyLangSpecInfo))]
    public class RuleEvaluationResultToolItem : IRuleEvaluationResultToolItem
    {
        ///<value type="objectpropertyvalue list">List of Tool Related Properties</value>   
        [DataMember] public List<IObjectPropertyValue> ObjectPropertyValues { get; set; }
        /// <value type="string">Tool Item Image Name</value> 
        [DataMember] public string ToolItemImageName { get; set; }
    }
}
