using System.CodeDom.Compiler;

namespace MiviNor.Enumerations.Data
{
    #region Auto Enum from DB Generator

    using System;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum Vendor
    {
        Undefined = 0,
        Command = 1,
        Miletix = 2,
        PrecisionCuttingTools = 3,
        TapExtension = 4,
        Solriria = 5,
        NorvaVia = 6,
        Melvirix = 7,
        Gorilla = 8,
        IxbeLia = 9,
        CalteLor = 10,
        JalrovikSgs = 11,
        Elrenor = 12,
        Kurt = 13,
    }

    #endregion Auto Enum from DB Generator
}
