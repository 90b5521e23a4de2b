namespace MiviNor.Enumerations.Enum
{
    #region Auto Enum from DB Generator

    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ModelComplexity
    {
        Undefined = 0,
        LWT = 1,
        GTM = 2,
        TDM = 3,
        HighResolution = 4,
        High = 5,
        Low = 6,
        DetailedModel = 7,
        Heavy = 8,
        Light = 9,
    }

    #endregion Auto Enum from DB Generator
}
