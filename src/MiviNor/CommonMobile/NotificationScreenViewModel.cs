/*
 * Holds what a full-screen notification needs: the message view model, an optional navigation bar
 * and an optional retry action. Whether a retry control is shown depends only on that action being
 * set; its caption is separate.
 */
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using System;

namespace MiviNor.CommonMobile
{
	public class NotificationScreenViewModel : IModel
	{
		public NotificationMessageViewModel NotificationViewModel { get; private set; }
		public NavigationBarModel NavigationBarModel { get; private set; }
		public Action TryAgain { get; set; }
		public bool ShowTryAgain => TryAgain != null;
		public string TryAgainCaption { get; set; }

		public NotificationScreenViewModel(NotificationMessageViewModel notificationViewModel, NavigationBarModel navigationBarModel = null)
		{
			NotificationViewModel = notificationViewModel;
			NavigationBarModel = navigationBarModel;
		}
	}
}
