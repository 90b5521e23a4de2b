namespace MiviNor.Enumerations.Feature
{
    #region Auto Enum from DB Generator

    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum RankingProperty
    {
        Age = 1,
        ListPrice = 2,
        GradeRating = 3,
        MRR = 4,
        DiameterFeedRate = 5,
        RunCost = 6,
        FeedRate = 7,
        DeflectionFactor = 8,
        ToolCount = 9,
        CuttingLength = 10,
        CuttingSpeedFeed = 11,
        InsertAngle = 12,
        TurningFinish = 13,
        InsertCornerRadius = 14,
        RadialTurningMRR = 15,
        AxialTurningMRR = 16,
        Speed = 17,
        NominalBoreBarDiameter = 18,
        NominalDiameter = 20,
        PlungeGrooveMRR = 21,
        TraverseGrooveMRR = 22,
        DeflectionFactorGC = 23,
        ProfileGroove = 24,
        PreCondition = 25,
        LtaSum = 26,
        NumberOfConnections = 27,
        AdapterFrontEndDynamicStiffness = 28,
        AdapterFrontEndStaticStiffness = 29,
        AdapterFrontEndTorque = 30,
        AdapterFrontEndRunOut = 31,
        WeightSum = 32,
        AdapterSynchronizedSpindle = 33,
        AdapterNonSynchronizedSpindle = 34,
        TurnThreadInsertGeometry = 35,
        McGfRankingProp1 = 36,
    }

    #endregion Auto Enum from DB Generator
}
