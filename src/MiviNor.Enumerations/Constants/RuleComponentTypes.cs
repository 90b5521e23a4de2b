/*
 * Names rule component types; RuleOperation (3) and Operation (8), like the other such pairs, are
 * distinct values that compare unequal.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum RuleComponentTypes
    {
        Undefined = 0,
        RuleItself = 1,
        RuleSequence = 2,
        RuleOperation = 3,
        RuleGeometricalConstraint = 4,
        RuleMaterialConstraint = 5,
        RuleRankingData = 6,
        GeometricConstraint = 7,
        Operation = 8,
        Rule = 9,
        Sequence = 10,
        GeomConstraint = 11,
    }
}
