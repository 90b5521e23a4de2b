namespace MiviNor.Enumerations.Data
{
    #region Auto Enum from DB Generator

    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ProcessInstanceType
    {
        Undefined = 0,
        MiviNor = 1,
        MiviNorManager = 2,
        MiviNorManagerLight = 3,
        ToolAssemblyModelBuilder = 4,
        MiviNorSupport = 5,
        MiviNorAccounts = 6,
        RichWebClient = 7,
        Unknown = Undefined,
        QueryServer = 8,
        ClientApp = 9,
        QueueServer = 10,
        PairImport = 11,
        SysavelImport = 12,
        Housekeeper = 13,
    }

    #endregion Auto Enum from DB Generator
}
