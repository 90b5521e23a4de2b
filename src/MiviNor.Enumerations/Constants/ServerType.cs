/*
 * Names the server environments, numbered 0 to 39; Unknown is another name for Undefined (0).
 */
namespace MiviNor.Enumerations.Constants
{
    public enum ServerType
    {
        Undefined               = 0,
        LocalIIsDevelopment     = 1,
        FiddlerIIsDevelopment   = 2,
        LocalMsvs               = 3,
        FiddlerMsvs             = 4,

        /// <summary>
        /// Each member is explicitly numbered; giving a new member an already used number makes it
        /// an alias rather than a separate environment.
        /// </summary>
        Development             = 5,
        Build                   = 6,
        QA                      = 7,
        Stage                   = 8,
        PreProduction           = 9,
        InternalProduction      = 10,
        Production              = 11,
        Commercial = 12,
        Staging = 13,
        PairDebug = 14,
        Travel = 15,
        Test = 16,
        DevelopmentTest = 17,
        PairTest = 18,
        TestTest = 19,
        DEMOModeOn = 20,
        DECO = 21,
        AutoImport = 22,
        /// <summary>
        /// Since Unknown and Undefined share 0, ToString on 0 can return either name.
        /// </summary>
        Unknown = Undefined,
        DebugCommercial = 23,
        LocalDebug = 24,
        DevBetaMode = 25,
        Mobile = 26,
        Mock = 27,
        MiviNor = 28,
        OnlineX86X64 = 29,
        OnlineIntegratedWithPrerelease = 30,
        Integrated = 31,
        IntegratedWithPrerelease = 32,
        TestCloud = 33,
        Local = 34,
        Fiddler = 35,
        McDev = 36,
        McBuild = 37,
        McQA = 38,
        McStage = 39,
    }
}
