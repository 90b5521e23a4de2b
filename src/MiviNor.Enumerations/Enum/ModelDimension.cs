namespace MiviNor.Enumerations.Enum
{
    #region Auto Enum from DB Generator

    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ModelDimension
    {
        Undefined = 0,
        _2D = 1,
        _3D = 2,
    }

    #endregion Auto Enum from DB Generator
}
