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
    }

    #endregion Auto Enum from DB Generator
}
