/*
 * One message center tab: its notification tab view model, header, active flag, spreadsheet, and
 * whether all messages can be marked read.
 */
using System.ComponentModel;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.MobilePresenters.Presenters.User.MessagingCenter
{
	public interface IMessageCenterTab : INotifyPropertyChanged
	{
		UserNotificationCenterTabViewModel DalModel { get; }
		string Header { get; }
		bool CanMarkAllAsRead { get; }
		bool IsActive { get; set; }
		SpreadSheetModel SpreadSheet { get; }
	}
}
