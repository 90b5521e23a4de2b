using System.CodeDom.Compiler;

namespace MiviNor.Enumerations.Data
{
    #region Auto Enum from DB Generator

    using System;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum Unit
    {
        Undefined = 0,
        HB = 1,
        HRC = 2,
        Psi = 3,
        NOverMmSq = 4,

        M = 5,
        Mm = 6,
        In = 7,
        Lbs = 8,
        Kgs = 9,
    }

    #endregion Auto Enum from DB Generator
}
