using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.RuleEngine
{
    /// <summary>
    /// DefaultValue does not affect DataContract serialization; a new instance starts at each
    /// enum's zero value.
    /// </summary>
    [DataContract(Namespace="MiviNor.DataContracts.RuleEngine")]
    public class RuleEngineFunctionInfo : IRuleEngineFunctionInfo
    {
        [DataMember]
        public string FunctionName{get;set;}
        [DataMember]
        [DefaultValue(RuleEngineFunctionType.undefined)]
        public RuleEngineFunctionType FunctionType{get; set;}
        [DataMember]
        [DefaultValue(RuleEngineFunctionArgType.boolean)]
        public RuleEngineFunctionArgType ReturnParameterType{get; set;}
        private List<RuleEngineFunctionArgType> _inputArgs = new List<RuleEngineFunctionArgType>();
        /// <summary>
        /// Initialized to an empty list, but the DataContract serializer skips field initializers,
        /// so a deserialized instance may hold null.
        /// </summary>
        [DataMember]
        public List<RuleEngineFunctionArgType> InputArgs {
			get { return _inputArgs; }
			set { _inputArgs = value; }
		}
    }
}
