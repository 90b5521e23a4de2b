/*
 * Client-side proxy for a remote property-edit service, with the service path handed to the
 * ServiceClient base. Each method builds a request, from a query string or from a request object,
 * and passes it to WebAccessor along with the inherited ServiceName, an operation name and the
 * caller's optional callback cb.
 */
using MiviNor.Client.ServicesInterface;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.DataContractsInterface.McPropertyEdit;
using MiviNor.Common.DrateDex;
using MiviNor.DataContracts;
using MiviNor.DataContracts.McPropertyEdit;
using MiviNor.DataContractsInterface.Iso;
using System.Collections.Generic;
using System.IO;

namespace MiviNor.Client.Services.Remote
{
    public class McPropertyEditServiceClient : ServiceClient, ZalveRoPropertyEditServiceClient
    {
        public McPropertyEditServiceClient(IMiviNorClient miviNorClient) : base(miviNorClient, "/McPropertyEdit.svc") { }

        public List<IIsoPropertyInfo> GetExtendedSetOfIsoProperties(OnResult<List<IIsoPropertyInfo>> cb = null)
        {
            // Built from null, so this GET carries no caller-supplied arguments; its ToString
            // output is sent as the query string.
            var req = new QueryStringBuilder( null);
            return WebAccessor.Get<List<IIsoPropertyInfo>>(
                ServiceName,
                "GetExtendedSetOfIsoProperties",
                req.ToString(),
                cb
                );
        }

        public ZalveRoEditInfo GetData(List<string> orderNumbers, IApplicationSettings applicationSettings, OnResult<ZalveRoEditInfo> cb = null)
        {
            // The query context is snapshotted from applicationSettings at call time, so
            // applicationSettings must be non-null or the dereference throws before any request is
            // sent.
            var req = new GetMcEditDataRequest
            {
                QueryContext = new QueryContextFields(applicationSettings.CurrentQueryContext),
                OrderNumbers = orderNumbers
            };
            // The query-string argument is null because everything travels in the request object
            // that forms the POST body.
            return WebAccessor.Post<GetMcEditDataRequest, ZalveRoEditInfo>(
                ServiceName,
                "GetData",
                null,
                req,
                cb
                );
        }

        /// <summary>
        /// Declared to return Stream, but the value is the MemoryStream typed result of
        /// WebAccessor.Post.
        /// </summary>
        public Stream SaveData(List<ZalveRoEditModifiedPropInfo> modifiedPropInfos, IApplicationSettings applicationSettings, OnResult<MemoryStream> cb = null)
        {
            var req = new SaveMcEditDataRequest
            {
                QueryContext = new QueryContextFields(applicationSettings.CurrentQueryContext),
                ModifiedPropInfos = modifiedPropInfos
            };
            return WebAccessor.Post<SaveMcEditDataRequest, MemoryStream>(
                ServiceName,
                "SaveData",
                null,
                req,
                cb
                );

        }
    }
}
