using MiviNor.Client.Services.Remote;
using MiviNor.Client.Services.Utility;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Common.DrateDex;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface.ProductTree;
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.Common.DrateDex.Property;
using System.Net;


#pragma warning disable 1591 // disable warn missing XML comment warnings
namespace MiviNor.Client.Services.Remote
{
    public class DataServiceClient : ServiceClient, IDataServiceClient
    {
        public DataServiceClient(IMiviNorClient miviNorClient) : base(miviNorClient, "/Data.svc")
        {
        }

        /// <summary>
        /// This method returns a list of IStringWithCount objects detailing the number of times a
        /// given string property has particular values. The Str value is a sub-component of the
        /// result and the count indicates the number of times the property has the indicated value.
        /// </summary>
        /// <param name="applicationSettings">application settings.</param>
        /// <param name="propertyId">The property identifier (PropId) of the property for which string
        /// values are to be retrieved.</param>
        /// <param name="maxValues">The maximum number of values to return.</param>
        /// <param name="cb">The cb.</param>
        /// <returns>
        /// Returns a list of GetUniqStrValuesForProp objects identifying the unique values of the
        /// indicated property and the number of times the value appears will be returned.
        /// </returns>
        public IList<IStringWithCount> GetUniqStrValuesForProp(IApplicationSettings applicationSettings,
            int propertyId, int maxValues = 0, 
            OnResult<IList<IStringWithCount>> cb = null)
        {
            try
            {
                var builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                    .AddPropertyId(propertyId);
                // Only a positive count is sent. The default of 0 adds no limit to the query at
                // all.
                if (maxValues > 0)
                {
                    builder.AddMaxValues(maxValues);
                }
                return WebAccessor.GetEnumerable<IStringWithCount>(ServiceName, "GetUniqStrValuesForProp",
                    builder.ToString(), cb);
            }
            catch (Exception e)
            {
                // The exception is logged here and then rethrown unchanged, so callers still
                // receive the original exception and stack trace.
                Logger.Current.Log(e, true);
                throw;
            }
        }

        /// <summary>
        /// This method returns a list of INumericWithCount objects detailing the number of times
        /// a given numeric property has a particular value.  The Num value is a subcomponent of
        /// the result and the count indicates the number of times the property has the value of
        /// indicated.
        /// </summary>
        /// <param name="applicationSettings">application settings.</param>
        /// <param name="propertyId">The property id.</param>
        /// <param name="maxValues">The maximum values.</param>
        /// <param name="cb">The cb.</param>
        /// <returns>
        /// If the Rules Engine is able to produce the values require for this property for the specified
        /// set of objects for the specified brand, then a non-null result will be returned.
        /// Note that is possible that zero results could be returned if none of the properties appear
        /// in the specified group of objects.
        /// </returns>
        public IList<INumericWithCount> GetUniqNumValuesForProp(IApplicationSettings applicationSettings,
            int propertyId, int maxValues = 0, OnResult<IList<INumericWithCount>> cb = null)
        {
            try
            {
                var builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                    .AddPropertyId(propertyId);
                if (maxValues > 0) {
                    builder.AddMaxValues(maxValues);
                }
                return WebAccessor.GetEnumerable<INumericWithCount>(ServiceName,
                    "GetUniqNumValuesForProp", builder.ToString(), cb);
            }
            catch (Exception e)
            {
                Logger.Current.Log(e, true);
                throw;
            }
        }

        /// <summary>
        /// Returns the unique string values for prop freeform.
        /// </summary>
        /// <param name="applicationSettings">application settings.</param>
        /// <param name="propertyId">The property id.</param>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="maxValues">The maximum values.</param>
        /// <param name="maxObjects">The maximum objects.</param>
        /// <param name="cb">The cb.</param>
        /// <returns>IList&lt;IStringWithCount&gt;.</returns>
        /// <exception cref="System.Exception"></exception>
        public IList<IStringWithCount> GetUniqStrValuesForPropFreeForm(IApplicationSettings applicationSettings,
            int propertyId, string whereClause, int maxValues = 0, int maxObjects = 0,
            OnResult<IList<IStringWithCount>> cb = null)
        {
            try
            {
                var builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                    .AddPropertyId(propertyId)
                    .AddWhereClause(whereClause);
                if (maxValues > 0)
                {
                    builder.AddMaxValues(maxValues);
                }
                if (maxObjects > 0)
                {
                    builder.AddMaxObjects(maxObjects);
                }
                return WebAccessor.GetEnumerable<IStringWithCount>(ServiceName,
                    "GetUniqStrValuesForPropFreeForm", builder.ToString(), cb);
            }
            catch (Exception e)
            {
                Logger.Current.Log(e, true);
                throw;
            }
        }

        /// <summary>
        /// GetUniqNumValuesForPropFreeForm returns a list of unique numeric values along with the
        /// instance count for where those values occur. It is requested using a FreeForm query to
        /// locate the set of objects for which to analyze the properties.
        /// </summary>
        /// <param name="applicationSettings">application settings.</param>
        /// <param name="propertyId">The property identifier (Enum PropId/id).</param>
        /// <param name="whereClause">The where clause to be applied. FreeForm where clause.</param>
        /// <param name="maxValues">The max number of values to return - 0 is unlimited.</param>
        /// <param name="maxObjects">The max number of objects to include in the instance count.</param>
        /// <param name="cb">The on result callback function.</param>
        /// <returns></returns>
        public IList<INumericWithCount> GetUniqNumValuesForPropFreeForm(IApplicationSettings applicationSettings,
            int propertyId, string whereClause, int maxValues = 0, int maxObjects = 0,
            OnResult<IList<INumericWithCount>> cb = null)
        {
            try
            {
                var builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                     .AddPropertyId(propertyId)
                     .AddWhereClause(whereClause);
                if (maxValues > 0)
                {
                    builder.AddMaxValues(maxValues);
                }
                if (maxObjects > 0)
                {
                    builder.AddMaxObjects(maxObjects);
                }
                return WebAccessor.GetEnumerable<INumericWithCount>(ServiceName,
                      "GetUniqNumValuesForPropFreeForm", builder.ToString(), cb);
            }
            catch (Exception e)
            {
                Logger.Current.Log(e, true);
                throw;
            }
        }

        /// <summary>
        /// This method will return a list of ITypedProperty objects indicating all of the
        /// properties which actually appear for the indicated objects (in the specified application
        /// context), and further the values will indicate the location of the property (propid
        /// value).
        /// </summary>
        /// <param name="applicationSettings">application settings.</param>
        /// <param name="whereClause">The where clause to be applied. FreeForm where clause.</param>
        /// <param name="cb">The on result callback function.</param>
        /// <returns>IList&lt;ITypedProperty&gt;.</returns>
        public IList<ITypedProperty> GetUniqPropsForObjsFreeForm(IApplicationSettings applicationSettings,
            string whereClause, OnResult<IList<ITypedProperty>> cb = null)
        {
            var builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddWhereClause(whereClause);
            // The service returns only property ids, which must be converted into typed properties
            // on the client. In synchronous mode the conversion happens inline; with a callback it
            // happens inside the completion delegate.
            if (cb == null)
            {
                var propIds = WebAccessor.GetEnumerable<int>(ServiceName, "GetUniqPropIdsForObjsFreeForm",
                    builder.ToString());
                return _miviNorClient.ConvertPropertyIdsToProps(propIds);
            }
            else
            {
                WebAccessor.GetEnumerable<int>(ServiceName, "GetUniqPropIdsForObjsFreeForm",
                    builder.ToString(),
                    delegate (IList<int> propertyIds, Exception ex)
                    {
                        // Errors are passed straight to the caller's callback with a null result,
                        // and conversion is skipped.
                        if (ex != null)
                        {
                            cb(null, ex);
                        }
                        else
                        {
                            cb(_miviNorClient.ConvertPropertyIdsToProps(propertyIds), null);
                        }
                    });
                // In callback mode the result arrives only through cb, so the return value is
                // always null.
                return null;
            }
        }

        // Returns all the objectIds that match the given free form where clause. 
        // where clause...(b8.manufacturer=1 AND y32.manufacturer=1[11,7,6,28,17,26]) OR (xb2023.partnum  ILIKE '219902'). 
        // expects user prepared input - no brand/langid defaults provided.
        public IList<long> GetObjIdsFreeForm(IApplicationSettings applicationSettings, string whereClause, bool justFirst = false,
            long maxObjects = 0, FreeFormConfigMode freeFormModeOpt = FreeFormConfigMode.DefaultViewsOnly, OnResult<IList<long>> cb = null)
        {
            var builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddWhereClause(whereClause)
                .AddJustFirst(justFirst)
                .AddFreeFormMode(freeFormModeOpt);
            // Zero or a negative value leaves the limit out of the query, so the service applies
            // no object cap from this side. The same rule applies to maxValues and maxObjects in
            // the methods above.
            if (maxObjects > 0)
            {
                builder.AddMaxObjects(maxObjects);
            }
            // Like the other callback overloads, this returns null when cb is supplied and the ids
            // are delivered to cb instead.
            if (cb == null)
            {
                return WebAccessor.GetEnumerable<long>(ServiceName, "GetObjIdsFreeForm", builder.ToString());
            }
            else
            {
                WebAccessor.GetEnumerable(ServiceName, "GetObjIdsFreeForm", builder.ToString(), cb);
                return null;
            }
        }

        // Returns the count of all the objectIds that match the given free form where clause.
        // expects user prepared input - no brand/langid defaults provided.
        public long GetObjCountFreeForm(IApplicationSettings applicationSettings, string whereClause)
        {
            var builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddWhereClause(whereClause);
            // This is a plain blocking call with no callback overload, and it returns the count
            // directly.
            return WebAccessor.Get<long>(ServiceName, "GetObjCountFreeForm", builder.ToString());
        }

        // Returns the values of all arguments for the given free form where clause.
        public IList<IObjectPropertyValue> GetValuesFreeForm(IApplicationSettings applicationSettings,
            IPropertySpecList properties, string whereClause, SearchBasis searchBasis = SearchBasis.Unspecified,
            Brand brand = 0, OnResult<IList<IObjectPropertyValue>> cb = null)
        {
            // Brand 0 means "use the brands already in the current context". A concrete brand
            // replaces that list with just the one brand.
            var brands = (brand == 0) ? applicationSettings.CurrentQueryContext.Brands : new List<Brand> { brand };
            // An unspecified search basis uses the context constructor without one, so the current
            // context's own basis is kept. Only an explicit basis overrides it.
            var builder = new QueryStringBuilder(
                    (searchBasis == SearchBasis.Unspecified) ? 
                    new QueryContext(applicationSettings.CurrentQueryContext, brands) :
                    new QueryContext(applicationSettings.CurrentQueryContext, brands, searchBasis)
                )
                .AddSelect(properties)
                .AddWhereClause(whereClause);
            return WebAccessor.GetEnumerable<IObjectPropertyValue>(ServiceName, "GetValuesFreeForm", builder.ToString(), cb);
        }
        public IList<IObjectPropertyValue> GetValuesFreeForm(IApplicationSettings applicationSettings,
            IList<PropId> properties, string whereClause,
            OnResult<IList<IObjectPropertyValue>> cb = null)
        {
            // Here brand and search basis are left at their defaults, so the current context's
            // brands and basis apply.
            return GetValuesFreeForm(applicationSettings, new PropertySpecList(properties), whereClause, cb: cb);
        }

        /// <summary>
        /// Returns the values for all values for free form.
        /// </summary>
        /// <param name="applicationSettings">application settings.</param>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="cb">The cb.</param>
        /// <returns>IList&lt;IObjectPropertyValue&gt;.</returns>
        public IList<IObjectPropertyValue> GetAllValuesFreeForm(IApplicationSettings applicationSettings,
            string whereClause, OnResult<IList<IObjectPropertyValue>> cb = null)
        {
            var builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddWhereClause(whereClause);
            return WebAccessor.GetEnumerable<IObjectPropertyValue>(ServiceName, "GetAllValuesFreeForm", builder.ToString(), cb);
        }

        // Returns the values of all properties for the given list of object Ids.
        public IList<IObjectPropertyValue> GetAllValuesForObjs(IApplicationSettings applicationSettings,
            IList<long> objectIds, OnResult<IList<IObjectPropertyValue>> cb = null)
        {
            var builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddObjectIds(objectIds);
            return WebAccessor.GetEnumerable<IObjectPropertyValue>(ServiceName, "GetAllValuesForObjs", builder.ToString(), cb);
        }

        /// <summary>
        /// Lists the values for objects.
        /// </summary>
        /// <param name="applicationSettings">application settings.</param>
        /// <param name="objectIds">The object ids.</param>
        /// <param name="propertyIds">The property ids.</param>
        /// <param name="cb">The cb.</param>
        /// <returns>IList&lt;IObjectPropertyValue&gt;.</returns>
        public IList<IObjectPropertyValue> ListValuesForObjects(IApplicationSettings applicationSettings,
            IEnumerable<IBrandedNodeId> objectIds, IEnumerable<PropId> propertyIds,
            OnResult<IList<IObjectPropertyValue>> cb = null)
        {
            var objIdsEx = objectIds.ToList();
            // All objects must share one brand because the query context carries a single brand
            // for the whole request. Mixing brands is rejected before anything is sent.
            if ((from obj in objIdsEx select obj.Brand).Distinct().Count() > 1)
                throw new ClientWebServiceException("Current design does not allow retrieval of values for assembly with multiple brands.");

            // An empty object list fails here, since First throws on an empty sequence. Given the
            // check above, the first object's brand is the brand of every object.
            var currentBrand = objIdsEx.First().Brand;
            // The message re-enumerates the original objectIds rather than the materialised list,
            // so a lazily produced sequence is evaluated a second time on this path.
            if (currentBrand == Brand.Unspecified) throw new ClientWebServiceException($"Brand was not specified in IBrandedNodeId for ObjectId = {objectIds.First().Id}.");

            var queryContext = applicationSettings.CurrentQueryContext;
            var builder = new QueryStringBuilder(
                new QueryContext(queryContext, new List<Brand>() { currentBrand }))
                .AddObjectIds(from id in objIdsEx select id.Id)
                .AddPropertyIds(propertyIds);

            var args = builder.ToString();
            // When the encoded object and property ids exceed the GET length limit, the full
            // argument string is posted first and the request is rebuilt to refer to the stored
            // arguments by the returned id. Without this, long object lists would produce a query
            // string the GET request cannot carry.
            if (args.Length > Remote.WebAccessor.MaxGetQueryStringLength)  // if args is too big we do a post first.
            {
                var id = PostArgs(args);
                // The rebuilt query uses the unmodified current query context, not the
                // single-brand context built above. The brand restriction therefore travels only
                // inside the posted arguments, and the same id is passed for both the object list
                // and the property list.
                builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                    .AddObjectIdsReference(id).AddPropertyIdsReference(id);
            }
            return WebAccessor.GetEnumerable<IObjectPropertyValue>(ServiceName, "GetValuesForObjs", builder.ToString(), cb);
        }

        public int PostArgs(string queryString)
        {
            // The method name is used as the service operation name, so renaming this method
            // changes the endpoint it posts to. The returned int is the reference id later passed
            // to AddObjectIdsReference and AddPropertyIdsReference.
            return WebAccessor.Post<int>(ServiceName, nameof(PostArgs), queryString);
        }

        public IList<ITypedProperty> GetAllProperties(IApplicationSettings applicationSettings, out DateTime? lastModifiedUtc, 
            Brand brand = 0, DateTime? ifModifiedSinceUtc = null, OnCachableResult<IList<ITypedProperty>> onResult = null)
        {
            // Brand.Unspecified is the zero value, so the default argument keeps every brand of
            // the current context. Any other brand narrows the request to that one brand.
            var builder = new QueryStringBuilder(
                (brand == Brand.Unspecified) ?
                applicationSettings.CurrentQueryContext :
                new QueryContext(applicationSettings.CurrentQueryContext, new List<Brand>() { brand }));
            
            // The context carries the If-Modified-Since time out to the request and brings the
            // response's status and Last-Modified value back. It must be read after the call
            // returns.
            ICachedHttpGetContext context = new CachedHttpGetContext(ifModifiedSinceUtc); 
            var properties = WebAccessor.GetCachable<IList<ITypedProperty>>(context, ServiceName, "Properties",
                    builder.ToString(), onResult: onResult);

            // The out value is set whether or not the content changed. Callers can store it and
            // pass it back as ifModifiedSinceUtc on the next call.
            lastModifiedUtc = context.LastModifiedUtc;
            // A Not Modified reply returns null instead of a list, which tells the caller to keep
            // its cached copy. Callers must treat null as "unchanged" here, not as "no
            // properties".
            return (context.HttpStatusCode == HttpStatusCode.NotModified) ? null : properties;
        }
    }
}
