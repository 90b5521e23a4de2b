// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// routes "{Service}.svc/{WebMethod}" to a handler and writes its data contract reply, or a fault the
// client's FaultUtil reads back into FaultException<IMiviNorFault>.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml;
using MiviNor.Common.Core.Serialization;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.Interface;

namespace MiviNorServer
{
    /// <summary>Returns the reply object (a data contract, a primitive, the bytes of a file, or null for an empty body).</summary>
    public delegate object Handler(Call call);

    public class Router
    {
        private readonly Dictionary<string, Handler> _handlers = new Dictionary<string, Handler>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Where each call and its status is written, one line each; null writes nothing.</summary>
        public TextWriter Log { get; set; }

        /// <summary>service is the name before ".svc", e.g. "Base" for Base.svc.</summary>
        public void Add(string service, string webMethod, Handler handler)
        {
            _handlers[service + "/" + webMethod] = handler;
        }

        public void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            string uri = context.Request.Url.GetLeftPart(UriPartial.Path);
            try
            {
                var call = new Call(context.Request);
                Handler handler;
                // A service's "*" handler takes the methods it has no handler of its own for (File.svc/{publisher}/{id}).
                if (!_handlers.TryGetValue(call.Service + "/" + call.WebMethod, out handler) && !_handlers.TryGetValue(call.Service + "/*", out handler))
                    throw new ServiceFault(HttpStatusCode.NotFound, new EndpointNotFoundException(uri),
                        "The web method " + call.Service + ".svc/" + call.WebMethod + " is not served.");

                object reply = handler(call);
                // A file download (bytes) is sent as it is.
                byte[] body = reply == null
                    ? new byte[0]
                    : reply is byte[] file ? file : reply is Reply typed ? SerializeUtil.SerializeToXmlMemoryStreamUsingDataContract(typed.Value, asType: typed.AsType).ToArray()
                    : SerializeUtil.SerializeToXmlMemoryStreamUsingDataContract(reply, asType: reply.GetType()).ToArray();
                Write(response, uri, HttpStatusCode.OK, body);
            }
            catch (ServiceFault fault)
            {
                Write(response, uri, fault.Status, fault.ToXml(uri));
            }
            catch (Exception ex)
            {
                Log?.WriteLine(ex);
                Write(response, uri, HttpStatusCode.InternalServerError,
                    new ServiceFault(HttpStatusCode.InternalServerError, ex, ex.Message).ToXml(uri));
            }
        }

        private void Write(HttpListenerResponse response, string uri, HttpStatusCode status, byte[] body)
        {
            Log?.WriteLine((int)status + " " + uri);
            try
            {
                response.StatusCode = (int)status;
                response.ContentType = "application/xml; charset=utf-8";
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
            finally
            {
                response.Close();
            }
        }
    }

    /// <summary>A reply written as the contract type the client reads (a base type), naming the value's own type in it.</summary>
    public sealed record Reply(object Value, Type AsType);

    /// <summary>One request: the routed names, the query string, the session token and the body.</summary>
    public class Call
    {
        public string Service { get; }
        public string WebMethod { get; }
        public NameValueCollection Query { get; }
        public string SessionToken { get; }
        /// <summary>GET, POST or PUT (a file is uploaded by POST or PUT, its bytes the body).</summary>
        public string HttpMethod { get; }
        private readonly byte[] _body;

        public Call(HttpListenerRequest request)
        {
            var segments = request.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries);
            int svc = Array.FindIndex(segments, s => s.EndsWith(".svc", StringComparison.OrdinalIgnoreCase));
            if (svc < 0)
                throw new ServiceFault(HttpStatusCode.NotFound, new EndpointNotFoundException(request.Url.AbsolutePath),
                    "No service (.svc) is named in " + request.Url.AbsolutePath + ".");
            Service = segments[svc].Substring(0, segments[svc].Length - 4);
            WebMethod = string.Join("/", segments.Skip(svc + 1));
            Query = request.QueryString;
            HttpMethod = request.HttpMethod;
            SessionToken = request.Headers[MiviNor.Enumerations.Constants.Constants.SessionTokenHeaderName]
                           ?? Query[MiviNor.Common.Core.ArgumentNames.MiviNorSessionToken];
            using (var ms = new MemoryStream())
            {
                request.InputStream.CopyTo(ms);
                _body = ms.ToArray();
            }
        }

        /// <summary>A query argument as the client's QueryStringBuilder wrote it, its quotes taken off; null when absent.</summary>
        public string Arg(string name)
        {
            var value = Query[name];
            return value != null && value.Length > 1 && value[0] == '\'' && value[value.Length - 1] == '\''
                ? value.Substring(1, value.Length - 2).Replace("''", "'")
                : value;
        }

        /// <summary>The body as it came: an uploaded file's bytes.</summary>
        public byte[] Body => _body;

        /// <summary>The posted data contract; a fault names T when the body is missing or unreadable.</summary>
        public T Read<T>() where T : class
        {
            if (_body.Length == 0)
                throw ServiceFault.Argument(typeof(T).Name, "The request carries no " + typeof(T).Name + ".");
            try
            {
                using (var reader = XmlReader.Create(new MemoryStream(_body)))
                {
                    return (T)new DataContractSerializer(typeof(T)).ReadObject(reader, verifyObjectName: false);
                }
            }
            catch (Exception ex) when (ex is XmlException || ex is SerializationException)
            {
                throw ServiceFault.Argument(typeof(T).Name, "The request's " + typeof(T).Name + " cannot be read: " + ex.Message);
            }
        }
    }

    /// <summary>
    /// A fault as the services send it: a "Fault" body (MessageVersion.None) whose detail is a
    /// MiviNorFault holding one ExceptionInformation of the cause (its type name and reason are what
    /// the client's ClientWebServiceExceptionParser looks at). The reason "NoRetry" stops client retries.
    /// </summary>
    public class ServiceFault : Exception
    {
        public HttpStatusCode Status { get; }
        public Exception Cause { get; }

        public ServiceFault(HttpStatusCode status, Exception cause, string endUserMessage) : base(endUserMessage)
        {
            Status = status;
            Cause = cause;
        }

        public static ServiceFault Argument(string argumentName, string endUserMessage)
        {
            return new ServiceFault(HttpStatusCode.BadRequest, new ArgumentException(endUserMessage, argumentName), endUserMessage);
        }

        public byte[] ToXml(string uri)
        {
            var detail = new MiviNorFault(uri, Message, (Cause as ArgumentException)?.ParamName,
                new List<IExceptionInformation> { new ExceptionInformation(Cause, Message) });
            using (var message = System.ServiceModel.Channels.Message.CreateMessage(MessageVersion.None, new FaultCode("Sender"), "NoRetry", detail, null))
            using (var ms = new MemoryStream())
            {
                using (var writer = XmlDictionaryWriter.CreateTextWriter(ms, Encoding.UTF8, ownsStream: false))
                {
                    message.WriteMessage(writer);
                }
                return ms.ToArray();
            }
        }
    }
}
