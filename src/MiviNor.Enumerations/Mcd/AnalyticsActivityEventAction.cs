namespace MiviNor.Enumerations.Mcd
{
    #region Auto Enum from DB Generator

    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum AnalyticsActivityEventAction
    {
        Undefined = 0,
        ButtonClickEvent = 1,
        SelectFromListEvent = 2,
        AppExitEvent = 3,
        ContinueEvent = 4,
    }

    #endregion Auto Enum from DB Generator
}
