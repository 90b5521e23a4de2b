using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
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
    public class ServiceClientTests
    {
        private static (MiviNorClient client, Task<string> requestUrl) Serve(HttpStatusCode status, string body)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/api/");
            listener.Start();
            var requestUrl = Task.Run(() =>
            {
                var context = listener.GetContext();
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = (int)status;
                context.Response.ContentType = "application/xml";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                listener.Stop();
                return context.Request.Url.PathAndQuery;
            });
            var settings = new QueryContextWrapper(new QueryContext(new List<Brand> { Brand.Alviria }));
            return (new MiviNorClient(settings, new List<Uri> { new Uri($"http://127.0.0.1:{port}/api") }), requestUrl);
        }

        private static string[] InnerMessages(ClientWebServiceException ex) =>
            ((AggregateException)ex.InnerException).InnerExceptions.Select(e => e.Message).ToArray();

        [Fact]
        public void UpdateTaskSendsTheTaskIdAndReadsTheTaskReplied()
        {
            var reply = new StringWriter();
            using (var writer = XmlWriter.Create(reply))
                new DataContractSerializer(typeof(TaskInformation)).WriteObject(writer,
                    new TaskInformation { TaskId = 5, TaskStatus = McTaskStatus.Cancelled, TaskMessage = "job 12" });
            var (client, requestUrl) = Serve(HttpStatusCode.OK, reply.ToString());

            var task = new UserReportServiceClient(client).UpdateTask(client.CurrentSettings, 5, true, false);

            Assert.Equal(McTaskStatus.Cancelled, task.TaskStatus);
            Assert.Equal("job 12", task.TaskMessage);
            Assert.StartsWith("/api/Report.svc/UpdateTask?", requestUrl.Result);
            Assert.Contains("taskId=5", requestUrl.Result);
        }

        [Fact]
        public void ErrorReplyThrowsWithTheServerText()
        {
            var (client, _) = Serve(HttpStatusCode.InternalServerError, "Database is down");

            var ex = Assert.Throws<ClientWebServiceException>(() => new UserReportServiceClient(client).UpdateTask(client.CurrentSettings, 5, true, false));

            Assert.Contains(InnerMessages(ex), m => m.Contains("Database is down"));
        }

        [Fact]
        public void FaultOfAnExpiredSessionIsRebuiltAndReported()
        {
            var info = new ExceptionInformation(new MiviNorWebSessionException("Session expired",
                MiviNorWebSessionException.Reason.SessionExpired, MiviNorWebSessionException.SuggestedAction.BeginNewSession), null);
            var fault = MessageFault.CreateFault(FaultCode.CreateSenderFaultCode("Session", ""), new FaultReason("Session expired"),
                new MiviNorFault("Report.svc", "Please sign in again", null, new List<IExceptionInformation> { info }),
                new DataContractSerializer(typeof(MiviNorFault)));
            var body = new StringWriter();
            using (var writer = XmlWriter.Create(body))
            using (var message = Message.CreateMessage(MessageVersion.None, fault, "fault"))
                message.WriteMessage(writer);
            var (client, _) = Serve(HttpStatusCode.InternalServerError, body.ToString());
            var sessionEnded = false;
            client.WebAccessor.OnSessionEndedOrExpired = () => sessionEnded = true;

            var ex = Assert.Throws<ClientWebServiceException>(() => new UserReportServiceClient(client).UpdateTask(client.CurrentSettings, 5, true, false));

            var faultEx = ((AggregateException)ex.InnerException).InnerExceptions.OfType<FaultException<IMiviNorFault>>().Single();
            Assert.Equal("Please sign in again", faultEx.Detail.EndUserMessage);
            Assert.True(sessionEnded);
        }
    }
}
