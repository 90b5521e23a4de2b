namespace MiviNor.Client.Infrastructure.Analytics
{
	using GoogleAnalyticsTracker.Core;
	using GoogleAnalyticsTracker.Core.Interface;
	using GoogleAnalyticsTracker.Core.TrackerParameters;
	using GoogleAnalyticsTracker.Core.TrackerParameters.Interface;
    using MiviNor.Common.Core;
	using MiviNor.Enumerations.Mcd;
	using MiviNor.Interface.Analytics;
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Threading.Tasks;
	using System.Windows;

    /// <summary>
    /// AppAnalytics
    /// </summary>
    public class AppAnalytics : IAppAnalytics
	{
		/// <summary>
		/// The application domain; this value is just set to something and does not reference a webpage.
		/// </summary>
		public static readonly string ApplicationDomain = "http://desktop-client.example";

		/// <summary>
		/// The __ analytics session
		/// Values set at creation are used throughout the analytics session
		/// </summary>
		private static readonly IAnalyticsSession __analyticsSession = new AnalyticsSession();

		/// <summary>
		/// The __ tracker environment
		/// </summary>
		private static readonly ITrackerEnvironment __trackerEnvironment = new AnalyticsTrackerEnvironment();

		/// <summary>
		/// The _user identifier
		/// </summary>
		private readonly string _userId;

		/// <summary>
		/// The _user language
		/// </summary>
		private readonly string _userLanguage;

		/// <summary>
		/// The _enable test mode
		/// </summary>
		private readonly bool _enableTestMode;

		/// <summary>
		/// The _tracking identifier
		/// </summary>
		private readonly string _trackingId;

		/// <summary>
		/// The partner name
		/// </summary>
		private readonly string _partnerName;

		/// <summary>
		/// Gets or sets the screen resolution.
		/// </summary>
		/// <value>The screen resolution.</value>
		public static string _screenResolution = SystemParameters.PrimaryScreenWidth + "x" + SystemParameters.PrimaryScreenHeight;

        /// <summary>
        /// The log action (needs to log WebRequest submitted to web service)
        /// </summary>
        private Action<string> LogAction;

		/// <summary>
		/// Initializes a new instance of the <see cref="AppAnalytics" /> class.
		/// </summary>
		/// <param name="sessionId">The session identifier.</param>
		/// <param name="trackingId">The tracking identifier.</param>
		/// <param name="userId">The user identifier.</param>
		/// <param name="userLanguage">The user language.</param>
		/// <param name="partnerName">Name of the partner.</param>
		/// <param name="enableTestMode">if set to <c>true</c> [enable test mode].</param>
        /// <param name="logAction">delegate to log web request sent</param>
		public AppAnalytics(string sessionId, string trackingId, string userId, string userLanguage, string partnerName, bool enableTestMode = false, Action<string> logAction = null)
		{
			_userId = userId;
			_userLanguage = userLanguage;
			_partnerName = partnerName;

			// An empty session id is replaced by a generated one. The session is static and shared
			// by all instances, so each constructor call resets the id for every instance.
			if (sessionId.IsNullOrEmpty())
			{
				sessionId = __analyticsSession.GenerateSessionId();
			}

			__analyticsSession.SetSessionId(sessionId);
			_enableTestMode = enableTestMode;
			_trackingId = trackingId;
            LogAction = logAction;
		}

        /// <summary>
        /// Track page view.
        /// </summary>
        /// <param name="pageName">Name of the page.</param>
        /// <param name="pageLocation">The page location.</param>
        /// <param name="customDimensionsToValues">Task performed on current page</param>
        public void TrackPageView(string pageName, string pageLocation, Dictionary<AnalyticsActivityCustomDimension,string> customDimensionsToValues = null)
		{
			// Without a tracking id analytics is off: every Track method returns here and nothing
			// is sent.
			if (_trackingId.IsNullOrEmpty())
			{
				return;
			}

			var pageView = new PageView
			{
				DocumentTitle = pageLocation,
				DocumentPath = pageName
			};

			this.InitializeDefaultHitVariables(pageView, customDimensionsToValues);

			var analyticsTracker = this.GetAnalyticsTracker();
			// This is not awaited, so the caller continues while the hit is sent. The request URL
			// is logged only in test mode and only if a log action was given.
			analyticsTracker.TrackAsync(pageView).ContinueWith(p =>
			{
				if (_enableTestMode)
				{
					// RequestUrl is read from the tracker created for this hit, since each call
					// builds its own tracker.
					this.LogAction?.Invoke(analyticsTracker.RequestUrl);
				}
			});
		}

        /// <summary>
        /// Track a user event
        /// </summary>
        /// <param name="eventAction">Event action</param>
        /// <param name="evetnCategory">Event category</param>
        /// <param name="eventLabel">Event label</param>
        /// <param name="pageName">Name of the page.</param>
        /// <param name="pageLocation">The page location.</param>
        /// <param name="customDimensionsToValues">Task performed on current page</param>
        public void TrackEvent(string eventAction, string evetnCategory, string eventLabel, string pageName,
			string pageLocation, Dictionary<AnalyticsActivityCustomDimension, string> customDimensionsToValues)
		{
            if (_trackingId.IsNullOrEmpty()) { return; }

			var parameters = new EventTracking()
			{
				Action = eventAction,
				Category = evetnCategory,
				Label = eventLabel,
				Value = 0
			};
			parameters.DocumentTitle = pageLocation;
			parameters.DocumentPath = pageName;
            this.InitializeDefaultHitVariables(parameters, customDimensionsToValues);

            var analyticsTracker = this.GetAnalyticsTracker();
            analyticsTracker.TrackAsync(parameters).ContinueWith(p =>
            {
                if (this._enableTestMode)
                {
                    this.LogAction?.Invoke(analyticsTracker.RequestUrl);
                }
            });
        }


        /// <summary>
        /// Track page view.
        /// </summary>
        /// <param name="pageName">Name of the page.</param>
        /// <param name="pageLocation">The page location.</param>
        /// <param name="customDimensionsToValues">Task performed on current page</param>
        public void ForceEndSessionEvent(string pageName, string pageLocation, Dictionary<AnalyticsActivityCustomDimension, string> customDimensionsToValues)
		{
            if (_trackingId.IsNullOrEmpty()) { return; }

			var pageView = new PageView {
                DocumentTitle = pageLocation,
                DocumentPath = pageName,
                SessionControl = SessionControl.End
			};
			this.InitializeDefaultHitVariables(pageView, customDimensionsToValues);
            var analyticsTracker = this.GetAnalyticsTracker();
            // Unlike the other Track methods, this one blocks for up to 2000 ms. If the send is
            // still running after that, the method returns and the hit continues in the
            // background.
            analyticsTracker.TrackAsync(pageView).ContinueWith(p =>
            {
                if (this._enableTestMode)
                {
                    this.LogAction?.Invoke(analyticsTracker.RequestUrl);
                }
            }).Wait(2000);
        }

		/// <summary>
		/// Initializes the default hit variables.
		/// </summary>
		/// <param name="hitParameters">The hit parameters.</param>
		/// <param name="customDimensionsToValues">Task performed on current page</param>
		private void InitializeDefaultHitVariables(GeneralParameters hitParameters, Dictionary<AnalyticsActivityCustomDimension, string> customDimensionsToValues)
		{
			// A new cache buster on every hit keeps identical requests from being answered from a
			// cache.
			hitParameters.CacheBuster = __analyticsSession.GenerateCacheBuster();
			hitParameters.UserId = _userId;
            hitParameters.UserLanguage = _userLanguage;
            // This value is static and computed once from the primary screen when the type is
            // initialised, so later display changes are not reflected.
            hitParameters.ScreenResolution = _screenResolution;

			// With no custom dimensions, all eight stay unset, including the partner name in
			// dimension 8.
			if (!customDimensionsToValues.AnyOpt())
			{
				return;
			}

			// The slot numbers are fixed: 1 task, 2 app source, 3 selected asset, 4 operation
			// type, 5 primary material, 6 product group, 7 product subtype. A key absent from the
			// dictionary leaves its slot at the default value.
			hitParameters.CustomDimensions1 = customDimensionsToValues.GetValueOrDefault(AnalyticsActivityCustomDimension.TaskPerformed);
			hitParameters.CustomDimensions2 = customDimensionsToValues.GetValueOrDefault(AnalyticsActivityCustomDimension.AppSource);
			hitParameters.CustomDimensions3 = customDimensionsToValues.GetValueOrDefault(AnalyticsActivityCustomDimension.SelectedAsset);
			hitParameters.CustomDimensions4 = customDimensionsToValues.GetValueOrDefault(AnalyticsActivityCustomDimension.OperationType);
			hitParameters.CustomDimensions5 = customDimensionsToValues.GetValueOrDefault(AnalyticsActivityCustomDimension.MaterialTypePrimary);
			hitParameters.CustomDimensions6 = customDimensionsToValues.GetValueOrDefault(AnalyticsActivityCustomDimension.ProductGroup);
			hitParameters.CustomDimensions7 = customDimensionsToValues.GetValueOrDefault(AnalyticsActivityCustomDimension.ProductSubType);
			hitParameters.CustomDimensions8 = _partnerName;
		}

		/// <summary>
		/// Gets the analytics tracker.
		/// </summary>
		/// <returns></returns>
		private TrackerBase GetAnalyticsTracker()
		{
			// A new tracker is built for each hit and shares the static session and environment.
			var tracker = new TrackerBase(_trackingId, ApplicationDomain, __analyticsSession, __trackerEnvironment,
				_enableTestMode);
			// Tracking errors are thrown only when a debugger is attached.
			tracker.ThrowOnErrors = Debugger.IsAttached;
			return tracker;
		}
	}
}
