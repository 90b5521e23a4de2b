/*
 * Mobile user account controller that takes its workflow aggregator from the IoC container on each
 * use. It filters session-end notifications so repeats and bursts reach the base handler at most
 * once per session and two-minute window. It also opens the update URL through the aggregator and
 * downloads brand logos in the background, signalling completion on the aggregator's task.
 */
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Services.RemoteWrapper;
using MiviNor.Client.Infrastructure.Services;
using System.ComponentModel.Composition.Hosting;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using MiviNor.CommonMobile.Interfaces;
using TinyIoC;
using MiviNor.CommonMobile.Helpers;

namespace MiviNor.CommonMobile
{
	public class UserAccountControllerMobile : UserAccountController
	{
		string _lastSessionId;
		IWorkflowAggregator WorkflowAggregator => _iocContainer.Resolve<IWorkflowAggregator>();

		/// <summary>
		/// The base receives null as its third argument, and the container is assigned only after
		/// the base constructor returns, so WorkflowAggregator cannot be resolved during that
		/// constructor.
		/// </summary>
		public UserAccountControllerMobile(CompositionContainer compositionContainer, IApplicationContext applicationContext, IIocContainer iocContainer) : base(compositionContainer, applicationContext, null)
		{
			_iocContainer = iocContainer;
		}

		public void NotifySessionEndedOrExpired()
		{
			Logger.Log.Debug("UACM: Notifying of SessionEndedOrExpired");
			OnSessionEndedOrExpired();
		}

		public event Action SessionEndedOrExpired;

		protected virtual void RaiseSessionEndedOrExpired()
		{
			SessionEndedOrExpired?.Invoke();
		}

		private DateTime _lastSessionEnded = DateTime.MinValue;
		protected override void OnSessionEndedOrExpired()
		{
			var currentSessionId = _context.GetSession().Info.SessionId;
			if (currentSessionId == _lastSessionId)
			{
				return; // Already handled this message
			}
			// Example: session A is handled at 10:00, and a notification for session B at 10:01 is
			// dropped as under two minutes. The stored id is still A, so B is handled on a
			// notification after 10:02. The throttle never blocks the first call, since the last
			// time starts at DateTime.MinValue.
			if (DateTime.Now.Subtract(_lastSessionEnded) < TimeSpan.FromMinutes(2))
			{
				return; // Throttle....
			}
			_lastSessionId = currentSessionId;
			_lastSessionEnded = DateTime.Now;
			base.OnSessionEndedOrExpired();
		}

		public override void DownloadInstallApplication()
		{
			WorkflowAggregator.OpenUrl(((ApplicationConfiguration)_context.GetApplicationConfiguration()).UpdateApplicationUrl);
		}

		public override void DownloadBrandsLogos()
		{
			var fileClient = new FileServiceClientWrapper(_miviNorClient);
			var imageCacheService = _context.Get<IImageCacheService>();

			var images = new List<string>();
			ClientBranding.Instance.Brands.ToList().ForEach(brand =>
			{
				images.Add(ImageHelper.GetBrandLogoByImageName(brand.BrandLogoImageName, imageCacheService, fileClient).UriToMobileImagePath());
			});

			if (ClientBranding.Instance.ComingSoonBrands != null)
				ClientBranding.Instance.ComingSoonBrands.ForEach(brand =>
				{
					images.Add(ImageHelper.GetBrandLogoByImageName(brand, imageCacheService, fileClient).UriToMobileImagePath());
				});

			List<Task> tasks = new List<Task>();
			// The method returns before any download finishes. Null paths are skipped, and once
			// all downloads complete the aggregator's task is set to true; TrySetResult ignores a
			// task that has already completed.
			Task.Factory.StartNew(async () =>
			{
				foreach (var image in images.Where(x => x != null))
				{
					tasks.Add(WorkflowAggregator.DownloadImageToCache(image));
				}
				await TaskHelper.WhenAll(tasks);
				WorkflowAggregator.BrandLogosDownloadedTask.TrySetResult(true);
			});
		}
	}
}
