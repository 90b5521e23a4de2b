namespace MiviNor.Enumerations.Doc
{
    #region Auto Enum from DB Generator

    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum Access
    {
        Undefined = 0,
        Sessionless = 1,
        Anonymous = 2,
        AnyUser = 3,
        OwnerAndWorkgroup = 4,
        Owner = 5,
        ServerInternal = 6,
        Public = 7,
        ReadOnlyToOtherUsers = 8,
        PublicUpload = 9,
    }

    #endregion Auto Enum from DB Generator
}
