/*
 * A settable holder of user, session, build, brand and test-mode values, handed to analytics code
 * as IAnalyticsParameters. It checks nothing and starts with nulls, false and enum defaults.
 */
namespace MiviNor.Client.Infrastructure.Analytics
{
    using MiviNor.DataContractsInterface;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Enum;
    using MiviNor.Enumerations.User;
    using MiviNor.Interface.Analytics;

    public class AnalyticsParameters : IAnalyticsParameters
    {
        public IAnalyticsSettings AnalyticsSettings { get; set; }
        public string UserId { get; set; }
        public string SessionGuid { get; set; }
        public bool IsTrackingEnabled { get; set; }
        public ServerType ServerType { get; set; }
        public ClientAppPrivateLabel PrivateLabel { get; set; }
        public string AppVersion { get; set; }
        public Brand CurrentBrand { get; set; }
        public string UserLanguage { get; set; }
        public bool IsInTestingMode { get; set; }
        public bool TestModeRegisterAllData { get; set; }
        /// <summary>
        /// Only stores a path; nothing here reads it, checks that it exists or links it to
        /// IsInTestingMode.
        /// </summary>
        public string TestingModeFilePath { get; set; }
        public string PartnerName { get; set; }
    }
}
