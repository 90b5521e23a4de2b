using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Doc;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.Pub;
using MiviNor.Enumerations.ReportMcud;
using MiviNor.Enumerations.Rul;
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;
using MiviNor.Enumerations.Config;

namespace MiviNor.Common.DrateDex
{
   using ArgumentNames = MiviNor.Common.Core.ArgumentNames;

   /// <summary>
   /// Build a fully escaped query string using a verbose-style DSL.
   /// It is important to always Add() parameters in the same relative order as the service command contract's method.
   /// </summary>
   public class QueryStringBuilder
   {
      /// <summary>
      /// The query context (state/data) that defines the current session. (optional)
      /// </summary>
      public IQueryContextFields Context { get; set; }
      /// <summary>
      /// Holds only the name=value pairs added so far, each already prefixed with '&amp;'. The
      /// context is never written here; it is prepended in ToString.
      /// </summary>
      private readonly StringBuilder _queryString = new StringBuilder();

      /// <summary>
      /// The query string builder.
      /// </summary>
      /// <param name="context">The context. (optional)</param>
      public QueryStringBuilder(IQueryContextFields context = null)
      {
         // Context may stay null. ToString then returns only the added pairs, with the leading '&'
         // removed.
         Context = context;
      }

      /// <summary>
      /// Adds the specified typeof(T) value.  
      /// This works only when typeof(T).Name is the same as the argument name.
      /// </summary>
      /// <typeparam name="T">The field type.</typeparam>
      /// <param name="value">The value.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder Add<T>(T value)
      {
         // The field name is the simple type name, so the pair is named after the type and not
         // after any variable. For example, Add(someUnits) writes "&Units=..." only because the
         // type is named Units. For a generic type the name carries the arity suffix (such as
         // "List`1"), so such types need the two-argument overload.
         return Add(typeof(T).Name, value);
      }

      /// <summary>
      /// Adds the specified field.
      /// </summary>
      /// <typeparam name="T">The type of the field.</typeparam>
      /// <param name="field">The field name.</param>
      /// <param name="value">The value.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder Add<T>(string field, T value)
      {
         // The branch is chosen from the static type T, not the runtime type. A string passed as
         // object therefore goes to the raw branch and is written unescaped.
         var type = typeof(T);
         // This is non-null only for Nullable<X>. It lets a nullable enum be quoted like a plain
         // enum.
         var underlyingType = Nullable.GetUnderlyingType(type);
         // A nullable enum that has a value is formatted by its name, the same as a plain enum.
         var isNullableEnum = (underlyingType != null) && underlyingType.IsEnum;
         // A null nullable enum has no name to format. It is rejected here, which callers see as
         // an ArgumentException, and never written as an empty pair. AddIfSet and the HasValue
         // checks in AddComplexity and AddDrawingType exist so that optional enums skip this
         // throw.
         if (isNullableEnum && (value == null))
         {
            // The message points callers to AddIfSet, which drops null values before reaching this
            // method.
            throw new ArgumentException(
               "A nullable type with a null value was passed to QueryStringBuilder.Add().  " +
               "Try AddIfSet() or a pre-check.");
         }

         // Assigned in both formatting branches below. The raw branch returns early and never
         // reads it.
         string valueString;
         // Strings, enums, bools and nullable enums are all written as quoted, escaped text from
         // ToString(). An enum gives its member name and a bool gives "True" or "False". For
         // example, Add("Flag", true) appends "&Flag='True'". A null string reaching this branch
         // throws on ToString(), so optional strings go through AddIfSet or AddStringIfNotEmpty.
         if ((type == typeof(string)) || type.IsEnum || (type == typeof(bool)) || isNullableEnum)
         {
            // UriValue doubles any single quote, escapes the text and wraps it in single quotes,
            // so the service can tell where the text starts and ends.
            valueString = UriValue(value.ToString());
         }
         else if (CommonUtil.IsNumericType(type))
         {
            // Numbers use the invariant culture, so the decimal separator is always '.'. For
            // example, 2.5m is written as "2.5" even on a client whose culture writes "2,5".
            // Numbers are never quoted.
            valueString = CommonUtil.NumericValueToString(type, value, CultureInfo.InvariantCulture);
            // If the numeric formatter returns nothing, the field is left out completely rather
            // than sent as an empty value.
            if (string.IsNullOrEmpty(valueString)) return this;
         }
         else
         {
            // The caller is responsible for supplying url-escaped value text that works on the wire.
            _queryString.AppendFormat("&{0}={1}", field, value);
            // Returns early because valueString was never set on this path.
            return this;
         }

         // Every pair starts with '&'. ToString relies on this, both to trim the first '&' and to
         // join the pairs onto the context string.
         _queryString.AppendFormat("&{0}={1}", field, valueString);
         return this;
      }

      /// <summary>
      /// Adds the specified field, value, only if the value is not null.
      /// </summary>
      /// <typeparam name="T">The type of the field.</typeparam>
      /// <param name="field">The field name.</param>
      /// <param name="value">The value.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddIfSet<T>(string field, T value)
      {
         // For a Nullable<T> without a value this comparison is true, so a null nullable enum
         // never reaches the throw in Add. For a non-nullable value type it is always false, and
         // the value is always added, including zero.
         if (value == null) return this;
         // Only strings get the extra emptiness check. An empty string is treated as unset and
         // left out.
         var s = value as string;
         if (s != null && s.IsNullOrEmpty()) return this;
         // The value goes through the same formatting rules as Add. A string is quoted, and a
         // nullable enum with a value is written by name.
         return Add(field, value);
      }

      /// <summary>
      /// Adds the string value only if it is not empty.
      /// </summary>
      /// <param name="field">The field name.</param>
      /// <param name="value">The value.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddStringIfNotEmpty(string field, string value)
      {
         // Leaves out null and empty strings. A string of only spaces is still added, unless the
         // IsNullOrEmpty extension treats it otherwise.
         return AddIfSet(field, value);
      }

      /// <summary>
      /// Returns a fully escaped query string and context, if any was defined.
      /// </summary>
      public override string ToString()
      {
         // Without a context the first pair's leading '&' is removed, so the result starts with a
         // field name. For example, adding A=1 and B=2 gives "A=1&B=2". With no pairs added the
         // result is an empty string.
         if (Context == null) return _queryString.ToString().TrimStart('&');
         // With a context, the pairs keep their leading '&' and are appended directly after the
         // context text. The context string therefore has to end where a "&name=value" can follow
         // it. The order on the wire is always the context first, then the pairs in the order they
         // were added.
         return Context.ToQueryString() + _queryString;
      }

      /// <summary>
      /// Adds ClientAppPrivateLabel to the query string only if it was set.
      /// </summary>
      /// <param name="privateLabel">The ClientAppPrivateLabel to add.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddClientAppPrivateLabel(ClientAppPrivateLabel privateLabel)
      {
         // Always added, even though the summary says "only if it was set". The enum member name
         // is written in quotes.
         return Add(ArgumentNames.ClientAppPrivateLabel, privateLabel);
      }

      /// <summary>
      /// Adds the document access level.
      /// </summary>
      /// <param name="access">The Document access level to add.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddAccess(Access access)
      {
         return Add(ArgumentNames.Access, access);
      }

      /// <summary>
      /// Adds the service request DocumentRequester to the query.
      /// </summary>
      /// <param name="requester">The DocumentRequester to add.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddDocumentRequester(DocumentRequester requester)
      {
         return Add(ArgumentNames.DocumentRequester, requester);
      }

      /// <summary>
      /// Adds the is fetchable by name flag.
      /// </summary>
      /// <param name="fetchableByName">if set to true the document object will be fetchable by its display name.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddFetchableByName(bool fetchableByName)
      {
         return Add(ArgumentNames.FetchableByName, fetchableByName);
      }

      /// <summary>
      /// Adds the service request upload mode to the query.
      /// </summary>
      /// <param name="uploadMode">The upload mode.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddUploadMode(UploadMode uploadMode)
      {
         return Add(ArgumentNames.UploadMode, uploadMode);
      }

      /// <summary>
      /// Adds the mivinor session token.
      /// </summary>
      /// <param name="sessionToken">The session token.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddMcSessionToken(string sessionToken)
      {
         return Add(ArgumentNames.MiviNorSessionToken, sessionToken);
      }

      /// <summary>
      /// Adds the WSOD server side wait sleep seconds.
      /// </summary>
      /// <param name="sleepSeconds">The number of seconds in the simulated wait.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddSleepSeconds(int sleepSeconds)
      {
         // A plain int written unquoted through the invariant culture. Zero is still sent.
         return Add(ArgumentNames.SleepSeconds, sleepSeconds);
      }

      /// <summary>
      /// Adds the storage mode.
      /// </summary>
      /// <param name="storageMode">The storage mode.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddStorageMode(StorageMode storageMode)
      {
         return Add(ArgumentNames.StorageMode, storageMode);
      }

      /// <summary>
      /// Adds the file database type.
      /// </summary>
      /// <param name="fileDatabaseType">Type of the file database.</param>
      public QueryStringBuilder AddFileDatabaseType(FileDatabaseType fileDatabaseType)
      {
         return Add(ArgumentNames.FileDatabaseType, fileDatabaseType);
      }

      /// <summary>
      /// Adds the assembly item group, if set.
      /// </summary>
      /// <param name="assemblyItemGroup">The assembly item group to query against.</param>
      public QueryStringBuilder AddAssemblyItemGroupOpt(AssemblyItemGroup? assemblyItemGroup)
      {
         // Nullable enum argument. AddIfSet leaves out null, so the throw in Add is never reached
         // from here.
         return AddIfSet(ArgumentNames.AssemblyItemGroupOpt, assemblyItemGroup);
      }

      /// <summary>
      /// Adds the limiter flag for query string support on see-throughs.
      /// </summary>
      /// <param name="limitQueryStringToSeeThroughs">The limit query string to see throughs.</param>
      public QueryStringBuilder AddLimitQueryStringToSeeThroughs(bool limitQueryStringToSeeThroughs)
      {
         return Add(ArgumentNames.LimitQueryStringToSeeThroughs, limitQueryStringToSeeThroughs);
      }

      /// <summary>
      /// Part of a PseudoArgs return value for the sole purpose of defining a shared static dataContext value.
      /// </summary>
      public QueryStringBuilder AddValue<T>(T value)
      {
         // The value type decides the formatting. A T declared as object or any other non-string,
         // non-numeric, non-enum type is written unescaped.
         return Add(ArgumentNames.Value, value);
      }

      /// <summary>
      /// The search "where" clause.
      /// </summary>
      public QueryStringBuilder AddWhereClause(string whereClause)
      {
         // Goes through plain Add, so a null whereClause throws instead of being left out.
         return Add(ArgumentNames.Where, whereClause);
      }

      /// <summary>
      /// The search "select" clause.
      /// </summary>
      public QueryStringBuilder AddSelect(IEnumerable<int> selection)
      {
         // Resolves to the private IEnumerable overload. The ids are joined with ',' and the whole
         // list is quoted and escaped as one value. For example, {1, 2, 3} becomes
         // "&Select='1%2C2%2C3'".
         return Add(ArgumentNames.Select, selection);
      }

      /// <summary>
      /// The search "select" clause.
      /// </summary>
      /// <param name="selection">The selection.</param>
      public QueryStringBuilder AddSelect(IEnumerable<PropId> selection)
      {
         // Converted to int so that the ids go into the list as numbers, not as enum names.
         return AddSelect(selection.Cast<int>());
      }

      /// <summary>
      /// The search "select" clause.
      /// </summary>
      public QueryStringBuilder AddSelect(IPropertySpecList selection)
      {
         // The list's own string form is sent as a single quoted value. A null selection throws on
         // ToString().
         return Add(ArgumentNames.Select, selection.ToString());
      }

      /// <summary>
      /// Adds the module identifier.
      /// </summary>
      /// <param name="id">The identifier.</param>
      public QueryStringBuilder AddModuleId(long id)
      {
         return Add(ArgumentNames.ModuleId, id);
      }

      /// <summary>
      /// Adds the oav tree node identifier.
      /// </summary>
      /// <param name="id">The identifier.</param>
      public QueryStringBuilder AddNodeId(long id)
      {
         return Add(ArgumentNames.NodeId, id);
      }

      /// <summary>
      /// Adds the public item identifier.
      /// </summary>
      /// <param name="id">The identifier.</param>
      public QueryStringBuilder AddToolItemId(long id)
      {
         return Add(ArgumentNames.ToolItemId, id);
      }

      /// <summary>
      /// Adds the spare part object identifier.
      /// </summary>
      /// <param name="id">The identifier.</param>
      public QueryStringBuilder AddSparePartObjectId(long id)
      {
         return Add(ArgumentNames.SparePartObjectId, id);
      }

      /// <summary>
      /// Adds the object identifier.
      /// </summary>
      /// <param name="id">The identifier.</param>
      public QueryStringBuilder AddMiscItemId(long id)
      {
         return Add(ArgumentNames.MiscItemId, id);
      }

      /// <summary>
      /// Adds the object description in case the ObjectType is BrandNameOther.
      /// </summary>
      /// <param name="otherBrandDescription">The description.</param>
      public QueryStringBuilder AddOtherBrandDescription(string otherBrandDescription)
      {
         return AddIfSet(ArgumentNames.OtherBrandDescription, otherBrandDescription);
      }

      /// <summary>
      /// Adds the multiple public item identifiers.
      /// </summary>
      /// <param name="ids">The identifiers.</param>
      public QueryStringBuilder AddToolItemIds(IEnumerable<long> ids)
      {
         // A null or empty id list leaves out the field entirely, instead of sending an empty
         // quoted value.
         if ((ids == null) || !ids.Any()) return this;
         // Joined with ',' and quoted as one escaped value by the private IEnumerable overload.
         return Add(ArgumentNames.ToolItemIds, ids);
      }

      /// <summary>
      /// Adds the object identifier.
      /// </summary>
      /// <param name="id">The single object identifier.</param>
      public QueryStringBuilder AddObjectId(long id)
      {
         return Add(ArgumentNames.ObjectId, id);
      }

      /// <summary>
      /// Adds the multiple object identifiers.
      /// </summary>
      /// <param name="ids">The identifiers.</param>
      public QueryStringBuilder AddObjectIds(IEnumerable<long> ids)
      {
         // A null or empty id list leaves out the field entirely.
         if ((ids == null) || !ids.Any()) return this;
         return Add(ArgumentNames.ObjectIds, ids);
      }

      /// <summary>
      /// Adds reference to the specified set of object identifiers (by pseudo arg id)
      /// </summary>
      /// <param name="argsId">The args identifier (integer for @argsid).</param>
      public QueryStringBuilder AddObjectIdsReference(int argsId)
      {
         // Shares the ObjectIds field name with AddObjectIds. A builder should use only one of the
         // two, or the field is sent twice. The '@' is escaped along with the number, so argsId 5
         // is sent as "'%405'", which the service reads back as "@5".
         return Add(ArgumentNames.ObjectIds, "@" + argsId);
      }

      /// <summary>
      /// Adds the property identifier.
      /// </summary>
      /// <param name="id">The identifier.</param>
      public QueryStringBuilder AddPropertyId(int id)
      {
         return Add(ArgumentNames.PropertyId, id);
      }

      /// <summary>
      /// Adds the property identifiers.
      /// </summary>
      /// <param name="ids">The identifiers.</param>
      public QueryStringBuilder AddPropertyIds(IEnumerable<PropId> ids)
      {
         // Not guarded. A null ids throws, and an empty ids still sends an empty quoted value.
         return Add(ArgumentNames.PropertyIds, ids.Cast<int>());
      }

      /// <summary>
      /// Adds the property ids.
      /// </summary>
      /// <param name="ids">The ids.</param>
      public QueryStringBuilder AddPropertyIds(string ids)
      {
         // This uses the PropIds field name, not the PropertyIds field used by the
         // IEnumerable<PropId> overload. The two overloads therefore produce different fields.
         return AddStringIfNotEmpty(ArgumentNames.PropIds, ids);
      }

      /// <summary>
      /// Adds the property ids.
      /// </summary>
      /// <param name="ids">The ids.</param>
      public QueryStringBuilder AddPropertyIds(IPropertySpecList ids)
      {
         // An empty list is left out before it is converted. A null ids throws here.
         if (!ids.Any()) return this;
         return AddPropertyIds(ids.ToStringIdsCsv());
      }

      /// <summary>
      /// Adds all the specified material codes.
      /// </summary>
      /// <param name="materialCodesCsv">A comma separated list of material codes.</param>
      public QueryStringBuilder AddMaterialCodesCsv(string materialCodesCsv)
      {
         // Plain Add, so a null csv throws and an empty csv is sent as an empty quoted value.
         return Add(ArgumentNames.MaterialCodesCsv, materialCodesCsv);
      }

      /// <summary>
      /// Adds the requests as csv.
      /// </summary>
      /// <typeparam name="T">The request type.</typeparam>
      /// <param name="requests">The requests.</param>
      public QueryStringBuilder AddRequestsCsv<T>(IList<T> requests)
      {
         // Left out when the list has no items. Otherwise the items are joined with ToCsv and sent
         // as one string.
         return AddCsv(requests, ArgumentNames.Requests);
      }

      /// <summary>
      /// Adds reference to the specified set of property identifiers (by pseudo arg id)
      /// </summary>
      /// <param name="argsId">The args identifier (integer for @argsid).</param>
      public QueryStringBuilder AddPropertyIdsReference(int argsId)
      {
         // Shares the PropertyIds field with AddPropertyIds(IEnumerable<PropId>). The '@' marks a
         // reference to a pseudo-args id and is escaped with the rest of the value.
         return Add(ArgumentNames.PropertyIds, "@" + argsId);
      }

      /// <summary>
      /// Adds the oav child object identifier.
      /// </summary>
      /// <param name="id">The identifier.</param>
      public QueryStringBuilder AddChildToolItemId(long id)
      {
         return Add(ArgumentNames.ChildToolItemId, id);
      }

      /// <summary>
      /// Adds the oav child object identifier to exclude
      /// </summary>
      /// <param name="id">The identifier.</param>
      public QueryStringBuilder AddExtremityToolItemIdToExclude(long id)
      {
         return Add(ArgumentNames.ExtremityToolItemIdToExclude, id);
      }

      /// <summary>
      /// Adds the object query string.
      /// that specifies one or more database objects (MCUD Advanced Search Syntax).
      /// </summary>
      /// <param name="queryString">A Advanced Search Syntax string.</param>
      /// <param name="isRequired">true if the query string element is required.</param>
      public QueryStringBuilder AddQueryString(string queryString, bool isRequired = true)
      {
         // When the query string is optional, null and empty are left out. When it is required, a
         // null throws in Add.
         if (!isRequired) return AddStringIfNotEmpty(ArgumentNames.QueryString, queryString);
         return Add(ArgumentNames.QueryString, queryString);
      }

      /// <summary>
      /// Adds the query script string.
      /// A raw SQL script string, fully escaped.
      /// </summary>
      /// <param name="queryScript">A raw SQL script string.</param>
      public QueryStringBuilder AddQueryScript(string queryScript)
      {
         // The script is quoted and escaped like any other string. It is never sent raw.
         return AddStringIfNotEmpty(ArgumentNames.QueryScript, queryScript);
      }

      /// <summary>
      /// Adds the language that specifies culture-specific fetched properties, such as sales organization name, etc.
      /// </summary>
      /// <param name="language">A LanguageId string.</param>
      public QueryStringBuilder AddLanguage(LanguageId language)
      {
         // An enum, so it is written as the quoted member name, not as a number.
         return Add(ArgumentNames.Language, language);
      }

      /// <summary>
      /// Adds the client application identifier (desktop/web/tablet/phone).
      /// </summary>
      /// <param name="applicationId">The application identifier.</param>
      public QueryStringBuilder AddApplicationId(string applicationId)
      {
         return AddStringIfNotEmpty(ArgumentNames.ApplicationId, applicationId);
      }

      /// <summary>
      /// Should the web service perform side effects (via DoRollup.)
      /// </summary>
      /// <param name="doRollup">If true, perform rollups at the end of the operation request.</param>
      public QueryStringBuilder AddDoRollup(bool doRollup)
      {
         // Always sent, including false, so the service receives an explicit choice.
         return Add(ArgumentNames.DoRollup, doRollup);
      }

      /// <summary>
      /// Does a search request return all results or only the first result.
      /// </summary>
      /// <param name="justFirst">If true, return the first object only.</param>
      public QueryStringBuilder AddJustFirst(bool justFirst)
      {
         return Add(ArgumentNames.JustFirst, justFirst);
      }

      /// <summary>
      /// Adds the free form configuration mode, or nothing at all if the value is None.
      /// </summary>
      /// <param name="mode">The configuration mode.</param>
      public QueryStringBuilder AddFreeFormMode(FreeFormConfigMode mode)
      {
         // None is the default and is never sent. The service therefore only sees explicit modes.
         if (mode == FreeFormConfigMode.None) return this;
         return Add(ArgumentNames.FreeFormMode, mode);
      }

      /// <summary>
      /// Should the auto rollup include performance scalars (see OAVAutoRollup).
      /// </summary>
      /// <param name="includeValues">If true, include performance scalars.</param>
      public QueryStringBuilder AddIncludeValues(bool includeValues)
      {
         return Add(ArgumentNames.IncludeValues, includeValues);
      }

      /// <summary>
      /// Adds the ignore cache flag.
      /// </summary>
      /// <param name="ignoreCache">if set to true, the service will clear the DB client cache and fetch all data ignoring any cached data.</param>
      public QueryStringBuilder AddIgnoreCache(bool? ignoreCache)
      {
         // bool? is neither an enum nor a plain bool, so the written form depends on the numeric
         // check in Add. AddIfSet still leaves out null.
         return AddIfSet(ArgumentNames.IgnoreCache, ignoreCache);
      }

      /// <summary>
      /// Adds the get expanded data flag.
      /// </summary>
      /// <param name="getExpandedData">if set to true the service will fetch expanded tools, mach setups, etc.  Off by default.</param>
      public QueryStringBuilder AddGetExpandedData(bool getExpandedData)
      {
         return Add(ArgumentNames.GetExpandedData, getExpandedData);
      }

      /// <summary>
      /// Adds the within node identifier.  This tells the server to only fetch data on closest-parents,
      /// within the specified oav tree node object identifier.
      /// </summary>
      /// <param name="nodeId">The node identifier within to fetch.</param>
      public QueryStringBuilder AddWithinNodeId(long nodeId)
      {
         return Add(ArgumentNames.WithinNodeId, nodeId);
      }

      /// <summary>
      /// Adds the within node identifiers, if any.
      /// </summary>
      /// <param name="nodeIds">The node identifiers within to fetch.</param>
      public QueryStringBuilder AddWithinNodeIds(IEnumerable<long> nodeIds)
      {
         // LINQ Any throws on null, so nodeIds must not be null. An empty list is left out.
         if (!nodeIds.Any()) return this;
         return Add(ArgumentNames.WithinNodeIds, nodeIds);
      }

      /// <summary>
      /// Adds the additional property ids.  These are a subset of optional data to fetch.
      /// </summary>
      /// <param name="propIds">The property ids.</param>
      public QueryStringBuilder AddAdditionalPropIds(IPropertySpecList propIds)
      {
         // A null propIds throws on ToString(). An empty list is still sent as a quoted value.
         return Add(ArgumentNames.AdditionalPropIds, propIds.ToString());
      }

      /// <summary>
      /// Adds the parent object identifier.
      /// </summary>
      /// <param name="parentObjectId">The parent object identifier.</param>
      public QueryStringBuilder AddParentObjectId(long parentObjectId)
      {
         return Add(ArgumentNames.ParentObjectId, parentObjectId);
      }

      /// <summary>
      /// Adds the name of the node. If left empty, the service will generate a random node name.
      /// </summary>
      /// <param name="nodeName">A parent-relative name for the node being added.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddNodeName(string nodeName)
      {
         return AddStringIfNotEmpty(ArgumentNames.NodeName, nodeName);
      }

      /// <summary>
      /// The maximum number of objects to fetch in a search, or zero for no maximum.
      /// </summary>
      /// <param name="maxObjects">The maximum objects.</param>
      public QueryStringBuilder AddMaxObjects(long maxObjects)
      {
         // Zero is still sent. The summary gives zero the meaning "no maximum".
         return Add(ArgumentNames.MaxObjects, maxObjects);
      }

      /// <summary>
      /// The maximum number of values to fetch from the database, or zero for no maximum.
      /// </summary>
      /// <param name="maxValues">The maximum values.</param>
      public QueryStringBuilder AddMaxValues(long maxValues)
      {
         return Add(ArgumentNames.MaxValues, maxValues);
      }

      /// <summary>
      /// Adds a value to a search so that the service will repeat (echo) the value with search results.
      /// </summary>
      /// <param name="valueToEcho">An arbitrary string to repeat with a search for client identification.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddEchoValue(string valueToEcho)
      {
         // Uses the same Value field as AddValue. Calling both sends the field twice.
         return Add(ArgumentNames.Value, valueToEcho);
      }

      /// <summary>
      /// Adds the service response units.  (Optional)
      /// If this parameter is not set, values will be returned in 
      /// manufacturer units defined by the <see cref="QueryContext"/> supplied by the service client.
      /// </summary>
      /// <param name="units">The service response units.</param>
      public QueryStringBuilder AddUnits(Units units)
      {
         return Add(ArgumentNames.Units, units);
      }

      /// <summary>
      /// Adds the search basis determines whether both Advanced Query Text Search and Parametric Search is done, 
      /// or only a Parametric Search (or only Advanced Query Text Search).
      /// </summary>
      /// <param name="searchBasis">The search basis; parametric or both parametric and advanced query text.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddSearchBasis(SearchBasis searchBasis)
      {
         return Add(ArgumentNames.SearchBasis, searchBasis);
      }

      /// <summary>
      /// Adds the search string.
      /// </summary>
      /// <param name="searchString">The search string.</param>
      public QueryStringBuilder AddSearchString(string searchString)
      {
         return AddStringIfNotEmpty(ArgumentNames.SearchString, searchString);
      }

      /// <summary>
      /// Adds the is e-commerce isECommerceTestMode flag to the query.
      /// </summary>
      /// <param name="value">if set to true [value].</param>
      public QueryStringBuilder AddIsECommerceTestMode(bool value)
      {
         return Add(ArgumentNames.IsECommerceTestMode, value);
      }

      /// <summary>
      /// Adds the client logon name string for web service logging.
      /// </summary>
      /// <param name="logonName">The user logon name.</param>
      public QueryStringBuilder AddLogonName(string logonName)
      {
         return Add(ArgumentNames.LogonName, logonName);
      }

      /// <summary>
      /// Adds the layered flag, which tells the server to ignore user-defined tree layering, etc.
      /// </summary>
      /// <param name="layeredFlag">If true, the methods are supporing user-defined tool libraries, etc.</param>
      public QueryStringBuilder AddLayeredFlag(bool layeredFlag)
      {
         return Add(ArgumentNames.LayeredFlag, layeredFlag);
      }

      /// <summary>
      /// Adds the exception type for ExceptionGen passthroughs.
      /// </summary>
      public QueryStringBuilder AddExceptionType(Type exceptionType)
      {
         // Only the simple type name is sent, without the namespace. A null exceptionType throws.
         return AddStringIfNotEmpty(ArgumentNames.ExceptionType, exceptionType.Name);
      }

      /// <summary>
      /// Adds the publisher identifier or name.
      /// </summary>
      /// <param name="publisherIdOrName">The publisher identifier or name.</param>
      public QueryStringBuilder AddPublisherIdOrName(PublisherId publisherIdOrName)
      {
         return Add(ArgumentNames.PublisherIdOrName, publisherIdOrName);
      }


      /// <summary>
      /// Adds the upload to staging area flag.
      /// </summary>
      /// <param name="uploadToStagingArea">if set to true [upload to staging area].</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddUploadToStagingArea(bool uploadToStagingArea)
      {
         return Add(ArgumentNames.UploadToStagingArea, uploadToStagingArea);
      }

      /// <summary>
      /// Adds the use staging area flag.
      /// </summary>
      /// <param name="useStagingArea">if set to true [use staging area].</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddUseStagingArea(bool useStagingArea)
      {
         return Add(ArgumentNames.UseStagingArea, useStagingArea);
      }

      /// <summary>
      /// Adds the disable request log flag.
      /// </summary>
      /// <param name="disableRequestLog">if set to true [disable request log] (for diagnostic XML log).</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddDisableRequestLog(bool disableRequestLog)
      {
         if (!disableRequestLog) return this;
         // Only true is ever sent. False leaves the field out completely.
         return Add(ArgumentNames.DisableRequestLog, disableRequestLog);
      }

      /// <summary>
      /// Adds the abstract property data document identifier specific to a specified property group.
      /// </summary>
      /// <param name="abstractPropertyDataDocId">The abstract property data document identifier.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddAbstractPropertyDataDocId(long abstractPropertyDataDocId)
      {
         return Add(ArgumentNames.AbstractPropertyDataDocId, abstractPropertyDataDocId);
      }

      /// <summary>
      /// Adds the display name.
      /// </summary>
      /// <param name="displayName">The display name.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddDisplayName(string displayName)
      {
         return Add(ArgumentNames.DisplayName, displayName);
      }


      /// <summary>
      /// Adds the first name.
      /// </summary>
      /// <param name="firstName">The first name.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddFirstName(string firstName)
      {
         // Empty and null names are left out, unlike AddDisplayName, which always sends the value.
         return AddIfSet(ArgumentNames.FirstName, firstName);
      }

      /// <summary>
      /// Adds the last name.
      /// </summary>
      /// <param name="lastName">The last name.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddLastName(string lastName)
      {
         return AddIfSet(ArgumentNames.LastName, lastName);
      }

      /// <summary>
      /// Adds the email address.
      /// </summary>
      /// <param name="emailAddress">The email address.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddEmailAddress(string emailAddress)
      {
         return Add(ArgumentNames.EmailAddress, emailAddress);
      }

      /// <summary>
      /// Adds the email addresses csv.
      /// </summary>
      /// <param name="emailAddressesCsv">The email address.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddEmailAddressesCsv(string emailAddressesCsv)
      {
         return Add(ArgumentNames.EmailAddressesCsv, emailAddressesCsv);
      }

      /// <summary>
      /// Adds the name of the company.
      /// </summary>
      /// <param name="companyName">Name of the company.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddCompanyName(string companyName)
      {
         return AddIfSet(ArgumentNames.CompanyName, companyName);
      }

      /// <summary>
      /// Adds the current client build version.
      /// </summary>
      /// <param name="currentClientBuildVersion">The current client build version.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddCurrentClientBuildVersion(string currentClientBuildVersion)
      {
         return Add(ArgumentNames.CurrentClientBuildVersion, currentClientBuildVersion);
      }

      /// <summary>
      /// Adds the ranking weight.
      /// </summary>
      /// <param name="rankingWeight">The ranking weight.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddRankingWeightMrr(double rankingWeight)
      {
         return Add(ArgumentNames.RankingWeightMrr, rankingWeight);
      }

      /// <summary>
      /// Adds the brand identifier to swap away from.
      /// </summary>
      /// <param name="brand">The original brand to swap away from.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddFromBrand(Brand brand)
      {
         // Converted to the brand name first, so the value is escaped and quoted as a string.
         return Add(ArgumentNames.FromBrand, brand.ToString());
      }

      /// <summary>
      /// Adds the brand identifier to swap with.
      /// </summary>
      /// <param name="brand">The brand to swap with.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddToBrand(Brand brand)
      {
         return Add(ArgumentNames.ToBrand, brand.ToString());
      }

      /// <summary>
      /// Adds the brand list.
      /// </summary>
      /// <param name="brandList">The CSV brand list.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddBrandList(string brandList)
      {
         return AddStringIfNotEmpty(ArgumentNames.BrandList, brandList);
      }

      /// <summary>
      /// Adds the list price ranking weight to swap.
      /// </summary>
      /// <param name="rankingWeight">The ranking weight.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddRankingWeightListPrice(double rankingWeight)
      {
         // A double is never null, so this always adds the value, including zero.
         return AddIfSet(ArgumentNames.RankingWeightListPrice, rankingWeight);
      }

      /// <summary>
      /// Adds the operation ranking algorithm type.
      /// </summary>
      /// <param name="operRankAlgoId">The operation ranking algorithm identifier.</param>
      public QueryStringBuilder AddOperationRankingAlgorithmType(short? operRankAlgoId)
      {
         // A short? value is sent only when it has one.
         return AddIfSet(ArgumentNames.OperationRankingAlgorithmType, operRankAlgoId);
      }

      /// <summary>
      /// Adds the export job settings identifier.
      /// </summary>
      /// <param name="exportJobSettingsId">The export job document identifier.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddExportJobSettingsId(long exportJobSettingsId)
      {
         return Add(ArgumentNames.ExportJobSettingsId, exportJobSettingsId);
      }

      /// <summary>
      /// Adds the units to convert a base rule set to plus the documented units of the filter search string.
      /// </summary>
      /// <param name="units">The base rule set units.</param>
      public QueryStringBuilder AddBaseUnits(Units units)
      {
         return Add(ArgumentNames.BaseUnits, units);
      }

      /// <summary>
      /// Adds the units for searching with a filter string.
      /// </summary>
      /// <param name="units">The filter search string units.</param>
      public QueryStringBuilder AddFilterUnits(Units units)
      {
         return Add(ArgumentNames.FilterUnits, units);
      }

      /// <summary>
      /// Null and empty lists are left out.
      /// </summary>
      public QueryStringBuilder AddTypeOfThreadList(string typeOfThreadList)
      {
         return AddStringIfNotEmpty(ArgumentNames.TypeOfThreadList, typeOfThreadList);
      }

      /// <summary>
      /// Adds the contact identifier.
      /// </summary>
      /// <param name="contactId">The contact identifier.</param>
      public QueryStringBuilder AddContactId(long contactId)
      {
         return Add(ArgumentNames.ContactId, contactId);
      }

      #region Rule Engine
      /// <summary>
      /// Adds the name of the rule.
      /// </summary>
      /// <param name="ruleName">Name of the rule.</param>
      public QueryStringBuilder AddRuleName(string ruleName)
      {
         return AddStringIfNotEmpty(ArgumentNames.RuleName, ruleName);
      }

      /// <summary>
      /// Adds the name of the sequence.
      /// </summary>
      /// <param name="sequenceName">Name of the sequence.</param>
      public QueryStringBuilder AddSequenceName(string sequenceName)
      {
         return AddStringIfNotEmpty(ArgumentNames.SequenceName, sequenceName);
      }

      /// <summary>
      /// Adds the name of the operation.
      /// </summary>
      /// <param name="operationName">Name of the operation.</param>
      public QueryStringBuilder AddOperationName(string operationName)
      {
         return AddStringIfNotEmpty(ArgumentNames.OperationName, operationName);
      }

      /// <summary>
      /// Adds the name of the constraint.
      /// </summary>
      /// <param name="constraintName">Name of the constraint.</param>
      public QueryStringBuilder AddConstraintName(string constraintName)
      {
         return AddStringIfNotEmpty(ArgumentNames.ConstraintName, constraintName);
      }

      /// <summary>
      /// Adds the rule description.
      /// </summary>
      /// <param name="ruleDescription">Rule description.</param>
      public QueryStringBuilder AddRuleDescription(string ruleDescription)
      {
         return AddStringIfNotEmpty(ArgumentNames.RuleDescription, ruleDescription);
      }

      /// <summary>
      /// Adds the sequence description.
      /// </summary>
      /// <param name="sequenceDescription">Sequence description.</param>
      public QueryStringBuilder AddSequenceDescription(string sequenceDescription)
      {
         return AddStringIfNotEmpty(ArgumentNames.SeqDescription, sequenceDescription);
      }

      /// <summary>
      /// Adds the operation description.
      /// </summary>
      /// <param name="operationDescription">Operation description.</param>
      public QueryStringBuilder AddOperationDescription(string operationDescription)
      {
         return AddStringIfNotEmpty(ArgumentNames.OperationDescription, operationDescription);
      }

      /// <summary>
      /// Adds the constraint description.
      /// </summary>
      /// <param name="constraintDescription">Constraint description.</param>
      public QueryStringBuilder AddConstraintDescription(string constraintDescription)
      {
         return AddStringIfNotEmpty(ArgumentNames.ConstraintDescription, constraintDescription);
      }

      /// <summary>
      /// Adds the rule identifier.
      /// </summary>
      /// <param name="ruleId">The rule identifier.</param>
      public QueryStringBuilder AddRuleId(long ruleId)
      {
         return Add(ArgumentNames.RuleId, ruleId);
      }

      /// <summary>
      /// Adds the sequence identifier.
      /// </summary>
      /// <param name="sequenceId">The sequence identifier.</param>
      public QueryStringBuilder AddSequenceId(long sequenceId)
      {
         return Add(ArgumentNames.SequenceId, sequenceId);
      }

      /// <summary>
      /// Adds the operation identifier.
      /// </summary>
      /// <param name="operationId">The operation identifier.</param>
      public QueryStringBuilder AddOperationId(long operationId)
      {
         return Add(ArgumentNames.OperationId, operationId);
      }

      /// <summary>
      /// Adds the constraint identifier.
      /// </summary>
      /// <param name="constraintId">The constraint identifier.</param>
      public QueryStringBuilder AddConstraintId(long constraintId)
      {
         return Add(ArgumentNames.ConstraintId, constraintId);
      }

      /// <summary>
      /// Adds the feature identifier (ROOT, MCH, etc.).
      /// </summary>
      /// <param name="featureId">The feature identifier.</param>
      public QueryStringBuilder AddFeatureId(int featureId)
      {
         return Add(ArgumentNames.FeatureId, featureId);
      }

      /// <summary>
      /// Adds the parent feature identifier.
      /// </summary>
      /// <param name="parentFeatureId">The parent feature identifier.</param>
      public QueryStringBuilder AddParentFeatureId(long parentFeatureId)
      {
         return Add(ArgumentNames.ParentFeatureId, parentFeatureId);
      }

      /// <summary>
      /// Adds the feature group identifier.
      /// </summary>
      /// <param name="featureGroupId">The feature group identifier.</param>
      public QueryStringBuilder AddFeatureGroupId(long featureGroupId)
      {
         return Add(ArgumentNames.FeatureGroupId, featureGroupId);
      }

      /// <summary>
      /// Adds the do recursive search flag (for searching children recursively).
      /// </summary>
      /// <param name="doRecursive">if set to <c>true</c> [do recursive].</param>
      public QueryStringBuilder AddDoRecursiveSearch(bool doRecursive)
      {
         return Add(ArgumentNames.DoRecursiveSearch, doRecursive);
      }

      /// <summary>
      /// Adds the type of the feature (what class of object to return.)
      /// </summary>
      /// <param name="featType">Type of the feature.</param>
      public QueryStringBuilder AddFeatureType(FeatureType featType)
      {
         return Add(ArgumentNames.FeatureType, featType);
      }

      /// <summary>
      /// Adds the rule feature identifier (abstract feature for the rule.)
      /// </summary>
      /// <param name="ruleFeatureId">The rule feature identifier.</param>
      public QueryStringBuilder AddRuleFeatureId(long ruleFeatureId)
      {
         return Add(ArgumentNames.RuleFeatureId, ruleFeatureId);
      }

      /// <summary>
      /// Adds the owner rule identifier (only rules that are children of this rule.)
      /// </summary>
      /// <param name="ownerRuleId">The owner rule identifier.</param>
      public QueryStringBuilder AddOwnerRuleId(long ownerRuleId)
      {
         return Add(ArgumentNames.OwnerRuleId, ownerRuleId);
      }

      /// <summary>
      /// Adds the group identifier.
      /// </summary>
      /// <param name="groupId">The group identifier.</param>
      public QueryStringBuilder AddGroupId(long groupId)
      {
         return Add(ArgumentNames.GroupId, groupId);
      }

      /// <summary>
      /// Adds the name of the group.
      /// </summary>
      /// <param name="groupName">Name of the group.</param>
      public QueryStringBuilder AddGroupName(string groupName)
      {
         return AddStringIfNotEmpty(ArgumentNames.GroupName, groupName);
      }

      /// <summary>
      /// Adds the owner sequence identifier.
      /// </summary>
      /// <param name="ownerSeqId">The owner sequence identifier.</param>
      public QueryStringBuilder AddOwnerSequenceId(long ownerSeqId)
      {
         return Add(ArgumentNames.OwnerSeqId, ownerSeqId);
      }

      /// <summary>
      /// Adds the owner operation identifier.
      /// </summary>
      /// <param name="ownerOperId">The owner operation identifier.</param>
      public QueryStringBuilder AddOwnerOperationId(long ownerOperId)
      {
         return Add(ArgumentNames.OwnerOperId, ownerOperId);
      }

      /// <summary>
      /// Adds the type of the constraint.
      /// </summary>
      /// <param name="constraintType">Type of the constraint.</param>
      public QueryStringBuilder AddConstraintType(string constraintType)
      {
         return AddStringIfNotEmpty(ArgumentNames.ConstraintType, constraintType);
      }

      /// <summary>
      /// Adds the order.
      /// </summary>
      /// <param name="order">The order.</param>
      public QueryStringBuilder AddOrder(string order)
      {
         return AddStringIfNotEmpty(ArgumentNames.Order, order);
      }

      /// <summary>
      /// Adds the order numbers.
      /// </summary>
      /// <param name="orderNumbers">The order numbers.</param>
      public QueryStringBuilder AddOrderNumbers(string orderNumbers)
      {
         return AddStringIfNotEmpty(ArgumentNames.OrderNumbers, orderNumbers);
      }

      /// <summary>
      /// Adds the feature parameters.
      /// </summary>
      /// <param name="featureParameters">The feature parameters.</param>
      public QueryStringBuilder AddFeatureParameters(string featureParameters)
      {
         return AddStringIfNotEmpty(ArgumentNames.FeatureParameters, featureParameters);
      }

      /// <summary>
      /// Adds the feature values.
      /// </summary>
      /// <param name="featureValues">The feature values.</param>
      public QueryStringBuilder AddFeatureValues(string featureValues)
      {
         return AddStringIfNotEmpty(ArgumentNames.FeatureValues, featureValues);
      }

      /// <summary>
      /// Adds the NC machine parameter names.
      /// </summary>
      /// <param name="ncParmNames">The NC parm names.</param>
      public QueryStringBuilder AddNcMachParmNames(string ncParmNames)
      {
         return AddStringIfNotEmpty(ArgumentNames.NcMachParameterNamesCsv, ncParmNames);
      }

      /// <summary>
      /// Adds the NC machine parameter values in N:Y format.
      /// </summary>
      /// <param name="ncParmValues">The NC parm values; see also NcMachParameter.ToNcMachParametersServerString.</param>
      public QueryStringBuilder AddNcMachParmValues(string ncParmValues)
      {
         return AddStringIfNotEmpty(ArgumentNames.NcMachParameterValuesCsv, ncParmValues);
      }

      /// <summary>
      /// Adds the rule component identifier.
      /// </summary>
      /// <param name="ruleComponentId">The rule component identifier.</param>
      public QueryStringBuilder AddRuleComponentId(long ruleComponentId)
      {
         return Add(ArgumentNames.RuleComponentId, ruleComponentId);
      }

      /// <summary>
      /// Adds the type of the rule component.
      /// </summary>
      /// <param name="ruleComponentType">Type of the rule component.</param>
      public QueryStringBuilder AddRuleComponentType(string ruleComponentType)
      {
         return AddStringIfNotEmpty(ArgumentNames.RuleComponentType, ruleComponentType);
      }

      /// <summary>
      /// Adds the rule component identifiers.
      /// </summary>
      /// <param name="ruleComponentIds">The rule component identifiers.</param>
      public QueryStringBuilder AddRuleComponentIds(string ruleComponentIds)
      {
         return AddStringIfNotEmpty(ArgumentNames.RuleComponentIds, ruleComponentIds);
      }

      /// <summary>
      /// Adds the rule component types.
      /// </summary>
      /// <param name="ruleComponentTypes">The rule component types.</param>
      public QueryStringBuilder AddRuleComponentTypes(string ruleComponentTypes)
      {
         return AddStringIfNotEmpty(ArgumentNames.RuleComponentTypes, ruleComponentTypes);
      }

      /// <summary>
      /// Adds the feature parameter script.
      /// </summary>
      /// <param name="featureParameterScript">The feature parameter script.</param>
      public QueryStringBuilder AddFeatureParameterScript(string featureParameterScript)
      {
         return AddStringIfNotEmpty(ArgumentNames.FeatureParameterScript, featureParameterScript);
      }

      /// <summary>
      /// Adds the sequence group identifier.
      /// </summary>
      /// <param name="sequenceGroupId">The sequence group identifier.</param>
      public QueryStringBuilder AddSequenceGroupId(long sequenceGroupId)
      {
         return Add(ArgumentNames.SequenceGroupId, sequenceGroupId);
      }

      /// <summary>
      /// Adds the name of the sequence group.
      /// </summary>
      /// <param name="sequenceGroupName">Name of the sequence group.</param>
      public QueryStringBuilder AddSequenceGroupName(string sequenceGroupName)
      {
         return AddStringIfNotEmpty(ArgumentNames.SequenceGroupName, sequenceGroupName);
      }

      /// <summary>
      /// Adds the rule script.
      /// </summary>
      /// <param name="ruleScript">The rule script.</param>
      public QueryStringBuilder AddRuleScript(string ruleScript)
      {
         return AddStringIfNotEmpty(ArgumentNames.RuleScript, ruleScript);
      }

      /// <summary>
      /// Adds the opt feature identifier.
      /// </summary>
      /// <param name="optFeatureId">The opt feature identifier.</param>
      public QueryStringBuilder AddOptFeatureId(long optFeatureId)
      {
         return Add(ArgumentNames.OptFeatureId, optFeatureId);
      }

      /// <summary>
      /// Adds the opt additional property ids.
      /// </summary>
      /// <param name="optAdditionalPropIds">The opt additional property ids.</param>
      public QueryStringBuilder AddOptAdditionalPropIds(string optAdditionalPropIds)
      {
         return AddStringIfNotEmpty(ArgumentNames.OptAdditionalPropIds, optAdditionalPropIds);
      }

      /// <summary>
      /// Adds the opt previous parameters.
      /// </summary>
      /// <param name="optPrevFeatureParameters">The opt previous parameters.</param>
      public QueryStringBuilder AddOptPrevFeatureParameters(string optPrevFeatureParameters)
      {
         return AddStringIfNotEmpty(ArgumentNames.OptPrevFeatureParameters, optPrevFeatureParameters);
      }

      /// <summary>
      /// Adds the opt previous values.
      /// </summary>
      /// <param name="optPrevFeatureValues">The opt previous values.</param>
      public QueryStringBuilder AddOptPrevFeatureValues(string optPrevFeatureValues)
      {
         return AddStringIfNotEmpty(ArgumentNames.OptPrevFeatureValues, optPrevFeatureValues);
      }

      /// <summary>
      /// Adds the opt original parameters.
      /// </summary>
      /// <param name="optOrigFeatureParameters">The opt original parameters.</param>
      public QueryStringBuilder AddOptOrigFeatureParameters(string optOrigFeatureParameters)
      {
         return AddStringIfNotEmpty(ArgumentNames.OptOrigFeatureParameters, optOrigFeatureParameters);
      }

      /// <summary>
      /// Adds the opt original values.
      /// </summary>
      /// <param name="optOrigFeatureValues">The opt original values.</param>
      public QueryStringBuilder AddOptOrigFeatureValues(string optOrigFeatureValues)
      {
         return AddStringIfNotEmpty(ArgumentNames.OptOrigFeatureValues, optOrigFeatureValues);
      }

      /// <summary>
      /// Adds the source rule component identifier (for sequences.)
      /// </summary>
      /// <param name="srcRuleComponentId">The source rule component identifier.</param>
      public QueryStringBuilder AddSrcRuleComponentId(long srcRuleComponentId)
      {
         return Add(ArgumentNames.SrcRuleComponentId, srcRuleComponentId);
      }

      /// <summary>
      /// Adds the target rule component identifier (for sequences.)
      /// </summary>
      /// <param name="tgtRuleComponentId">The target rule component identifier.</param>
      public QueryStringBuilder AddTgtRuleComponentId(long tgtRuleComponentId)
      {
         return Add(ArgumentNames.TgtRuleComponentId, tgtRuleComponentId);
      }

      /// <summary>
      /// Adds the feature identifier for target.
      /// </summary>
      /// <param name="featureIdForTarget">The feature identifier for target.</param>
      public QueryStringBuilder AddFeatureIdForTarget(long featureIdForTarget)
      {
         return Add(ArgumentNames.FeatureIdForTarget, featureIdForTarget);
      }

      /// <summary>
      /// Adds the insert before target flag.
      /// </summary>
      /// <param name="insertBeforeTarget">if set to <c>true</c> [insert before target].</param>
      public QueryStringBuilder AddInsertBeforeTarget(bool insertBeforeTarget)
      {
         return Add(ArgumentNames.InsertBeforeTarget, insertBeforeTarget);
      }

      /// <summary>
      /// Adds how many to select.
      /// </summary>
      /// <param name="howManyToSelectOrZero">The how many to select or zero for all.</param>
      public QueryStringBuilder AddHowManyToSelect(int howManyToSelectOrZero)
      {
         return Add(ArgumentNames.HowManyToSelectOrZero, howManyToSelectOrZero);
      }
      /// <summary>
      /// Adds the ranking input parameter as CSV.
      /// </summary>
      /// <param name="rankingInputParameters">The ranking input parameters.</param>
      public QueryStringBuilder AddRankingInputParameter(string rankingInputParameters)
      {
         return AddStringIfNotEmpty(ArgumentNames.RankingInputParameters, rankingInputParameters);
      }

      /// <summary>
      /// Adds the ranking input value as CSV.
      /// </summary>
      /// <param name="rankingInputValues">The ranking input values.</param>
      public QueryStringBuilder AddRankingInputValue(string rankingInputValues)
      {
         return AddStringIfNotEmpty(ArgumentNames.RankingInputValues, rankingInputValues);
      }

      /// <summary>
      /// Adds the rule engine evaluation mode.
      /// </summary>
      /// <param name="evaluationMode">The evaluation mode.</param>
      public QueryStringBuilder AddEvaluationMode(RuleEngineEvaluationMode evaluationMode)
      {
         // Normal is the default and is never sent. Only the other modes reach the service.
         if (evaluationMode == RuleEngineEvaluationMode.Normal) return this;
         return Add(ArgumentNames.EvaluationMode, evaluationMode);
      }
      #endregion // Rule Engine

      /// <summary>
      /// Adds the cutter object id.
      /// </summary>
      /// <param name="cutterObjectId">The cutter object id.</param>
      public QueryStringBuilder AddCutterObjectId(long cutterObjectId)
      {
         return Add(ArgumentNames.CutterObjectId, cutterObjectId);
      }

      /// <summary>
      /// Adds the ms object id.
      /// </summary>
      /// <param name="msObjectId">The ms object id.</param>
      public QueryStringBuilder AddMsObjectId(long msObjectId)
      {
         return Add(ArgumentNames.MsObjectId, msObjectId);
      }

      /// <summary>
      /// Adds the csv the list of object IDs for inserts.
      /// </summary>
      /// <param name="insertObjectIdCsv">The csv the list of object IDs for inserts.</param>
      public QueryStringBuilder AddInsertObjectIdCsv(string insertObjectIdCsv)
      {
         return AddStringIfNotEmpty(ArgumentNames.InsertObjectIdCsv, insertObjectIdCsv);
      }

      /// <summary>
      /// Adds the wps object id csv.
      /// </summary>
      /// <param name="wpsObjectIdCsv">The wps object id csv.</param>
      public QueryStringBuilder AddWpsObjectIdCsv(string wpsObjectIdCsv)
      {
         return AddStringIfNotEmpty(ArgumentNames.WpsObjectIdCsv, wpsObjectIdCsv);
      }

      /// <summary>
      /// Adds the nc mach parm names csv.
      /// </summary>
      /// <param name="ncMachParmNamesCsv">The nc mach parm names csv.</param>
      public QueryStringBuilder AddNcMachParmNamesCsv(string ncMachParmNamesCsv)
      {
         return AddStringIfNotEmpty(ArgumentNames.NcMachParmNamesCsv, ncMachParmNamesCsv);
      }

      /// <summary>
      /// Adds the nc mach parm values csv.
      /// </summary>
      /// <param name="ncMachParmValuesCsv">The nc mach parm values csv.</param>
      public QueryStringBuilder AddNcMachParmValuesCsv(string ncMachParmValuesCsv)
      {
         return AddStringIfNotEmpty(ArgumentNames.NcMachParmValuesCsv, ncMachParmValuesCsv);
      }

      /// <summary>
      /// Adds the adjust for nc machine flag.
      /// </summary>
      /// <param name="adjustForNcMachine">if set to <c>true</c> [adjust for nc machine].</param>
      public QueryStringBuilder AddAdjustForNcMachine(bool adjustForNcMachine)
      {
         return Add(ArgumentNames.AdjustForNcMachine, adjustForNcMachine);
      }

      /// <summary>
      /// Adds the file path or document id, for a file system path, or a doc id (prefixed with "0X").
      /// </summary>
      /// <param name="filePathOrDocId">The file path or document id.</param>
      public QueryStringBuilder AddFilePathOrDocId(string filePathOrDocId)
      {
         return Add(ArgumentNames.FilePathOrDocId, filePathOrDocId);
      }

      /// <summary>
      /// Adds the opt tool item identifier.
      /// </summary>
      /// <param name="toolItemId">The tool object identifier.</param>
      public QueryStringBuilder AddOptToolItemId(long toolItemId)
      {
         return Add(ArgumentNames.OptToolItemId, toolItemId);
      }

      /// <summary>
      /// Adds the max nb of rows for ranking information.
      /// </summary>
      /// <param name="maxNbOfRowsForRankingInfo">The max nb of rows for ranking information.</param>
      public QueryStringBuilder AddMaxNbOfRowsForRankingInfo(int maxNbOfRowsForRankingInfo)
      {
         return Add(ArgumentNames.MaxNbOfRowsForRankingInfo, maxNbOfRowsForRankingInfo);
      }

      /// <summary>
      /// Adds the type of the rule.
      /// </summary>
      /// <param name="ruleType">Type of the rule.</param>
      public QueryStringBuilder AddRuleType(RuleType ruleType)
      {
         return Add(ArgumentNames.RuleType, ruleType);
      }

      /// <summary>
      /// Adds the type of the rule selection.
      /// </summary>
      /// <param name="ruleTypeSelectionMode">Type of the rule selection.</param>
      public QueryStringBuilder AddRuleTypeSelectionMode(RuleTypeSelectionMode ruleTypeSelectionMode)
      {
         return Add(ArgumentNames.RuleTypeSelectionMode, ruleTypeSelectionMode);
      }

      /// <summary>
      /// Adds the graphical image icon id documented in "Rule Engine Icons".  These are zero-to-one icon base images for a rule sequence.
      /// The value zero -- the value supplied if this function is _not_ called -- means no icon.  A valid rule engine image id is
      /// guaranteed to be greater than zero.
      /// </summary>
      /// <param name="sequenceImageId">the Rule Engine Icon number, greater than zero for an icon, zero or no-call for no icon.</param>
      public QueryStringBuilder AddSequenceImageId(int sequenceImageId)
      {
         // Zero is sent as-is when this method is called. Not calling it leaves the field out.
         return Add(ArgumentNames.SequenceImageId, sequenceImageId);
      }

      /// <summary>
      /// Adds the type of the rule data localization -- this is basically a value will tells the web service how to
      /// localize/transform the rule graph data depending about who's going to use it.
      /// </summary>
      /// <param name="ruleDataLocalizationType">Type of the rule data localization.</param>

      public QueryStringBuilder AddRuleDataLocalizationType(RuleDataLocalizationType ruleDataLocalizationType)
      {
         // None is never sent.
         if (ruleDataLocalizationType == RuleDataLocalizationType.None) return this;
         // The field name is RuleDataLocalizationTypeStr, while the value is the enum member name.
         return Add(ArgumentNames.RuleDataLocalizationTypeStr, ruleDataLocalizationType);
      }

      /// <summary>
      /// Adds the tool advisor provider identifier option.
      /// </summary>
      /// <param name="toolAdvisorProviderIdCsvOpt">The tool advisor provider identifier csv option -- clears the search if null or empty string.</param>
      public QueryStringBuilder AddToolAdvisorProviderIdOpt(string toolAdvisorProviderIdCsvOpt)
      {
         // Null and empty are left out. This does the same as AddStringIfNotEmpty for this field.
         if (!String.IsNullOrEmpty(toolAdvisorProviderIdCsvOpt))
            return Add(ArgumentNames.ToolAdvisorProviderIdOpt, toolAdvisorProviderIdCsvOpt);
         return this;
      }

      #region JOB TRACKER OPERATIONS

      /// <summary>
      /// See ArgNames.Order (unique for REST)
      /// Adds the job identifier.
      /// </summary>
      /// <param name="jobId">The job identifier.</param>
      public QueryStringBuilder AddJobId(long jobId)
      {
         return Add(ArgumentNames.JobId, jobId);
      }

      /// <summary>
      /// Adds the task identifier.
      /// </summary>
      /// <param name="taskId">The task identifier.</param>
      public QueryStringBuilder AddTaskId(long taskId)
      {
         return Add(ArgumentNames.TaskId, taskId);
      }

      /// <summary>
      /// Adds the cancel flag.
      /// </summary>
      /// <param name="cancel">if set to <c>true</c> [cancel].</param>
      public QueryStringBuilder AddCancel(bool cancel)
      {
         return Add(ArgumentNames.Cancel, cancel);
      }

      /// <summary>
      /// Adds the dismiss flag.
      /// </summary>
      /// <param name="dismiss">if set to <c>true</c> [dismiss].</param>
      public QueryStringBuilder AddDismiss(bool dismiss)
      {
         return Add(ArgumentNames.Dismiss, dismiss);
      }

      /// <summary>
      /// Adds the task identifier option.
      /// </summary>
      /// <param name="taskId">The task identifier.</param>
      public QueryStringBuilder AddTaskIdOpt(long taskId)
      {
         // TaskIdOpt is a separate field from TaskId. Both can appear in one query.
         return Add(ArgumentNames.TaskIdOpt, taskId);
      }

      #endregion

      public QueryStringBuilder AddPaperSize(string paperSize)
      {
         // Null and empty paper sizes are left out.
         return AddIfSet(ArgumentNames.PaperSize, paperSize);
      }

      public QueryStringBuilder AddToolAssemblyId(long toolAssemblyId)
      {
         return Add(ArgumentNames.ToolAssemblyId, toolAssemblyId);
      }

      public QueryStringBuilder AddToolLibraryTypesForConnectables(IList<ToolLibraryType> toolLibraryTypesForConnectables)
      {
         // Left out when the list has no items. Otherwise ToCsv decides how each enum item is
         // written.
         return AddCsv(toolLibraryTypesForConnectables, ArgumentNames.ToolLibraryTypesForConnectables);
      }

      public QueryStringBuilder AddUserInventoryIdsForConnectables(IList<int> userInventoryIdsForConnectables)
      {
         return AddCsv(userInventoryIdsForConnectables, ArgumentNames.UserInventoryIdsForConnectables);
      }

      public QueryStringBuilder AddToolItemConnectionMode(ToolItemConnectionMode toolItemConnectionMode)
      {
         return Add(ArgumentNames.ToolItemConnectionMode, toolItemConnectionMode);
      }

      public QueryStringBuilder AddDeleteCustomToolObjectIdCsv(string deleteCustomToolObjectIdCsv)
      {
         // Plain Add, so a null csv throws.
         return Add(ArgumentNames.DeleteCustomToolObjectIdCsv, deleteCustomToolObjectIdCsv);
      }

      public QueryStringBuilder AddTitle(string title)
      {
         return AddStringIfNotEmpty(ArgumentNames.Title, title);
      }

      public QueryStringBuilder AddNumber(string number)
      {
         return AddStringIfNotEmpty(ArgumentNames.Number, number);
      }

      public QueryStringBuilder AddMaterialGroup(string materialGroup)
      {
         // Null is replaced with an empty string, so the field is always sent, possibly as an
         // empty quoted value, and never throws.
         return Add(ArgumentNames.MaterialGroup, materialGroup ?? String.Empty);
      }

      public QueryStringBuilder AddMaterialDescription(string materialDescription)
      {
         // Same as AddMaterialGroup: the field is always sent, even when the description is null.
         return Add(ArgumentNames.MaterialDescription, materialDescription ?? String.Empty);
      }

      public QueryStringBuilder AddDescription(string description)
      {
         return AddIfSet(ArgumentNames.Description, description);
      }

      public QueryStringBuilder AddProductDescription(string productDescription)
      {
         return AddIfSet(ArgumentNames.ProductDescription, productDescription);
      }

      public QueryStringBuilder AddOnMachineSide(bool onMachineSide)
      {
         return Add(ArgumentNames.OnMachineSide, onMachineSide);
      }

      public QueryStringBuilder AddRemoveMachineSide(bool removeMachineSide)
      {
         return Add(ArgumentNames.RemoveMachineSide, removeMachineSide);
      }

      public QueryStringBuilder AddQuantity(int quantity)
      {
         return Add(ArgumentNames.Quantity, quantity);
      }

      public QueryStringBuilder AddPartNo(string partNo)
      {
         return AddIfSet(ArgumentNames.PartNo, partNo);
      }

      public QueryStringBuilder AddCreatedByOnly(bool createdByOnly)
      {
         return Add(ArgumentNames.CreatedByOnly, createdByOnly);
      }

      public QueryStringBuilder AddOwnedByOnly(bool ownedByOnly)
      {
         return Add(ArgumentNames.OwnedByOnly, ownedByOnly);
      }

      /// <summary>
      /// Adds the document identifier.
      /// </summary>
      /// <param name="documentId">The document identifier.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddVirtualPathNameOrId(int documentId)
      {
         // An int document id is written unquoted. The string overload is quoted. The service
         // receives both under the same field name.
         return Add(ArgumentNames.VirtualPathNameOrId, documentId);
      }


      /// <summary>
      /// Adds the virtual path or name.
      /// </summary>
      /// <param name="virtualPathOrId">The virtual path or id.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddVirtualPathNameOrId(string virtualPathOrId)
      {
         return Add(ArgumentNames.VirtualPathNameOrId, virtualPathOrId);
      }

      /// <summary>
      /// Adds the image identifier.
      /// </summary>
      /// <param name="imageId">The image identifier.</param>
      /// <returns>The query string builder.</returns>
      public QueryStringBuilder AddImageId(int imageId)
      {
         return Add(ArgumentNames.ImageId, imageId);
      }

      public QueryStringBuilder AddJobReportFileFormat(ReportDownloadFileFormat format)
      {
         // The enum is converted to its name here, then sent through the generic Format field.
         return AddFormat(format.ToString());
      }

      public QueryStringBuilder AddFormat(string format)
      {
         return Add(ArgumentNames.Format, format);
      }

      public QueryStringBuilder AddJobReportToolItemTable(bool toolItemTable)
      {
         return Add(ArgumentNames.ToolItemTable, toolItemTable);
      }

      public QueryStringBuilder AddJobReportPerformanceTable(bool performanceTable)
      {
         return Add(ArgumentNames.PerformanceTable, performanceTable);
      }

      public QueryStringBuilder AddSendToUserId(long sendToUserId)
      {
         return Add(ArgumentNames.SendToUserId, sendToUserId);
      }

      public QueryStringBuilder AddIncludeJobThread(bool includeJobThread)
      {
         return Add(ArgumentNames.IncludeJobThread, includeJobThread);
      }

      public QueryStringBuilder AddCopyFromJobFeatureId(long copyFromJobFeatureId)
      {
         return Add(ArgumentNames.CopyFromJobFeatureId, copyFromJobFeatureId);
      }

      public QueryStringBuilder AddCopyFromJobFeatureIds(IEnumerable<long> featureIds)
      {
         // Left out when AnyOpt reports no items.
         if (!featureIds.AnyOpt()) return this;
         return Add(ArgumentNames.CopyFromJobFeatureIds, featureIds);
      }

      public QueryStringBuilder AddJobFeatureIds(IEnumerable<long> featureIds)
      {
         if (!featureIds.AnyOpt()) return this;
         return Add(ArgumentNames.JobFeatureIds, featureIds);
      }

      public QueryStringBuilder AddToolAssembliesIds(IEnumerable<long> toolAssembliesIds)
      {
         if (!toolAssembliesIds.AnyOpt()) return this;
         return Add(ArgumentNames.ToolAssembliesIds, toolAssembliesIds);
      }

      public QueryStringBuilder AddOrderItemIds(IEnumerable<long> orderItemIds)
      {
         if (!orderItemIds.AnyOpt()) return this;
         return Add(ArgumentNames.OrderItemIds, orderItemIds);
      }

      public QueryStringBuilder AddCopyToJobId(long copyToJobId)
      {
         return Add(ArgumentNames.CopyToJobId, copyToJobId);
      }

      public QueryStringBuilder AddSubject(string subject)
      {
         return AddIfSet(ArgumentNames.Subject, subject);
      }

      public QueryStringBuilder AddDefaultMessage(string message)
      {
         return AddIfSet(ArgumentNames.DefaultMessage, message);
      }

      public QueryStringBuilder AddUserMessage(string message)
      {
         return AddIfSet(ArgumentNames.UserMessage, message);
      }

      public QueryStringBuilder AddClientCultureName(LanguageId languageId)
      {
         // Invalid cannot be turned into a culture, so the invariant culture is used instead. For
         // any other id, a CultureInfo is built from the enum's Description, and an unknown
         // culture name makes this throw.
         var cultureName = languageId == LanguageId.Invalid
            ? CultureInfo.InvariantCulture
            : (new CultureInfo(MiviNor.Enumerations.Oav.EnumDescription.Description(languageId)));
         // CultureInfo.ToString() gives the culture name, which is then sent as a quoted string.
         return AddClientCultureName(cultureName.ToString());
      }

      public QueryStringBuilder AddClientCultureName(string cultureName)
      {
         return Add(ArgumentNames.CultureName, cultureName);
      }

      public QueryStringBuilder AddClientTimeZoneInfo()
      {
         // Uses the local time zone of the machine the builder runs on, in its serialized form.
         return AddClientTimeZoneInfo(TimeZoneInfo.Local.ToSerializedString());
      }

      public QueryStringBuilder AddClientTimeZoneInfo(string clientTimeZone)
      {
         return Add(ArgumentNames.ClientTimeZone, clientTimeZone);
      }

      public QueryStringBuilder AddIsTemp(bool isTemp)
      {
         return Add(ArgumentNames.IsTemp, isTemp);
      }

      public QueryStringBuilder AddReturnJobIdOnly(bool returnJobIdOnly)
      {
         return Add(ArgumentNames.ReturnJobIdOnly, returnJobIdOnly);
      }

      /// <summary>
      /// Adds the tool assembly ids in order.
      /// </summary>
      /// <param name="toolAssemblyIds">The tool assembly ids in the desired insert/ranking order.</param>
      public QueryStringBuilder AddToolAssemblyIdsInOrder(IEnumerable<long> toolAssemblyIds)
      {
         // A null or empty list is left out. The remaining order is kept as given, since the ids
         // are joined in enumeration order.
         if ((toolAssemblyIds == null) || !toolAssemblyIds.Any()) return this;
         return Add(ArgumentNames.ToolAssemblyIdsInOrder, toolAssemblyIds);
      }

      public QueryStringBuilder AddNcPropGroupInstIdOpt(long ncPropGroupInstIdOpt)
      {
         return Add(ArgumentNames.NcPropGroupInstIdOpt, ncPropGroupInstIdOpt);
      }

      public QueryStringBuilder AddNcPropGroupInstId(long ncPropGroupInstId)
      {
         return Add(ArgumentNames.NcPropGroupInstId, ncPropGroupInstId);
      }

      public QueryStringBuilder AddMachineEfficiency(decimal? machineEfficiency)
      {
         // Goes through plain Add, not AddIfSet, so a null efficiency is not filtered out here.
         return Add(ArgumentNames.MachineEfficiency, machineEfficiency);
      }

      public QueryStringBuilder AddNcPropGroupIdOpt(int ncPropGroupIdOpt)
      {
         return Add(ArgumentNames.NcPropGroupIdOpt, ncPropGroupIdOpt);
      }

      public QueryStringBuilder AddUserNcMachineId(long userNcMachineId)
      {
         return Add(ArgumentNames.UserNcMachineId, userNcMachineId);
      }

      public QueryStringBuilder AddUserNcMachineIdToClone(long userNcMachineIdToClone)
      {
         return Add(ArgumentNames.UserNcMachineIdToClone, userNcMachineIdToClone);
      }

      public QueryStringBuilder AddUserNcMachineIdToReceiveTheClone(long userIdToReceiveTheClone)
      {
         // Sent under UserIdToReceiveTheClone, not under a machine-id field name.
         return Add(ArgumentNames.UserIdToReceiveTheClone, userIdToReceiveTheClone);
      }

      public QueryStringBuilder AddUserNcMachineIdToSend(long userNcMachineIdToSend)
      {
         return Add(ArgumentNames.UserNcMachineIdToSend, userNcMachineIdToSend);
      }

      public QueryStringBuilder AddOrderId(long orderId)
      {
         return Add(ArgumentNames.OrderId, orderId);
      }

      public QueryStringBuilder AddOrderItemId(long orderItemId)
      {
         return Add(ArgumentNames.OrderItemId, orderItemId);
      }

      public QueryStringBuilder AddOriginType(ItemOriginType originType)
      {
         return Add(ArgumentNames.OriginType, originType);
      }

      public QueryStringBuilder AddPurchaseOrderNo(string purchaseOrderNo)
      {
         return AddStringIfNotEmpty(ArgumentNames.PurchaseOrderNo, purchaseOrderNo);
      }

      public QueryStringBuilder AddEndCustPurchaseOrderNo(string endCustPurchaseOrderNo)
      {
         return AddIfSet(ArgumentNames.EndCustPurchaseOrderNo, endCustPurchaseOrderNo);
      }

      public QueryStringBuilder AddCarrierAccount(string carrierAccount)
      {
         return AddIfSet(ArgumentNames.CarrierAccount, carrierAccount);
      }

      public QueryStringBuilder AddVoucherCode(string voucherCode)
      {
         return AddIfSet(ArgumentNames.VoucherCode, voucherCode);
      }

      public QueryStringBuilder AddConfirmationEmail(string confirmationEmail)
      {
         return AddIfSet(ArgumentNames.ConfirmationEmail, confirmationEmail);
      }

      public QueryStringBuilder AddCustomerContact(string customerContact)
      {
         return AddIfSet(ArgumentNames.CustomerContact, customerContact);
      }

      public QueryStringBuilder AddRequestedDeliveryDateUtc(DateTime? requestedDeliveryDateUtc)
      {
         // The date is first turned into a string using the "s" sortable pattern
         // (yyyy-MM-ddTHH:mm:ss). AddIfSet then leaves out the field if that string is null or
         // empty.
         return AddIfSet(ArgumentNames.RequestedDeliveryDateUtc, CommonUtil.DateTimeAsString(requestedDeliveryDateUtc, "s"));
      }

      public QueryStringBuilder AddAccountId(string accountId)
      {
         return AddStringIfNotEmpty(ArgumentNames.AccountId, accountId);
      }

      public QueryStringBuilder AddMaterialNumber(string materialNumber)
      {
         return AddIfSet(ArgumentNames.MaterialNumber, materialNumber);
      }

      public QueryStringBuilder AddToEmailAddresses(IList<string> toEmailAddresses)
      {
         // Joined with ToCsv into one value. Single quotes inside an address are doubled by
         // UriValue.
         return AddCsv(toEmailAddresses, ArgumentNames.ToEmailAddresses);
      }

      public QueryStringBuilder AddFromStreetAddress(string fromStreetAddress)
      {
         return AddIfSet(ArgumentNames.FromStreetAddress, fromStreetAddress);
      }

      public QueryStringBuilder AddFromCity(string fromCity)
      {
         return AddIfSet(ArgumentNames.FromCity, fromCity);
      }

      public QueryStringBuilder AddFromStateOrRegion(string fromStateOrRegion)
      {
         return AddIfSet(ArgumentNames.FromStateOrRegion, fromStateOrRegion);
      }

      public QueryStringBuilder AddFromZipOrPostal(string fromZipOrPostal)
      {
         return AddIfSet(ArgumentNames.FromZipOrPostal, fromZipOrPostal);
      }

      public QueryStringBuilder AddFromCountry(string fromCountry)
      {
         return AddIfSet(ArgumentNames.FromCountry, fromCountry);
      }

      public QueryStringBuilder AddFromFirstName(string fromFirstName)
      {
         return AddIfSet(ArgumentNames.FromFirstName, fromFirstName);
      }

      public QueryStringBuilder AddFromFaxNumber(string fromFaxNumber)
      {
         return AddIfSet(ArgumentNames.FromFaxNumber, fromFaxNumber);
      }

      public QueryStringBuilder AddFromLastName(string fromLastName)
      {
         return AddIfSet(ArgumentNames.FromLastName, fromLastName);
      }

      public QueryStringBuilder AddFromCompanyName(string fromCompanyName)
      {
         return AddIfSet(ArgumentNames.FromCompanyName, fromCompanyName);
      }

      public QueryStringBuilder AddFromEmailAddress(string fromEmailAddress)
      {
         return AddIfSet(ArgumentNames.FromEmailAddress, fromEmailAddress);
      }

      public QueryStringBuilder AddFromPhoneNumber(string fromPhoneNumber)
      {
         return AddIfSet(ArgumentNames.FromPhoneNumber, fromPhoneNumber);
      }

      public QueryStringBuilder AddFromCustomerCode(string fromCustomerCode)
      {
         return AddIfSet(ArgumentNames.FromCustomerCode, fromCustomerCode);
      }

      public QueryStringBuilder AddOrderIds(IEnumerable<long> orderIds)
      {
         if (!orderIds.AnyOpt()) return this;
         return Add(ArgumentNames.OrderIds, orderIds);
      }

      public QueryStringBuilder AddJobIds(IEnumerable<long> jobIds)
      {
         if (!jobIds.AnyOpt()) return this;
         return Add(ArgumentNames.JobIds, jobIds);
      }

      public QueryStringBuilder AddDeleteSourceOrders(bool deleteSourceOrders)
      {
         return Add(ArgumentNames.DeleteSourceOrders, deleteSourceOrders);
      }

      public QueryStringBuilder AddSendOrderMode(SendOrderMode sendOrderMode)
      {
         return Add(ArgumentNames.SendOrderMode, sendOrderMode);
      }

      public QueryStringBuilder AddPurchasingAccountType(string accountType)
      {
         return AddIfSet(ArgumentNames.PurchasingAccountType, accountType);
      }

      public QueryStringBuilder AddPurchasingAccountId(int accountId)
      {
         // This is the same AccountId field as the string AddAccountId, but written as an unquoted
         // int.
         return Add(ArgumentNames.AccountId, accountId);
      }

      public QueryStringBuilder AddGradeFilter(string gradeFilter)
      {
         return AddStringIfNotEmpty(ArgumentNames.GradeFilter, gradeFilter);
      }

      public QueryStringBuilder AddMaterialStandard(string materialStandard)
      {
         return AddStringIfNotEmpty(ArgumentNames.MaterialStandard, materialStandard);
      }

      public QueryStringBuilder AddRootName(string rootName)
      {
         return AddStringIfNotEmpty(ArgumentNames.RootName, rootName);
      }

      public QueryStringBuilder AddMaterialName(string materialName)
      {
         return AddStringIfNotEmpty(ArgumentNames.MaterialName, materialName);
      }

      public QueryStringBuilder AddHardnessLowLimit(decimal hardnessLowLimit)
      {
         // Decimals are written with the invariant culture, so 60.5m is sent as "60.5".
         return Add(ArgumentNames.HardnessLowLimit, hardnessLowLimit);
      }

      public QueryStringBuilder AddHardnessHighLimit(decimal hardnessHighLimit)
      {
         return Add(ArgumentNames.HardnessHighLimit, hardnessHighLimit);
      }

      public QueryStringBuilder AddHoleDiameter(decimal holeDiameter)
      {
         return Add(ArgumentNames.HoleDiameter, holeDiameter);
      }

      public QueryStringBuilder AddDiameterTolerance(decimal diameterTolerance)
      {
         return Add(ArgumentNames.DiameterTolerance, diameterTolerance);
      }

      public QueryStringBuilder AddMaxHoleDepth(decimal maxHoleDepth)
      {
         return Add(ArgumentNames.MaxHoleDepth, maxHoleDepth);
      }

      public QueryStringBuilder AddShankStyle(string shankStyle)
      {
         return AddStringIfNotEmpty(ArgumentNames.ShankStyle, shankStyle);
      }

      public QueryStringBuilder AddHardnessScale(string hardnessScale)
      {
         return AddStringIfNotEmpty(ArgumentNames.HardnessScale, hardnessScale);
      }

      public QueryStringBuilder AddMaterialSpecNbr(string materialSpecNbr)
      {
         return AddStringIfNotEmpty(ArgumentNames.MaterialSpecNbr, materialSpecNbr);
      }

      public QueryStringBuilder AddMaterialId(int materialId)
      {
         return Add(ArgumentNames.MaterialId, materialId);
      }

      public QueryStringBuilder AddGroupIdFilter(string groupIdFilterOrNull)
      {
         return AddStringIfNotEmpty(ArgumentNames.GroupIdFilterOrNull, groupIdFilterOrNull);
      }

      public QueryStringBuilder AddCutterId(long cutterId)
      {
         return Add(ArgumentNames.CutterId, cutterId);
      }

      public QueryStringBuilder AddInsertId(long insertId)
      {
         return Add(ArgumentNames.InsertId, insertId);
      }

      public QueryStringBuilder AddMatGroup(string matGroup)
      {
         return AddStringIfNotEmpty(ArgumentNames.MatGroup, matGroup);
      }

      public QueryStringBuilder AddApplication(string application)
      {
         return AddStringIfNotEmpty(ArgumentNames.Application, application);
      }

      public QueryStringBuilder AddStartRadialCutDepth(decimal startRadialCutDepth)
      {
         return Add(ArgumentNames.StartRadialCutDepth, startRadialCutDepth);
      }

      public QueryStringBuilder AddRadialCutDepth(decimal radialCutDepth)
      {
         return Add(ArgumentNames.RadialCutDepth, radialCutDepth);
      }

      public QueryStringBuilder AddAxialCutDepth(decimal axialCutDepth)
      {
         return Add(ArgumentNames.AxialCutDepth, axialCutDepth);
      }

      public QueryStringBuilder AddRadialCutDepthIsPercent(bool radialCutDepthIsPercent)
      {
         return Add(ArgumentNames.RadialCutDepthIsPercent, radialCutDepthIsPercent);
      }

      public QueryStringBuilder AddAxialCutDepthIsPercent(bool axialCutDepthIsPercent)
      {
         return Add(ArgumentNames.AxialCutDepthIsPercent, axialCutDepthIsPercent);
      }

      public QueryStringBuilder AddNumberOfCuttingEdges(short numberOfCuttingEdges)
      {
         return Add(ArgumentNames.NumberOfCuttingEdges, numberOfCuttingEdges);
      }

      public QueryStringBuilder AddCuttingDiameter(decimal cuttingDiameter)
      {
         return Add(ArgumentNames.CuttingDiameter, cuttingDiameter);
      }

      public QueryStringBuilder AddCuttingSpeed(decimal cuttingSpeed)
      {
         return Add(ArgumentNames.CuttingSpeed, cuttingSpeed);
      }

      public QueryStringBuilder AddFeedPerTooth(decimal feedPerTooth)
      {
         return Add(ArgumentNames.FeedPerTooth, feedPerTooth);
      }

      public QueryStringBuilder AddCoolant(Coolant coolant)
      {
         return Add(ArgumentNames.Coolant, coolant);
      }

      public QueryStringBuilder AddFeedRate(decimal feedRate)
      {
         return Add(ArgumentNames.FeedRate, feedRate);
      }

      public QueryStringBuilder AddFeatureDiameter(decimal featureDiameter)
      {
         return Add(ArgumentNames.FeatureDiameter, featureDiameter);
      }

      public QueryStringBuilder AddWorkpieceDiameter(decimal workpieceDiameter)
      {
         return Add(ArgumentNames.WorkpieceDiameter, workpieceDiameter);
      }

      public QueryStringBuilder AddFeatureDepthOfHole(decimal? featureDepthOfHole)
      {
         // A null depth is left out completely.
         return AddIfSet(ArgumentNames.FeatureDepthOfHole, featureDepthOfHole);
      }

      public QueryStringBuilder AddCuttingCondition(CuttingCondition cuttingCondition)
      {
         return Add(ArgumentNames.CuttingCondition, cuttingCondition);
      }

      public QueryStringBuilder AddProductGroup(ProductGroup productGroup)
      {
         return Add(ArgumentNames.ProductGroup, productGroup);
      }

      public QueryStringBuilder AddProductSubGroup(ProductSubGroup productSubGroup)
      {
         return Add(ArgumentNames.ProductSubGroup, productSubGroup);
      }

      public QueryStringBuilder AddSolidEndMillOperationType(MillOperationType operationType)
      {
         return Add(ArgumentNames.SolidEndMillOperationType, operationType);
      }

      public QueryStringBuilder AddFeedSpeedApplication(FeedSpeedApplicationType application)
      {
         // Shares the Application field with AddApplication. One sends an enum name, the other
         // free text.
         return Add(ArgumentNames.Application, application);
      }

      public QueryStringBuilder AddConvertToQueryContextUnits(bool convertToQueryContextUnits)
      {
         return Add(ArgumentNames.ConvertToQueryContextUnits, convertToQueryContextUnits);
      }

      public QueryStringBuilder AddPowerKc(decimal? powerKc)
      {
         // Goes through plain Add, so null is not filtered out here.
         return Add(ArgumentNames.PowerKc, powerKc);
      }

      public QueryStringBuilder AddTriangulationCoeff(double coeff)
      {
         // A double is written through the invariant culture.
         return Add(ArgumentNames.TriangulationCoeff, coeff);
      }

      public QueryStringBuilder AddZipped(bool zipped)
      {
         return Add(ArgumentNames.Zipped, zipped);
      }

      public QueryStringBuilder AddFileType(FileType fileType)
      {
         return Add(ArgumentNames.FileType, fileType);
      }

      public QueryStringBuilder AddForUserSave(bool forUserSave)
      {
         return Add(ArgumentNames.ForUserSave, forUserSave);
      }

      public QueryStringBuilder AddComplexity(ModelComplexity? complexity)
      {
         // Checks HasValue first, so a null nullable enum never reaches the throw in Add.
         if (!complexity.HasValue) return this;
         return Add(ArgumentNames.Complexity, complexity);
      }

      public QueryStringBuilder AddDrawingType(TwoDDrawingType? drawingType)
      {
         // Same guard as AddComplexity: a null drawing type is left out.
         if (!drawingType.HasValue) return this;
         return Add(ArgumentNames.DrawingType, drawingType);
      }

      public QueryStringBuilder AddSelectedItem(long selectedItem)
      {
         return Add(ArgumentNames.SelectedItem, selectedItem);
      }

      public QueryStringBuilder AddExtensionLength(decimal extension)
      {
         return Add(ArgumentNames.ExtensionLength, extension);
      }

      public QueryStringBuilder AddToolLibraryType(ToolLibraryType toolLibraryType)
      {
         return Add(ArgumentNames.ToolLibraryType, toolLibraryType);
      }

      public QueryStringBuilder AddGtmModelsRequested(bool requested)
      {
         return Add(ArgumentNames.GtmModelsRequested, requested);
      }

      public QueryStringBuilder AddLwmModelsRequested(bool requested)
      {
         return Add(ArgumentNames.LwmModelsRequested, requested);
      }

      public QueryStringBuilder AddFeatureName(string featureName)
      {
         return AddStringIfNotEmpty(ArgumentNames.FeatureName, featureName);
      }

      public QueryStringBuilder AddFeatureSequenceId(int featureSequenceId)
      {
         return Add(ArgumentNames.FeatureSequenceId, featureSequenceId);
      }

      /// <summary>
      /// Adds the sequence.
      /// </summary>
      /// <param name="sequence">The sequence.</param>
      public QueryStringBuilder AddSequence(int sequence)
      {
         return Add(ArgumentNames.Sequence, sequence);
      }

      public QueryStringBuilder AddExternalId(string externalId)
      {
         return AddStringIfNotEmpty(ArgumentNames.ExternalId, externalId);
      }

      public QueryStringBuilder AddDeleteToolAssemblies(bool deleteToolAssemblies)
      {
         return Add(ArgumentNames.DeleteToolAssemblies, deleteToolAssemblies);
      }

      public QueryStringBuilder AddFeatureUnits(Units featureUnits)
      {
         return Add(ArgumentNames.FeatureUnits, featureUnits);
      }

      public QueryStringBuilder AddJobFeatureId(long jobFeatureId)
      {
         return Add(ArgumentNames.JobFeatureId, jobFeatureId);
      }

      public QueryStringBuilder AddToolAssemblyIds(IList<long> toolAssemblyIds)
      {
         // Left out when the list has no items. Uses the ToolAssemblyIds field, with CSV joining
         // through ToCsv.
         return AddCsv(toolAssemblyIds, ArgumentNames.ToolAssemblyIds);
      }

      public QueryStringBuilder AddJobFeatureIdsInOrder(IList<long> jobFeatureIdsInOrder)
      {
         return AddCsv(jobFeatureIdsInOrder, ArgumentNames.JobFeatureIdsInOrder);
      }

      public QueryStringBuilder AddOperationIds(IList<long> operationIds)
      {
         return AddCsv(operationIds, ArgumentNames.OperationIds);
      }

      /// <summary>
      /// Adds the feature provider identifier.
      /// </summary>
      /// <param name="featureProviderId">The unique identifier of the feature provider.  Not currently used.</param>
      public QueryStringBuilder AddFeatureProviderId(short featureProviderId)
      {
         return Add(ArgumentNames.FeatureProviderId, featureProviderId);
      }

      /// <summary>
      /// Adds the rule provider identifier.
      /// </summary>
      /// <param name="ruleProviderId">The unique identigfier.  Not currently used.</param>
      public QueryStringBuilder AddRuleProviderId(short ruleProviderId)
      {
         return Add(ArgumentNames.RuleProviderId, ruleProviderId);
      }

      /// <summary>
      /// Adds the ranking provider identifier.
      /// </summary>
      /// <param name="rankingProviderId">The unique identigfier.  Not currently used.</param>
      public QueryStringBuilder AddRankingProviderId(short rankingProviderId)
      {
         return Add(ArgumentNames.RankingProviderId, rankingProviderId);
      }

      /// <summary>
      /// Adds the inventory system identifiers to the query string.
      /// </summary>
      /// <param name="ids">The inventory system identifiers.</param>
      public QueryStringBuilder AddInventorySystemIds(IEnumerable<int> ids)
      {
         // No empty or null guard. A null list throws inside String.Join, and an empty list sends
         // an empty quoted value.
         return Add(ArgumentNames.InventorySystemIds, ids);
      }

      public QueryStringBuilder AddUserInventoryIds(IEnumerable<int> userInventoryIds)
      {
         // Like AddInventorySystemIds, there is no empty guard here.
         return Add(ArgumentNames.UserInventoryIds, userInventoryIds);
      }

      public QueryStringBuilder AddUserInventoryId(int userInventoryId)
      {
         return Add(ArgumentNames.UserInventoryId, userInventoryId);
      }

      public QueryStringBuilder AddDatabaseToken(string databaseToken)
      {
         return AddIfSet(ArgumentNames.DatabaseToken, databaseToken);
      }

      public QueryStringBuilder AddItemToken(string itemToken)
      {
         return AddIfSet(ArgumentNames.ItemToken, itemToken);
      }

      public QueryStringBuilder AddCatalogNumber(string catalogNumber)
      {
         return AddIfSet(ArgumentNames.CatalogNumber, catalogNumber);
      }

      public QueryStringBuilder AddGrade(string grade)
      {
         return AddIfSet(ArgumentNames.Grade, grade);
      }

      public QueryStringBuilder AddPartNumber(string partNumber)
      {
         return AddIfSet(ArgumentNames.PartNumber, partNumber);
      }

      public QueryStringBuilder AddInstallPath(string installPath)
      {
         return AddIfSet(ArgumentNames.InstallPath, installPath);
      }

      public QueryStringBuilder AddUserId(long id)
      {
         return Add(ArgumentNames.UserId, id);
      }

      public QueryStringBuilder AddMessageId(int id)
      {
         return Add(ArgumentNames.MessageId, id);
      }

      public QueryStringBuilder AddLastMessageId(int lastMessageId)
      {
         return Add(ArgumentNames.LastMessageId, lastMessageId);
      }

      public QueryStringBuilder AddCustomToolType(UserCustomToolType customToolType)
      {
         return Add(ArgumentNames.CustomToolType, customToolType);
      }

      public QueryStringBuilder AddCustomToolConfigurationMode(UserCustomToolConfigMode customToolConfigurationMode)
      {
         return Add(ArgumentNames.CustomToolConfigurationMode, customToolConfigurationMode);
      }

      public QueryStringBuilder AddCustomToolReferencedObjectId(long customToolReferencedObjectId)
      {
         return Add(ArgumentNames.CustomToolReferencedObjectId, customToolReferencedObjectId);
      }

      public QueryStringBuilder AddDocId(int docId)
      {
         return Add(ArgumentNames.DocId, docId);
      }

      public QueryStringBuilder AddIncludeInActiveCstSupport(bool includeInActiveCstSupport)
      {
         return Add(ArgumentNames.IncludeInActiveCstSupport, includeInActiveCstSupport);
      }

      public QueryStringBuilder AddStyleCode(string styleCode)
      {
         return AddStringIfNotEmpty(ArgumentNames.StyleCode, styleCode);
      }

      public QueryStringBuilder AddAlgorithmId(int algorithmId)
      {
         return Add(ArgumentNames.AlgorithmId, algorithmId);
      }

      public QueryStringBuilder AddFolderLocationType(FolderLocationType folderLocationType)
      {
         return Add(ArgumentNames.FolderLocationType, folderLocationType);
      }

      /// <summary>
      /// Does not support "/".  Regarding the spaces, they are encoded as %20 and transformed back by the Service.
      /// </summary>
      /// <param name="folderName">Name of the folder.</param>
      public QueryStringBuilder AddFolderName(string folderName)
      {
         // Spaces are escaped to %20 by UriValue.
         return AddStringIfNotEmpty(ArgumentNames.FolderName, folderName);
      }

      public QueryStringBuilder AddFolderId(int folderId)
      {
         return Add(ArgumentNames.FolderId, folderId);
      }

      public QueryStringBuilder AddToFolderId(int toFolderId)
      {
         return Add(ArgumentNames.ToFolderId, toFolderId);
      }

      public QueryStringBuilder AddParentFolderId(int parentFolderId)
      {
         return Add(ArgumentNames.ParentFolderId, parentFolderId);
      }

      public QueryStringBuilder AddIsCollapsed(bool isCollapsed)
      {
         return Add(ArgumentNames.IsCollapsed, isCollapsed);
      }

      public QueryStringBuilder AddFolderIds(IList<int> folderIds)
      {
         // Left out when the list has no items.
         return AddCsv(folderIds, ArgumentNames.FolderIds);
      }

      public QueryStringBuilder AddProductPricingId(int productPricingId)
      {
         return Add(ArgumentNames.ProductPricingId, productPricingId);
      }

      /// <summary>
      /// Uses the string between the single quotes.
      /// </summary>
      /// <param name="s">A string.</param>
      public static string UriValue(string s)
      {
         // Quotes are doubled before escaping, so a quote in the text cannot end the value early.
         // For example, "it's" becomes "'it%27%27s'" and "a b" becomes "'a%20b'". The outer quotes
         // are added after escaping and stay literal. A null s throws.
         return "'" + Uri.EscapeDataString(s.Replace("'", "''")) + "'";
      }

      private QueryStringBuilder Add<T>(string field, IEnumerable<T> values)
      {
         // The items are joined in enumeration order with ',' and quoted as one value, so the
         // service receives a single field and not repeated keys. The caller overloads pick this
         // method over Add<T>(string, T) because IEnumerable<T> is the more specific match.
         _queryString.AppendFormat("&{0}={1}", field, UriValue(String.Join(",", values)));
         return this;
      }

      private QueryStringBuilder AddCsv<T>(IList<T> values, string argumentName)
      {
         // AnyOpt decides whether the list has items. If it has none, nothing is written.
         if (!values.AnyOpt()) return this;
         // The joined text goes through the string path, so it is escaped and quoted, and an empty
         // result is left out.
         return AddStringIfNotEmpty(argumentName, values.ToCsv(","));
      }
}
}
