namespace MiviNor.Enumerations.Mcd
{
    #region Auto Enum from DB Generator

    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum AnalyticsActivityEventCategory
    {
        Undefined = 0,
        Click = 1,
        User = 2,
        DialogClose = 3,
        DialogOpen = 4,
        Navigation = 5,
        Filtering = 6,
    }

    #endregion Auto Enum from DB Generator
}
