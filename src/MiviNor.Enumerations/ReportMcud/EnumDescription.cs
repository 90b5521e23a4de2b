/*
 * Maps two enums, WatchdogType and DocumentRequester, to readable English text through two
 * overloads of one static method, and the compiler picks the overload from the argument's enum
 * type. Each overload starts with "Unknown" and replaces it only when its switch finds a matching
 * case, so no input throws. The methods share no state and can be called in any order.
 */
#region Namespaces

#endregion

namespace MiviNor.Enumerations.ReportMcud
{
    public static class EnumDescription
    {
        #region Constructors

        #endregion Constructors

        #region Enum.WatchDogType helpers

        /// <summary>
        /// DailyLogReport gives "Daily Log Report", and ManualFromWebPage gives a whole sentence
        /// instead of a short label. A value with no case, such as an integer cast to WatchdogType
        /// that names no listed member, keeps "Unknown", which differs from the "Undefined" text.
        /// </summary>
        static public string Description(WatchdogType enumeration)
        {
            var description = "Unknown";

            switch (enumeration)
            {
                case WatchdogType.Undefined:
                    description = "Undefined";
                    break;
                case WatchdogType.IntraDayLogReport:
                    description = "IntraDay Log Report";
                    break;
                case WatchdogType.DailyLogReport:
                    description = "Daily Log Report";
                    break;
                case WatchdogType.WeeklyLogReport:
                    description = "Weekly Log Report";
                    break;
                case WatchdogType.ManualFromWebPage:
                    description = "Report parameters were defined using the Web Page";
                    break;
            }

            return description;
        }    
        
        #endregion


        #region Enum.DocumentRequester helper

        /// <summary>
        /// Most entries return the member name unchanged, so ClientAppJob gives "ClientAppJob".
        /// ServerTest and ClientTaskResult return descriptive sentences instead.
        /// </summary>
        static public string Description(DocumentRequester enumeration)
        {
            var description = "Unknown";

            switch (enumeration)
            {
                case DocumentRequester.Undefined:
                    description = "Undefined";
                    break;
                case DocumentRequester.ClientAppJob:
                    description = "ClientAppJob";
                    break;
                case DocumentRequester.ClientAppMyTools:
                    description = "ClientAppMyTools";
                    break;
                case DocumentRequester.ClientAppMyWorkholdings:
                    description = "ClientAppMyWorkholdings";
                    break;
                case DocumentRequester.ClientAppGeneral:
                    description = "ClientApp General";
                    break;
                case DocumentRequester.ServerGeneral:
                    description = "Server General";
                    break;
                case DocumentRequester.ServerTest:
                    description = "Test mode for Server";
                    break;
                case DocumentRequester.ClientTaskResult:
                    description = "An McTask Result (e.g. ExportJob, JobReport)";
                    break;
            }
            return description;
        }

        #endregion
    }
}
