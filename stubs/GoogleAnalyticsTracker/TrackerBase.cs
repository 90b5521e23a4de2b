// Stands in for the tracker, session and environment types of the GoogleAnalyticsTracker.Core
// library, which no served package gives to a net10.0 library. Hits go as Measurement Protocol
// posts to Endpoint.
namespace GoogleAnalyticsTracker.Core.Interface
{
    public interface IAnalyticsSession
    {
        string GenerateSessionId();
        void SetSessionId(string sessionId);
        string GenerateCacheBuster();
        string SessionId { get; }
    }

    public interface ITrackerEnvironment
    {
        string Hostname { get; }
        string OsPlatform { get; }
    }
}

namespace GoogleAnalyticsTracker.Core
{
    using System;
    using System.Linq;
    using System.Net.Http;
    using System.Threading.Tasks;
    using GoogleAnalyticsTracker.Core.Interface;
    using GoogleAnalyticsTracker.Core.TrackerParameters;

    public class AnalyticsSession : IAnalyticsSession
    {
        private static readonly Random Random = new Random();

        public string SessionId { get; private set; }

        public string GenerateSessionId()
        {
            return Guid.NewGuid().ToString();
        }

        public void SetSessionId(string sessionId)
        {
            SessionId = sessionId;
        }

        public string GenerateCacheBuster()
        {
            lock (Random)
            {
                return Random.Next(100000000, int.MaxValue).ToString();
            }
        }
    }

    public class AnalyticsTrackerEnvironment : ITrackerEnvironment
    {
        public string Hostname => Environment.MachineName;
        public string OsPlatform => Environment.OSVersion.Platform.ToString();
    }

    public class TrackerBase
    {
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// Where hits are posted; "debug/collect" beside it receives the hits of a debug tracker.
        /// </summary>
        public static Uri Endpoint { get; set; } = new Uri("https://www.google-analytics.com/collect");

        private readonly string _trackingAccount;
        private readonly string _trackingDomain;
        private readonly IAnalyticsSession _session;
        private readonly ITrackerEnvironment _environment;
        private readonly bool _debug;

        public TrackerBase(string trackingAccount, string trackingDomain, IAnalyticsSession session, ITrackerEnvironment environment, bool debug = false)
        {
            _trackingAccount = trackingAccount;
            _trackingDomain = trackingDomain;
            _session = session;
            _environment = environment;
            _debug = debug;
        }

        public bool ThrowOnErrors { get; set; }

        public string RequestUrl { get; private set; }

        /// <summary>
        /// Unlike the library's TrackAsync, which returns a TrackingResult carrying success and any
        /// exception, this stub returns a bare Task, so with ThrowOnErrors off a failed post leaves
        /// the caller nothing to see.
        /// </summary>
        public async Task TrackAsync(GeneralParameters parameters)
        {
            var query = parameters.ToQuery();
            query["v"] = "1";
            query["tid"] = _trackingAccount;
            query["cid"] = _session.SessionId;
            query["dh"] = _trackingDomain;
            var body = string.Join("&", query.Where(p => p.Value != null).Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)));
            var uri = _debug ? new Uri(Endpoint, "debug/collect") : Endpoint;
            RequestUrl = uri + "?" + body;
            try
            {
                using (var response = await Client.PostAsync(uri, new StringContent(body)).ConfigureAwait(false))
                {
                    response.EnsureSuccessStatusCode();
                }
            }
            catch when (!ThrowOnErrors)
            {
            }
        }
    }
}
