/*
 * Names rule engine config modes, with Default as value 0.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum RuleEngineConfigMode
    {
        Default = 0,
        Gen1    = 1,
        Gen2    = 2,
    }
}
