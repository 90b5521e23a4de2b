using MiviNor.Enumerations.Constants;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.RuleEngine
{
    /// <summary>
    /// This is function info interface for reuseable rule engine functions.
    /// </summary>
    public interface IRuleEngineFunctionInfo
    {
        /// <summary>
        /// Signature of a reusable rule function: its name, its kind, its return type and its
        /// ordered input argument types.
        /// </summary>
        string FunctionName { get; set; }
        RuleEngineFunctionType FunctionType { get; set; }
        RuleEngineFunctionArgType ReturnParameterType { get; set; }
        /// <summary>
        /// Order matters, since the position in the list is the argument's position.
        /// </summary>
        List<RuleEngineFunctionArgType> InputArgs { get; set; }
    }
}
