/*
 * Client for the remote publisher service at "/Publisher.svc". It creates objects, sends single
 * property values and starts an upload of abstract property data by document id. Object creation
 * is a POST whose path carries the publisher id and, by default, a staging segment. The other
 * calls are GETs whose query string is seeded from the caller's current query context. Each call
 * accepts an optional callback that is passed to the WebAccessor, and any exception is rethrown
 * through MiviNorClient.WrapException.
 */
namespace MiviNor.Client.Services.Remote
{
    using MiviNor.Client.ServicesInterface.Remote;
    using MiviNor.Client.ServicesInterface.Settings;
    using MiviNor.Common.DrateDex;
    using MiviNor.Enumerations.Config;
    using System;
    using System.Globalization;

    public class PublisherServiceClient : ServiceClient, IPublisherServiceClient
    {
        public PublisherServiceClient(IMiviNorClient miviNorClient)
            : base(miviNorClient, "/Publisher.svc")
        {
        }

        // POST /{publisherId}/Object/New?parentObjectId
        // POST /{publisherId}/Staging/Object/New?parentObjectId
        public long CreateObject(PublisherId publisherId, long parentObjectIdOrZero, bool inStagingArea = true, OnResult<long> cb = null)
        {
            try
            {
                // Unlike the other calls here, this query string is not built from the query
                // context; a parent of 0 gives parentObjectId=0.
                string queryString =
                    "parentObjectId" + "=" + parentObjectIdOrZero.ToString();
                // With inStagingArea true (the default) the resource is
                // {publisherId}/Staging/Object/New; with false it is {publisherId}/Object/New.
                return
                    this.WebAccessor
                    .Post<long>(
                        this.ServiceName,
                         publisherId.ToString() + (inStagingArea ? "/Staging" : "") + "/Object/" + "New",
                        queryString,
                        cb: cb
                    );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        // GET /UpdateElseInsertValue?objectId&propertyId&value
        public string UpdateElseInsertValue(IApplicationSettings applicationSettings, long objectId, int propertyId, string value, OnResult<string> cb = null)
        {
            try
            {
                // Object id, property id and the string value are added to a query string seeded
                // from the current query context, and the call is sent as a GET.
                return
                    this.WebAccessor
                    .Get<string>(
                        this.ServiceName,
                        "UpdateElseInsertValue",
                        new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                        .AddObjectId(objectId)
                        .AddPropertyId(propertyId)
                        .AddValue(value)
                        .ToString(),
                        cb
                    );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Overload for decimal values; the request is the same except that the builder receives
        /// the decimal instead of a string.
        /// </summary>
        public string UpdateElseInsertValue(IApplicationSettings applicationSettings, long objectId, int propertyId, decimal value, OnResult<string> cb = null)
        {
            try
            {
                return
                    this.WebAccessor
                    .Get<string>(
                        this.ServiceName,
                        "UpdateElseInsertValue",
                        new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                        .AddObjectId(objectId)
                        .AddPropertyId(propertyId)
                        .AddValue(value)
                        .ToString(),
                        cb
                    );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        // GET /UploadAbstractPropertyData?docId&uploadToStagingArea
        public string UploadAbstractPropertyData(IApplicationSettings applicationSettings, long docId, OnResult<string> cb = null)
        {
            try
            {
                // The doc id is formatted with the invariant culture so its digits do not depend
                // on the client's locale. The staging flag comes from UseStagingDatabase of the
                // current query context, not from a parameter.
                return
                    this.WebAccessor
                    .Get<string>(
                        this.ServiceName,
                        "UploadAbstractPropertyData",
                        new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                        .AddFilePathOrDocId(docId.ToString(CultureInfo.InvariantCulture))
                        .AddUploadToStagingArea(applicationSettings.CurrentQueryContext.UseStagingDatabase)
                        .ToString(),
                        cb,
                        null,
                        300000 // timeout of 5 minutes
                    );
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }
    }
}
