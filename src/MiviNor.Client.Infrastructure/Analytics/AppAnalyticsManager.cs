/*
 * Forwards page-view, event and end-of-session tracking to an IAppAnalytics instance built by
 * Initialize. Calls go through only when the parameters carry a tracking ID, tracking is enabled
 * and the activity is listed in ActivitiesToTrack. Before each call, the caller's custom
 * dimensions are trimmed to those configured for the activity and topped up with global ones. In
 * testing mode, the first Initialize in the process recreates an XML file, and each request URL
 * passed to the WriteToAnalyticsTestFile callback is appended to it as a numbered element. Every
 * public method swallows exceptions unless a debugger is attached.
 */
namespace MiviNor.Client.Infrastructure.Analytics
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;

    using MiviNor.Common.Core;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Mcd;
    using MiviNor.Interface.Analytics;
    using Microsoft.Practices.ObjectBuilder2;

    public class AppAnalyticsManager : IAppAnalyticsManager
    {
        #region Private Fields

        /// <summary>
        /// Stays null when Initialize returns early for a missing tracking ID; IsValidToTrackData
        /// then stops every tracking call before it is reached.
        /// </summary>
        private IAppAnalytics _appAnalytics;

        private IAnalyticsParameters _parameters;

        /// <summary>
        /// Static and shared by all instances: numbers the TrackAction elements in the test file,
        /// and is reset to 0 only when that file is recreated.
        /// </summary>
        private static int _counter;

        /// <summary>
        /// Static, so the test file is deleted and recreated at most once per process even when
        /// several managers are initialized.
        /// </summary>
        private static bool _areTestParametersInitialized = false;

        /// <summary>
        /// Serializes the load-append-save of the test file and the increment of _counter across
        /// threads.
        /// </summary>
        private static volatile object _loggerLock = new object();

        #endregion Private Fields

        #region Private Properties

        /// <summary>
        /// True only when parameters and settings exist, TrackingId is neither null nor empty, and
        /// IsTrackingEnabled is set; a failed Initialize leaves _parameters null, which makes this
        /// false.
        /// </summary>
        private bool IsValidToTrackData => _parameters != null && _parameters.AnalyticsSettings != null
            && !_parameters.AnalyticsSettings.TrackingId.IsNullOrEmpty() && _parameters.IsTrackingEnabled;

        #endregion Private Properties

        #region Public Methods

        public void Initialize(IAnalyticsParameters parameters)
        {
            try
            {
                _parameters = parameters;
                // Parameters are kept even on this early return; an empty but non-null tracking ID
                // passes this check and builds AppAnalytics, but IsValidToTrackData still blocks
                // every call.
                if (_parameters.AnalyticsSettings?.TrackingId == null)
                {
                    // For now, don't do anything if there isn't tracking ID.
                    return;
                }

                // Runs before AppAnalytics is built, so the test file and its root element exist
                // before anything is handed the callback.
                InitialzeTestParametersIfNeeded();

                _appAnalytics = new AppAnalytics(_parameters.SessionGuid, _parameters.AnalyticsSettings.TrackingId, _parameters.UserId, _parameters.UserLanguage, _parameters.PartnerName, _parameters.IsInTestingMode, WriteToAnalyticsTestFile);
            }
            catch
            {
                // Clearing the parameters makes IsValidToTrackData false, so a failed setup turns
                // every later tracking call into a no-op.
                _parameters = null;
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
            }
        }

        public void TrackPageView(AnalyticsActivityName pageActivityName, string pageNameOverride = null, Dictionary<AnalyticsActivityCustomDimension, string> customDimensionsToValues = null)
        {
            try
            {
                if (!IsValidToTrackData)
                {
                    return;
                }

                // Activities not listed in ActivitiesToTrack are dropped silently.
                if (!_parameters.AnalyticsSettings.ActivitiesToTrack.Contains(pageActivityName))
                {
                    return;
                }

                customDimensionsToValues = SetupCustomDimensions(customDimensionsToValues, pageActivityName);

                // The override replaces only the page name; the group name is still looked up by
                // pageActivityName, and a missing map entry throws KeyNotFoundException, which the
                // catch swallows.
                _appAnalytics.TrackPageView(
                   pageNameOverride ?? pageActivityName.Description(),
                    _parameters.AnalyticsSettings.ActivitiyToGroupName[pageActivityName].Description(),
                    customDimensionsToValues);
            }
            catch
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
            }
        }

        public void TrackEvent(AnalyticsActivityName eventActivityname, AnalyticsActivityName pageActivityName, string pageNameOverride = null, Dictionary<AnalyticsActivityCustomDimension, string> customDimensionsToValues = null)
        {
            try
            {
                if (!IsValidToTrackData)
                {
                    return;
                }

                // The filter checks the event activity, not the page activity it is reported
                // under.
                if (!_parameters.AnalyticsSettings.ActivitiesToTrack.Contains(eventActivityname))
                {
                    return;
                }

                customDimensionsToValues = SetupCustomDimensions(customDimensionsToValues, eventActivityname);

                // Action and category come from maps keyed by the event activity, and the group
                // from the page activity; a missing entry in any of the three maps throws into the
                // catch below.
                _appAnalytics.TrackEvent(
                    _parameters.AnalyticsSettings.EventActivitiyToEventAction[eventActivityname].Description(),
                    _parameters.AnalyticsSettings.EventActivitiyToEventCategory[eventActivityname].Description(),
                    eventActivityname.Description(),
                    pageNameOverride ?? pageActivityName.Description(),
                    _parameters.AnalyticsSettings.ActivitiyToGroupName[pageActivityName].Description(),
                    customDimensionsToValues);
            }
            catch
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
            }
        }

        public void ForceEndSession(AnalyticsActivityName pageActivityName, Dictionary<AnalyticsActivityCustomDimension, string> customDimensionsToValues = null)
        {
            try
            {
                if (!IsValidToTrackData)
                {
                    return;
                }

                if (!_parameters.AnalyticsSettings.ActivitiesToTrack.Contains(pageActivityName))
                {
                    return;
                }

                customDimensionsToValues = SetupCustomDimensions(customDimensionsToValues, pageActivityName);

                // Unlike the other two methods, there is no page name override here; the
                // activity's own description is sent.
                _appAnalytics.ForceEndSessionEvent(
                    pageActivityName.Description(),
                    _parameters.AnalyticsSettings.ActivitiyToGroupName[pageActivityName].Description(),
                    customDimensionsToValues);
            }
            catch
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void InitialzeTestParametersIfNeeded()
        {
            // Runs only in testing mode and only once per process, because the flag is static.
            if (!_parameters.IsInTestingMode || _areTestParametersInitialized)
            {
                return;
            }

            _areTestParametersInitialized = true;
            _counter = 0;

            // Deleting first means each run starts from a file holding only an empty
            // AnalyticsTesting root element, which WriteToAnalyticsTestFile later loads and
            // appends to.
            if (File.Exists(_parameters.TestingModeFilePath))
            {
                File.Delete(_parameters.TestingModeFilePath);
            }

            XmlWriter xmlWriter = XmlWriter.Create(
                _parameters.TestingModeFilePath,
                new XmlWriterSettings { Indent = true, IndentChars = "\t" });

            xmlWriter.WriteStartElement("AnalyticsTesting");
            xmlWriter.WriteEndElement();
            xmlWriter.Flush();
            xmlWriter.Close();
        }

        private void WriteToAnalyticsTestFile(string requestUrl)
        {
            lock (_loggerLock)
            {
                // Unless all data is to be kept, fields are cut from the URL. Each lazy pattern
                // removes from its text up to and including the next '&', so 'v=1&cid=42&t=x'
                // becomes 'v=1&t=x'. The last pattern removes everything from the first 'z' to the
                // end, and a field with no '&' after it is left in place.
                if (!_parameters.TestModeRegisterAllData)
                {
                    requestUrl = requestUrl.RegexReplace("cd2.*?&", "");
                    requestUrl = requestUrl.RegexReplace("cd6.*?&", "");

                    requestUrl = requestUrl.RegexReplace("cid.*?&", "");
                    requestUrl = requestUrl.RegexReplace("uid.*?&", "");

                    requestUrl = requestUrl.RegexReplace("sr.*?&", "");
                    requestUrl = requestUrl.RegexReplace("z.*", "");
                }

                // The whole file is loaded and rewritten for each URL, which is why this work sits
                // inside the lock.
                XmlDocument doc = new XmlDocument();
                doc.Load(_parameters.TestingModeFilePath);

                XmlNode trackActionsNode = doc.DocumentElement;
                // The post-increment uses the counter's value before adding one, so successive
                // calls add TrackAction0, TrackAction1 and so on.
                XmlElement trackActionElement = doc.CreateElement("TrackAction" + _counter++);
                trackActionElement.InnerText = requestUrl;
                trackActionsNode.AppendChild(trackActionElement);

                doc.Save(_parameters.TestingModeFilePath);
            }
        }

        /// <summary>
        /// Returns the caller's dictionary changed in place, or a new one when null. Keys not
        /// listed for activityName in ActivitiesToCustomDimension are removed. Then AppSource,
        /// ClientApp and AppVersion are added from the parameters when listed under GLOBAL and not
        /// already present. For example, if GLOBAL lists AppSource and activityName lists nothing,
        /// a caller's AppSource value is removed and then replaced by PrivateLabel.
        /// </summary>
        private Dictionary<AnalyticsActivityCustomDimension, string> SetupCustomDimensions(Dictionary<AnalyticsActivityCustomDimension, string> customDimensionsToValues, AnalyticsActivityName activityName)
        {
            if (customDimensionsToValues == null)
            {
                customDimensionsToValues = new Dictionary<AnalyticsActivityCustomDimension, string>();
            }

            if (customDimensionsToValues.Any())
            {
                // Keys are collected first and removed afterwards, because removing from a
                // Dictionary while enumerating it throws InvalidOperationException.
                var customDimensionsToRemove = new List<AnalyticsActivityCustomDimension>();

                customDimensionsToValues.ForEach(p =>
                {
                    // Keeps a key only when ActivitiesToCustomDimension has an entry for this
                    // activity whose list contains that key.
                    if (!_parameters.AnalyticsSettings.ActivitiesToCustomDimension.AnyOpt(r => r.Key == activityName && r.Value.AnyOpt(s => s == p.Key)))
                    {
                        customDimensionsToRemove.Add(p.Key);
                    }
                });

                customDimensionsToRemove.ForEach(p => customDimensionsToValues.Remove(p));
            }

            // Global dimensions are filled only when no value for them survived the filter above.
            if (!customDimensionsToValues.ContainsKey(AnalyticsActivityCustomDimension.AppSource) &&
                _parameters.AnalyticsSettings.ActivitiesToCustomDimension.AnyOpt(p => p.Key == AnalyticsActivityName.GLOBAL && p.Value.AnyOpt(r => r == AnalyticsActivityCustomDimension.AppSource)))
            {
                customDimensionsToValues.Add(AnalyticsActivityCustomDimension.AppSource, _parameters.PrivateLabel.ToString());
            }

            if (!customDimensionsToValues.ContainsKey(AnalyticsActivityCustomDimension.ClientApp) &&
                _parameters.AnalyticsSettings.ActivitiesToCustomDimension.AnyOpt(p => p.Key == AnalyticsActivityName.GLOBAL && p.Value.AnyOpt(r => r == AnalyticsActivityCustomDimension.ClientApp)))
            {
                customDimensionsToValues.Add(AnalyticsActivityCustomDimension.ClientApp, _parameters.CurrentBrand.ToString());
            }

            if (!customDimensionsToValues.ContainsKey(AnalyticsActivityCustomDimension.AppVersion) &&
                _parameters.AnalyticsSettings.ActivitiesToCustomDimension.AnyOpt(p => p.Key == AnalyticsActivityName.GLOBAL && p.Value.AnyOpt(r => r == AnalyticsActivityCustomDimension.AppVersion)))
            {
                customDimensionsToValues.Add(AnalyticsActivityCustomDimension.AppVersion, _parameters.AppVersion);
            }

            return customDimensionsToValues;
        }

        #endregion Private Methods
    }
}
