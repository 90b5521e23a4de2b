// Stands in for Microsoft App Center (Microsoft.AppCenter, .Analytics, .Crashes; not available here):
// it sends nothing. AppCenter.Start records the secret and services; with Crashes started, unhandled
// exceptions and TrackError calls are recorded in Crashes.Reports together with their attachments
// (for unhandled ones, those of the GetErrorAttachments callback); Analytics.TrackEvent records in
// Analytics.Events. As no report is ever sent, SentErrorReport and FailedToSendErrorReport never fire.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AppCenter.Crashes;

namespace Microsoft.AppCenter
{
    public enum LogLevel { Verbose = 2, Debug = 3, Info = 4, Warn = 5, Error = 6, Assert = 7, None = 99 }

    public static class AppCenter
    {
        static readonly List<Type> _services = new List<Type>();

        public static LogLevel LogLevel { get; set; } = LogLevel.Assert;

        public static string AppSecret { get; private set; }

        public static IReadOnlyList<Type> StartedServices { get { lock (_services) return _services.ToArray(); } }

        public static void Start(string appSecret, params Type[] services)
        {
            // Each call replaces the secret here, whereas App Center keeps the secret it was first
            // configured with and only logs an error when a later call tries to configure it
            // again.
            AppSecret = appSecret;
            lock (_services)
                foreach (var s in services.Where(s => !_services.Contains(s)))
                {
                    _services.Add(s);
                    if (s == typeof(Crashes.Crashes)) Crashes.Crashes.OnStart();
                }
        }

        internal static bool IsStarted(Type service) { lock (_services) return _services.Contains(service); }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        static readonly List<(string Name, IDictionary<string, string> Properties)> _events = new List<(string, IDictionary<string, string>)>();

        public static IReadOnlyList<(string Name, IDictionary<string, string> Properties)> Events { get { lock (_events) return _events.ToArray(); } }

        /// <summary>Recorded once Analytics has been started.</summary>
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (AppCenter.IsStarted(typeof(Analytics))) lock (_events) _events.Add((name, properties));
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public delegate IEnumerable<ErrorAttachmentLog> GetErrorAttachmentsCallback(ErrorReport report);
    public delegate void SentErrorReportEventHandler(object sender, SentErrorReportEventArgs e);
    public delegate void FailedToSendErrorReportEventHandler(object sender, FailedToSendErrorReportEventArgs e);

    public class ErrorReport
    {
        public ErrorReport(Exception exception, IDictionary<string, string> properties, IReadOnlyList<ErrorAttachmentLog> attachments)
        {
            Exception = exception;
            Properties = properties;
            Attachments = attachments;
        }

        public string Id { get; } = Guid.NewGuid().ToString();
        public DateTimeOffset AppErrorTime { get; } = DateTimeOffset.Now;
        public Exception Exception { get; }
        public IDictionary<string, string> Properties { get; }
        public IReadOnlyList<ErrorAttachmentLog> Attachments { get; internal set; }
    }

    public class ErrorAttachmentLog
    {
        public string FileName { get; private set; }
        public string ContentType { get; private set; }
        public byte[] Data { get; private set; }

        public static ErrorAttachmentLog AttachmentWithText(string text, string fileName) =>
            new ErrorAttachmentLog { FileName = fileName, ContentType = "text/plain", Data = System.Text.Encoding.UTF8.GetBytes(text ?? "") };
    }

    public class SentErrorReportEventArgs : EventArgs
    {
        public ErrorReport Report { get; set; }
    }

    public class FailedToSendErrorReportEventArgs : EventArgs
    {
        public ErrorReport Report { get; set; }
        public object Exception { get; set; }
    }

    public static class Crashes
    {
        static readonly List<ErrorReport> _reports = new List<ErrorReport>();
        static bool _hooked;

        public static GetErrorAttachmentsCallback GetErrorAttachments { get; set; }
        public static event SentErrorReportEventHandler SentErrorReport;
        public static event FailedToSendErrorReportEventHandler FailedToSendErrorReport;

        /// <summary>Crashes and tracked errors recorded so far, oldest first.</summary>
        public static IReadOnlyList<ErrorReport> Reports { get { lock (_reports) return _reports.ToArray(); } }

        /// <summary>Recorded once Crashes has been started.</summary>
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params ErrorAttachmentLog[] attachments)
        {
            if (AppCenter.IsStarted(typeof(Crashes))) lock (_reports) _reports.Add(new ErrorReport(exception, properties, attachments ?? new ErrorAttachmentLog[0]));
        }

        internal static void OnStart()
        {
            if (_hooked) return;
            _hooked = true;
            AppDomain.CurrentDomain.UnhandledException += (s, e) => RecordCrash(e.ExceptionObject as Exception);
        }

        static void RecordCrash(Exception exception)
        {
            var report = new ErrorReport(exception, null, new ErrorAttachmentLog[0]);
            // Here the attachments callback runs at once, inside the crashing process. App Center
            // instead saves the crash and calls it while processing the stored report on the next
            // launch, before sending.
            report.Attachments = GetErrorAttachments?.Invoke(report)?.ToList() ?? new List<ErrorAttachmentLog>();
            lock (_reports) _reports.Add(report);
        }
    }
}
