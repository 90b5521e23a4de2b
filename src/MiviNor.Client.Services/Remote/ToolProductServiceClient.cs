/*
 * Gives client code typed calls to a remote tool and product service and turns each call into an
 * HTTP request through the base class's WebAccessor. Most methods start from the current query
 * context in the application settings, add their own parameters with a fluent QueryStringBuilder,
 * and send a GET. The methods that need a structured body build a data contract and POST it with
 * no query string. The caller's optional onResult callback is handed on to the transport layer.
 * Most methods pass failures through MiviNorClient.WrapException, while the cachable methods use a
 * CachedHttpGetContext to send and read last-modified and expiry times.
 */
using MiviNor.Client.Serializable.Types;
using MiviNor.Client.ServicesInterface;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Client.ServicesInterface.Types;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.Common.DrateDex;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.Pub;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.DataContractsInterface.QuickSearch;
using MiviNor.Interface.ProductTree;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Security;
using MiviNor.DataContracts;
using MiviNor.Common.DrateDex.Property;

namespace MiviNor.Client.Services.Remote
{
   /// <summary>
   /// Thin remote proxy: it keeps no state of its own beyond what the base ServiceClient holds and
   /// reaches other services only through the _miviNorClient field.
   /// </summary>
   public class ToolProductServiceClient : ServiceClient, IToolProductServiceClient
   {
      /// <summary>
      /// Fetches values through ListValuesForObjects_ and then rewrites every numeric value in
      /// place before returning the same list. Values without a numeric part are passed through
      /// unchanged.
      /// </summary>
      public IList<IObjectPropertyValue> ListValuesForObjects(IApplicationSettings applicationSettings, IPropertySpecList properties, IEnumerable<IBrandedNodeId> objectIds, OnResult<IList<IObjectPropertyValue>> onResult = null)
      {
         var retVal = ListValuesForObjects_(applicationSettings, properties, objectIds, onResult);
         // For example, a value that arrives as 12.500 ends up as 12.5, and 3.000 ends up as 3, so
         // equal numbers compare and display alike whatever scale the server sent.
         retVal.ForEach(x =>
         {
            if (x.NumericValue.HasValue)
            {
               // Dividing by one at full scale strips trailing zeros.
               x.NumericValue = x.NumericValue.Value / 1.0000000000000000000000000000m;
            }
         });
         return retVal;
      }

      /// <summary>
      /// Binds this client to the "/ToolProduct.svc" endpoint path through the base constructor and
      /// shares the owning client for cross-service calls.
      /// </summary>
      public ToolProductServiceClient(IMiviNorClient miviNorClient)
         : base(miviNorClient, "/ToolProduct.svc")
      {
      }

      /// <summary>
      /// Does not call this service at all: it splits the ids by brand and sends one
      /// DataServiceClient request per brand, then appends each batch to a single list. An empty id
      /// set returns an empty list without any request. The same onResult is handed to every
      /// per-brand call. Any failure, including a null id sequence, leaves through the catch and is
      /// wrapped.
      /// </summary>
      public IList<IObjectPropertyValue> ListValuesForObjects_(IApplicationSettings applicationSettings, IPropertySpecList properties, IEnumerable<IBrandedNodeId> objectIds, OnResult<IList<IObjectPropertyValue>> onResult = null)
      {
         try
         {
            var returnValues = new List<IObjectPropertyValue>();
            // GroupBy keeps the brands in the order each first appears, so results come back
            // grouped by brand in that order, not in the order of the input ids.
            var groupedByBrand = objectIds.ToList().GroupBy(obj => obj.Brand);
            foreach (var objIdByBrand in groupedByBrand)
            {
               // The property list is converted to ids on every pass; with three brands, three
               // separate requests are made with the same property ids.
               returnValues.AddRange(_miviNorClient.DataServiceClient.ListValuesForObjects(applicationSettings, objIdByBrand, properties.ToEnumerablePropIds(), onResult));
            }
            return returnValues;
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }
      /// <summary>
      /// Asks for per-node counts under a single tree node. The node's DbKey is wrapped in a
      /// one-item list because the builder only offers the plural within-node form here.
      /// </summary>
      public IList<IToolProductTreeNodeCount> ListTreeNodeCounts(IApplicationSettings applicationSettings, IObjectID nodeId, QueryString queryString, bool doRollup, bool ignoreCache = false, OnResult<IList<IToolProductTreeNodeCount>> onResult = null)
      {
         try
         {
            // doRollup and ignoreCache are always written to the query, while the caller's
            // QueryString is merged in between them.
            var queryStringBuilder =
               new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                  .AddWithinNodeIds(new List<long>() { nodeId.DbKey })
                  .AddDoRollup(doRollup)
                  .AddQueryString(queryString)
                  .AddIgnoreCache(ignoreCache);

            var stopwatch = new Stopwatch();
            stopwatch.Start();

            // GetEnumerable performs the GET and returns the deserialised list; onResult is
            // forwarded unchanged.
            var retVal = WebAccessor.GetEnumerable<IToolProductTreeNodeCount>(ServiceName, "ListTreeNodeCounts", queryStringBuilder.ToString(), onResult);

            stopwatch.Stop();
            var elapsed = stopwatch.ElapsedMilliseconds;

            return retVal;

         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }

      /// <summary>
      /// Returns the ids of the properties shown as callouts for one node. It uses the singular
      /// AddWithinNodeId, unlike the count query above.
      /// </summary>
      public IList<int> ListNodeCalloutPropertyIds(IApplicationSettings applicationSettings, IObjectID nodeId, OnResult<IList<int>> onResult = null)
      {
         try
         {
            var queryStringBuilder =
               new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                  .AddWithinNodeId(nodeId.DbKey);
            return WebAccessor.GetEnumerable<int>(ServiceName, "ListNodeCalloutPropertyIds", queryStringBuilder.ToString(), onResult);
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }

      /// <summary>
      /// Sends its arguments as a POST body instead of query-string parameters because they include
      /// optional lists, filter and assembly contexts. The shared query context is copied and
      /// narrowed to the single given brand and the given units before it goes into the body.
      /// </summary>
      public INodeObjectPropertyValues ListNodeCalloutValuesForChildren(IApplicationSettings applicationSettings, Brand brand, Units units, IObjectID nodeId, QueryString queryString, IPropertySpecList optAdditionalProperties = null, IEnumerable<IBrandedNodeId> optToolItemIds = null, OnResult<INodeObjectPropertyValues> onResult = null, 
                                                             bool includeInActiveCstSupport = true,
                                                             long? optMsObjectId = null,
                                                             AssemblyConnectionContext assemblyConnectionContext = null,
                                                             DataContracts.Filters.ClientFilterContext clientFilter = null
         )
      {
         try
         {
            var queryContext = new QueryContext(
               applicationSettings.CurrentQueryContext,
               brands: new ListThreadSafe<Brand> { brand },
               units: units);
            // Chooses the culture from the context's language: a non-default LanguageId is turned
            // into a culture name through its enum description, and otherwise the invariant
            // culture is used. Only the culture's name string is sent.
            var languageStr = (queryContext.LanguageId != default(LanguageId) ? new CultureInfo(MiviNor.Enumerations.Oav.EnumDescription.Description(queryContext.LanguageId)) : CultureInfo.InvariantCulture).ToString();

            var nodeIdLng = nodeId.DbKey;
            // A null optToolItemIds stays null rather than becoming an empty list, so the body can
            // tell "no restriction" apart from "restrict to nothing".
            var toolItemIdsLngs = optToolItemIds?.Select(id => id.Id).ToList();
            // Additional properties travel as their string form; with none given the field is
            // null.
            var addlPropsStr = optAdditionalProperties?.ToString();

            var context = new DataContracts.ListNodeCalloutValuesForChildrenContext(
               queryContextFields: queryContext, 
               cultureName: languageStr, 
               withinNodeId: nodeIdLng, 
               toolItemIds: toolItemIdsLngs, 
               queryString: queryString, 
               additionalPropIds: addlPropsStr,
               includeInActiveCstSupport: includeInActiveCstSupport,
               optionalMsObjectId: optMsObjectId,
               filterContext: clientFilter,
               assemblyConnectionContext: assemblyConnectionContext);

            var stopwatch = new Stopwatch();
            stopwatch.Start();
            // The query-string argument is null because everything travels in the context body.
            var retVal = WebAccessor.Post<DataContracts.ListNodeCalloutValuesForChildrenContext,INodeObjectPropertyValues>(
                     ServiceName, "ListNodeCalloutValuesForChildren", null, context, onResult);
            stopwatch.Stop();
            var elapsed = stopwatch.ElapsedMilliseconds;
            return retVal;
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }

      /// <summary>
      /// Asks for the mutable data of a node's children, built like
      /// ListNodeCalloutValuesForChildren but with no culture, additional properties or filters.
      /// The query context is again narrowed to one brand and the given units.
      /// </summary>
      public INodeObjectMutableInfo GetNodeMutableValuesForChildren(IApplicationSettings applicationSettings, Brand brand, Units units, IObjectID nodeId, 
                                                                    QueryString queryString, 
                                                                    IEnumerable<IBrandedNodeId> optToolItemIds = null, 
                                                                    OnResult<INodeObjectMutableInfo> onResult = null)
      {
         try
         {
            var queryContext = new QueryContext(
               applicationSettings.CurrentQueryContext,
               brands: new ListThreadSafe<Brand> { brand },
               units: units);

            var nodeIdLng = nodeId.DbKey;
            var toolItemIdsLngs = optToolItemIds?.Select(id => id.Id).ToList();

            var context = new DataContracts.GetNodeObjectMutableInfoContext(
               queryContext: queryContext, 
               nodeId: nodeIdLng, 
               toolItemIds: toolItemIdsLngs, 
               clientQuery: queryString);

            var stopwatch = new Stopwatch();
            stopwatch.Start();
            // Posts the context with no query string; onResult is forwarded.
            var retVal = WebAccessor.Post<DataContracts.GetNodeObjectMutableInfoContext,INodeObjectMutableInfo>(
                     ServiceName, "GetNodeMutableValuesForChildren", null, context, onResult);
            stopwatch.Stop();
            var elapsed = stopwatch.ElapsedMilliseconds;
            return retVal;
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }
      /// <summary>
      /// Lists the parent-child insert relations for one tool item. limitQueryStringToSeeThroughs
      /// is always written, so false is sent explicitly rather than left out.
      /// </summary>
      public IList<IParentChildObject> FindToolItemInserts(IApplicationSettings applicationSettings, IObjectID toolId, QueryString queryString = null, bool limitQueryStringToSeeThroughs = false, OnResult<IList<IParentChildObject>> onResult = null)
      {
         try
         {
            var queryStringBuilder =
               new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                  .AddToolItemIds(new List<long>() { toolId.DbKey })
                  .AddQueryString(queryString)
                  .AddLimitQueryStringToSeeThroughs(limitQueryStringToSeeThroughs);

            return WebAccessor.GetEnumerable<IParentChildObject>(ServiceName, "FindToolItemInserts", queryStringBuilder.ToString(), onResult);
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }

      /// <summary>
      /// Finds tool item ids under a module and returns them as ObjectID instances tied to that
      /// module, so callers get the module along with each raw id.
      /// </summary>
      public IList<IObjectID> FindToolItems(IApplicationSettings applicationSettings, Serializable.Api.ClientToolProductTreeNode module, QueryString queryString = null, IEnumerable<long> toolItemIds = null, OnResult<IList<IObjectID>> onResult = null)
      {
         try
         {
            var queryStringBuilder =
               new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                     .AddModuleId(module.ID)
                     .AddToolItemIds(toolItemIds)
                     .AddQueryString(queryString);

            //Client<->Domain data contract mapping.
            var localOnResult = new OnResult<IList<long>>((IList<long> ids, Exception ex) => onResult?.Invoke(ids.Select(id => (IObjectID)new Types.ObjectID(id, module)).ToList(), ex));

            // The adapting callback is passed only when the caller gave one, so no callback
            // reaches the transport otherwise. The synchronous result is mapped the same way: ids
            // 5 and 9 become ObjectID(5, module) and ObjectID(9, module).
            var retVal = WebAccessor.GetEnumerable<long>(ServiceName, "FindToolItems", queryStringBuilder.ToString(), onResult == null ? null : localOnResult)
                                    .Select(id => new Types.ObjectID(id, module)).ToList();

            // ConvertAll re-types the concrete list as a list of the interface without changing
            // its order or count.
            return retVal.ConvertAll(x => (IObjectID)x);
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }

      /// <summary>
      /// Posts a prebuilt replacement-items context as the body and returns the server's
      /// replacements object.
      /// </summary>
      public ToolProductReplacements FindToolReplacements(GetReplacementItemsContext getReplacementItemsContext, OnResult<ToolProductReplacements> onResult = null)
      {
         try
         {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            var retVal = WebAccessor.Post<GetReplacementItemsContext,ToolProductReplacements>(ServiceName, "FindToolReplacements", null, getReplacementItemsContext, onResult);
            stopwatch.Stop();
            var elapsed = stopwatch.ElapsedMilliseconds;
            return retVal;
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }

      /// <summary>
      /// Takes the query string as a plain string and offers no callback, unlike most siblings. The
      /// node is identified by productNode.ID.
      /// </summary>
      public IList<IParentChildObject> FindInsertsForNodeToolItems(IApplicationSettings applicationSettings, Serializable.Api.ClientToolProductTreeNode productNode, string queryString = null)
      {
         try
         {
            var queryStringBuilder =
               new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                     .AddNodeId(productNode.ID)
                     .AddQueryString(queryString);

            return WebAccessor.GetEnumerable<IParentChildObject>(ServiceName, "FindInsertsForNodeToolItems", queryStringBuilder.ToString());
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }

      /// <summary>
      /// Describes the workpiece-side connectable items for one tool item. assemblyItemGroupOpt can
      /// narrow the result to one item group, and includeValues controls whether values come back
      /// as well.
      /// </summary>
      public IConnectableItemsGroupInformation GetWorkpieceConnectableItemsInformation(IApplicationSettings applicationSettings, IObjectID toolItemId, QueryString queryString = null, bool limitQueryStringToSeeThroughs = false, AssemblyItemGroup? assemblyItemGroupOpt = null, bool includeValues = true)
      {
         try
         {
            var queryStringBuilder =
               new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                  .AddToolItemId(toolItemId.DbKey)
                  .AddQueryString(queryString)
                  .AddLimitQueryStringToSeeThroughs(limitQueryStringToSeeThroughs)
                  .AddAssemblyItemGroupOpt(assemblyItemGroupOpt)
                  .AddIncludeValues(includeValues);

            return WebAccessor.Get<IConnectableItemsGroupInformation>(ServiceName, "GetWorkpieceConnectableItemsInformation", queryStringBuilder.ToString());
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }

      /// <summary>
      /// Builds the same query as the workpiece variant and differs only in the endpoint name,
      /// which selects the machine side.
      /// </summary>
      public IConnectableItemsGroupInformation GetMachineConnectableItemsInformation(IApplicationSettings applicationSettings, IObjectID toolItemId, QueryString queryString = null, bool limitQueryStringToSeeThroughs = false, AssemblyItemGroup? assemblyItemGroupOpt = null, bool includeValues = true)
      {
         try
         {
            var queryStringBuilder =
               new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                  .AddToolItemId(toolItemId.DbKey)
                  .AddQueryString(queryString)
                  .AddLimitQueryStringToSeeThroughs(limitQueryStringToSeeThroughs)
                  .AddAssemblyItemGroupOpt(assemblyItemGroupOpt)
                  .AddIncludeValues(includeValues);

            return WebAccessor.Get<IConnectableItemsGroupInformation>(ServiceName, "GetMachineConnectableItemsInformation", queryStringBuilder.ToString());
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }

      /// <summary>
      /// POST form of the workpiece query taking a full context object. It has no try/catch, so
      /// transport errors reach the caller unwrapped.
      /// </summary>
      public IConnectableItemsGroupInformation GetWorkpieceConnectableItemsInformationExt(GetConnectableItemsContext getConnectableItemsContext, OnResult<IConnectableItemsGroupInformation> onResult = null)
      {
         var stopwatch = new Stopwatch();
         stopwatch.Start();
         var retVal = WebAccessor.Post<GetConnectableItemsContext, IConnectableItemsGroupInformation>(ServiceName, "GetWorkpieceConnectableItemsInformationExt", null, getConnectableItemsContext, onResult);
         stopwatch.Stop();
         var elapsed = stopwatch.ElapsedMilliseconds;
         return retVal;
      }

      /// <summary>
      /// Machine-side counterpart of the method above. It is also unwrapped, so failures surface as
      /// the raw exception.
      /// </summary>
      public IConnectableItemsGroupInformation GetMachineConnectableItemsInformationExt(GetConnectableItemsContext getConnectableItemsContext, OnResult<IConnectableItemsGroupInformation> onResult = null)
      {
         var stopwatch = new Stopwatch();
         stopwatch.Start();
         var retVal = WebAccessor.Post<GetConnectableItemsContext, IConnectableItemsGroupInformation>(ServiceName, "GetMachineConnectableItemsInformationExt", null, getConnectableItemsContext, onResult);
         stopwatch.Stop();
         var elapsed = stopwatch.ElapsedMilliseconds;
         return retVal;
      }

      /// <summary>
      /// Lists property values for the workpiece-side connectable items of a tool item. The
      /// requested properties are written to the query through AddPropertyIds.
      /// </summary>
      public IList<IObjectPropertyValue> ListValuesForWorkPieceConnectableItems(IApplicationSettings applicationSettings, IObjectID toolItemId, IPropertySpecList properties, string queryStringOpt = null, bool limitQueryStringToSeeThroughsOpt = false, AssemblyItemGroup? assemblyItemGroupOpt = null)
      {
         try
         {
            var queryStringBuilder =
               new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                  .AddToolItemId(toolItemId.DbKey)
                  .AddPropertyIds(properties)
                  .AddQueryString(queryStringOpt)
                  .AddLimitQueryStringToSeeThroughs(limitQueryStringToSeeThroughsOpt)
                  .AddAssemblyItemGroupOpt(assemblyItemGroupOpt);

            return WebAccessor.GetEnumerable<IObjectPropertyValue>(ServiceName, "ListValuesForWorkPieceConnectableItems", queryStringBuilder.ToString());
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }

      /// <summary>
      /// Machine-side twin of the workpiece values query; only the endpoint name differs.
      /// </summary>
      public IList<IObjectPropertyValue> ListValuesForMachineConnectableItems(IApplicationSettings applicationSettings, IObjectID toolItemId, IPropertySpecList properties, string queryStringOpt = null, bool limitQueryStringToSeeThroughsOpt = false, AssemblyItemGroup? assemblyItemGroupOpt = null)
      {
         try
         {
            var queryStringBuilder =
               new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                  .AddToolItemId(toolItemId.DbKey)
                  .AddPropertyIds(properties)
                  .AddQueryString(queryStringOpt)
                  .AddLimitQueryStringToSeeThroughs(limitQueryStringToSeeThroughsOpt)
                  .AddAssemblyItemGroupOpt(assemblyItemGroupOpt);

            return WebAccessor.GetEnumerable<IObjectPropertyValue>(ServiceName, "ListValuesForMachineConnectableItems", queryStringBuilder.ToString());
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }

      /// <summary>
      /// Gets the grouped filter information for a node by its raw id. includeValues is forwarded
      /// so the server can return just counts when it is false.
      /// </summary>
      public IGroupedFiltersInformation ListGroupedFiltersInformationForNode(IApplicationSettings applicationSettings, long nodeId, QueryString queryString = null, bool ignoreCache = false, bool includeValues = true, OnResult<IGroupedFiltersInformation> onResult = null)
      {
         try
         {
            var queryStringBuilder =
               new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                  .AddNodeId(nodeId)
                  .AddIgnoreCache(ignoreCache)
                  .AddQueryString(queryString)
                  .AddIncludeValues(includeValues);
            return WebAccessor.Get<IGroupedFiltersInformation>(ServiceName, "ListGroupedFiltersInformationForNode", queryStringBuilder.ToString(), onResult);
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }

      /// <summary>
      /// Like the grouped-filter query, but the caller names which properties' values and counts to
      /// return.
      /// </summary>
      public IGroupedFiltersInformation ListFilterValuesAndCountsForNode(IApplicationSettings applicationSettings, long nodeId, QueryString queryString, PropertySpecList propertyIds, bool ignoreCache = false, OnResult<IGroupedFiltersInformation> onResult = null)
      {
         try
         {
            var queryStringBuilder =
               new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                  .AddNodeId(nodeId)
                  .AddIgnoreCache(ignoreCache)
                  .AddQueryString(queryString)
                  .AddPropertyIds(propertyIds);
            return WebAccessor.Get<IGroupedFiltersInformation>(ServiceName, "ListFilterValuesAndCountsForNode", queryStringBuilder.ToString(), onResult);
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }

      /// <summary>
      /// POST form of the grouped-filter request. Errors are not wrapped here.
      /// </summary>
      public IGroupedFiltersInformation GetGroupedFiltersInformationExt(GetGroupedFiltersInformationContext getGroupedFiltersInformationContext, OnResult<IGroupedFiltersInformation> onResult = null)
      {
         return WebAccessor.Post<GetGroupedFiltersInformationContext, IGroupedFiltersInformation>(ServiceName, 
                                                                                                        "GetGroupedFiltersInformationExt", 
                                                                                                        null, 
                                                                                                        getGroupedFiltersInformationContext,
                                                                                                        onResult);
      }

      /// <summary>
      /// Uses the same context type as GetGroupedFiltersInformationExt but a different endpoint and
      /// result type. Errors are not wrapped here either.
      /// </summary>
      public IUnitsBasedFilters GetFilterValuesAndCounts(GetGroupedFiltersInformationContext groupedFiltersInformationContext, OnResult<IUnitsBasedFilters> onResult = null)
      {
         return WebAccessor.Post<GetGroupedFiltersInformationContext, IUnitsBasedFilters>(ServiceName,
                                                                                               "GetFilterValuesAndCounts",
                                                                                               null,
                                                                                               groupedFiltersInformationContext,
                                                                                               onResult);
      }

      /// <summary>
      /// REST call for obtaining the filters information for given tool items.
      /// </summary>
      /// <param name="applicationSettings"></param>
      /// <param name="toolItemIds"></param>
      /// <param name="includeValues">For BasicProperties, denotes whether to include the distinct property values or no (and just the counts).</param>
      /// <param name="onResult"></param>
      /// <returns></returns>
      public IGroupedFiltersInformation ListGroupedFiltersInformationForToolItems(IApplicationSettings applicationSettings, IEnumerable<long> toolItemIds, bool includeValues = true, OnResult<IGroupedFiltersInformation> onResult = null)
      {
         // Without a node, the filter scope is just the given tool item ids on top of the current
         // query context.
         try
         {
            var queryStringBuilder =
               new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                  .AddToolItemIds(toolItemIds)
                  .AddIncludeValues(includeValues);

            return WebAccessor.Get<IGroupedFiltersInformation>(ServiceName, "ListGroupedFiltersInformationForToolItems", queryStringBuilder.ToString(), onResult);
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }

      /// <summary>
      /// Lists files attached to one object. The query context is rebuilt with only the given
      /// brand, so the current context's brand selection does not apply.
      /// </summary>
      public IObjectFilesInfo ListObjectFiles(IApplicationSettings applicationSettings, long objectId, Brand brand, bool getExpandedData = false, OnResult<IObjectFilesInfo> onResult = null)
      {
         try
         {
            var queryStringBuilder =
               new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, new List<Brand> { brand }))
                  .AddObjectId(objectId)
                  .AddGetExpandedData(getExpandedData);
            return WebAccessor.Get<IObjectFilesInfo>(ServiceName, "ListObjectFiles", queryStringBuilder.ToString(), onResult);
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }

      /// <summary>
      /// Errors here are not passed through WrapException.
      /// </summary>
      public IList<IEntityIdNamePair> ListAbstractPropertiesForApplications(IApplicationSettings applicationSettings, string applicationId, OnResult<IList<IEntityIdNamePair>> onResult = null)
      {
         var queryStringBuilder =
            new QueryStringBuilder(applicationSettings.CurrentQueryContext)
               .AddApplicationId(applicationId)
               .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv);
         var retVal = WebAccessor.GetEnumerable<IEntityIdNamePair>(ServiceName, "ListAbstractPropertiesForApplications", queryStringBuilder.ToString(), onResult);
         
         // An empty result is treated as a failure, and callers receive a plain Exception instead
         // of an empty list.
         if(!retVal.Any())
         {
            throw new Exception("No characteritics found");
         }
         
         return retVal;
      }

      /// <summary>
      /// Loads the whole product tree for the current brand, with the brand's name as the root
      /// name. A null ignoreCache is handed to the builder as is.
      /// </summary>
      public IToolProductTree GetToolProductTree(IApplicationSettings applicationSettings, bool? ignoreCache = null, OnResult<IToolProductTree> onResult = null)
      {
         try
         {
            var queryStringBuilder =
               new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                  .AddRootName(applicationSettings.CurrentBrand.ToString())            
                  .AddIgnoreCache(ignoreCache);

            return WebAccessor.Get<IToolProductTree>(ServiceName, "GetToolProductTree", queryStringBuilder.ToString(), onResult);
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }

      /// <summary>
      /// Lists spare parts for a tool item within a single brand. There is no try/catch, so
      /// failures surface unwrapped.
      /// </summary>
      public IList<IToolProductSparePart> ListSpareParts(
         IApplicationSettings applicationSettings, long toolItemId, Brand brand, bool getExpandedData, OnResult<IList<IToolProductSparePart>> onResult = null)
      {
         var queryStringBuilder =
          new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, new List<Brand> { brand }))
             .AddToolItemId(toolItemId)
             .AddGetExpandedData(getExpandedData);
         return WebAccessor.GetEnumerable<IToolProductSparePart>(ServiceName, "ListSpareParts", queryStringBuilder.ToString(), onResult);
      }

      /// <summary>
      /// Conditional fetch of the product tree: lastModifiedUtc goes into the cached-GET context so
      /// the server can answer Not Modified.
      /// </summary>
      public IToolProductTree GetToolProductTreeIfNeeded(IApplicationSettings applicationSettings, Brand brand, DateTime? lastModifiedUtc, OnCachableResult<IToolProductTree> onResult = null)
      {
         try
         {
            // The context both carries the caller's timestamp out and collects the response status
            // back.
            var cachedHttpGetContext = new CachedHttpGetContext(lastModifiedUtc);

            var queryStringBuilder =
               new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>() { brand }))
                  .AddRootName(brand.ToString())
            
             .AddIgnoreCache(false);
            var retVal = WebAccessor.GetCachable<IToolProductTree>(cachedHttpGetContext, ServiceName, "GetToolProductTree", queryStringBuilder.ToString(), onResult: onResult);
            // On 304 Not Modified the method returns null, which tells the caller to keep its
            // copy. Any other status returns the deserialised tree.
            return (cachedHttpGetContext.HttpStatusCode == HttpStatusCode.NotModified ? null : retVal);
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }            
      }

      /// <summary>
      /// Gets the product category of one object within the current query context.
      /// </summary>
      public IProductCategory GetProductCategory(IApplicationSettings applicationSettings, long objectId, OnResult<IProductCategory> onResult = null)
      {
         try
         {
            var queryStringBuilder =
               new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                  .AddObjectId(objectId);

            return WebAccessor.Get<IProductCategory>(ServiceName, "GetProductCategory", queryStringBuilder.ToString(), onResult);
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }
      }

      public IQuickSearchResult QuickSearch(IApplicationSettings applicationSettings, string searchString, OnResult<IQuickSearchResult> onResult = null)
      {
         try
         {
            // The search text is percent-escaped before it is added, so "a b&c" becomes
            // "a%20b%26c" and cannot break the query string. A null search string throws here and
            // is wrapped below.
            searchString = Uri.EscapeDataString(searchString);
            var queryStringBuilder =
               new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                  .AddSearchString(searchString);
            return WebAccessor.Get<IQuickSearchResult>(ServiceName, "QuickSearch", queryStringBuilder.ToString(), onResult);
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }

      }
   
      /// <summary>
      /// Cachable fetch of new-tool ids for one brand. lastModifiedUtc is both sent as the
      /// condition and updated from the response, and expiresUtc reports the response's expiry.
      /// </summary>
      public IList<long> GetNewToolObjectIds(IApplicationSettings applicationSettings, Brand brand, ref DateTime? lastModifiedUtc, 
                                             out DateTime? expiresUtc, OnCachableResult<IList<long>> onResult = null)
      {
         try
         {
            var cachedHttpGetContext = new CachedHttpGetContext(lastModifiedUtc);

            var queryStringBuilder =
               new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>() { brand }));

            var retVal = WebAccessor.GetCachable<IList<long>>(cachedHttpGetContext, ServiceName, "GetNewToolObjectIds", queryStringBuilder.ToString(), onResult: onResult);

            // The caller's timestamp is replaced only when the response carried a last-modified
            // time. If the value read back is the default DateTime, the old timestamp is kept for
            // the next conditional request.
            if (cachedHttpGetContext.LastModifiedUtc != default(DateTime))
            {
               lastModifiedUtc = cachedHttpGetContext.LastModifiedUtc;
            }
            // The expiry time is copied out on every successful call, even when no last-modified
            // time came back.
            expiresUtc = cachedHttpGetContext.ExpiresUtc;
            return retVal;
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }            
      }

      /// <summary>
      /// Same conditional-fetch and timestamp rules as GetNewToolObjectIds, applied to the
      /// preferred-items endpoint.
      /// </summary>
      public IPreferredItems GetPreferredToolObjectIds(IApplicationSettings applicationSettings, Brand brand, ref DateTime? lastModifiedUtc,
                                                       out DateTime? expiresUtc, OnCachableResult<IPreferredItems> onResult = null)
      {
         try
         {
            var cachedHttpGetContext = new CachedHttpGetContext(lastModifiedUtc);

            var queryStringBuilder =
               new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>() { brand }));

            var retVal = WebAccessor.GetCachable<IPreferredItems>(cachedHttpGetContext, ServiceName, "GetPreferredToolObjectIds", queryStringBuilder.ToString(), onResult: onResult);

            // The caller's timestamp is updated only if a real last-modified time was reported.
            if (cachedHttpGetContext.LastModifiedUtc != default(DateTime))
            {
               lastModifiedUtc = cachedHttpGetContext.LastModifiedUtc;
            }
            expiresUtc = cachedHttpGetContext.ExpiresUtc;
            return retVal;
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }            
      }

      /// <summary>
      /// Asks the base service client to raise a test error of type ArgumentNullException. The
      /// exception is not wrapped here.
      /// </summary>
      public void ThrowWebException()
      {
         _miviNorClient.BaseServiceClient.ThrowErrorTest(typeof(ArgumentNullException), true);
      }

      /// <summary>
      /// Note that the endpoint used is "ListObjectParents", not the method's own name. The query
      /// context is narrowed to the given brand and identifies the item by object id.
      /// </summary>
      public IList<long> GetParentModuleNodeIdsForItem(IApplicationSettings applicationSettings, Brand brand, long objectId, OnResult<IList<long>> onResult = null)
      {
         try
         {
            var queryStringBuilder =
               new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>() { brand }))
                  .AddObjectId(objectId);

            return WebAccessor.Get<IList<long>>(ServiceName, "ListObjectParents", queryStringBuilder.ToString(), onResult);
         }
         catch (Exception ex)
         {
            throw MiviNorClient.WrapException(ex);
         }

      }

      /// <summary>
      /// Posts a request that pairs a field copy of the current query context with the object ids.
      /// There is no try/catch, so errors surface unwrapped.
      /// </summary>
      public ICustomerPartNumbersForDisplayOnly GetCustomerPartNumbersForDisplayOnly(List<long> objectIds, IApplicationSettings applicationSettings, OnResult<ICustomerPartNumbersForDisplayOnly> onResult = null)
      {
         var stopwatch = new Stopwatch();
         stopwatch.Start();

         var getCustomerPartNumbersForDisplayOnlyRequest = new GetCustomerPartNumbersForDisplayOnlyRequest
         {
            QueryContext = new QueryContextFields(applicationSettings.CurrentQueryContext),
            ObjectIds = objectIds
         };
         var customerPartNumbersForDisplayOnly = WebAccessor.Post<GetCustomerPartNumbersForDisplayOnlyRequest,
            ICustomerPartNumbersForDisplayOnly>(ServiceName,
                                                "GetCustomerPartNumbersForDisplayOnly",
                                                null,
                                                getCustomerPartNumbersForDisplayOnlyRequest,
                                                onResult);

         stopwatch.Stop();
         var elapsed = stopwatch.ElapsedMilliseconds;

         return customerPartNumbersForDisplayOnly;
      }
   }
}
