/*
 * Collects process performance data in two lists, each guarded by its own lock. The first is a
 * list of recent web service calls, capped at 50 and stored newest first, which is filled even
 * when the counter is disabled. The second holds named snapshots, which are recorded only while
 * Enabled is set and which store timing, working-set memory and the calls made during them. Start
 * force-ends any open snapshot and opens a new one, and Stop ends the newest one normally. GetXml
 * averages the unforced snapshots by name and lists every finished snapshot in detail.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;

namespace MiviNor.Common.Performance {
	public class AppSerializerCounter {
		public static AppSerializerCounter Instance = new AppSerializerCounter();
		public class WebServiceCallStatistic {
			public DateTime TimeCalled;
			public TimeSpan? Elapsed;
			public Uri URI;
		}

		/// <summary>
		/// Memory fields hold kilobytes. IsForced is true when EndAll, rather than Stop, set the
		/// end time.
		/// </summary>
		public class SnapShot {
			public string Name;
			public bool IsForced;
			public DateTime? Started;
			public DateTime? Ended;
			public long MemorySetStartPrivate;
			public long MemorySetStartPublic;
			public long MemorySetEndPrivate;
			public long MemorySetEndPublic;

			public List<WebServiceCallStatistic> WebServiceCalls = new List<WebServiceCallStatistic>();
		}

		/// <summary>
		/// Both counters stay null until Start or Initialize creates them for the current process
		/// name, which is why Stop checks them for null.
		/// </summary>
		private PerformanceCounter _workingSetPublic;
		private PerformanceCounter _workingSetPrivate;

		/// <summary>
		/// Once the list holds 50 snapshots, Start removes index 0 before adding. At first index 0
		/// is the "Everything Else" seed.
		/// </summary>
		private int _maxSnapShots = 50;
		private List<SnapShot> _snapShots = new List<SnapShot>();
		private object _snapShotsLock = new object();

		/// <summary>
		/// Once the list is full, the oldest call is dropped from the end and the newest is
		/// inserted at index 0.
		/// </summary>
		private static int _maxUris = 50;
		private object _lastCalledUrisLock = new object();
		private List<WebServiceCallStatistic> _lastCalledUris = new List<WebServiceCallStatistic>(_maxUris);

		/// <summary>
		/// The seed snapshot stays open until the first Start force-ends it. While it is the only
		/// snapshot, it receives all recorded calls.
		/// </summary>
		public AppSerializerCounter() {
			SnapShot ss = new SnapShot();
			ss.Name = "Everything Else";
			ss.Started = DateTime.Now;
			_snapShots.Add(ss);
		}

		public bool Enabled { get; set; }

		public AppSerializerTypes AppSerializer { get; set; }

		/// <summary>
		/// The same statistic object goes into the recent list and, when enabled, into a snapshot.
		/// The Elapsed value set later by CompleteWebServiceCallStatistic therefore shows in both
		/// places.
		/// </summary>
		public void AddWebServiceCallStatistic(Uri uri) {
			//no matter what if its enabled or not it will always be on the LastCalledUri's
			WebServiceCallStatistic webCall = new WebServiceCallStatistic();
			webCall.TimeCalled = DateTime.Now;
			webCall.URI = uri;
			lock(_lastCalledUrisLock) {
				if(_lastCalledUris.Count >= _maxUris) {
					_lastCalledUris.RemoveAt(_lastCalledUris.Count - 1);
				}
				_lastCalledUris.Insert(0, webCall);
			}

			if(Enabled == false)
				return;

			lock(_snapShotsLock) {
				// Calls attach to the newest snapshot while it is open. Otherwise, for example
				// after Stop, they attach to the oldest snapshot in the list.
				if(_snapShots.Any() && (_snapShots.Last().Ended == null)) {
					_snapShots.Last().WebServiceCalls.Add(webCall);
				}
				else {
					_snapShots.First().WebServiceCalls.Add(webCall);
				}
			}
		}

		public void CompleteWebServiceCallStatistic(Uri uri) {
			try {
				lock(_lastCalledUrisLock) {
					// The search starts at index 0, so it finds the newest uncompleted call whose
					// Uri compares equal. If that call has already been dropped, nothing is
					// updated.
					WebServiceCallStatistic theURI = _lastCalledUris.FirstOrDefault(p => p.URI == uri && p.Elapsed == null);
					if(theURI != null) {
						theURI.Elapsed = DateTime.Now - theURI.TimeCalled;
					}
				}
			}
			catch(Exception) { }
		}

		public void Start(string name) {
			if(!Enabled)
				return;
			try {
				lock(_snapShotsLock) {
					//stop and remove old snapshots
					if(_snapShots.Count >= _maxSnapShots)
						_snapShots.RemoveAt(0);

					// EndAll takes _snapShotsLock again on the same thread, which lock allows.
					// Every open snapshot is ended as forced, so only the new snapshot stays open.
					EndAll();

					SnapShot newSnapShot = new SnapShot();

					newSnapShot.IsForced = false;
					newSnapShot.Name = name;
					newSnapShot.Started = DateTime.Now;

					// If creating or reading a counter throws, the catch discards the new
					// snapshot. Older snapshots have already been trimmed and ended by then.
					if(_workingSetPrivate == null) {
						string processName = Process.GetCurrentProcess().ProcessName;

						_workingSetPrivate = new PerformanceCounter("Process", "Working Set - Private", processName);
						_workingSetPublic = new PerformanceCounter("Process", "Working Set", processName);
					}

					// RawValue is in bytes, so for example 52,428,800 / 1024 gives 51,200 KB.
					newSnapShot.MemorySetStartPublic = _workingSetPublic.RawValue / 1024;
					newSnapShot.MemorySetStartPrivate = _workingSetPrivate.RawValue / 1024;

					_snapShots.Add(newSnapShot);
				}
			}
			catch {
				//should it be enabled it really doesn't matter!
			}
		}

		/// <summary>
		/// Ends the newest snapshot normally if it is still open, taking end memory readings only
		/// from counters that exist. EndAll then force-ends anything else still open.
		/// </summary>
		public void Stop() {
			if(!Enabled)
				return;

			lock(_snapShotsLock) {
				if(_snapShots.Any()) {
					SnapShot ss = _snapShots.Last();
					if(ss.Ended == null) {
						ss.Ended = DateTime.Now;
						ss.IsForced = false;

						if(_workingSetPublic != null)
							ss.MemorySetEndPublic = _workingSetPublic.RawValue / 1024;
						if(_workingSetPrivate != null)
							ss.MemorySetEndPrivate = _workingSetPrivate.RawValue / 1024;
					}
					EndAll();
				}
			}
		}

		public XElement GetXml() {
			List<XElement> elementsAllTogether = new List<XElement>();
			List<XElement> elements = new List<XElement>();
			lock(_snapShotsLock) {
				// The single-element array only fixes the anonymous type for the list, and Clear
				// empties the list before use.
				var averages = new[] {
					new { Name = "?", Started = new DateTime(), TimeSpansAll = new TimeSpan(), WSPublicStartAll = 0L, WSPrivateStartAll = 0L, WSPublicDeltaAll = 0L, WSPrivateDeltaAll = 0L, WebServiceCalls = new List<WebServiceCallStatistic>(), count = 0 }
				}.ToList();
				averages.Clear();
				// Snapshots are visited in start order and forced ones are skipped. The first
				// snapshot with a given name creates an entry with count 1. Later ones add their
				// duration, start memory and memory deltas, and an open snapshot adds zero time.
				foreach(SnapShot ss in _snapShots.OrderBy(p => p.Started)) {
					if(ss.IsForced == false) {
						bool isNewName = averages.Count(p => p.Name == ss.Name) == 0;
						if(isNewName)
							averages.Add(new {
								Name = ss.Name,
								Started = ss.Started == null ? new DateTime() : (DateTime)ss.Started,
								TimeSpansAll = ss.Ended == null || ss.Started == null ? new TimeSpan() : (TimeSpan)(ss.Ended - ss.Started),
								WSPublicStartAll = ss.MemorySetStartPublic,
								WSPrivateStartAll = ss.MemorySetStartPrivate,
								WSPublicDeltaAll = (ss.MemorySetEndPublic - ss.MemorySetStartPublic),
								WSPrivateDeltaAll = (ss.MemorySetEndPrivate - ss.MemorySetStartPrivate),
								WebServiceCalls = new List<WebServiceCallStatistic>(ss.WebServiceCalls),
								count = 1
							});

						var oneItem = isNewName ? null : averages.FirstOrDefault(p => p.Name == ss.Name);
						if(oneItem != null) {
							// Anonymous types are read-only, so the entry is removed and a summed
							// copy is appended. The copy shares the same call list, which is then
							// extended in place.
							averages.Remove(oneItem);
							averages.Add(new {
								Name = oneItem.Name,
								Started = oneItem.Started,
								TimeSpansAll = oneItem.TimeSpansAll + (ss.Ended == null || ss.Started == null ? new TimeSpan() : (TimeSpan)(ss.Ended - ss.Started)),
								WSPublicStartAll = oneItem.WSPublicStartAll + ss.MemorySetStartPublic,
								WSPrivateStartAll = oneItem.WSPrivateStartAll + ss.MemorySetStartPrivate,
								WSPublicDeltaAll = oneItem.WSPublicDeltaAll + (ss.MemorySetEndPublic - ss.MemorySetStartPublic),
								WSPrivateDeltaAll = oneItem.WSPrivateDeltaAll + (ss.MemorySetEndPrivate - ss.MemorySetStartPrivate),
								WebServiceCalls = oneItem.WebServiceCalls,
								count = oneItem.count + 1
							});
							oneItem.WebServiceCalls.AddRange(ss.WebServiceCalls);
						}
					}
				}

				averages.ForEach(p => {
					List<XElement> webCalls = new List<XElement>();
					foreach(var webCall in p.WebServiceCalls) {
						webCalls.Add(new XElement("Webcall",
														new XElement("Uri", webCall.URI),
														new XElement("TimeCalled", webCall.TimeCalled.ToString("yyyy MM dd HH:mm:ss:fff")),
														new XElement("TimeElapsed", webCall.Elapsed == null ? null : ((TimeSpan)webCall.Elapsed).ToString(@"ss\.fff"))
														));
					}

					elementsAllTogether.Add(new XElement("Snapshot",
														new XElement("Name", p.Name),
														new XElement("Count", _snapShots.Count(t => t.Name == p.Name)),
														new XElement("AverageWorkSetPublic", (p.WSPublicStartAll / p.count)),
														new XElement("AverageWorkSetPrivate", (p.WSPrivateStartAll / p.count)),
														new XElement("AverageWorkSetDeltaPublic", (p.WSPublicDeltaAll / p.count)),
														new XElement("AverageWorkSetDeltaPrivate", (p.WSPrivateDeltaAll / p.count)),
														new XElement("AverageTime", (p.TimeSpansAll.TotalMilliseconds / p.count / 1000).ToString("0.000")),
														new XElement("Webcalls", webCalls)
														));
				});

				// Details list every snapshot that has both a start and an end time, forced ones
				// included, in start order.
				_snapShots.OrderBy(p => p.Started).ToList().ForEach(p => {
					if((p.Ended != null) && (p.Started != null)) {
						List<XElement> webCalls = new List<XElement>();
						foreach(var webCall in p.WebServiceCalls) {
							webCalls.Add(new XElement("Webcall",
															new XElement("Uri", webCall.URI),
															new XElement("TimeCalled", webCall.TimeCalled.ToString("yyyy MM dd HH:mm:ss:fff")),
															new XElement("TimeElapsed", webCall.Elapsed == null ? null : ((TimeSpan)webCall.Elapsed).ToString(@"ss\.fff"))
															));
						}

						elements.Add(new XElement("Snapshot",
														new XElement("Name", p.Name),
														new XElement("WasForced", p.IsForced),
														new XElement("StartTime", p.Started == null ? null : ((DateTime)p.Started).ToString("yyyy MM dd HH:mm:ss:fff")),
														new XElement("ElapsedTime", (((DateTime)p.Ended) - ((DateTime)p.Started)).ToString(@"ss\.fff")),
														new XElement("WorkSetPublic", p.MemorySetStartPublic),
														new XElement("WorkSetPrivate", p.MemorySetEndPrivate),
														new XElement("WorkSetDeltaPublic", (p.MemorySetEndPublic - p.MemorySetStartPublic)),
														new XElement("WorkSetDeltaPrivate", (p.MemorySetEndPrivate - p.MemorySetStartPrivate)),
														new XElement("Webcalls", webCalls)
														));
					}
				});
			}

			return new XElement("Performance",
							new XElement("Average", elementsAllTogether),
							new XElement("Details", elements)
							);
		}

		/// <summary>
		/// The array is copied under the lock. The statistic objects in it are shared, so their
		/// Elapsed value may still change afterwards.
		/// </summary>
		public WebServiceCallStatistic[] GetLastCalledUris() {
			WebServiceCallStatistic[] res = null;
			lock(_lastCalledUrisLock) {
				res = _lastCalledUris.ToArray();
			}
			return res;
		}

		/// <summary>
		/// Creates the counters without needing Enabled. Any error is ignored and leaves them null,
		/// so Start retries creating them.
		/// </summary>
		public void Initialize() {
			try {
				if(_workingSetPrivate == null) {
					string processName = Process.GetCurrentProcess().ProcessName;

					_workingSetPrivate = new PerformanceCounter("Process", "Working Set - Private", processName);
					_workingSetPublic = new PerformanceCounter("Process", "Working Set", processName);
				}
			}
			catch {
				//should it be enabled it really doesn't matter!
			}
		}

		/// <summary>
		/// Stamps every open snapshot with the current time and marks it forced. Does nothing when
		/// disabled.
		/// </summary>
		private void EndAll() {
			if(Enabled == false)
				return;

			lock(_snapShotsLock) {
				_snapShots.ForEach(p => {
					if(p.Ended == null) {
						p.IsForced = true;
						p.Ended = DateTime.Now;
					}
				});
			}
		}
	}
}
