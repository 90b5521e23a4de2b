/*
 * Names the argument types of rule engine functions; StringArg is 0 and so the default, while
 * Undefined is 4.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum RuleEngineFunctionArgType
    {
        StringArg = 0,
        DoubleArg = 1,
        IntegerArg = 2,
        VoidArg = 3,
        Undefined = 4,
        Other = 5,
    }
}
