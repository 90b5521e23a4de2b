namespace MiviNor.Enumerations.Feature
{
    #region Auto Enum from DB Generator

    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum FeatureUsageLogType
    {
        Undefined = 0,
        ListDataForSequenceWithAllOperationsHaveAtLeastOneHit = 1,
        GetFeatureTree = 2,
    }

    #endregion Auto Enum from DB Generator
}
