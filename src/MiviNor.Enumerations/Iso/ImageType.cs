namespace MiviNor.Enumerations.Iso
{
    #region Auto Enum from DB Generator

    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ImageType
    {
        Main = 1,
        Detail = 2,
    }

    #endregion Auto Enum from DB Generator
}
