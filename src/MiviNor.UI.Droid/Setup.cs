using System;
using System.Collections.Generic;
using System.Net;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Services.Utility;
using MiviNor.Common;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.About;
using MiviNor.Mobile.CommonPCL;
using MiviNor.UI.Droid.FinalScreens;
using MiviNor.UI.Droid.Infrastructure;
using TinyIoC;

namespace MiviNor.UI.Droid
{
	/// <summary>
	/// The app's start: reads the app's configuration, builds the IoC container through the
	/// Bootstrapper and registers the Android classes (workflow aggregator, dispatcher, file paths).
	/// </summary>
	public static class Setup
	{
		/// <summary>
		/// Base URI of the MiviNor web services, e.g. "http://host:port/"; when unset the
		/// configured server type decides.
		/// </summary>
		public const string ServerUriVariable = "MIVINOR_SERVER_URI";

		public const string AppCenterTokenVariable = "MIVINOR_APPCENTER_TOKEN";

		public static string AppCenterToken => Environment.GetEnvironmentVariable(AppCenterTokenVariable);

		/// <summary>
		/// Builds the container once; later calls return the container already built.
		/// </summary>
		public static IIocContainer CreateContainer()
		{
			if (Bootstrapper.Container != null)
				return Bootstrapper.Container;

			ApplicationObjectsProvider.Instance.Set<IDispatcherContext>(new AndroidDispatcherContext());
			ApplicationObjectsProvider.Instance.Set<IAppIdGenerator>(new AppIdGenerator());
			string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			Bootstrapper.SetFilePathHandler(new LocalFilePathHandler(personal, personal, personal));
			Bootstrapper.SetupCulture(new FormatHelper());

			var settings = ServiceWrapper.DefaultConfiguration;
			string serverUri = Environment.GetEnvironmentVariable(ServerUriVariable);
			if (!string.IsNullOrEmpty(serverUri))
				settings.OverrideServerUriBases = new List<Uri> { new Uri(serverUri) };

			IIocContainer container = Bootstrapper.Initialize(settings);

			container.RegisterAsSingleton<WorkflowAggregatorAndroid>();
			container.Register<IWorkflowAggregator>(c => c.Resolve<WorkflowAggregatorAndroid>());
			container.Register<IDalRequiredWorkflowAggregator>(c => c.Resolve<WorkflowAggregatorAndroid>());
			container.Register<IAssemblyVersionProvider, AssemblyVersionProvider>();
			container.Register<IMessageBox, MessageBoxProvider>();
			container.Register<IErrorHandler, ErrorHandler>();
			container.Register<MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob.IRenameDialog, FinalScreens.Jobs.JobToolRenameDialog>();
			return container;
		}

		/// <summary>
		/// The proxy the device uses to reach the server; an empty address when it goes direct.
		/// </summary>
		public static void GetProxy(out string proxyAddress, out int port)
		{
			proxyAddress = null;
			port = 0;
			string server = ServiceWrapper.MiviNorServiceUrl ?? Environment.GetEnvironmentVariable(ServerUriVariable);
			var proxy = WebRequest.DefaultWebProxy;
			if (string.IsNullOrEmpty(server) || proxy == null)
				return;
			var target = new Uri(server);
			if (proxy.IsBypassed(target))
				return;
			var proxyUri = proxy.GetProxy(target);
			if (proxyUri == null || proxyUri == target)
				return;
			proxyAddress = proxyUri.Host;
			port = proxyUri.Port;
		}

		/// <summary>
		/// The version shown on the About screen: the installed package's version name.
		/// </summary>
		private class AssemblyVersionProvider : IAssemblyVersionProvider
		{
			public string GetAssemblyVersion()
			{
				var context = Android.App.Application.Context;
				return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
			}
		}
	}
}
