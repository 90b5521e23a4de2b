/*
 * Builds a multi-line, localized version summary and caches each piece in static fields behind the
 * read-only properties. GetVersionInfo must run before those properties are read, because until
 * then they return null. Server values come from the current session and client values are fixed
 * literals. The tool selector build can be stored only once per process.
 */
using MiviNor.Client.Infrastructure.Controllers;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Helpers
{
    public static class VersionHelper
    {
        /// <summary>
        /// Set by the first write to _toolSelectorBuild and never reset, so it locks that value for
        /// the rest of the process.
        /// </summary>
        private static bool _buildVersionSet = false;
        private static string _serverType, _cloudVersion, _toolSelectorVersion, _cloudServerBuild;
        private static string __toolSelectorBuild;

        public static string _toolSelectorBuild
        {
            get
            {
                return __toolSelectorBuild;
            }
            set
            {
                // Every write after the first is ignored, even a different value, so the first
                // assignment wins.
                if (_buildVersionSet)
                {
                    return;
                }
                _buildVersionSet = true;
                __toolSelectorBuild = value;

            }
        }

        public static string ServerType
        {
            get { return _serverType; }
        }

        public static string CloudVersion
        {
            get { return _cloudVersion; }
        }

        public static string ToolSelectorVersion
        {
            get { return _toolSelectorVersion; }
        }

        public static string CloudServerBuild
        {
            get { return _cloudServerBuild; }
        }

        public static string ToolSelectorBuild
        {
            get { return _toolSelectorBuild; }
        }

        /// <summary>
        /// Resolved from the provider on each access rather than cached, so it follows whatever
        /// session is current.
        /// </summary>
        private static ISession Session { get { return ApplicationObjectsProvider.Instance.Get<ISession>(); } }

        public static string GetVersionInfo()
        {
            var config = ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>();
            _serverType = config.ConnectToServerType.ToString();
            var serverType = string.Format(ClientLocalizableResources.Resource.CloudServerType+": {0}", _serverType);
            // Null when there is no session or the session reports no compatibility version;
            // string.Format then renders the placeholder as empty text.
            _cloudVersion = (Session == null || Session.Info.VersionInformation.ClientServerCompatibilityVersion == null)
                                ? null
                                : Session.Info.VersionInformation.ClientServerCompatibilityVersion;
            var cloudVersion = string.Format(ClientLocalizableResources.Resource.CloudServerVersion+": {0}", _cloudVersion);
            _toolSelectorVersion = "3.5.1.1";
            var toolSelectorVersion = string.Format(ClientLocalizableResources.Resource.ToolSelectorVersion+": {0}", _toolSelectorVersion);
            // The check is on the compatibility version, not on ServerVersion, so the build stays
            // null whenever that version is missing.
            _cloudServerBuild = (Session == null || Session.Info.VersionInformation.ClientServerCompatibilityVersion == null)
                                    ? null
                                    : Session.Info.VersionInformation.ServerVersion;
            var cloudServerBuild = string.Format(ClientLocalizableResources.Resource.CloudServerBuild+": {0}", _cloudServerBuild);
            _toolSelectorBuild = "3.5.1.465";
            var toolSelectorBuild = string.Format(ClientLocalizableResources.Resource.ToolSelectorBuild+": {0}", _toolSelectorBuild);
            // Lines are joined with CRLF in this fixed order: server type, server version, tool
            // selector version, server build, tool selector build.
            return serverType + "\r\n" + cloudVersion + "\r\n" + toolSelectorVersion + "\r\n " + cloudServerBuild + "\r\n " + toolSelectorBuild;
        }
    }
}
