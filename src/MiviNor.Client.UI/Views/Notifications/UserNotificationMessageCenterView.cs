/*
 * Hosts the user notification message center, stops mouse clicks from reaching parent elements
 * and, when the view is unloaded, asks its view model to refresh the notification icon.
 */
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.View_Models.User;

namespace MiviNor.Client.UI.Views.Notifications
{
    /// <summary>
    /// Interaction logic for UserNotificationMessageCenterView.xaml
    /// </summary>
    public partial class UserNotificationMessageCenterView
    {
        public UserNotificationMessageCenterView()
        {
            InitializeComponent();
            MouseDown += (o, e) => { e.Handled = true; };
            Unloaded += (o, e) => {
                var dataSrouce = DataContext as UserNotificationMessageCenterViewModel;
                // Nothing happens if the data context is missing or is of another type.
                if (dataSrouce != null)
                {
                    dataSrouce.UpdateNotificationIcon();
                }
            };
        }
    }
}
