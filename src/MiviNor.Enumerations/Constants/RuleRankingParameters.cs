/*
 * Names the parameters read for rule ranking, numbered 0 to 21 without gaps, so each maps to one
 * integer.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum RuleRankingParameters
    {
        /// <summary>
        /// There is no Undefined member: WorkpieceMaterial is 0, so a default-initialised value
        /// reads as WorkpieceMaterial.
        /// </summary>
        WorkpieceMaterial  = 0,
        AxialDepthOfCut  = 1,
        RadialDepthOfCut  = 2,
        StartRadialDepthOfCut = 3,
        WorkpieceDiameter = 4,
        DepthOfHole = 5,
        RadialCutDepthIsPercent = 6,
        AxialCutDepthIsPercent = 7,
        Coolant = 8,
        CuttingCondition = 9,
        Application    = 10,
        RankingPropertyListPriceUserWeight = 11,
        RankingPropertyMRRUserWeight       = 12,
        RankingPropertyAgeUserWeight       = 13,
        RankingAlgo                        = 14,
        ClientName                         = 15,
        /// <summary>
        /// Material (16) and WorkpieceMaterial (0) are separate values.
        /// </summary>
        Material = 16,
        FilterOutInsertIdsWithMinimumNumberOfOperationsMatched = 17,
        AllowInsertWithMatchCountZeroShowUp = 18,
        OperationScoreWeightInPercentage = 19,
        GradeFreqProrateWeightInPercentage = 20,
        GradeMinPercentageForGradeSignificance = 21,
    }
}
