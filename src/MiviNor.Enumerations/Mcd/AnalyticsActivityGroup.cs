namespace MiviNor.Enumerations.Mcd
{
    #region Auto Enum from DB Generator

    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum AnalyticsActivityGroup
    {
        Undefined = 0,
        ProductTree = 1,
        JobManagement = 2,
        ToolAssembly = 3,
        ToolAdvisor = 4,
        IndustrySolution = 5,
        User = 6,
        CartManagement = 7,
        CustomTool = 8,
        RssFeed = 10,
        Browse = 11,
    }

    #endregion Auto Enum from DB Generator
}
