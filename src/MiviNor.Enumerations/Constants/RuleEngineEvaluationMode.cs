/*
 * Bit flags choosing how the rule engine evaluates; the single-bit members run from 0x01 to 0x2000
 * and can be OR-ed together.
 */
using System;

namespace MiviNor.Enumerations.Constants
{
    [Flags]
    public enum RuleEngineEvaluationMode
    {
        /// <summary>
        /// Undefined holds bit 0x01 rather than 0, so a zero value has no name and
        /// HasFlag(Undefined) is true only when that bit is set.
        /// </summary>
        Undefined                                       = 0x01,
        IgnoreFeatureParameterScript                    = 0x02,
        IgnorePreConditionRule                          = 0x04,
        NonRecursiveEvaluatePreConditionRule            = 0x08,
        RecursiveEvaluatePreConditionRuleWithRanking    = 0x10,
        RecursiveEvaluatePreConditionRuleWithoutRanking = 0x20,
        EvaluateRuleWithRanking                         = 0x40,
        ReturnAllResults                                = 0x80,
        FindConnectedToolItemsAndNoRanking              = 0x100,
        TestSuiteWithNoRanking                          = 0x200,
        RuleEngineGen2                                  = 0x400,
        TestSuiteWithRanking                            = 0x800,
        RuleEngineGen1                                  = 0x1000,
        TestFreeFormAccuracy                            = 0x2000,
        /// <summary>
        /// The last five members are composites: 8193 is 0x2001, TestFreeFormAccuracy | Undefined,
        /// so HasFlag(TestFreeFormAccuracy) is true for each of 8193 to 8197.
        /// </summary>
        EvaluateRulesOnly = 8193,
        Normal = 8194,
        Both = 8195,
        OperationRuleComponentEvaluation = 8196,
        FilterEvaluation = 8197,
    }
}
