/*
 * Supplies the About dialog's texts, licence links and contact details from the application
 * configuration and the version helper. Both link commands share OpenLink, which records an
 * analytics event and then opens the URL set for the private label, if one is set. Each licence
 * link shows that component's licence text in a notification.
 */
using System.Collections.Generic;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Helpers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Mcd;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// About dialog: the build, the server type when it is not production, and links to the terms
    /// of use and privacy policy of the private label.
    /// </summary>
    public class AboutViewModel : NotifyObject
    {
        private readonly IApplicationConfiguration _configuration;

        public AboutViewModel()
        {
            // The configuration is fetched once here, and every later property reads this same
            // instance.
            _configuration = ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>();
            // Its result is not used; the version properties below read VersionHelper's members
            // after this call.
            VersionHelper.GetVersionInfo();
            TermsOfUseCommand = new SimpleCommand(o => OpenLink(ClientAppPrivateLabelSettingType.TermsOfUseUrl, AnalyticsActivityName.TermsOfUseLink));
            PrivacyPolicyCommand = new SimpleCommand(o => OpenLink(ClientAppPrivateLabelSettingType.PrivacyPolicyUrl, AnalyticsActivityName.PrivacyPolicyLink));
        }

        /// <summary>
        /// With version 1.2 and build 345, this reads as the resource label followed by ": 1.2
        /// (345)".
        /// </summary>
        public string BuildInformation =>
            string.Format("{0}: {1} ({2})", Resource.ToolSelectorVersion, VersionHelper.ToolSelectorVersion, VersionHelper.ToolSelectorBuild);

        public bool IsServerInfoVisible => _configuration.ConnectToServerType != ServerType.Production;

        public string ServerTypeInformation => string.Format("{0}: {1}", Resource.CloudServerType, VersionHelper.ServerType);

        public ICommand TermsOfUseCommand { get; }

        public ICommand PrivacyPolicyCommand { get; }

        public string Title => Resource.AboutToolSelector;

        /// <summary>The components whose licences the application carries; each link shows its licence.</summary>
        public IList<ITextFormat> SoftwareComponents => new List<ITextFormat>
        {
            new HyperLinkFormat("AlphaFS", o => ShowLicense("AlphaFS", Resource.License_AlphaFS)),
            new TextFormat(System.Environment.NewLine),
            new HyperLinkFormat("Newtonsoft.Json", o => ShowLicense("Newtonsoft.Json", Resource.License_Newtonsoft_Json))
        };

        public string SupportEmail => _configuration.AppIdentity.SupportEmailAddress;

        public string LiveChatUrl => _configuration.AppIdentity.LiveChatUrl;

        /// <summary>
        /// LiveChatUrl is read from the configuration again on each access, so this follows the
        /// current identity.
        /// </summary>
        public bool IsLiveChatAvailable => !LiveChatUrl.IsNullOrEmpty();

        public string LiveChatText => Resource.ChatWithLiveAgent;

        private static void ShowLicense(string component, string license)
        {
            ApplicationObjectsProvider.Instance.Get<IActivity>().MessageActions.ShowNotification(component, license);
        }

        private void OpenLink(ClientAppPrivateLabelSettingType settingType, AnalyticsActivityName analyticsName)
        {
            // The event is tracked before the URL is checked, so it is recorded even when nothing
            // opens.
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(analyticsName, AnalyticsActivityName.GLOBAL);
            var url = _configuration.AppIdentity.GetPrivateLabelSettingValue(settingType);
            // A missing or blank URL leaves the click with no effect beyond the analytics event.
            if (url.IsNullOrEmptyOrWhiteSpace())
                return;
            ProcessMobile.Start(url);
        }
    }
}
