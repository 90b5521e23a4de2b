namespace MiviNor.Enumerations.Doc
{
    #region Auto Enum from DB Generator

    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum DocumentAction
    {
        Undefined = 0,
        Upload = 1,
        Download = 2,
        ClientDownload = 3,
        Delete = 4,
    }

    #endregion Auto Enum from DB Generator
}
