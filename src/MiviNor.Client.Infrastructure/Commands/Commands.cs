/*
 * Declares the application's named routed commands and a feeds-and-speeds command for tool
 * assemblies. The feeds-and-speeds command passes its parameter, cast to IToolAssembly, to a show
 * path that opens a view model and records a page view. Its can-execute check returns current data
 * availability at once. When data is missing but can be calculated, that check also starts a
 * background request and, if it succeeds, asks the dispatcher to re-run can-execute so the UI
 * refreshes.
 */
namespace MiviNor.Client.Infrastructure.Commands
{
	using System.Windows.Input;

	using MiviNor.Common.Core;
	using MiviNor.Client.Infrastructure.Analytics;
	using MiviNor.Client.Infrastructure.View_Models.Feeds;
	using MiviNor.Interface;

	using System.Threading.Tasks;

	using MiviNor.Data;
	using MiviNor.Enumerations.Mcd;
	
	public static class Commands
	{
        /// <summary>
        /// The download cad objects file
        /// </summary>
        public static RoutedUICommand DownloadObjectFile = new RoutedUICommand("DownloadObjectFile", "DownloadObjectFile",
			typeof(Commands));

		/// <summary>
		/// The apply filters
		/// </summary>
		public static RoutedUICommand ApplyFilters = new RoutedUICommand("ApplyFilters", "ApplyFilters",
			typeof(Commands));

        /// <summary>
        /// Show the context menu
        /// </summary>
        public static RoutedUICommand ShowContextMenu = new RoutedUICommand("ShowContextMenu", "ShowContextMenu", typeof(Commands));

		/// <summary>
		/// The request model file
		/// </summary>
		public static RoutedUICommand RequestModelFile = new RoutedUICommand("RequestModelFile", "RequestModelFile",
			typeof(Commands));

		/// <summary>
		/// The preference selected
		/// </summary>
		public static RoutedUICommand PreferenceSelected = new RoutedUICommand("PreferenceSelected", "PreferenceSelected",
			typeof(Commands));

		/// <summary>
		/// The download3 d assembly
		/// </summary>
		public static readonly RoutedUICommand Download3DAssembly = new RoutedUICommand("Download3DAssembly",
			"Download3DAssembly", typeof(Commands));

        /// <summary>
        /// Breadcrumb select command
        /// </summary>
        public static RoutedUICommand BreadcrumbSelect = new RoutedUICommand("BreadcrumbSelect", "BreadcrumbSelect", typeof(Commands));

        /// <summary>
        /// The breadcrumb back command
        /// </summary>
        public static RoutedUICommand BreadcrumbBack = new RoutedUICommand("BreadcrumbBack", "BreadcrumbBack", typeof(Commands));

        /// <summary>
        /// The breadcrumb forward command
        /// </summary>
        public static RoutedUICommand BreadcrumbForward = new RoutedUICommand("BreadcrumbForward", "BreadcrumbForward", typeof(Commands));

		public static class FeedsAndSpeedsCommands
		{
			static SimpleCommand _showFeedsAndSpeedsCommand;
			/// <summary>
			/// Created on first access and then reused. A parameter that is not an IToolAssembly
			/// makes the cast throw, while null passes through to the null checks.
			/// </summary>
			public static SimpleCommand ShowFeedsAndSpeedsCommands => _showFeedsAndSpeedsCommand ?? (_showFeedsAndSpeedsCommand = new SimpleCommand(p =>
					  {
						  ShowFeedsAndSpeeds((IToolAssembly)p);
					  }, o => CanShowFeedsAndSpeeds((IToolAssembly)o)));

			public static void DisplayFeedsAndSpeeds(IToolAssembly assembly)
			{
				// Without a data model there is no product group to build the view from, so
				// nothing opens and no page view is tracked.
				if (assembly.FeedsAndSpeedsDataModel == null)
				{
					return;
				}
				var vm = FeedsSpeedsViewModelHelper.CreateFeedsAndSpeedsViewModel(assembly.FeedsAndSpeedsDataModel.ProductGroup, assembly);
				// Passes no page location and no custom dimensions, so only the default hit values
				// are sent.
				AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(AnalyticsActivityName.FeedsAndSpeeds, null, null);
				vm.Show();
			}

			static void ShowFeedsAndSpeeds(IToolAssembly assembly)
			{
				if (assembly == null)
					return;

				DisplayFeedsAndSpeeds(assembly);
			}

			static bool CanShowFeedsAndSpeeds(IToolAssembly assembly)
			{
				if (assembly == null)
					return false;

				if (assembly.IsFeedsAndSpeedsDataAvailable)
					return true;

				// Data is neither present nor calculable, so the command stays disabled and no
				// request starts.
				if (!assembly.IsFeedsAndSpeedsCalculationRequired)
					return false;

				// Each call that reaches this point starts another background request.
				Task.Run(() =>
				{
					try
					{
						return assembly.RequestFeedsAndSpeedsData();
					}
					catch (System.Exception)
					{
						// A thrown request is treated the same as an unsuccessful one.
						return false;
					}
				}).ContinueWith(task =>
				{
					// Raising CanExecuteChanged on the dispatcher makes the UI call this check
					// again, which can now return true. If no dispatcher context is registered,
					// nothing is raised.
					if (task.Result)
						ApplicationObjectsProvider.Instance.Get<MiviNor.Client.Infrastructure.Controllers.IDispatcherContext>()?.BeginInvoke(() => ShowFeedsAndSpeedsCommands.RaiseCanExecuteChanged());
				});

				// This is usually still false here because the request runs asynchronously.
				return assembly.IsFeedsAndSpeedsDataAvailable;
			}
		}
	}
}
