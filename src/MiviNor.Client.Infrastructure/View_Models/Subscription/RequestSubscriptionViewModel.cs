using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.Enumerations.Data;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Subscription
{
    /// <summary>
    /// Popup shown to a user without a valid subscription. It offers the free trial, unless the
    /// subscription is up for renewal, and the subscription web page. Only starting a trial closes
    /// it by code; any other close counts as the user's own.
    /// </summary>
    public class RequestSubscriptionViewModel : NotifyObject
    {
        private readonly IContext _context;
        private ICommand _startFreeTrialCommand;
        private ICommand _getSubscriptionCommand;

        public RequestSubscriptionViewModel(IContext context, bool isForRenewal)
        {
            _context = context;
            IsForRenewal = isForRenewal;
            IsDialogClosedManually = true;
        }

        public bool IsForRenewal { get; }

        public bool CanStartFreeTrial => !IsForRenewal && _context.Get<ISubscriptionFeatureService>().CanUserStartFreeTrial;

        public bool IsDialogClosedManually { get; private set; }

        /// <summary>The trial product created by the server; null until a trial has started.</summary>
        public IClientMcOrganizationProductInfo ClientMcOrganizationProductInfo { get; private set; }

        public ICommand StartFreeTrialCommand => _startFreeTrialCommand ?? (_startFreeTrialCommand = new SimpleCommand(o => StartFreeTrial(), o => CanStartFreeTrial));

        public ICommand GetSubscriptionCommand => _getSubscriptionCommand ?? (_getSubscriptionCommand = new SimpleCommand(o => GetSubscription()));

        private void StartFreeTrial()
        {
            ClientMcOrganizationProductInfo = _context.Get<IActivity>().UserAccountActions.StartFreeTrial();
            if (ClientMcOrganizationProductInfo == null)
                return;

            IsDialogClosedManually = false;
            _context.Get<IWindowPopupService>().CloseDialog(this);
        }

        private void GetSubscription()
        {
            string url = _context.Get<IApplicationConfiguration>()?.AppIdentity.GetPrivateLabelSettingValue(ClientAppPrivateLabelSettingType.SubscriptionWebUrl);

            if (url.IsNullOrEmptyOrWhiteSpace()) return;
            ProcessMobile.Start(url);
        }
    }
}
