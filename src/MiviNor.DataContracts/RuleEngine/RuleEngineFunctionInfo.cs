/*
 * Describes a rule engine function by its name, its kind, the type of its return value and the
 * ordered types of its input arguments.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.RuleEngine
{
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class RuleEngineFunctionInfo : IRuleEngineFunctionInfo
    {
        [DataMember]
        public string FunctionName { get; set; }
        /// <summary>
        /// DefaultValue is only metadata and never assigns the property, so a new instance holds
        /// the enum's zero value until it is set.
        /// </summary>
        [DataMember]
        [DefaultValue(RuleEngineFunctionType.Standard_OneArgOneReturnValue)]
        public RuleEngineFunctionType FunctionType { get; set; }
        [DataMember]
        [DefaultValue(RuleEngineFunctionArgType.Other)]
        public RuleEngineFunctionArgType ReturnParameterType { get; set; }

        /// <summary>
        /// The backing field starts as an empty list, so a constructed instance never begins with
        /// null; the data contract serializer skips field initializers, so a payload without this
        /// member leaves it null.
        /// </summary>
        [DataMember]
        public List<RuleEngineFunctionArgType> InputArgs { get { return _inputArgs; } set { _inputArgs = value; } }
        private List<RuleEngineFunctionArgType> _inputArgs = new List<RuleEngineFunctionArgType>();
    }
}
