/*
 * Holds the values an analytics implementation is given through IAppAnalyticsManager.Initialize.
 * These are user and session ids, tracking and testing switches, server, label, brand, language
 * and app version.
 */
namespace MiviNor.Interface.Analytics
{
    using Enumerations.Constants;
    using Enumerations.Enum;
    using Enumerations.User;
    using DataContractsInterface;

    public interface IAnalyticsParameters
    {
        /// <summary>
        /// This is the only settable member, so the settings object can be replaced after the
        /// parameters are built. Every other value is read-only.
        /// </summary>
        IAnalyticsSettings AnalyticsSettings { get; set; } 
        string UserId { get; }
        string SessionGuid { get; }
        bool IsTrackingEnabled { get; }
        ServerType ServerType { get; }
        ClientAppPrivateLabel PrivateLabel { get; }
        string AppVersion { get; }
        Brand CurrentBrand { get; }
        string UserLanguage { get;  }
        bool IsInTestingMode { get;  }
        bool TestModeRegisterAllData { get; }
        string TestingModeFilePath { get; }
        string PartnerName { get; }

    }
}
