/*
 * Chooses which server base URI the client should use by pinging every candidate at once and
 * polling the results. PingAndAdjustActiveUri builds one PingAttempt per candidate, plus derived
 * attempts for the URIs those candidates report through AsVersionToLatest, all sharing one lock
 * object. It then polls every 250 ms, applying the rules for original attempts first. It throws as
 * soon as every attempt has failed, and consults derived results only after all originals have
 * failed or on the last tick. The winner goes out through the SetActiveUriBaseName delegate, and
 * total failure or timeout surfaces as a ClientWebServiceException listing the failing URIs.
 */
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Client.Services;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace MiviNor.Client.Services.Remote
{
    public class ServerUriConnectionTester
    {
        /// <summary>
        /// Grace period: once a URI other than the current one has succeeded, the current one still
        /// has this many seconds to succeed and take precedence.
        /// </summary>
        public const int DefaultMaxSecondsToWaitForPrimaryWhenSecondaryRespondsFirst = 3;
        /// <summary>
        /// Used both as each ping's timeout, after multiplying by 1000 to get milliseconds, and to
        /// size the polling loop.
        /// </summary>
        public const int DefaultMaxTotalSecondsToWait = 40;

        private MiviNorClient _miviNorClient;
        private int _maxSecondsToWaitForPrimaryWhenSecondaryRespondsFirst;
        private int _maxTotalSecondsToWait;
        private bool _includeOriginalExceptionMessage;
        private SetActiveUriBaseName _setActiveUriBaseNameDelegate;
        private int _id;
        private static int __idCounter;

        public ServerUriConnectionTester(MiviNorClient miviNorClient,
                                         SetActiveUriBaseName setActiveUriBaseNameDelegate,
                                         int maxSecondsToWaitForPrimaryWhenSecondaryRespondsFirst = DefaultMaxSecondsToWaitForPrimaryWhenSecondaryRespondsFirst,
                                         int maxTotalSecondsToWait = DefaultMaxTotalSecondsToWait,
                                         bool includeTrueExceptionMessage = true)
        {
            _miviNorClient = miviNorClient;
            _setActiveUriBaseNameDelegate = setActiveUriBaseNameDelegate;
            _maxSecondsToWaitForPrimaryWhenSecondaryRespondsFirst = maxSecondsToWaitForPrimaryWhenSecondaryRespondsFirst;
            _maxTotalSecondsToWait = maxTotalSecondsToWait;
            _includeOriginalExceptionMessage = includeTrueExceptionMessage;
            // Interlocked keeps ids distinct when testers are built on several threads at once,
            // since the counter is shared by all instances.
            _id = Interlocked.Increment(ref __idCounter);
        }

        /// <summary>
        /// Invoked to make a URI the client's active base; it is called for each ping in turn and
        /// again with the final choice.
        /// </summary>
        public delegate void SetActiveUriBaseName(Uri newUri);

        /// <summary>
        /// Returns true only when a URI other than currentActiveUriBaseName was chosen, and false
        /// when the current one won or is not among possibleUriBaseNames; on a normal return the
        /// delegate was last called with the chosen URI. Throws when every attempt fails or the
        /// polling window runs out.
        /// </summary>
        public bool PingAndAdjustActiveUri(List<Uri> possibleUriBaseNames, Uri currentActiveUriBaseName)
        {
            // init pings to perform
            object fetchStatusLock = new object();
            // The same lock object is handed to every attempt and taken by the poll loop around
            // each status snapshot.
            List<PingAttempt> pingAttempts = possibleUriBaseNames.Select(uri => new PingAttempt(uri, fetchStatusLock, _maxTotalSecondsToWait * 1000, null)).ToList();

            // Uri's == operator compares values, so the match does not depend on being the same
            // instance.
            PingAttempt currentActiveUriBaseNamePingAttempt = pingAttempts.FirstOrDefault(x => x.UriBase == currentActiveUriBaseName);   // note may be null
            if (currentActiveUriBaseNamePingAttempt == null)
                return false;      // invalid currentActiveUriBaseName argument

            // Derived attempts are added after the lookup, so the current-URI match can only be an
            // original attempt.
            pingAttempts.AddRange(DeriveAdditionalPings(pingAttempts, fetchStatusLock));

            // initiate pings, all at the same time
            foreach (var pingAttempt in pingAttempts)
            {
                // The active URI is switched to each attempt's URI just before its ping starts,
                // and is set back to the current URI once the loop ends.
                _setActiveUriBaseNameDelegate(pingAttempt.UriBase);
                pingAttempt.PingAsync(_miviNorClient);
            }

            // be sure to end with the current active url
            _setActiveUriBaseNameDelegate(currentActiveUriBaseNamePingAttempt.UriBase);

            List<PingAttempt> successes = null;      // not union (might be same URL in two lists)
            List<PingAttempt> failures = null;       // "
            List<PingAttempt> derivedSuccesses = null;
            List<PingAttempt> derivedFailures = null;
            DateTime pollStartUtc = DateTime.UtcNow;
            // With the default 40 seconds: (40 + 2) * 4 = 168, and ticks 0 through 168 give 169
            // sleeps of 250 ms, about 42 seconds, so pings using the full 40-second timeout can
            // still report before the last tick.
            int maxPollTickCountMax = (int)((_maxTotalSecondsToWait + 2) * 4); // 250ms each tick
            for (int tick = 0; tick <= maxPollTickCountMax; tick++)
            {
                bool isLastTick = (tick == maxPollTickCountMax);
                Thread.Sleep(250);
                lock (fetchStatusLock)
                {
                    // Successes need a completion flag of true and failures need an exception, so
                    // an attempt still running is in neither list.
                    successes = pingAttempts.Where(p => !p.IsDerived && p.CompletedSuccessfully.HasValue && p.CompletedSuccessfully.Value).ToList();
                    failures = pingAttempts.Where(p => !p.IsDerived && p.Exception != null).ToList();
                    derivedSuccesses = pingAttempts.Where(p => p.IsDerived && p.CompletedSuccessfully.HasValue && p.CompletedSuccessfully.Value).ToList();
                    derivedFailures = pingAttempts.Where(p => p.IsDerived && p.Exception != null).ToList();

                    // Original attempts take precedence; when they produce a choice, derived
                    // results are never looked at.
                    Uri chosenUri = TryChooseUriFromOriginalTickResults(currentActiveUriBaseNamePingAttempt, successes, failures, pollStartUtc, isLastTick);
                    if (chosenUri != null)
                    {
                        _setActiveUriBaseNameDelegate(chosenUri);
                        return currentActiveUriBaseName != chosenUri;
                    }

                    // Counts both original and derived attempts, so this fires only when every
                    // single attempt holds an exception.
                    if (pingAttempts.Count == failures.Count + derivedFailures.Count)
                    {
                        // all pings have failed.
                        var failedPingAttempts = failures.Concat(derivedFailures).ToList();
                        throw new ClientWebServiceException(
                            string.Format(Resource.UnableToConnectToAnyOfTheseServers, GetFailingUrisText(failedPingAttempts, _includeOriginalExceptionMessage)),
                            new AggregateException(failedPingAttempts.Select(p => p.Exception)),
                            null);
                    }

                    // Derived results are consulted only once every original URI has failed, or on
                    // the last tick; with three candidates and one failure so far, the loop just
                    // keeps polling.
                    if (failures.Count < possibleUriBaseNames.Count && !isLastTick)
                        continue;       // we don't think we'll be able to choose yet.

                    // choose best derived
                    chosenUri = TryChooseUriFromDerivedTickResults(currentActiveUriBaseNamePingAttempt, derivedSuccesses, derivedFailures, pollStartUtc, isLastTick);
                    if (chosenUri != null)
                    {
                        _setActiveUriBaseNameDelegate(chosenUri);
                        return currentActiveUriBaseName != chosenUri;
                    }
                }
            }

            // if we reached here - nothing had a chance to win during polling time
            lock (fetchStatusLock)
            {
                // Includes derived attempts; when nothing failed there is no inner exception, and
                // the current URI string goes in the third argument instead.
                var failedPingAttempts = pingAttempts.Where(p => p.Exception != null).ToList();
                throw new ClientWebServiceException(
                    string.Format(Resource.UnableToConnectWithinSecsToAnyOfTheseServers, _maxTotalSecondsToWait, GetFailingUrisText(failedPingAttempts, _includeOriginalExceptionMessage)),
                    failedPingAttempts.Any() ? new AggregateException(failedPingAttempts.Select(p => p.Exception)) : null,
                    failedPingAttempts.Any() ? null : currentActiveUriBaseName.ToString());
            }
        }

        /// <summary>
        /// Builds at most one derived attempt per distinct AsVersionToLatest URI, with the first
        /// original reporting it as its source; later originals reporting the same URI are attached
        /// through AddDerivedFromUri, so one derived attempt can stand for several originals.
        /// Originals whose AsVersionToLatest is null add nothing.
        /// </summary>
        private List<PingAttempt> DeriveAdditionalPings(List<PingAttempt> allPings, object fetchStatusLock)
        {
            // we have to deal with the scenario where the OnVerifyServiceVersion method that the client calls while pinging will adjust the url.
            // the main thing we care about is that the current active url is the fastest responder.

            Dictionary<Uri, PingAttempt> derivedPingAttempts = new Dictionary<Uri, PingAttempt>();     // Key=UriBase, Value = Ping attempt
            foreach (var pingAttempt in allPings)
            {
                var adjustedUriBase = pingAttempt.AsVersionToLatest;
                if (adjustedUriBase != null)
                {
                    if (derivedPingAttempts.TryGetValue(adjustedUriBase, out PingAttempt existingDerivedPingAttempt))
                        existingDerivedPingAttempt.AddDerivedFromUri(pingAttempt);
                    else
                        derivedPingAttempts[adjustedUriBase] = new PingAttempt(adjustedUriBase, fetchStatusLock, _maxTotalSecondsToWait * 1000, pingAttempt);
                }
            }

            return derivedPingAttempts.Values.ToList();
        }

        private Uri TryChooseUriFromOriginalTickResults(PingAttempt currentActiveUriBaseName, List<PingAttempt> successes, List<PingAttempt> failures, DateTime pollStartUtc, bool isLastTick)
        {
            if (successes.Any(p => p == currentActiveUriBaseName))
                return currentActiveUriBaseName.UriBase;        // our current active wins in even the slightest success situations

            // On an empty list the predicate never runs, so Min is never called on an empty
            // sequence; ties on completion time go to the first attempt in list order.
            PingAttempt winner = successes.FirstOrDefault(spa => spa.CompletedUtc == successes.Min(pa => pa.CompletedUtc.Value));     // earliest success
            if (winner != null)
            {
                int msSinceWinnerComplete = (int)(DateTime.UtcNow - winner.CompletedUtc.Value).TotalMilliseconds;
                // With the default 3 seconds, a secondary that succeeds 1.2 s into polling is not
                // taken until a tick at least 3000 ms later, around 4.2 s, which gives the current
                // URI until then to succeed and win through the check above.
                if (isLastTick || msSinceWinnerComplete >= _maxSecondsToWaitForPrimaryWhenSecondaryRespondsFirst * 1000)
                    return winner.UriBase;
            }

            return null;    // not found, but keep going (polling).
        }

        private Uri TryChooseUriFromDerivedTickResults(PingAttempt currentActiveUriBaseName, List<PingAttempt> derivedSuccesses, List<PingAttempt> derivedFailures, DateTime pollStartUtc, bool isLastTick)
        {
            // list this way because a derived attempt might derive from multiple attempts that succeeded.
            //     if current beat everything, or is a winner (first to derive from winner; or only one that derived from None), definitely chose it.
            PingAttempt winner = derivedSuccesses.FirstOrDefault(p => p.DerivedFromUriBases.Contains(currentActiveUriBaseName));
            // Prefers a derived success that the current URI's own attempt contributed to,
            // whatever its completion time.
            if (winner != null)
            {
                // Returns the current URI itself if its own ping has succeeded, otherwise the
                // derived URI it led to.
                var pingAttemptThatDeterminedWinner = winner.DerivedFromUriBases.FirstOrDefault(x => x == currentActiveUriBaseName);
                if (pingAttemptThatDeterminedWinner?.CompletedSuccessfully == true)
                {
                    // the current active URI is responding fastest - it should win.
                    return pingAttemptThatDeterminedWinner.UriBase;
                }

                // one of the other urls that derived derived to this one
                return winner.UriBase;
            }

            // Same earliest-success and grace-period rule as for original attempts, applied to
            // derived ones.
            winner = derivedSuccesses.FirstOrDefault(spa => spa.CompletedUtc == derivedSuccesses.Min(pa => pa.CompletedUtc.Value));     // earliest success
            if (winner != null)
            {
                int msSinceWinnerComplete = (int)(DateTime.UtcNow - winner.CompletedUtc.Value).TotalMilliseconds;
                if (isLastTick || msSinceWinnerComplete >= _maxSecondsToWaitForPrimaryWhenSecondaryRespondsFirst * 1000)
                    return winner.UriBase;
            }

            return null;    // not found, but keep going (polling).
        }
        
        private string GetFailingUrisText(List<PingAttempt> pingAttempts, bool includeTrueExceptionMessage)
        {
            // Each attempt becomes a new line and a tab followed by its URI, plus, when requested,
            // the exception message passed through LeftSafe with a limit of 300, or "(n/a)" when
            // there is no exception.
            return string.Join("",
                               pingAttempts.Select(p => Environment.NewLine + "\t" + p.UriBase?.ToString() + (includeTrueExceptionMessage ? " Response:\n\n" + (p.Exception == null ? "(n/a)" : p.Exception.Message.LeftSafe(300, true, true)) : "")));
        }
    }
}
