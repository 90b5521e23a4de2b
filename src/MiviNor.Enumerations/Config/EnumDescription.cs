/*
 * Maps configuration enum values to display text through eight extension methods named
 * Description, so callers write value.Description(). There is one method each for ApplicationType,
 * DatabasePushJobState, Platform, DatabaseId, PublisherId, DatabaseType, DatabasePushJobType and
 * WebServerMode. Every overload has the same shape: a local starts as "Unknown", a switch
 * overwrites it in the one case that matches, and a single return hands it back. So none of them
 * throws or returns null. The methods share no state and read nothing but their argument. Labels
 * are fixed string literals written in the code, not read from attributes or resources.
 */
using System;
using System.ComponentModel;

namespace MiviNor.Enumerations.Config
{
    /// <summary>
    /// Turns configuration enum values into readable labels, with one static overload per enum
    /// type. The compiler picks the overload from the argument's static type, so passing a value as
    /// int or object will not reach these methods.
    /// </summary>
    public static class EnumDescription
    {
        /// <summary>
        /// Any value without a case, including an integer cast to ApplicationType that names no
        /// member, falls through and returns "Unknown". No exception is thrown.
        /// </summary>
        public static string Description(this ApplicationType enumeration)
        {
            // The default holds for any value the switch does not match, so "Unknown" never comes
            // from a named case.
            string strReturn = "Unknown";
            // Switching on an enum compares its underlying integer value. If two ApplicationType
            // members ever shared one number, only one of them could have a case here, because
            // duplicate case values do not compile. Both members would then return that case's
            // label.
            switch (enumeration)
            {
                // Undefined has its own case, so a value set to that member reads "Undefined",
                // while a value with no case reads "Unknown". The two words let a reader tell a
                // value explicitly marked undefined from one this method does not know.
                case ApplicationType.Undefined:
                    strReturn = "Undefined";
                    break;
                // Every case assigns the local and then breaks. C# does not let control fall from
                // one non-empty case section into the next, so leaving out a break is a compile
                // error rather than a silent switch to a later label.
                case ApplicationType.ServerApp:
                    strReturn = "ServerApp";
                    break;
                // The label differs from the member name, so these labels cannot be parsed back
                // into enum values.
                case ApplicationType.KmtWebSearchApp:
                    strReturn = "KmtWebSearchApp (formerly WebApp)";
                    break;
                // ModelBuilder, Manager and Support return their member names unchanged. For these
                // members the result is the same text as calling ToString() on the value, which is
                // not true of every case in this switch.
                case ApplicationType.ModelBuilder:
                    strReturn = "ModelBuilder";
                    break;
                case ApplicationType.Manager:
                    strReturn = "Manager";
                    break;
                // Manager and ManagerLight are separate members with separate labels. A text check
                // such as StartsWith("Manager") on the result would match both, so compare enum
                // values when the two must be told apart.
                case ApplicationType.ManagerLight:
                    strReturn = "ManagerLight";
                    break;
                case ApplicationType.Support:
                    strReturn = "Support";
                    break;
                // AccountsApi returns "Accounts Api Server" and Accounts returns "Accounts
                // Client". The labels add a server or client word the member names do not carry,
                // and both begin with "Accounts".
                case ApplicationType.AccountsApi:
                    strReturn = "Accounts Api Server";
                    break;
                case ApplicationType.Accounts:
                    strReturn = "Accounts Client";
                    break;
                // RichWebClient, DesktopClient and RuleBuilderClient get labels with spaces
                // between the words. Only cases whose label equals the member name, such as
                // "Manager", could be turned back into a value with Enum.Parse.
                case ApplicationType.RichWebClient:
                    strReturn = "Rich Web Client";
                    break;
                case ApplicationType.DesktopClient:
                    strReturn = "Desktop Client";
                    break;
                case ApplicationType.RuleBuilderClient:
                    strReturn = "Rule Builder Client";
                    break;
                // Test is the last case. A member added to ApplicationType later still compiles
                // against this method with no warning, and it returns "Unknown" here until a case
                // for it is written.
                case ApplicationType.Test:
                    strReturn = "Test";
                    break;
            }
            // At most one case runs, so the returned text is either that case's label or the
            // initial "Unknown". The method never returns null or an empty string.
            return strReturn;
        }

        /// <summary>
        /// Returns a label for a copy job's state. Some labels are full sentences rather than short
        /// names, so callers should not assume a fixed width or single-word text.
        /// </summary>
        public static string Description(this DatabasePushJobState enumeration)
        {
            // Starts from the same "Unknown" text as the other overloads, so a job state with no
            // case below comes back as that single word. Every listed state except Undefined,
            // Created and Running comes back as a longer phrase or sentence.
            string strReturn = "Unknown";
            switch (enumeration)
            {
                case DatabasePushJobState.Undefined:
                    strReturn = "Undefined";
                    break;
                // Created, like Undefined and Running, returns its member name unchanged. These
                // are the only job states whose label can be compared directly with the name.
                case DatabasePushJobState.Created:
                    strReturn = "Created";
                    break;
                // SkippedQueue is for a job skipped before it was queued. SkippedExec is for a job
                // skipped at run time. The two labels tell these cases apart.
                case DatabasePushJobState.SkippedQueue:
                    strReturn = "Job was not added to queue because a similar job is already queued.";
                    break;
                // The Queued label says the job is ready to run during the next execute request.
                // This method only returns that text; it does not queue, run or check any job.
                case DatabasePushJobState.Queued:
                    strReturn = "Queued, ready to run during next execute request.";
                    break;
                // Running keeps the bare member name. Taken together, the labels describe a job
                // moving from Created through Queued and Running to Completed or Failed, with
                // skipped, stalled and cancelled states as other outcomes. The switch itself
                // enforces no such order.
                case DatabasePushJobState.Running:
                    strReturn = "Running";
                    break;
                // Zombie describes a job that started and never finished, as opposed to Failed,
                // which the label reports as a failure.
                case DatabasePushJobState.Zombie:
                    strReturn = "It started but stalled and never completed.";
                    break;
                case DatabasePushJobState.SkippedExec:
                    strReturn = "Skiped by the System because it duplicated another job that just completed.";
                    break;
                // UserCancelled, like SkippedQueue and SkippedExec, describes a job that did not
                // run to completion without calling it a failure. Only the Failed label uses the
                // word "Failed".
                case DatabasePushJobState.UserCancelled:
                    strReturn = "Cancelled by a User before it started.";
                    break;
                // Completed's label adds a word after the member name, so comparing the result
                // with "Completed" does not match. Test the enum value, not the text, to find
                // finished jobs.
                case DatabasePushJobState.Completed:
                    strReturn = "Completed succesfully";
                    break;
                // Failed returns "The job Failed." with a trailing period. A Zombie job's label
                // does not contain "Failed", so scanning labels for that word would not find
                // stalled jobs.
                case DatabasePushJobState.Failed:
                    strReturn = "The job Failed.";
                    break;
            }
            // Labels that end with a period, such as Failed's, and labels without one, such as
            // Running's, both come back exactly as written. No trimming, casing or formatting is
            // applied before the return.
            return strReturn;
        }

        /// <summary>
        /// Returns a label for a deployment stage. Each label matches its member name, and values
        /// without a case return "Unknown".
        /// </summary>
        public static string Description(this Platform enumeration)
        {
            // For each listed member the label equals the member name, so the result matches
            // enumeration.ToString() for those values. The two differ only for values with no
            // case, where this method gives "Unknown" and ToString() does not.
            string strReturn = "Unknown";
            switch (enumeration)
            {
                case Platform.Undefined:
                    strReturn = "Undefined";
                    break;
                case Platform.Development:
                    strReturn = "Development";
                    break;
                case Platform.Build:
                    strReturn = "Build";
                    break;
                // QA is written in capitals both as a member and as a label. The WebServerMode
                // overload returns the same "QA" text for its own QA member, so the label alone
                // does not show which enum a value came from.
                case Platform.QA:
                    strReturn = "QA";
                    break;
                case Platform.Stage:
                    strReturn = "Stage";
                    break;
                // PreProduction and InternalProduction sit between Stage and Production. Case
                // order does not affect which label a value gets, because each value matches at
                // most one case.
                case Platform.PreProduction:
                    strReturn = "PreProduction";
                    break;
                case Platform.InternalProduction:
                    strReturn = "InternalProduction";
                    break;
                // Trace: Platform.Production matches this case, sets "Production" and breaks to
                // the return. A value that names no member skips every case and returns "Unknown".
                case Platform.Production:
                    strReturn = "Production";
                    break;
            }

            // Because the labels equal the names, Enum.Parse could turn this overload's results
            // back into Platform values. The exception is "Unknown", which no longer carries the
            // value that came in.
            return strReturn;
        }

        /// <summary>
        /// Returns a label for a database identifier. Most labels repeat the member name. A few,
        /// such as MiviNorAccountsMvc, MiviNorAssembly, MiviNorAspState and UnitTestFile, return
        /// descriptive text instead, so the label is not a stable key for lookups.
        /// </summary>
        public static string Description(this DatabaseId enumeration)
        {
            // Most members come in groups of five that share a prefix and end in Data,
            // DataStaging, File, FileStaging or TempCache. Each member has its own case, and in
            // those groups the label is the member name, so the text still shows which of the five
            // kinds a database is.
            string strReturn = "Unknown";
            switch (enumeration)
            {
                // Undefined returns "Undefined", as in every other overload, so the text for a
                // value set to Undefined is the same across these enum types.
                case DatabaseId.Undefined:
                    strReturn = "Undefined";
                    break;
                // Each new DatabaseId member needs its own case here. Without one, it is shown as
                // "Unknown".
                case DatabaseId.MiviNorMaster:
                    strReturn = "MiviNorMaster";
                    break;
                // MiviNorData and MiviNorFile pair a data member and a file member without the
                // staging variants the vendor groups have in this switch. Their labels are the
                // member names.
                case DatabaseId.MiviNorData:
                    strReturn = "MiviNorData";
                    break;
                case DatabaseId.MiviNorFile:
                    strReturn = "MiviNorFile";
                    break;
                // The Ixrivik group starts here, but IxrivikTempCache is handled further down
                // beside other temp caches. The cases for one prefix are not always in one block,
                // so search the whole switch when adding or changing a member.
                case DatabaseId.IxrivikData:
                    strReturn = "IxrivikData";
                    break;
                case DatabaseId.IxrivikDataStaging:
                    strReturn = "IxrivikDataStaging";
                    break;
                case DatabaseId.IxrivikFile:
                    strReturn = "IxrivikFile";
                    break;
                case DatabaseId.IxrivikFileStaging:
                    strReturn = "IxrivikFileStaging";
                    break;
                case DatabaseId.TalrodexData:
                    strReturn = "TalrodexData";
                    break;
                case DatabaseId.TalrodexDataStaging:
                    strReturn = "TalrodexDataStaging";
                    break;
                case DatabaseId.TalrodexFile:
                    strReturn = "TalrodexFile";
                    break;
                case DatabaseId.TalrodexFileStaging:
                    strReturn = "TalrodexFileStaging";
                    break;
                case DatabaseId.EldatixData:
                    strReturn = "EldatixData";
                    break;
                case DatabaseId.EldatixDataStaging:
                    strReturn = "EldatixDataStaging";
                    break;
                case DatabaseId.EldatixFile:
                    strReturn = "EldatixFile";
                    break;
                case DatabaseId.EldatixFileStaging:
                    strReturn = "EldatixFileStaging";
                    break;
                // MiviNorPublisherData returns "MiviNor Publisher Data" with spaces. Even though
                // the words match the member name, the label does not equal it, so a name
                // comparison would fail.
                case DatabaseId.MiviNorPublisherData:
                    strReturn = "MiviNor Publisher Data";
                    break;
                case DatabaseId.MiviNorBoot:
                    strReturn = "MiviNorBoot";
                    break;
                // IxrivikRule and, later, IxrivikRuleFile return their names. MiviNorRule returns
                // "MiviNor Rule" with a space, while MiviNorRuleFile returns its name without one,
                // so related members do not share one label style.
                case DatabaseId.IxrivikRule:
                    strReturn = "IxrivikRule";
                    break;
                // MiviNorUserDataMirror and MiviNorUserData are distinct members with distinct
                // cases. Because "MiviNorUserDataMirror" begins with "MiviNorUserData", a prefix
                // or contains check on the returned text would match both.
                case DatabaseId.MiviNorUserDataMirror:
                    strReturn = "MiviNorUserDataMirror";
                    break;
                case DatabaseId.MiviNorUserData:
                    strReturn = "MiviNorUserData";
                    break;
                case DatabaseId.MiviNorUserFile:
                    strReturn = "MiviNorUserFile";
                    break;
                case DatabaseId.IxrivikRuleFile:
                    strReturn = "IxrivikRuleFile";
                    break;
                case DatabaseId.IxrivikTempCache:
                    strReturn = "IxrivikTempCache";
                    break;
                case DatabaseId.MiviNorVersion:
                    strReturn = "MiviNorVersion";
                    break;
                // TalrodexTempCache and EldatixTempCache are placed here, away from the rest of
                // their groups. Moving them would change no result, because every case value is
                // distinct and order does not matter.
                case DatabaseId.TalrodexTempCache:
                    strReturn = "TalrodexTempCache";
                    break;
                case DatabaseId.EldatixTempCache:
                    strReturn = "EldatixTempCache";
                    break;
                case DatabaseId.MelvirixData:
                    strReturn = "MelvirixData";
                    break;
                case DatabaseId.MelvirixDataStaging:
                    strReturn = "MelvirixDataStaging";
                    break;
                case DatabaseId.MelvirixFile:
                    strReturn = "MelvirixFile";
                    break;
                case DatabaseId.MelvirixFileStaging:
                    strReturn = "MelvirixFileStaging";
                    break;
                case DatabaseId.MelvirixTempCache:
                    strReturn = "MelvirixTempCache";
                    break;
                case DatabaseId.ZenneLiaData:
                    strReturn = "ZenneLiaData";
                    break;
                case DatabaseId.ZenneLiaDataStaging:
                    strReturn = "ZenneLiaDataStaging";
                    break;
                case DatabaseId.ZenneLiaFile:
                    strReturn = "ZenneLiaFile";
                    break;
                case DatabaseId.ZenneLiaFileStaging:
                    strReturn = "ZenneLiaFileStaging";
                    break;
                case DatabaseId.ZenneLiaTempCache:
                    strReturn = "ZenneLiaTempCache";
                    break;
                case DatabaseId.CommandData:
                    strReturn = "CommandData";
                    break;
                case DatabaseId.CommandDataStaging:
                    strReturn = "CommandDataStaging";
                    break;
                case DatabaseId.CommandFile:
                    strReturn = "CommandFile";
                    break;
                case DatabaseId.CommandFileStaging:
                    strReturn = "CommandFileStaging";
                    break;
                case DatabaseId.CommandTempCache:
                    strReturn = "CommandTempCache";
                    break;
                // IxrivikCustomTool, IxrivikDataRebuild and, further down, IxrivikFileUpdate add
                // members to the Ixrivik prefix beyond the usual five. Each still returns its own
                // name.
                case DatabaseId.IxrivikCustomTool:
                    strReturn = "IxrivikCustomTool";
                    break;
                case DatabaseId.IxrivikDataRebuild:
                    strReturn = "IxrivikDataRebuild";
                    break;
                case DatabaseId.RaptorData:
                    strReturn = "RaptorData";
                    break;
                case DatabaseId.RaptorDataStaging:
                    strReturn = "RaptorDataStaging";
                    break;
                case DatabaseId.RaptorFile:
                    strReturn = "RaptorFile";
                    break;
                case DatabaseId.RaptorFileStaging:
                    strReturn = "RaptorFileStaging";
                    break;
                case DatabaseId.RaptorTempCache:
                    strReturn = "RaptorTempCache";
                    break;
                case DatabaseId.BigKaiserDataStaging:
                    strReturn = "BigKaiserDataStaging";
                    break;
                case DatabaseId.BigKaiserFileStaging:
                    strReturn = "BigKaiserFileStaging";
                    break;
                case DatabaseId.BigKaiserTempCache:
                    strReturn = "BigKaiserTempCache";
                    break;
                case DatabaseId.BigKaiserData:
                    strReturn = "BigKaiserData";
                    break;
                case DatabaseId.BigKaiserFile:
                    strReturn = "BigKaiserFile";
                    break;
                case DatabaseId.QuaroFenData:
                    strReturn = "QuaroFenData";
                    break;
                case DatabaseId.QuaroFenDataStaging:
                    strReturn = "QuaroFenDataStaging";
                    break;
                case DatabaseId.QuaroFenFile:
                    strReturn = "QuaroFenFile";
                    break;
                case DatabaseId.QuaroFenFileStaging:
                    strReturn = "QuaroFenFileStaging";
                    break;
                case DatabaseId.QuaroFenTempCache:
                    strReturn = "QuaroFenTempCache";
                    break;
                case DatabaseId.ZalviviaData:
                    strReturn = "ZalviviaData";
                    break;
                case DatabaseId.ZalviviaDataStaging:
                    strReturn = "ZalviviaDataStaging";
                    break;
                case DatabaseId.ZalviviaFile:
                    strReturn = "ZalviviaFile";
                    break;
                case DatabaseId.ZalviviaFileStaging:
                    strReturn = "ZalviviaFileStaging";
                    break;
                case DatabaseId.ZalviviaTempCache:
                    strReturn = "ZalviviaTempCache";
                    break;
                case DatabaseId.EwsDataStaging:
                    strReturn = "EwsDataStaging";
                    break;
                case DatabaseId.EwsData:
                    strReturn = "EwsData";
                    break;
                case DatabaseId.EwsFileStaging:
                    strReturn = "EwsFileStaging";
                    break;
                case DatabaseId.EwsTempCache:
                    strReturn = "EwsTempCache";
                    break;
                case DatabaseId.EwsFile:
                    strReturn = "EwsFile";
                    break;
                case DatabaseId.DestinyData:
                    strReturn = "DestinyData";
                    break;
                case DatabaseId.DestinyDataStaging:
                    strReturn = "DestinyDataStaging";
                    break;
                case DatabaseId.DestinyFile:
                    strReturn = "DestinyFile";
                    break;
                case DatabaseId.DestinyFileStaging:
                    strReturn = "DestinyFileStaging";
                    break;
                case DatabaseId.DestinyTempCache:
                    strReturn = "DestinyTempCache";
                    break;
                case DatabaseId.IxrivikFileUpdate:
                    strReturn = "IxrivikFileUpdate";
                    break;
                case DatabaseId.ValviliaData:
                    strReturn = "ValviliaData";
                    break;
                case DatabaseId.ValviliaDataStaging:
                    strReturn = "ValviliaDataStaging";
                    break;
                case DatabaseId.ValviliaFile:
                    strReturn = "ValviliaFile";
                    break;
                case DatabaseId.ValviliaFileStaging:
                    strReturn = "ValviliaFileStaging";
                    break;
                case DatabaseId.ValviliaTempCache:
                    strReturn = "ValviliaTempCache";
                    break;
                case DatabaseId.QuavarixData:
                    strReturn = "QuavarixData";
                    break;
                case DatabaseId.QuavarixDataStaging:
                    strReturn = "QuavarixDataStaging";
                    break;
                case DatabaseId.QuavarixFile:
                    strReturn = "QuavarixFile";
                    break;
                case DatabaseId.QuavarixFileStaging:
                    strReturn = "QuavarixFileStaging";
                    break;
                case DatabaseId.QuavarixTempCache:
                    strReturn = "QuavarixTempCache";
                    break;
                // This label describes the contents instead of repeating the member name.
                case DatabaseId.MiviNorAccountsMvc:
                    strReturn = "Mvc User, Session";
                    break;
                // The Fenvito group, like TalviVan's below, lists DataStaging before Data. The
                // order of cases within a group varies through this switch and has no effect on
                // the label returned.
                case DatabaseId.FenvitoDataStaging:
                    strReturn = "FenvitoDataStaging";
                    break;
                case DatabaseId.FenvitoData:
                    strReturn = "FenvitoData";
                    break;
                case DatabaseId.FenvitoFileStaging:
                    strReturn = "FenvitoFileStaging";
                    break;
                case DatabaseId.FenvitoFile:
                    strReturn = "FenvitoFile";
                    break;
                case DatabaseId.FenvitoTempCache:
                    strReturn = "FenvitoTempCache";
                    break;
                case DatabaseId.AlviriaData:
                    strReturn = "AlviriaData";
                    break;
                case DatabaseId.AlviriaDataStaging:
                    strReturn = "AlviriaDataStaging";
                    break;
                case DatabaseId.AlviriaFile:
                    strReturn = "AlviriaFile";
                    break;
                case DatabaseId.AlviriaFileStaging:
                    strReturn = "AlviriaFileStaging";
                    break;
                case DatabaseId.AlviriaTempCache:
                    strReturn = "AlviriaTempCache";
                    break;
                case DatabaseId.TalviVanDataStaging:
                    strReturn = "TalviVanDataStaging";
                    break;
                case DatabaseId.TalviVanData:
                    strReturn = "TalviVanData";
                    break;
                case DatabaseId.TalviVanFileStaging:
                    strReturn = "TalviVanFileStaging";
                    break;
                case DatabaseId.TalviVanFile:
                    strReturn = "TalviVanFile";
                    break;
                case DatabaseId.TalviVanTempCache:
                    strReturn = "TalviVanTempCache";
                    break;
                case DatabaseId.DalnoVioData:
                    strReturn = "DalnoVioData";
                    break;
                case DatabaseId.DalnoVioDataStaging:
                    strReturn = "DalnoVioDataStaging";
                    break;
                case DatabaseId.DalnoVioFile:
                    strReturn = "DalnoVioFile";
                    break;
                case DatabaseId.DalnoVioFileStaging:
                    strReturn = "DalnoVioFileStaging";
                    break;
                case DatabaseId.DalnoVioTempCache:
                    strReturn = "DalnoVioTempCache";
                    break;
                case DatabaseId.RedLineDataStaging:
                    strReturn = "RedLineDataStaging";
                    break;
                case DatabaseId.RedLineData:
                    strReturn = "RedLineData";
                    break;
                case DatabaseId.RedLineFileStaging:
                    strReturn = "RedLineFileStaging";
                    break;
                case DatabaseId.RedLineFile:
                    strReturn = "RedLineFile";
                    break;
                case DatabaseId.RedLineTempCache:
                    strReturn = "RedLineTempCache";
                    break;
                case DatabaseId.BribeRixDataStaging:
                    strReturn = "BribeRixDataStaging";
                    break;
                case DatabaseId.BribeRixData:
                    strReturn = "BribeRixData";
                    break;
                case DatabaseId.BribeRixFileStaging:
                    strReturn = "BribeRixFileStaging";
                    break;
                case DatabaseId.BribeRixFile:
                    strReturn = "BribeRixFile";
                    break;
                case DatabaseId.BribeRixTempCache:
                    strReturn = "BribeRixTempCache";
                    break;
                case DatabaseId.CalteLorData:
                    strReturn = "CalteLorData";
                    break;
                case DatabaseId.CalteLorDataStaging:
                    strReturn = "CalteLorDataStaging";
                    break;
                case DatabaseId.CalteLorFile:
                    strReturn = "CalteLorFile";
                    break;
                case DatabaseId.CalteLorFileStaging:
                    strReturn = "CalteLorFileStaging";
                    break;
                case DatabaseId.CalteLorTempCache:
                    strReturn = "CalteLorTempCache";
                    break;
                case DatabaseId.GarvarixData:
                    strReturn = "GarvarixData";
                    break;
                case DatabaseId.GarvarixDataStaging:
                    strReturn = "GarvarixDataStaging";
                    break;
                case DatabaseId.GarvarixFile:
                    strReturn = "GarvarixFile";
                    break;
                case DatabaseId.GarvarixFileStaging:
                    strReturn = "GarvarixFileStaging";
                    break;
                case DatabaseId.GarvarixTempCache:
                    strReturn = "GarvarixTempCache";
                    break;
                case DatabaseId.IxbeLiaData:
                    strReturn = "IxbeLiaData";
                    break;
                case DatabaseId.IxbeLiaDataStaging:
                    strReturn = "IxbeLiaDataStaging";
                    break;
                case DatabaseId.IxbeLiaFile:
                    strReturn = "IxbeLiaFile";
                    break;
                case DatabaseId.IxbeLiaFileStaging:
                    strReturn = "IxbeLiaFileStaging";
                    break;
                case DatabaseId.IxbeLiaTempCache:
                    strReturn = "IxbeLiaTempCache";
                    break;
                case DatabaseId.MelrodexData:
                    strReturn = "MelrodexData";
                    break;
                case DatabaseId.MelrodexDataStaging:
                    strReturn = "MelrodexDataStaging";
                    break;
                case DatabaseId.MelrodexFile:
                    strReturn = "MelrodexFile";
                    break;
                case DatabaseId.MelrodexFileStaging:
                    strReturn = "MelrodexFileStaging";
                    break;
                case DatabaseId.MelrodexTempCache:
                    strReturn = "MelrodexTempCache";
                    break;
                case DatabaseId.TapExtensionData:
                    strReturn = "TapExtensionData";
                    break;
                case DatabaseId.TapExtensionDataStaging:
                    strReturn = "TapExtensionDataStaging";
                    break;
                case DatabaseId.TapExtensionFile:
                    strReturn = "TapExtensionFile";
                    break;
                case DatabaseId.TapExtensionFileStaging:
                    strReturn = "TapExtensionFileStaging";
                    break;
                case DatabaseId.TapExtensionTempCache:
                    strReturn = "TapExtensionTempCache";
                    break;
                case DatabaseId.ELVIFENAlbefenData:
                    strReturn = "ELVIFENAlbefenData";
                    break;
                case DatabaseId.ELVIFENAlbefenDataStaging:
                    strReturn = "ELVIFENAlbefenDataStaging";
                    break;
                case DatabaseId.ELVIFENAlbefenFile:
                    strReturn = "ELVIFENAlbefenFile";
                    break;
                case DatabaseId.ELVIFENAlbefenFileStaging:
                    strReturn = "ELVIFENAlbefenFileStaging";
                    break;
                case DatabaseId.ELVIFENAlbefenTempCache:
                    strReturn = "ELVIFENAlbefenTempCache";
                    break;
                case DatabaseId.MiletixData:
                    strReturn = "MiletixData";
                    break;
                case DatabaseId.MiletixDataStaging:
                    strReturn = "MiletixDataStaging";
                    break;
                case DatabaseId.MiletixFile:
                    strReturn = "MiletixFile";
                    break;
                case DatabaseId.MiletixFileStaging:
                    strReturn = "MiletixFileStaging";
                    break;
                case DatabaseId.MiletixTempCache:
                    strReturn = "MiletixTempCache";
                    break;
                case DatabaseId.JaltalinData:
                    strReturn = "JaltalinData";
                    break;
                case DatabaseId.JaltalinDataStaging:
                    strReturn = "JaltalinDataStaging";
                    break;
                case DatabaseId.JaltalinFile:
                    strReturn = "JaltalinFile";
                    break;
                case DatabaseId.JaltalinFileStaging:
                    strReturn = "JaltalinFileStaging";
                    break;
                case DatabaseId.JaltalinTempCache:
                    strReturn = "JaltalinTempCache";
                    break;
                case DatabaseId.MeltazoData:
                    strReturn = "MeltazoData";
                    break;
                case DatabaseId.MeltazoDataStaging:
                    strReturn = "MeltazoDataStaging";
                    break;
                case DatabaseId.MeltazoFile:
                    strReturn = "MeltazoFile";
                    break;
                case DatabaseId.MeltazoFileStaging:
                    strReturn = "MeltazoFileStaging";
                    break;
                case DatabaseId.MeltazoTempCache:
                    strReturn = "MeltazoTempCache";
                    break;
                case DatabaseId.SelratiaData:
                    strReturn = "SelratiaData";
                    break;
                case DatabaseId.SelratiaDataStaging:
                    strReturn = "SelratiaDataStaging";
                    break;
                case DatabaseId.SelratiaFile:
                    strReturn = "SelratiaFile";
                    break;
                case DatabaseId.SelratiaFileStaging:
                    strReturn = "SelratiaFileStaging";
                    break;
                case DatabaseId.SelratiaTempCache:
                    strReturn = "SelratiaTempCache";
                    break;
                case DatabaseId.SolririaData:
                    strReturn = "SolririaData";
                    break;
                case DatabaseId.SolririaDataStaging:
                    strReturn = "SolririaDataStaging";
                    break;
                case DatabaseId.SolririaFile:
                    strReturn = "SolririaFile";
                    break;
                case DatabaseId.SolririaFileStaging:
                    strReturn = "SolririaFileStaging";
                    break;
                case DatabaseId.SolririaTempCache:
                    strReturn = "SolririaTempCache";
                    break;
                case DatabaseId.JalrovikData:
                    strReturn = "JalrovikData";
                    break;
                case DatabaseId.JalrovikDataStaging:
                    strReturn = "JalrovikDataStaging";
                    break;
                case DatabaseId.JalrovikFile:
                    strReturn = "JalrovikFile";
                    break;
                case DatabaseId.JalrovikFileStaging:
                    strReturn = "JalrovikFileStaging";
                    break;
                case DatabaseId.JalrovikTempCache:
                    strReturn = "JalrovikTempCache";
                    break;
                case DatabaseId.CaltelinData:
                    strReturn = "CaltelinData";
                    break;
                case DatabaseId.CaltelinDataStaging:
                    strReturn = "CaltelinDataStaging";
                    break;
                case DatabaseId.CaltelinFile:
                    strReturn = "CaltelinFile";
                    break;
                case DatabaseId.CaltelinFileStaging:
                    strReturn = "CaltelinFileStaging";
                    break;
                case DatabaseId.CaltelinTempCache:
                    strReturn = "CaltelinTempCache";
                    break;
                case DatabaseId.CyvinorData:
                    strReturn = "CyvinorData";
                    break;
                case DatabaseId.CyvinorDataStaging:
                    strReturn = "CyvinorDataStaging";
                    break;
                case DatabaseId.CyvinorFile:
                    strReturn = "CyvinorFile";
                    break;
                case DatabaseId.CyvinorFileStaging:
                    strReturn = "CyvinorFileStaging";
                    break;
                case DatabaseId.CyvinorTempCache:
                    strReturn = "CyvinorTempCache";
                    break;
                case DatabaseId.AlliedData:
                    strReturn = "AlliedData";
                    break;
                case DatabaseId.AlliedDataStaging:
                    strReturn = "AlliedDataStaging";
                    break;
                case DatabaseId.AlliedFile:
                    strReturn = "AlliedFile";
                    break;
                case DatabaseId.AlliedFileStaging:
                    strReturn = "AlliedFileStaging";
                    break;
                case DatabaseId.AlliedTempCache:
                    strReturn = "AlliedTempCache";
                    break;
                case DatabaseId.PrivebexData:
                    strReturn = "PrivebexData";
                    break;
                case DatabaseId.PrivebexDataStaging:
                    strReturn = "PrivebexDataStaging";
                    break;
                case DatabaseId.PrivebexFile:
                    strReturn = "PrivebexFile";
                    break;
                case DatabaseId.PrivebexFileStaging:
                    strReturn = "PrivebexFileStaging";
                    break;
                case DatabaseId.PrivebexTempCache:
                    strReturn = "PrivebexTempCache";
                    break;
                case DatabaseId.TotemData:
                    strReturn = "TotemData";
                    break;
                case DatabaseId.TotemDataStaging:
                    strReturn = "TotemDataStaging";
                    break;
                case DatabaseId.TotemFile:
                    strReturn = "TotemFile";
                    break;
                case DatabaseId.TotemFileStaging:
                    strReturn = "TotemFileStaging";
                    break;
                case DatabaseId.TotemTempCache:
                    strReturn = "TotemTempCache";
                    break;
                // MiviNorWarehouse, like MiviNorMaster and MiviNorBoot, is a single member with no
                // staging or temp-cache siblings among these cases. Its label is its name.
                case DatabaseId.MiviNorWarehouse:
                    strReturn = "MiviNorWarehouse";
                    break;
                case DatabaseId.SelbenoData:
                    strReturn = "SelbenoData";
                    break;
                case DatabaseId.SelbenoDataStaging:
                    strReturn = "SelbenoDataStaging";
                    break;
                case DatabaseId.SelbenoFile:
                    strReturn = "SelbenoFile";
                    break;
                case DatabaseId.SelbenoFileStaging:
                    strReturn = "SelbenoFileStaging";
                    break;
                case DatabaseId.SelbenoTempCache:
                    strReturn = "SelbenoTempCache";
                    break;
                case DatabaseId.ElrenorToolData:
                    strReturn = "ElrenorToolData";
                    break;
                case DatabaseId.ElrenorToolDataStaging:
                    strReturn = "ElrenorToolDataStaging";
                    break;
                case DatabaseId.ElrenorToolFile:
                    strReturn = "ElrenorToolFile";
                    break;
                case DatabaseId.ElrenorToolFileStaging:
                    strReturn = "ElrenorToolFileStaging";
                    break;
                case DatabaseId.ElrenorToolTempCache:
                    strReturn = "ElrenorToolTempCache";
                    break;
                case DatabaseId.PelvavelData:
                    strReturn = "PelvavelData";
                    break;
                case DatabaseId.PelvavelDataStaging:
                    strReturn = "PelvavelDataStaging";
                    break;
                case DatabaseId.PelvavelFile:
                    strReturn = "PelvavelFile";
                    break;
                case DatabaseId.PelvavelFileStaging:
                    strReturn = "PelvavelFileStaging";
                    break;
                case DatabaseId.PelvavelTempCache:
                    strReturn = "PelvavelTempCache";
                    break;
                case DatabaseId.DraviriaData:
                    strReturn = "DraviriaData";
                    break;
                case DatabaseId.DraviriaDataStaging:
                    strReturn = "DraviriaDataStaging";
                    break;
                case DatabaseId.DraviriaFile:
                    strReturn = "DraviriaFile";
                    break;
                case DatabaseId.DraviriaFileStaging:
                    strReturn = "DraviriaFileStaging";
                    break;
                case DatabaseId.DraviriaTempCache:
                    strReturn = "DraviriaTempCache";
                    break;
                case DatabaseId.SoltezoData:
                    strReturn = "SoltezoData";
                    break;
                case DatabaseId.SoltezoDataStaging:
                    strReturn = "SoltezoDataStaging";
                    break;
                case DatabaseId.SoltezoFile:
                    strReturn = "SoltezoFile";
                    break;
                case DatabaseId.SoltezoFileStaging:
                    strReturn = "SoltezoFileStaging";
                    break;
                case DatabaseId.SoltezoTempCache:
                    strReturn = "SoltezoTempCache";
                    break;
                case DatabaseId.VelrazoData:
                    strReturn = "VelrazoData";
                    break;
                case DatabaseId.VelrazoDataStaging:
                    strReturn = "VelrazoDataStaging";
                    break;
                case DatabaseId.VelrazoFile:
                    strReturn = "VelrazoFile";
                    break;
                case DatabaseId.VelrazoFileStaging:
                    strReturn = "VelrazoFileStaging";
                    break;
                case DatabaseId.VelrazoTempCache:
                    strReturn = "VelrazoTempCache";
                    break;
                case DatabaseId.BraririoData:
                    strReturn = "BraririoData";
                    break;
                case DatabaseId.BraririoDataStaging:
                    strReturn = "BraririoDataStaging";
                    break;
                case DatabaseId.BraririoFile:
                    strReturn = "BraririoFile";
                    break;
                case DatabaseId.BraririoFileStaging:
                    strReturn = "BraririoFileStaging";
                    break;
                case DatabaseId.BraririoTempCache:
                    strReturn = "BraririoTempCache";
                    break;
                // This label names the contents rather than the member. It also differs from
                // "Assembly Model Data", the label the DatabaseType overload gives its Assembly
                // member.
                case DatabaseId.MiviNorAssembly:
                    strReturn = "ModelBuilder Assembly Data and Model Files";
                    break;
                case DatabaseId.NorvaViaData:
                    strReturn = "NorvaViaData";
                    break;
                case DatabaseId.NorvaViaDataStaging:
                    strReturn = "NorvaViaDataStaging";
                    break;
                case DatabaseId.NorvaViaFile:
                    strReturn = "NorvaViaFile";
                    break;
                case DatabaseId.NorvaViaFileStaging:
                    strReturn = "NorvaViaFileStaging";
                    break;
                case DatabaseId.NorvaViaTempCache:
                    strReturn = "NorvaViaTempCache";
                    break;
                case DatabaseId.TalraRioData:
                    strReturn = "TalraRioData";
                    break;
                case DatabaseId.TalraRioDataStaging:
                    strReturn = "TalraRioDataStaging";
                    break;
                case DatabaseId.TalraRioFile:
                    strReturn = "TalraRioFile";
                    break;
                case DatabaseId.TalraRioFileStaging:
                    strReturn = "TalraRioFileStaging";
                    break;
                case DatabaseId.TalraRioTempCache:
                    strReturn = "TalraRioTempCache";
                    break;
                case DatabaseId.ZaltelioData:
                    strReturn = "ZaltelioData";
                    break;
                case DatabaseId.ZaltelioDataStaging:
                    strReturn = "ZaltelioDataStaging";
                    break;
                case DatabaseId.ZaltelioFile:
                    strReturn = "ZaltelioFile";
                    break;
                case DatabaseId.ZaltelioFileStaging:
                    strReturn = "ZaltelioFileStaging";
                    break;
                case DatabaseId.ZaltelioTempCache:
                    strReturn = "ZaltelioTempCache";
                    break;
                case DatabaseId.LanmetorData:
                    strReturn = "LanmetorData";
                    break;
                case DatabaseId.LanmetorDataStaging:
                    strReturn = "LanmetorDataStaging";
                    break;
                case DatabaseId.LanmetorFile:
                    strReturn = "LanmetorFile";
                    break;
                case DatabaseId.LanmetorFileStaging:
                    strReturn = "LanmetorFileStaging";
                    break;
                case DatabaseId.LanmetorTempCache:
                    strReturn = "LanmetorTempCache";
                    break;
                case DatabaseId.ZenleViaData:
                    strReturn = "ZenleViaData";
                    break;
                case DatabaseId.ZenleViaDataStaging:
                    strReturn = "ZenleViaDataStaging";
                    break;
                case DatabaseId.ZenleViaFile:
                    strReturn = "ZenleViaFile";
                    break;
                case DatabaseId.ZenleViaFileStaging:
                    strReturn = "ZenleViaFileStaging";
                    break;
                case DatabaseId.ZenleViaTempCache:
                    strReturn = "ZenleViaTempCache";
                    break;
                // The label "ASP.NET Web Session State" differs from the text the DatabaseType
                // overload returns for AspState. Matching a database id to its type by comparing
                // labels would therefore fail.
                case DatabaseId.MiviNorAspState:
                    strReturn = "ASP.NET Web Session State";
                    break;
                // Trace: DatabaseId.UnitTestFile returns "File DB specifically for Tests", so the
                // member name itself never appears in its label.
                case DatabaseId.UnitTestFile:
                    strReturn = "File DB specifically for Tests";
                    break;
                case DatabaseId.CyrinoData:
                    strReturn = "CyrinoData";
                    break;
                case DatabaseId.CyrinoDataStaging:
                    strReturn = "CyrinoDataStaging";
                    break;
                case DatabaseId.CyrinoFile:
                    strReturn = "CyrinoFile";
                    break;
                case DatabaseId.CyrinoFileStaging:
                    strReturn = "CyrinoFileStaging";
                    break;
                case DatabaseId.CyrinoTempCache:
                    strReturn = "CyrinoTempCache";
                    break;
                // MiviNorRule returns "MiviNor Rule" with a space, while MiviNorRuleFile at the
                // end of this switch returns its name with none.
                case DatabaseId.MiviNorRule:
                    strReturn = "MiviNor Rule";
                    break;
                case DatabaseId.BridaZoData:
                    strReturn = "BridaZoData";
                    break;
                case DatabaseId.BridaZoDataStaging:
                    strReturn = "BridaZoDataStaging";
                    break;
                case DatabaseId.BridaZoFile:
                    strReturn = "BridaZoFile";
                    break;
                case DatabaseId.BridaZoFileStaging:
                    strReturn = "BridaZoFileStaging";
                    break;
                case DatabaseId.BridaZoTempCache:
                    strReturn = "BridaZoTempCache";
                    break;
                case DatabaseId.KurtData:
                    strReturn = "KurtData";
                    break;
                case DatabaseId.KurtDataStaging:
                    strReturn = "KurtDataStaging";
                    break;
                case DatabaseId.KurtFile:
                    strReturn = "KurtFile";
                    break;
                case DatabaseId.KurtFileStaging:
                    strReturn = "KurtFileStaging";
                    break;
                case DatabaseId.KurtTempCache:
                    strReturn = "KurtTempCache";
                    break;
                case DatabaseId.McTypeData:
                    strReturn = "McTypeData";
                    break;
                case DatabaseId.McTypeDataStaging:
                    strReturn = "McTypeDataStaging";
                    break;
                case DatabaseId.McTypeFile:
                    strReturn = "McTypeFile";
                    break;
                case DatabaseId.McTypeFileStaging:
                    strReturn = "McTypeFileStaging";
                    break;
                case DatabaseId.McTypeTempCache:
                    strReturn = "McTypeTempCache";
                    break;
                case DatabaseId.PctData:
                    strReturn = "PctData";
                    break;
                case DatabaseId.PctDataStaging:
                    strReturn = "PctDataStaging";
                    break;
                case DatabaseId.PctFile:
                    strReturn = "PctFile";
                    break;
                case DatabaseId.PctFileStaging:
                    strReturn = "PctFileStaging";
                    break;
                case DatabaseId.PctTempCache:
                    strReturn = "PctTempCache";
                    break;
                case DatabaseId.DmgMoriData:
                    strReturn = "DmgMoriData";
                    break;
                case DatabaseId.DmgMoriDataStaging:
                    strReturn = "DmgMoriDataStaging";
                    break;
                case DatabaseId.DmgMoriFile:
                    strReturn = "DmgMoriFile";
                    break;
                case DatabaseId.DmgMoriFileStaging:
                    strReturn = "DmgMoriFileStaging";
                    break;
                case DatabaseId.DmgMoriTempCache:
                    strReturn = "DmgMoriTempCache";
                    break;
                // MiviNorTempCache is placed among the vendor groups rather than with the other
                // MiviNor members. Its label follows its name, like the vendor temp caches.
                case DatabaseId.MiviNorTempCache:
                    strReturn = "MiviNorTempCache";
                    break;
                case DatabaseId.CrossBrandData:
                    strReturn = "CrossBrandData";
                    break;
                case DatabaseId.CrossBrandDataStaging:
                    strReturn = "CrossBrandDataStaging";
                    break;
                case DatabaseId.CrossBrandFile:
                    strReturn = "CrossBrandFile";
                    break;
                case DatabaseId.CrossBrandFileStaging:
                    strReturn = "CrossBrandFileStaging";
                    break;
                case DatabaseId.CrossBrandTempCache:
                    strReturn = "CrossBrandTempCache";
                    break;
                case DatabaseId.YG1Data:
                    strReturn = "YG1Data";
                    break;
                case DatabaseId.YG1DataStaging:
                    strReturn = "YG1DataStaging";
                    break;
                case DatabaseId.YG1File:
                    strReturn = "YG1File";
                    break;
                case DatabaseId.YG1FileStaging:
                    strReturn = "YG1FileStaging";
                    break;
                case DatabaseId.YG1TempCache:
                    strReturn = "YG1TempCache";
                    break;
                // The ECommerce prefix has cases for Data, DataStaging, File and FileStaging here,
                // which is four rather than the five most groups have.
                case DatabaseId.ECommerceData:
                    strReturn = "ECommerceData";
                    break;
                case DatabaseId.ECommerceDataStaging:
                    strReturn = "ECommerceDataStaging";
                    break;
                case DatabaseId.ECommerceFile:
                    strReturn = "ECommerceFile";
                    break;
                case DatabaseId.ECommerceFileStaging:
                    strReturn = "ECommerceFileStaging";
                    break;
                case DatabaseId.GorillaMillData:
                    strReturn = "GorillaMillData";
                    break;
                case DatabaseId.GorillaMillDataStaging:
                    strReturn = "GorillaMillDataStaging";
                    break;
                case DatabaseId.GorillaMillFile:
                    strReturn = "GorillaMillFile";
                    break;
                case DatabaseId.GorillaMillFileStaging:
                    strReturn = "GorillaMillFileStaging";
                    break;
                case DatabaseId.GorillaMillTempCache:
                    strReturn = "GorillaMillTempCache";
                    break;
                case DatabaseId.DormerPrametData:
                    strReturn = "DormerPrametData";
                    break;
                case DatabaseId.DormerPrametDataStaging:
                    strReturn = "DormerPrametDataStaging";
                    break;
                case DatabaseId.DormerPrametFile:
                    strReturn = "DormerPrametFile";
                    break;
                case DatabaseId.DormerPrametFileStaging:
                    strReturn = "DormerPrametFileStaging";
                    break;
                case DatabaseId.DormerPrametTempCache:
                    strReturn = "DormerPrametTempCache";
                    break;
                // MiviNorRuleFile is the last case. The switch has no default label, so a value
                // that matched nothing leaves it with strReturn still set to "Unknown".
                case DatabaseId.MiviNorRuleFile:
                    strReturn = "MiviNorRuleFile";
                    break;
            }
            // Trace: DatabaseId.ZenneLiaFileStaging matches its case and returns
            // "ZenneLiaFileStaging". A value matching no case returns "Unknown", which does not
            // say which number came in, so the label alone cannot identify an unlisted id.
            return strReturn;
        }

        /// <summary>
        /// Returns a publisher's display name. The name often differs from the member name, for
        /// example Draviria shows as "Moldino" and QuaroFen as "5th Axis", so use the enum value,
        /// not this text, to identify a publisher.
        /// </summary>
        public static string Description(this PublisherId enumeration)
        {
            // Starts with "Unknown" like every overload. A PublisherId member with no case returns
            // that word instead of a display name until a case is written for it.
            string strReturn = "Unknown";
            switch (enumeration)
            {
                case PublisherId.Undefined:
                    strReturn = "Undefined";
                    break;
                // All, MultipleStageless, MultipleStaged and User are grouping or non-vendor
                // values that share this enum with the vendor publishers.
                case PublisherId.All:
                    strReturn = "All";
                    break;
                case PublisherId.MultipleStageless:
                    strReturn = "MultipleStageless";
                    break;
                case PublisherId.MultipleStaged:
                    strReturn = "MultipleStaged";
                    break;
                // User returns "User", the same text the DatabaseType overload returns for its own
                // User member, so "User" alone does not say which enum it came from.
                case PublisherId.User:
                    strReturn = "User";
                    break;
                // From MiviNor on, the members are named publishers, and most share their spelling
                // with a prefix of the DatabaseId members. The two overloads still return
                // different text for them.
                case PublisherId.MiviNor:
                    strReturn = "MiviNor";
                    break;
                case PublisherId.Ixrivik:
                    strReturn = "Ixrivik";
                    break;
                case PublisherId.Talrodex:
                    strReturn = "Talrodex";
                    break;
                case PublisherId.Eldatix:
                    strReturn = "Eldatix";
                    break;
                // Melvirix returns "Melvirix Materials", while DatabaseId.MelvirixData returns
                // "MelvirixData". A publisher's display name cannot be built from, or matched
                // against, its database labels.
                case PublisherId.Melvirix:
                    strReturn = "Melvirix Materials";
                    break;
                case PublisherId.ZenneLia:
                    strReturn = "ZenneLia";
                    break;
                case PublisherId.Command:
                    strReturn = "Command Tooling Systems";
                    break;
                case PublisherId.Raptor:
                    strReturn = "Raptor";
                    break;
                case PublisherId.BigKaiser:
                    strReturn = "BigKaiser";
                    break;
                case PublisherId.QuaroFen:
                    strReturn = "5th Axis";
                    break;
                case PublisherId.Zalvivia:
                    strReturn = "Zalvivia";
                    break;
                case PublisherId.Ews:
                    strReturn = "EWS";
                    break;
                case PublisherId.Destiny:
                    strReturn = "Destiny";
                    break;
                case PublisherId.Valvilia:
                    strReturn = "Valvilia";
                    break;
                case PublisherId.Quavarix:
                    strReturn = "Quavarix";
                    break;
                // Fenvito and Alviria return all-capital names such as "FENVITO", while others use
                // mixed case. Comparisons against these labels must use the exact casing or a
                // case-insensitive comparer.
                case PublisherId.Fenvito:
                    strReturn = "FENVITO";
                    break;
                case PublisherId.Alviria:
                    strReturn = "ALVIRIA";
                    break;
                // Some display names add words to the member name, such as "TalviVan Tool" here
                // and "Jaltalin Corporation" and "Lanmetor Automation Inc." below. So a label can
                // be longer than the name and can contain punctuation.
                case PublisherId.TalviVan:
                    strReturn = "TalviVan Tool";
                    break;
                case PublisherId.DalnoVio:
                    strReturn = "DalnoVio";
                    break;
                case PublisherId.RedLine:
                    strReturn = "RedLine Tools";
                    break;
                case PublisherId.BribeRix:
                    strReturn = "BribeRix";
                    break;
                case PublisherId.CalteLor:
                    strReturn = "CalteLor";
                    break;
                case PublisherId.Garvarix:
                    strReturn = "Garvarix";
                    break;
                case PublisherId.IxbeLia:
                    strReturn = "IxbeLia";
                    break;
                case PublisherId.Melrodex:
                    strReturn = "Melrodex";
                    break;
                case PublisherId.TapExtension:
                    strReturn = "Tap Associates";
                    break;
                // ELVIFENAlbefen returns "ELVIFEN Albefen"; the label splits the member name with
                // a space rather than adding a word.
                case PublisherId.ELVIFENAlbefen:
                    strReturn = "ELVIFEN Albefen";
                    break;
                case PublisherId.Miletix:
                    strReturn = "Miletix Nikken";
                    break;
                case PublisherId.Jaltalin:
                    strReturn = "Jaltalin Corporation";
                    break;
                case PublisherId.Meltazo:
                    strReturn = "Meltazo";
                    break;
                case PublisherId.Selratia:
                    strReturn = "Selratia";
                    break;
                case PublisherId.Solriria:
                    strReturn = "SOLRIRIA";
                    break;
                case PublisherId.Jalrovik:
                    strReturn = "JALROVIK SGS";
                    break;
                case PublisherId.Caltelin:
                    strReturn = "Caltelin";
                    break;
                case PublisherId.Cyvinor:
                    strReturn = "Cyvinor";
                    break;
                case PublisherId.Allied:
                    strReturn = "Allied Machine";
                    break;
                case PublisherId.Privebex:
                    strReturn = "Privebex";
                    break;
                case PublisherId.Totem:
                    strReturn = "Totem";
                    break;
                case PublisherId.Selbeno:
                    strReturn = "Selbeno";
                    break;
                case PublisherId.ElrenorTool:
                    strReturn = "ELRENOR";
                    break;
                case PublisherId.Pelvavel:
                    strReturn = "Pelvavel";
                    break;
                // The display name here does not follow the member name.
                case PublisherId.Draviria:
                    strReturn = "Moldino";
                    break;
                case PublisherId.Soltezo:
                    strReturn = "Soltezo";
                    break;
                case PublisherId.Velrazo:
                    strReturn = "Velrazo";
                    break;
                case PublisherId.Braririo:
                    strReturn = "Braririo";
                    break;
                case PublisherId.NorvaVia:
                    strReturn = "NorvaVia";
                    break;
                case PublisherId.TalraRio:
                    strReturn = "ATA Group";
                    break;
                // The member is spelled ZalteLio, the DatabaseId members start with Zaltelio, and
                // the label is "ZALTELIO". The three spellings differ only in letter case.
                case PublisherId.ZalteLio:
                    strReturn = "ZALTELIO";
                    break;
                case PublisherId.Lanmetor:
                    strReturn = "Lanmetor Automation Inc.";
                    break;
                case PublisherId.ZenleVia:
                    strReturn = "ZenleVia";
                    break;
                case PublisherId.Cyrino:
                    strReturn = "Cyrino";
                    break;
                case PublisherId.BridaZo:
                    strReturn = "3D Live";
                    break;
                case PublisherId.Kurt:
                    strReturn = "Kurt";
                    break;
                case PublisherId.McType:
                    strReturn = "McType";
                    break;
                case PublisherId.Pct:
                    strReturn = "Precision Cutting Tools";
                    break;
                case PublisherId.DmgMori:
                    strReturn = "DMG MORI";
                    break;
                case PublisherId.CrossBrand:
                    strReturn = "CrossBrand";
                    break;
                case PublisherId.YG1:
                    strReturn = "YG-1";
                    break;
                case PublisherId.ECommerce:
                    strReturn = "ECommerce";
                    break;
                case PublisherId.GorillaMill:
                    strReturn = "Gorilla Mill";
                    break;
                case PublisherId.DormerPramet:
                    strReturn = "Dormer Pramet";
                    break;
            }
            // Trace: PublisherId.Fenvito matches its case and returns "FENVITO", while
            // PublisherId.All returns "All", the same as its name.
            return strReturn;
        }

        /// <summary>
        /// Returns a label for a database type. Several labels expand the member name, for example
        /// PubCache shows as "Publisher Cache".
        /// </summary>
        public static string Description(this DatabaseType enumeration)
        {
            // These labels name a kind of database, not a specific one. Nothing in this class
            // links a DatabaseId to its DatabaseType, so the two labels for one database are
            // unrelated strings.
            string strReturn = "Unknown";
            switch (enumeration)
            {
                case DatabaseType.Undefined:
                    strReturn = "Undefined";
                    break;
                // Master, Data, File, Rule, Boot and User keep their member names as labels. Of
                // the members after these, only Warehouse keeps its name; the rest get expanded
                // phrases.
                case DatabaseType.Master:
                    strReturn = "Master";
                    break;
                case DatabaseType.Data:
                    strReturn = "Data";
                    break;
                case DatabaseType.File:
                    strReturn = "File";
                    break;
                case DatabaseType.Rule:
                    strReturn = "Rule";
                    break;
                case DatabaseType.Boot:
                    strReturn = "Boot";
                    break;
                case DatabaseType.User:
                    strReturn = "User";
                    break;
                case DatabaseType.PubCache:
                    strReturn = "Publisher Cache";
                    break;
                case DatabaseType.RuleFile:
                    strReturn = "Rule File";
                    break;
                // Version returns "Release Version", while DatabaseId.MiviNorVersion returns
                // "MiviNorVersion". Related values in the two overloads get unrelated text.
                case DatabaseType.Version:
                    strReturn = "Release Version";
                    break;
                case DatabaseType.CustomTool:
                    strReturn = "Publisher Custom Tool";
                    break;
                case DatabaseType.DataRebuild:
                    strReturn = "Publisher Data Rebuild";
                    break;
                case DatabaseType.FileUpdate:
                    strReturn = "File Updates";
                    break;
                // AspState's label differs from the label DatabaseId.MiviNorAspState gets in the
                // DatabaseId overload, and AccountsMvc's "Accounts MVC" differs from
                // MiviNorAccountsMvc's label there. Labels from the two enums should not be
                // compared.
                case DatabaseType.AspState:
                    strReturn = "ASP.NET Session Stage";
                    break;
                case DatabaseType.AccountsMvc:
                    strReturn = "Accounts MVC";
                    break;
                // PubData returns "PublisherData" with no space, while PubCache returns "Publisher
                // Cache" and CustomTool returns "Publisher Custom Tool". The labels do not follow
                // one spacing rule.
                case DatabaseType.PubData:
                    strReturn = "PublisherData";
                    break;
                case DatabaseType.Warehouse:
                    strReturn = "Warehouse";
                    break;
                // Trace: DatabaseType.Assembly returns "Assembly Model Data", and
                // DatabaseType.FileUpdate above returns "File Updates", a plural the member name
                // does not have.
                case DatabaseType.Assembly:
                    strReturn = "Assembly Model Data";
                    break;
            }
            // This switch has eighteen cases counting Undefined; any DatabaseType value outside
            // them returns "Unknown".
            return strReturn;
        }

        /// <summary>
        /// Returns a label for a copy job type. Only the two push directions listed have labels,
        /// and any other value returns "Unknown".
        /// </summary>
        public static string Description(this DatabasePushJobType enumeration)
        {
            string strReturn = "Unknown";
            switch (enumeration)
            {
                case DatabasePushJobType.Undefined:
                    strReturn = "Undefined";
                    break;
                // Trace: DevStagingToDevNonStaging returns "Push from Dev Staging To Dev
                // NonStaging", spelling out the source and target that the member name joins with
                // "To".
                case DatabasePushJobType.DevStagingToDevNonStaging:
                    strReturn = "Push from Dev Staging To Dev NonStaging";
                    break;
                // DevNonStagingToBuild starts where the previous direction ends, at Dev
                // NonStaging, so the two labels read as steps of one chain. The method only
                // returns text and runs no push.
                case DatabasePushJobType.DevNonStagingToBuild:
                    strReturn = "Push from Dev NonStaging To Build";
                    break;
            }
            return strReturn;
        }

        /// <summary>
        /// Returns a label for a web server mode. Development and DevelopmentMsvs are separate
        /// values with different labels.
        /// </summary>
        public static string Description(this WebServerMode enumeration)
        {
            // This switch has cases for Undefined, DevelopmentMsvs, Development, Build, QA, Stage
            // and Production, but none for PreProduction or InternalProduction as the Platform
            // overload has. WebServerMode and Platform are separate types, so a value of one
            // reaches the other's overload only through a cast.
            string strReturn = "Unknown";
            switch (enumeration)
            {
                case WebServerMode.Undefined:
                    strReturn = "Undefined";
                    break;
                // The labels tell the two development modes apart by the web server they name:
                // "MSVS Integrated Web Server" for DevelopmentMsvs and "IIS" for Development.
                case WebServerMode.DevelopmentMsvs:
                    strReturn = "Development with MSVS Integrated Web Server";
                    break;
                case WebServerMode.Development:
                    strReturn = "Development using IIS";
                    break;
                // From Build to Production the labels equal the member names and match the
                // Platform overload's labels for the same words, so the text does not reveal which
                // enum produced it.
                case WebServerMode.Build:
                    strReturn = "Build";
                    break;
                case WebServerMode.QA:
                    strReturn = "QA";
                    break;
                case WebServerMode.Stage:
                    strReturn = "Stage";
                    break;
                case WebServerMode.Production:
                    strReturn = "Production";
                    break;
            }
            // Trace: WebServerMode.QA returns "QA"; an unlisted value returns "Unknown", as in
            // every overload of this class.
            return strReturn;
        }

    }

}
