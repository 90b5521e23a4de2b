/*
 * Builds web-service base URIs for named server environments from three static tables. One table
 * lists hosts per ServerUri, one gives path prefixes per UriConfig, and __uriBasesList holds
 * UriBase instances that pair a UriBaseId with one of each plus SSL support flags.
 * ServerConnectionUri checks each table's count against its enum, looks up the instance in
 * __uriBasesMap and asks it for one URI per host. TemplatizeUriBase builds the same strings and
 * replaces any it finds in a text with UriBaseTemplate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Services.Types
{
    public class UriBase
    {
        /// <summary>
        /// Placeholder that TemplatizeUriBase writes in place of each known base URI.
        /// </summary>
        public static readonly string UriBaseTemplate = "<UriBase>";

        private static readonly List<string> __miviNorDomains = new List<string>() { "mivinor.com", "mivinor.net" };
        /// <summary>
        /// Must hold exactly one entry per ServerUri value; ServerConnectionUri throws if the
        /// counts differ. Hosted environments yield one host per entry of
        /// Constants.MiviNorDomains, e.g. "qa." plus each domain.
        /// </summary>
        private static Dictionary<ServerUri, List<string>> __serverUris = new Dictionary<ServerUri, List<string>>()
        {
            { ServerUri.LocalMsvs,            new List<string>() { "localhost:" + 53905.ToString() } },
            { ServerUri.FiddlerMsvs,          new List<string>() { "localhost.fiddler:" + 53905.ToString() } },
            { ServerUri.Local,                new List<string>() { "localhost" } },
            { ServerUri.Fiddler,              new List<string>() { "localhost.fiddler" } },
            { ServerUri.McDev,                Constants.MiviNorDomains.Select(d => "development." + d).ToList() },
            { ServerUri.McBuild,              Constants.MiviNorDomains.Select(d => "build." + d).ToList() },
            { ServerUri.McQA,                 Constants.MiviNorDomains.Select(d => "qa." + d).ToList() },
            { ServerUri.McStage,              Constants.MiviNorDomains.Select(d => "stage." + d).ToList() },
            { ServerUri.PreProduction,        Constants.MiviNorDomains.Select(d => "preproduction." + d).ToList() },
            { ServerUri.InternalProduction,   Constants.MiviNorDomains.Select(d => "internalproduction." + d).ToList() },
            { ServerUri.Production,           Constants.MiviNorDomains.Select(d => "production." + d).ToList() }
        };

        private static Dictionary<UriConfig, string> __uriConfigs = new Dictionary<UriConfig, string>()
        {
            { UriConfig.Local, null },
            { UriConfig.MiviNorDev, "MiviNorDev" },
            { UriConfig.ServerSlashVersion, "Server/3.5.1.1" },
            { UriConfig.ServerSlashLatest, "Server/Latest" }
        };

        private enum ServerUri
        {
            LocalMsvs = 0,
            FiddlerMsvs,
            Local,
            Fiddler,
            McDev,
            McBuild,
            McQA,
            McStage,
            PreProduction,
            InternalProduction,
            Production
        }

        /// <summary>
        /// Undefined has no UriBase instance, which is why ServerConnectionUri expects one more
        /// value here than __uriBasesList has entries. Looking Undefined up in __uriBasesMap throws
        /// KeyNotFoundException.
        /// </summary>
        public enum UriBaseId
        {
            Undefined = 0,
            LocalMsvs,
            FidderMsvs,
            LocalMiviNorDev,
            FiddlerMiviNorDev,
            McDev,
            McBuild,
            McQA,
            McStage,
            PreProduction,
            InternalProduction,
            Production
        }

        private enum UriConfig
        {
            Local = 0,
            MiviNorDev,
            ServerSlashVersion,
            ServerSlashLatest
        }

        public UriBaseId Id { get; private set; }
        private ServerUri _serverUri;
        private UriConfig _uriConfig;
        private bool _supportsNonSsl;
        private bool _supportsSsl;

        /// <summary>
        /// Private, so the only instances are the entries of __uriBasesList.
        /// </summary>
        private UriBase(UriBaseId id, ServerUri serverUri, UriConfig uriConfig, bool supportsNonSsl, bool supportsSsl)
        {
            Id = id;
            _serverUri = serverUri;
            _uriConfig = uriConfig;
            _supportsNonSsl = supportsNonSsl;
            _supportsSsl = supportsSsl;
        }

        /// <summary>
        /// Returns one URI per host of this instance's ServerUri, in that list's order. With null
        /// or true, https is used whenever SSL is supported. With false, http is used unless the
        /// base lacks non-SSL support. No value turns SSL on for a base whose supportsSsl is false.
        /// </summary>
        public List<Uri> Uri(bool? overrideSsl = null)
        {
            List<Uri> uris = new List<Uri>();
            foreach (string serverUri in __serverUris[_serverUri])
            {
                // E.g. McBuild (supportsNonSsl false) with overrideSsl false still gets https,
                // while LocalMsvs gets http for any overrideSsl.
                bool useSsl = _supportsSsl && ((overrideSsl != false) || !_supportsNonSsl) ? true : false;

                string uriBaseAsStr = string.Format(
                    "{0}://{1}/{2}{3}{4}",
                    useSsl ? "https" : "http",              // http / https
                    serverUri,                              // localhost
                    __uriConfigs[_uriConfig] ?? "",         // Server/3.5.1.1
                    !string.IsNullOrEmpty(__uriConfigs[_uriConfig]) ? "/" : "",   // / if second part non-empty
                    "WebServices");
                // Plain text replacement: under SSL every "5656" in the string becomes "5757", not
                // only a port.
                string uriBaseAsStrAdjustedPort = useSsl ? uriBaseAsStr.Replace(5656.ToString(), 5757.ToString()) : uriBaseAsStr;

                // Drops an explicit default port (":443/" for https, ":80/" for http), so the
                // result matches the portless form.
                uriBaseAsStrAdjustedPort = useSsl ? uriBaseAsStrAdjustedPort.Replace(":" + ((int)443).ToString() + "/", "/") : uriBaseAsStrAdjustedPort.Replace(":" + ((int)80).ToString() + "/", "/");           // IIS


                uris.Add(new Uri(uriBaseAsStrAdjustedPort));
            }
            return uris;
        }


        /// <summary>
        /// The three checks run on every call and throw BaseException when an enum and its table
        /// differ in count. They compare counts only, not which keys are present.
        /// </summary>
        public static List<Uri> ServerConnectionUri(UriBaseId UriBaseId, bool? overrideSsl = null)
        {
            if (Enum.GetValues(typeof(ServerUri)).Length != __serverUris.Count)
            {
                throw new BaseException(String.Format("Enum 'UriBaseId' has {0} value(s) but UriBase.__serverUris has {1}.  They should be equal.", Enum.GetValues(typeof(ServerUri)).Length, __serverUris.Count), logMessageType: LogMessageType.ErrorMustInvestigate);
            }
            if (Enum.GetValues(typeof(UriBaseId)).Length != __uriBasesList.Count + 1)
            {
                throw new BaseException(String.Format("Enum 'UriBaseId' has {0} value(s) but UriBase.__UriBasesList + 1 has {1}.  They should be equal.", Enum.GetValues(typeof(UriBaseId)).Length, __uriBasesList.Count), logMessageType: LogMessageType.ErrorMustInvestigate);
            }
            if (Enum.GetValues(typeof(UriConfig)).Length != __uriConfigs.Count)
            {
                throw new BaseException(String.Format("Enum 'UriConfig' has {0} value(s) but UriBase.__uriConfigs has {1}.  They should be equal.", Enum.GetValues(typeof(UriConfig)).Length, __uriConfigs.Count), logMessageType: LogMessageType.ErrorMustInvestigate);
            }

            return __uriBasesMap[UriBaseId].Uri(overrideSsl);
        }

        /// <summary>
        /// Must stay above __uriBasesMap, because static field initializers run in declaration
        /// order and the map reads this list. Each UriBaseId except Undefined needs exactly one
        /// entry, since ToDictionary throws on a duplicate Id.
        /// </summary>
        private static List<UriBase> __uriBasesList = new List<UriBase>()
        {
            new UriBase(UriBaseId.LocalMsvs,           ServerUri.LocalMsvs,           UriConfig.Local,               supportsNonSsl: true, supportsSsl: false),
            new UriBase(UriBaseId.FidderMsvs,          ServerUri.FiddlerMsvs,         UriConfig.Local,               supportsNonSsl: true, supportsSsl: false),
            new UriBase(UriBaseId.LocalMiviNorDev,  ServerUri.Local,               UriConfig.MiviNorDev,   supportsNonSsl: true, supportsSsl: true),
            new UriBase(UriBaseId.FiddlerMiviNorDev,ServerUri.Fiddler,             UriConfig.MiviNorDev,   supportsNonSsl: true, supportsSsl: true),
            new UriBase(UriBaseId.McDev,               ServerUri.McDev,               UriConfig.ServerSlashVersion,  supportsNonSsl: true,  supportsSsl: true),
            new UriBase(UriBaseId.McBuild,             ServerUri.McBuild,             UriConfig.ServerSlashVersion,  supportsNonSsl: false, supportsSsl: true),
            new UriBase(UriBaseId.McQA,                ServerUri.McQA,                UriConfig.ServerSlashVersion,  supportsNonSsl: false, supportsSsl: true),
            new UriBase(UriBaseId.McStage,             ServerUri.McStage,             UriConfig.ServerSlashVersion,  supportsNonSsl: false, supportsSsl: true),
            new UriBase(UriBaseId.PreProduction,       ServerUri.PreProduction,       UriConfig.ServerSlashVersion,  supportsNonSsl: false, supportsSsl: true),
            new UriBase(UriBaseId.InternalProduction,  ServerUri.InternalProduction,  UriConfig.ServerSlashVersion,  supportsNonSsl: false, supportsSsl: true),
            new UriBase(UriBaseId.Production,          ServerUri.Production,          UriConfig.ServerSlashVersion,  supportsNonSsl: false, supportsSsl: true),
        };

        private static Dictionary<UriBaseId, UriBase> __uriBasesMap = __uriBasesList.ToDictionary(b => b.Id);

        public static string TemplatizeUriBase(string uri)
        {
            return __uriBasesList.SelectMany(uriBase => uriBase.Uri(false).Concat(uriBase.Uri(true))).Select(u => u.ToString()).Where(uriBaseStr => uri.Contains(uriBaseStr)).Aggregate(uri, (current, uriBaseStr) => current.Replace(uriBaseStr, UriBaseTemplate));
        }
    }
}
