using System;

namespace MiviNor.Enumerations.Constants
{
    /// <summary>
    /// This is a flags type with no zero member. A value of 0 selects no rule type, and types
    /// combine with |. For example, Test | Production = 0x0A.
    /// </summary>
    [Flags]
    public enum RuleTypeSelectionMode
    {
        SelectUndefinedRuleType     = 0x0001,
        SelectTestRuleType          = 0x0002,
        SelectDevelopmentRuleType   = 0x0004,
        SelectProductionRuleType    = 0x0008,
    }
}
