/*
 * Drives the software-update banner: whether an update exists, which update message to show,
 * whether the download option is offered, a version-expiry warning, and a link to release notes.
 * The constructor fixes the message and option from admin rights and server type once.
 * UpdateSoftwareAvailabilityStatus must be called to fill UpdateAvailable and ExpirationMessage
 * from the current update status service. Setters raise change notification only when the value
 * really changes.
 */
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.ServicesInterface;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Data;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    using Activities;
    using Common.ClientLocalizableResources;
    using Commands;
    using DataContractsInterface;
    using Managers;
    using Services;
    using System;
    using System.Windows.Input;

    public class SoftwareUpdateAvailabilityViewModel : NotifyObject
    {
        private bool _updateAvailable;
        private string _updateMessage;
        private bool _showUpdateOption;
        private string _expirationMessage;
        private SimpleCommand _openReleaseNotesCommand;
        string _releaseNotesUrl;

        public SoftwareUpdateAvailabilityViewModel()
        {
            var activity = ApplicationObjectsProvider.Instance.Get<IActivity>();
            // The activity is resolved once and captured, so the command always uses that
            // instance.
            DownloadUpdateCommand = new SimpleCommand(p => activity.UserAccountActions.DownloadInstallApplication());
            var appConfiguration = ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>();
            // Counts as online for two online server types and two integrated types; any other
            // type is treated as offline.
            var isOnlineMode = appConfiguration.ConnectToServerType==ServerType.OnlineX86X64 || appConfiguration.ConnectToServerType == ServerType.OnlineIntegratedWithPrerelease || appConfiguration.ConnectToServerType == ServerType.Integrated || appConfiguration.ConnectToServerType == ServerType.IntegratedWithPrerelease;
            if (!DataHelpers.IsCurrentUserAdmin())
            {
                // Non-admin users never get the download option, whatever the server type.
                ShowUpdateOption = false;
                UpdateMessage = Resource.NewVersionAvailableForNonAdminUsers;
            }
            else
            {
                ShowUpdateOption = isOnlineMode;
                // For admins, online mode offers the download and says an update is required;
                // offline mode only says one is available.
                UpdateMessage = ShowUpdateOption ? Resource.NewVersionRequired : Resource.NewVersionAvailable;
            }
        }

        public void UpdateSoftwareAvailabilityStatus()
        {
            var updateStatusInfo = ApplicationObjectsProvider.Instance.Get<ISoftwareUpdateStatusInfo>();
            // Any status other than UpToDate counts as an available update.
            UpdateAvailable = updateStatusInfo.UpdateStatus != SoftwareUpdateStatus.UpToDate;
            UpdateExpirationDateMessage(updateStatusInfo.VersionUpgradeAdvice);
        }



        public bool UpdateAvailable
        {
            get { return _updateAvailable; }
            set
            {
                if (_updateAvailable == value)
                {
                    return;
                }

                _updateAvailable = value;
                RaisePropertyChanged(()=>UpdateAvailable);
            }
        }

        public SimpleCommand OpenReleaseNotesCommand
        {
            get { return _openReleaseNotesCommand ??= new SimpleCommand(OnOpenReleaseNotesCommand); }
        }

        public bool IsReleaseNotesUrlAvailable
        {
            get
            {
                // The URL is fetched from the private-label setting whenever the cached value is
                // blank, so a blank setting is read again on every access.
                if (_releaseNotesUrl.IsNullOrEmptyOrWhiteSpace())
                {
                    _releaseNotesUrl = ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>().AppIdentity.GetPrivateLabelSettingValue(ClientAppPrivateLabelSettingType.UpdateNotesWebPage);
                }

                return !_releaseNotesUrl.IsNullOrEmptyOrWhiteSpace();
            }
        }
        
        public bool ShowUpdateOption
        {
            get { return _showUpdateOption; }
            set
            {
                if (_showUpdateOption == value)
                {
                    return;
                }

                _showUpdateOption = value;
                RaisePropertyChanged(()=>ShowUpdateOption);
            }
        }

        public string UpdateMessage
        {
            get { return _updateMessage; }
            set
            {
                if (_updateMessage == value)
                {
                    return;
                }

                _updateMessage = value;
                RaisePropertyChanged(()=>UpdateMessage);
            }
        }

        public string ExpirationMessage
        {
            get { return _expirationMessage; }
            set
            {
                if (_expirationMessage == value)
                {
                    return;
                }

                _expirationMessage = value;
                RaisePropertyChanged(()=>ExpirationMessage);
            }
        }

        public ICommand DownloadUpdateCommand { get; set; }

        void UpdateExpirationDateMessage(IClientVersionUpgradeAdviceV1 versionUpgradeAdvice)
        {
            // With no current version info or no expiry date, ExpirationMessage keeps its previous
            // value.
            if (versionUpgradeAdvice?.Current == null ||
                !versionUpgradeAdvice.Current.ExpiresDate.HasValue)
            {
                return;
            }

            short daysInAdvanceToStartWarningAboutExpire =
                versionUpgradeAdvice.DaysInAdvanceToStartWarningAboutExpire;

            // The cast to short truncates toward zero. Example: 3.9 days left gives 3, and both
            // 0.5 days left and half a day past expiry give 0, which reads as expiring today.
            var remainingDays = (short)(versionUpgradeAdvice.Current.ExpiresDate.Value - DateTime.UtcNow).TotalDays;

            if (remainingDays < 0)
            {
                ExpirationMessage = Resource.VersionHasExpired;
            }
            else if (remainingDays == 0)
            {
                ExpirationMessage = Resource.VersionWillExpireToday;
            }
            else if (remainingDays < daysInAdvanceToStartWarningAboutExpire)
            {
                ExpirationMessage = string.Format(Resource.VersionWillExpireInXDays, remainingDays);
            }
            else
            {
                ExpirationMessage = string.Empty;
            }
        }

        private void OnOpenReleaseNotesCommand(object obj)
        {
            // Reading IsReleaseNotesUrlAvailable also loads _releaseNotesUrl, so it must run
            // before the URL is started.
            if (IsReleaseNotesUrlAvailable)
            {
                ProcessMobile.Start(_releaseNotesUrl);
            }
        }
    }
}
