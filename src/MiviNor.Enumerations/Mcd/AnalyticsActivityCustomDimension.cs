namespace MiviNor.Enumerations.Mcd
{
    #region Auto Enum from DB Generator

    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum AnalyticsActivityCustomDimension
    {
        Undefined = 0,
        ClientAppPrivateLabel = 1,
        Brand = 2,
        ClientVersion = 3,
        MaterialNumber = 4,
        Rank = 5,
        UserId = 6,
        Name = 7,
        TaskPerformed = 8,
        AppSource = 9,
        SelectedAsset = 10,
        OperationType = 11,
        MaterialTypePrimary = 12,
        ProductGroup = 13,
        ProductSubType = 14,
        ClientApp = 15,
        AppVersion = 16,
        Enterprise = 17,
        ActivityParameters4 = 18,
        ToolSelectionSequence = 19,
        Sef = 20,
    }

    #endregion Auto Enum from DB Generator
}
