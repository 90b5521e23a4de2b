/*
 * Names kinds of rule engine function, with Undefined as value 0.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum RuleEngineFunctionType
    {
        Undefined           = 0,
        MacroLike           = 1,
        Normal              = 2,
        ToolItemIdRequired  = 3,
        Standard_OneArgOneReturnValue = 4,
    }
}
