using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using MiviNor.Client.Services.Compatibility;
using MiviNor.Client.Services.Remote;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Common.DrateDex;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.DataContracts;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using Xunit;

namespace MiviNor.Tests
{
    /// <summary>
    /// A service client's request and the parsing of the reply, through WebAccessor, against a
    /// listener on 127.0.0.1 that answers one request.
    /// </summary>
    [Collection("WebServices")]
    public class ServiceClientTests
    {
        private static readonly QueryContextWrapper Settings = new QueryContextWrapper(new QueryContext(new List<Brand> { Brand.Alviria }));

        /// <summary>
        /// Returns the client and a task holding the request's path and query. The client's base
        /// URI has no trailing slash, while the listener prefix needs one.
        /// </summary>
        private static (MiviNorClient client, Task<string> requestUrl) Serve(HttpStatusCode status, string body)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/api/");
            listener.Start();
            // The listener blocks on GetContext on a pool thread, so the test can call the client
            // synchronously on its own thread.
            var requestUrl = Task.Run(() =>
            {
                var context = listener.GetContext();
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = (int)status;
                context.Response.ContentType = "application/xml";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                // The listener stops after its single reply, so any second request in a test would
                // fail.
                listener.Stop();
                return context.Request.Url.PathAndQuery;
            });
            return (new MiviNorClient(Settings, new List<Uri> { new Uri($"http://127.0.0.1:{port}/api") }), requestUrl);
        }

        /// <summary>
        /// Expects the wrapped exception to be an AggregateException; any other inner exception
        /// makes this cast throw.
        /// </summary>
        private static string[] InnerMessages(ClientWebServiceException ex) =>
            ((AggregateException)ex.InnerException).InnerExceptions.Select(e => e.Message).ToArray();

        [Fact]
        public void UpdateTaskSendsTheTaskIdAndReadsTheTaskReplied()
        {
            // The reply is written with DataContractSerializer, the same format the client expects
            // to read back.
            var reply = new StringWriter();
            using (var writer = XmlWriter.Create(reply))
                new DataContractSerializer(typeof(TaskInformation)).WriteObject(writer,
                    new TaskInformation { TaskId = 5, TaskStatus = McTaskStatus.Cancelled, TaskMessage = "job 12" });
            var (client, requestUrl) = Serve(HttpStatusCode.OK, reply.ToString());

            var task = new UserReportServiceClient(client).UpdateTask(Settings, 5, true, false);

            Assert.Equal(McTaskStatus.Cancelled, task.TaskStatus);
            Assert.Equal("job 12", task.TaskMessage);
            // The method name is part of the path, and the arguments go in the query string.
            Assert.StartsWith("/api/Report.svc/UpdateTask?", requestUrl.Result);
            Assert.Contains("taskId=5", requestUrl.Result);
        }

        [Fact]
        public void ErrorReplyThrowsWithTheServerText()
        {
            // A 500 status with a plain-text body, not XML.
            var (client, _) = Serve(HttpStatusCode.InternalServerError, "Database is down");

            var ex = Assert.Throws<ClientWebServiceException>(() => new UserReportServiceClient(client).UpdateTask(Settings, 5, true, false));

            // The server's text shows up in one of the aggregated inner messages.
            Assert.Contains(InnerMessages(ex), m => m.Contains("Database is down"));
        }

        [Fact]
        public void FaultOfAnExpiredSessionIsRebuiltAndReported()
        {
            // The fault detail carries a session exception with reason SessionExpired and
            // suggested action BeginNewSession.
            var info = new ExceptionInformation(new MiviNorWebSessionException("Session expired",
                MiviNorWebSessionException.Reason.SessionExpired, MiviNorWebSessionException.SuggestedAction.BeginNewSession), null);
            var detail = new StringWriter();
            using (var writer = XmlWriter.Create(detail, new XmlWriterSettings { OmitXmlDeclaration = true }))
                new DataContractSerializer(typeof(MiviNorFault)).WriteObject(writer,
                    new MiviNorFault("Report.svc", "Please sign in again", null, new List<IExceptionInformation> { info }));
            // A fault as a WCF web service without SOAP envelope writes it.
            var body = "<Fault xmlns=\"http://schemas.microsoft.com/ws/2005/05/envelope/none\"><Code><Value>Sender</Value></Code>"
                       + "<Reason><Text xml:lang=\"en-US\">Session expired</Text></Reason><Detail>" + detail + "</Detail></Fault>";
            var (client, _) = Serve(HttpStatusCode.InternalServerError, body);
            var sessionEnded = false;
            // The callback records whether the client reacted to the expired-session fault.
            client.WebAccessor.OnSessionEndedOrExpired = () => sessionEnded = true;

            var ex = Assert.Throws<ClientWebServiceException>(() => new UserReportServiceClient(client).UpdateTask(Settings, 5, true, false));

            // Single() requires exactly one FaultException<IMiviNorFault> built from the detail.
            // Its EndUserMessage is the fault's second constructor argument.
            var faultEx = ((AggregateException)ex.InnerException).InnerExceptions.OfType<FaultException<IMiviNorFault>>().Single();
            Assert.Equal("Please sign in again", faultEx.Detail.EndUserMessage);
            Assert.True(sessionEnded);
        }

        [Fact]
        public void FaultWithoutDetailIsReportedWithItsReason()
        {
            // A fault with no Detail element, so only the Reason text is there to report.
            var body = "<Fault xmlns=\"http://schemas.microsoft.com/ws/2005/05/envelope/none\"><Code><Value>Receiver</Value></Code>"
                       + "<Reason><Text xml:lang=\"en-US\">Report service stopped</Text></Reason></Fault>";
            var (client, _) = Serve(HttpStatusCode.InternalServerError, body);

            var ex = Assert.Throws<ClientWebServiceException>(() => new UserReportServiceClient(client).UpdateTask(Settings, 5, true, false));

            Assert.Contains(InnerMessages(ex), m => m.Contains("Report service stopped"));
        }

        [Fact]
        public void DeleteToolsAndFoldersSendsTheCustomToolObjectIds()
        {
            var reply = new StringWriter();
            using (var writer = XmlWriter.Create(reply))
                new DataContractSerializer(typeof(DeleteToolsAndFoldersResult)).WriteObject(writer, new DeleteToolsAndFoldersResult());
            var (client, requestUrl) = Serve(HttpStatusCode.OK, reply.ToString());

            new FolderServiceClient(client).DeleteToolsAndFolders(new List<long> { 7 }, new List<int>(), Settings, new List<long> { 41, 42 });

            // The custom tool ids 41 and 42 go out as one comma-separated value: the comma is
            // URL-encoded as %2C and the whole value is wrapped in single quotes.
            Assert.Contains("deleteCustomToolObjectIdCsv='41%2C42'", requestUrl.Result);
        }

        [Fact]
        public void StreamPostWithACallbackSendsItsBody()
        {
            var reply = new StringWriter();
            using (var writer = XmlWriter.Create(reply))
                new DataContractSerializer(typeof(TaskInformation)).WriteObject(writer, new TaskInformation { TaskId = 5 });
            var (client, _) = Serve(HttpStatusCode.OK, reply.ToString());
            var result = new TaskCompletionSource<Exception>();

            // PostOrPut sends the three-byte stream as the body and reports through onResult
            // instead of a return value.
            new MiviNorWebRequest(new RemoteExceptionHandler((WebAccessor)client.WebAccessor)).PostOrPut<TaskInformation>(
                new MemoryStream(new byte[] { 1, 2, 3 }), MiviNorWebRequest.HttpPostOrPut.Post, new Uri(client.ActiveUriBaseName + "/File.svc"), "UploadFile",
                onResult: (task, ex) => result.SetResult(ex));

            // Reading Result blocks until the callback has run; a null exception means the post
            // succeeded.
            Assert.Null(result.Task.Result);
        }

        [Fact]
        public void ADataContractPostWithACallbackAnswersThroughIt()
        {
            var reply = new StringWriter();
            using (var writer = XmlWriter.Create(reply))
                new DataContractSerializer(typeof(long)).WriteObject(writer, 12L);
            var (client, _) = Serve(HttpStatusCode.OK, reply.ToString());
            var answer = new TaskCompletionSource<long>();

            // The id 12 in the reply reaches the test only through the callback.
            new NcMachineServiceClient(client).UpsertMachine(Settings, new MiviNor.DataContracts.NcMachine.NcMachineContext(), (id, ex) => answer.SetResult(id));

            // The 10-second wait makes the test fail rather than hang if the callback never runs.
            Assert.True(answer.Task.Wait(10000));
            Assert.Equal(12, answer.Task.Result);
        }

        [Fact]
        public void ANotModifiedReplyThatComesAsAWebExceptionIsACacheHit()
        {
            var (client, _) = Serve(HttpStatusCode.NotModified, "");
            // The cache context is created with the current UTC time.
            var cache = new CachedHttpGetContext(DateTime.UtcNow);

#pragma warning disable SYSLIB0014
            // HttpWebRequest throws a WebException for a 304 reply. The handler turns that into a
            // null result and records NotModified in the cache context. SYSLIB0014 is suppressed
            // because WebRequest.Create is obsolete.
            var result = new RemoteExceptionHandler((WebAccessor)client.WebAccessor).TryCatchExtractNotModified304s<System.Net.Http.HttpResponseMessage>(cache,
                () => { WebRequest.Create(client.ActiveUriBaseName + "/Data.svc/GetPropertyDefinitions").GetResponse(); return null; });
#pragma warning restore SYSLIB0014

            Assert.Null(result);
            Assert.Equal(HttpStatusCode.NotModified, cache.HttpStatusCode);
        }

        [Fact]
        public void TheGradeReportIsAskedForInTheUsersLanguage()
        {
            var (client, requestUrl) = Serve(HttpStatusCode.OK, "");
            // Only LanguageId differs from the shared Settings.
            var settings = new QueryContextWrapper(new QueryContext(new List<Brand> { Brand.Alviria }) { LanguageId = MiviNor.Enumerations.Oav.LanguageId.German });

            new ToolServiceClient(client).DownLoadNextBestToolGradeReport(settings, "AL-100", "Alviria", "Metric", "DIN", "C45", 150, 200, "HB", null);

            // The language is sent by its enum name in single quotes.
            Assert.Contains("language='German'", requestUrl.Result);
        }
    }
}
