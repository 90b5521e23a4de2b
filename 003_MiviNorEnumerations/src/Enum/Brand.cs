namespace MiviNor.Enumerations.Enum
{
    #region Auto Enum from DB Generator

    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum Brand
    {
        Undefined = 0,
        MiviNor = 1,
        Ixrivik = 2,
        Dalnovel = 3,
        Talrodex = 4,
        Eldatix = 5,
        User = 6,
        MultipleStageless = 7,
        Melvirix = 8,
        ZenneLia = 9,

        Command = 10,
        All = 11,
        Raptor = 12,
        BigKaiser = 13,
        QuaroFen = 14,
        Zalvivia = 15,
        Ews = 16,
        Destiny = 17,
        Valvilia = 18,
        Quavarix = 19,

        Fenvito = 20,
        Alviria = 21,
        CyteTo = 22,
        Licensed = 23,
        DalnoVio = 24,
        RedLine = 25,
        BribeRix = 26,
        TalviVan = 27,
        CalteLor = 28,
        Other = 29,

        Garvarix = 30,
        IxbeLia = 31,
        Melrodex = 32,
        TapExtension = 33,
        ELVIFENAlbefen = 34,
        Miletix = 35,
        Jaltalin = 36,
        Meltazo = 37,
        Selratia = 38,
        Solriria = 39,

        JalrovikSGS = 40,
        Caltelin = 41,
        Cyvinor = 42,
        Allied = 43,
        Privebex = 44,
        Totem = 45,
        Selbeno = 46,
        ElrenorTool = 47,
        Pelvavel = 48,
        Draviria = 49,

        Soltezo = 50,
        Velrazo = 51,
        Braririo = 52,
        NorvaVia = 53,
        TalraRio = 54,
        ZalteLio = 55,
        Lanmetor = 56,
        ZenleVia = 57,
        Cyrino = 58,
        BridaZo = 59,

        Kurt = 60,
        McType = 61,
        Pct = 62,
        DmgMori = 63,
        CrossBrand = 64,
        YG1 = 65,
        ECommerce = 66,
        GorillaMill = 67,
        DormerPramet = 68,
    }

    #endregion Auto Enum from DB Generator
}
