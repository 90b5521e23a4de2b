namespace MiviNor.Enumerations.Ecom
{
    #region Auto Enum from DB Generator

    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum PriceAdjustmentValueType
    {
        Undefined = 0,
        Percentage = 1,
        Multiplier = 2,
        Difference = 3,
        ExactValue = 4,
    }

    #endregion Auto Enum from DB Generator
}
