/*
 * Tracks one ping of a service base URI. PingAsync asks MiviNorClient for the version page and
 * OnReceivedVersionPage records the outcome under a lock the caller supplies. A ping counts as
 * successful only if there is no exception, the body is not empty, and it contains
 * "ClientServerCompatibilityVersion" in any letter case. Each instance takes a unique id from a
 * static counter, and attempts can be linked through DerivedFromUriBases.
 */
using MiviNor.Common.Core;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Common.Core.Performance;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Client.Services.Remote
{
    public class PingAttempt
    {
        private int _timeoutMillis = -1;    // server ping timeout.
        /// <summary>
        /// Supplied by the caller so that several attempts and their readers can serialize on one
        /// object with the result writes.
        /// </summary>
        private object _lock;
        private int _id=-1;
        private static int __idCounter = 0;

        public PingAttempt(Uri uri, object @lock, int timeoutMillis, PingAttempt derivedFromUriOpt = null)
        {
            UriBase = uri;
            _lock = @lock;
            _timeoutMillis = timeoutMillis;
            // Interlocked gives concurrently built attempts distinct ids: 1, 2, 3 and so on.
            _id = System.Threading.Interlocked.Increment(ref __idCounter);
            DerivedFromUriBases = new List<PingAttempt>();
            if (derivedFromUriOpt != null)
                AddDerivedFromUri(derivedFromUriOpt);
        }
        public Uri UriBase { get; private set; }
        public Uri LastPingUri { get; private set; }
        public bool IsDerived { get { return DerivedFromUriBases != null && DerivedFromUriBases.Any(); } }
        public List<PingAttempt> DerivedFromUriBases { get; private set; }
        public void AddDerivedFromUri(PingAttempt derivedFromUri)
        {
            DerivedFromUriBases.Add(derivedFromUri);
        }
        /// <summary>
        /// Null when BaseServiceClient.AdjustServiceNameToLatestElseNull returns null for this base
        /// URI.
        /// </summary>
        public Uri AsVersionToLatest
        {
            get
            {
                string ur = BaseServiceClient.AdjustServiceNameToLatestElseNull(this.UriBase.ToString());
                if (ur == null) return null;
                return new Uri(ur);
            }
        }
        /// <summary>
        /// Null until the callback runs, then true or false.
        /// </summary>
        public bool? CompletedSuccessfully { get; private set; }
        public DateTime? CompletedUtc { get; private set; }
        public string VersionPageXml { get; private set; }
        public Exception Exception { get; private set; }
        /// <summary>
        /// LastPingUri is assigned only after GetVersionPageXml returns, so a callback that runs
        /// before then reads its earlier value.
        /// </summary>
        public void PingAsync(MiviNorClient client)
        {
            string lastPingUri;
            client.GetVersionPageXml(
                out lastPingUri,
                true,
                _timeoutMillis,
                0,
                null,
                /*cb*/OnReceivedVersionPage);
            LastPingUri = new Uri(lastPingUri);
        }
        /// <summary>
        /// Checks run in order, and the first failure sets CompletedSuccessfully to false and
        /// stops. The response, exception and completion time are stored before any check.
        /// </summary>
        private void OnReceivedVersionPage(string versionPageXml, Exception exception)
        {
            lock (_lock)
            {
                Exception = exception;
                VersionPageXml = versionPageXml;
                CompletedUtc = DateTime.UtcNow;

                #region tests
                if (exception != null)
                {
                    CompletedSuccessfully = false;
                    return;
                }

                if (string.IsNullOrEmpty(VersionPageXml))
                {
                    // Creates an exception for the empty-body case, where there would otherwise be
                    // none.
                    Exception = new ClientWebServiceException("The webservice returned an empty response and no error was thrown.  Uri: " + LastPingUri, null, UriBase.ToString());
                    CompletedSuccessfully = false;
                    return;
                }

                if (versionPageXml.ContainsIgnoreCaseOpt("ClientServerCompatibilityVersion") == false)
                {
                    Exception = new ClientWebServiceException("The webservice returned an unexpected response.  Uri: " + LastPingUri, null, UriBase.ToString());
                    CompletedSuccessfully = false;
                    return;
                }

                CompletedSuccessfully = true;
                #endregion
            }
        }
    }
}
