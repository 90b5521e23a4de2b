/*
 * Account tile that, when clicked, records a Checkout analytics event and opens user management on
 * the purchasing accounts section, passing itself as the source.
 */
using System.Windows.Input;
using System.Windows.Media;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Interface;
using static MiviNor.Client.Infrastructure.ViewModels.UserManagementPane;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Enumerations.Mcd;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    public class AddNewPurchasingAccountViewModel : AccountTypeViewModel
    {
        private ICommand _clickCommand;
        private readonly IActivity _activity;

        /// <summary>
        /// Built lazily on first read and cached, so repeated bindings share one command.
        /// </summary>
        public override ICommand ClickCommand => _clickCommand ?? (_clickCommand = new SimpleCommand(OnClick));

        private void OnClick(object obj)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.Checkout, AnalyticsActivityName.AddNewPurchasingAccount, null, null);

            _activity.UserManagementActions.ShowUserManagement(PurchasingAccounts, this);
        }

        public AddNewPurchasingAccountViewModel(IContext context, string mainCaption, string subCaption, ImageSource imageSource) : base(context, mainCaption, subCaption, imageSource)
        {
            // IActivity is resolved once at construction; the context must provide it or OnClick
            // will fail later.
            _activity = context.Get<IActivity>();
        }
    }
}
