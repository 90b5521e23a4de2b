/*
 * Accumulates named parameters for web service calls into one query string, one "&name=value"
 * segment per call, and renders them through ToString. Every public AddXxx helper ends in one of
 * three paths. The generic Add quotes and escapes strings, Booleans and enums through UriValue and
 * formats numbers with the invariant culture. The private collection Add joins items with commas
 * before escaping. AddCsv builds the list text with ToCsv. AddIfSet and AddStringIfNotEmpty sit in
 * front of Add to skip null or empty input. The only state is the growing buffer and an optional
 * Context that is put in front of the parameters when ToString runs, so parameters appear in the
 * order they were added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.Pub;
using MiviNor.Enumerations.ReportMcud;
using MiviNor.Enumerations.Rul;
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;
using MiviNor.Common.Core;

namespace MiviNor.Common
{
    /// <summary>
    /// Used for passing parameters in the query string when invoking web service methods.
    /// </summary>
    public class QueryStringBuilder
    {
        /// <summary>
        /// Any context fields, if applicable, to prefix the query string.
        /// </summary>
        public IQueryContextFields Context { get; set; }

        /// <summary>
        /// Holds every parameter added so far, each stored as "&amp;name=value". ToString relies on
        /// that leading ampersand: it trims it when there is no Context and keeps it as the joint
        /// after the Context text otherwise. Nothing is ever removed, so adding the same name twice
        /// sends it twice.
        /// </summary>
        private readonly StringBuilder _queryString = new StringBuilder();

        /// <summary>
        /// The context is optional. It can also be set or replaced later through Context, because
        /// it is only read when ToString runs.
        /// </summary>
        public QueryStringBuilder(IQueryContextFields context = null)
        {
            Context = context;
        }

        /// <summary>
        /// Adds the name of T as the parameter name.  This prevents identity fuzz (i.e. no lexical match
        /// on the parameter name) when dynamically extracting parameter names by name in service methods.
		/// If T is a C# nullable _and_ an enum, you must explicitly check for null (e.g. use AddIfSet())
		/// or pre-set to a non-null value before calling this method (e.g. me = me ?? Enum.DefaultValue)
        /// </summary>
        public QueryStringBuilder Add<T>(T value)
        {
            // The parameter name is typeof(T).Name, the simple name of the compile-time type
            // without its namespace, so a value whose static type is named Foo is sent as Foo=...;
            // the runtime type of the value plays no part. The value then follows the same
            // formatting rules as the named overload.
            return Add(typeof(T).Name, value);
        }

        /// <summary>
        /// Adds a named parameter.  Strings, Booleans and enums are quoted and escaped, numeric values are
        /// formatted with the invariant culture and anything else is appended as it is.
        /// </summary>
        public QueryStringBuilder Add<T>(string field, T value)
        {
            // Everything below branches on the compile-time type T, not on value.GetType(), so a
            // string passed as object skips the quoting branch and lands in the pass-through
            // branch.
            var type = typeof(T);
            var nullableUnderlyingType = Nullable.GetUnderlyingType(type);
            // isNullableEnum is true only for Nullable<E> where ReflectionHelper.IsEnum accepts E.
            // Other nullable types such as bool? or decimal? leave it false and are handled by the
            // later branches.
            var isNullableEnum = (nullableUnderlyingType != null) && ReflectionHelper.IsEnum(nullableUnderlyingType);

            // A null nullable enum is rejected with ArgumentException rather than skipped. Callers
            // with optional enum values must therefore go through AddIfSet or a null check first,
            // as AddAssemblyItemGroupOpt and AddComplexity do.
            if ((isNullableEnum) && (value == null))
            {
                // A nullable enum holding null has no query string representation, so notify the caller
                // that they should pre-check...
                throw new ArgumentException("A nullable type with a null value was passed to QueryStringBuilder.Add().  Try AddIfSet() or a pre-check.");
            }

            string parameterValue;

            // Strings, Booleans and enums (plain, or nullable with a value) are sent quoted and
            // escaped. For example Add("f", true) appends &f='True', and an enum appends its
            // ToString name in quotes. A null string also enters this branch, where
            // value.ToString() throws NullReferenceException, so the optional string helpers go
            // through AddIfSet or AddStringIfNotEmpty first.
            if ((type == typeof(string)) || (type == typeof(Boolean)) || (ReflectionHelper.IsEnum(type)) || (isNullableEnum))
            {
                parameterValue = UriValue(value.ToString());
            }
            else if (CommonUtil.IsNumericType(type))
            {
                // The invariant culture always writes a dot as the decimal separator, whatever the
                // machine's culture, so 1.5 is never sent as 1,5. The formatted number is appended
                // later without quotes and without escaping.
                parameterValue = CommonUtil.NumericValueToString(type, value, System.Globalization.CultureInfo.InvariantCulture);

                // This means we have a null value and we don't want to forward it in the query string.
                if (string.IsNullOrEmpty(parameterValue))
                {
                    // An empty result from the numeric formatter drops the parameter entirely
                    // instead of sending name= with no value, and the builder is returned
                    // unchanged.
                    return this;
                }
            }
            else
            {
                // Trust the programmer...
                _queryString.AppendFormat("&{0}={1}", field, value);
                // The pass-through branch has by now written the value in its default string form,
                // unquoted and unescaped, and a null value becomes an empty value (name=).
                // Collections passed from outside this class also land here, because the private
                // collection overload of Add is not visible to them.
                return this;
            }

            // Reached by the quoted branch and by numbers that formatted to a non-empty string.
            // parameterValue is already in its final form, so it is not escaped again.
            _queryString.AppendFormat("&{0}={1}", field, parameterValue);

            return this;
        }

        /// <summary>
        /// If not null value passed, call Add as in normal case
        /// </summary>
        public QueryStringBuilder AddIfSet<T>(string field, T value)
        {
            // For reference types and nullable types, a null value is skipped silently and
            // anything else goes to Add. For a non-nullable value type such as double or bool, the
            // comparison with null is always false, so the value is always added.
            return (value == null) ? this : Add(field, value);
        }

        /// <summary>
        /// If string has Length > 0 -> Add
        /// </summary>
        public QueryStringBuilder AddStringIfNotEmpty(string field, string value)
        {
            // Null and "" are skipped, but a string of only spaces is not empty and is sent. The
            // AddIfSet call that follows never sees null, so here it behaves just like Add.
            return (string.IsNullOrEmpty(value)) ? this : AddIfSet(field, value);
        }

        public override string ToString()
        {
            if (Context == null)
            {
                // With no context the first segment's leading '&' is trimmed: parameters a and b
                // give a=...&b=... rather than &a=...&b=.... An empty builder returns an empty
                // string.
                return _queryString.ToString().TrimStart('&');
            }

            // With a context, its ToString text comes first and the first parameter keeps its '&',
            // so the context text must end where the parameter list begins. ToString does not
            // clear the buffer, so it can be called repeatedly, with more parameters added between
            // calls.
            return Context + _queryString.ToString();
        }

        /// <summary>
        /// Used to determine which private label (if any) to use when looking at the clients attempting to connect.
        /// </summary>
        public QueryStringBuilder AddClientAppPrivateLabel(ClientAppPrivateLabel privateLabel)
        {
            // A plain enum argument, so it always passes Add's null check and is sent as its
            // quoted name.
            return Add(ArgumentNames.ClientAppPrivateLabel, privateLabel);
        }

        /// <summary>
        /// Allows the server to recognize if a domain script is requesting e-mail(s) that need to be CCed.
        /// </summary>
        public QueryStringBuilder AddDocumentRequester(DocumentRequester requester)
        {
            return Add(ArgumentNames.DocumentRequester, requester);
        }

        /// <summary>
        /// Add to server for NC/Machine data.
        /// </summary>
        public QueryStringBuilder AddAssemblyItemGroupOpt(AssemblyItemGroup? assemblyItemGroup)
        {
            // The nullable enum goes through AddIfSet, so a null group is simply left out instead
            // of making Add throw.
            return AddIfSet(ArgumentNames.AssemblyItemGroupOpt, assemblyItemGroup);
        }

        /// <summary>
        /// False is the default because it is only supposed to be used by a specific custom client.
        /// </summary>
        public QueryStringBuilder AddLimitQueryStringToSeeThroughs(bool limitQueryStringToSeeThroughs)
        {
            // A bool is always sent, as 'True' or 'False', so false is sent too rather than
            // omitted.
            return Add(ArgumentNames.LimitQueryStringToSeeThroughs, limitQueryStringToSeeThroughs);
        }

        /// <summary>
        /// For consumption by working copy service methods.
        /// </summary>
        public QueryStringBuilder AddValue<T>(T value)
        {
            // Inside this generic method T is not known to be a collection, so the call binds to
            // the public Add<T>(string, T) even when a list is passed. A list therefore takes the
            // pass-through branch rather than the comma-joined form. AddEchoValue sends under the
            // same Value name.
            return Add(ArgumentNames.Value, value);
        }

        public QueryStringBuilder AddWhereClause(string whereClause)
        {
            // The clause is a string, so it is quoted, with embedded apostrophes doubled, and then
            // escaped. A null clause throws in Add.
            return Add(ArgumentNames.Where, whereClause);
        }

        /// <summary>
        /// Centralizing the way we format getProperties query string for property selections (contrast
        /// with specifications).
        /// </summary>
        public QueryStringBuilder AddSelect(IEnumerable<int> selection)
        {
            // From inside the class this call binds to the private Add<T>(string, IEnumerable<T>),
            // which C# prefers as the more specific match. The ids are sent as one quoted list:
            // ids 3 and 7 become the text 3,7 before UriValue quotes and escapes it. An empty
            // selection is still sent, as an empty quoted value.
            return Add(ArgumentNames.Select, selection);
        }

        public QueryStringBuilder AddSelect(IEnumerable<PropId> selection)
        {
            // Cast<int> hands the collection overload int values, so the list is joined from their
            // numeric values rather than from whatever PropId.ToString would give.
            return AddSelect(selection.Cast<int>());
        }

        public QueryStringBuilder AddSelect(IPropertySpecList selection)
        {
            // The spec list's own ToString decides the text, which is then quoted and escaped as a
            // string. A null list throws before Add is reached.
            return Add(ArgumentNames.Select, selection.ToString());
        }

        public QueryStringBuilder AddModuleId(long id)
        {
            // Ids are numbers, so they go through the numeric branch of Add and are sent unquoted;
            // the other long id helpers below follow the same path.
            return Add(ArgumentNames.ModuleId, id);
        }

        public QueryStringBuilder AddNodeId(long id)
        {
            return Add(ArgumentNames.NodeId, id);
        }

        public QueryStringBuilder AddToolItemId(long id)
        {
            return Add(ArgumentNames.ToolItemId, id);
        }

        public QueryStringBuilder AddSparePartObjectId(long id)
        {
            return Add(ArgumentNames.SparePartObjectId, id);
        }

        public QueryStringBuilder AddMiscItemId(long id)
        {
            return Add(ArgumentNames.MiscItemId, id);
        }

        /// <summary>
        /// Allow the means to handle null when a group of ids isn't required.
        /// </summary>
        public QueryStringBuilder AddToolItemIds(IEnumerable<long> ids)
        {
            // A null or empty id list adds nothing. Otherwise the private collection overload
            // sends the ids as one quoted comma-separated value, in enumeration order.
            if (ids == null || !(ids.Any()))
            {
                return this;
            }

            return Add(ArgumentNames.ToolItemIds, ids);
        }

        public QueryStringBuilder AddObjectId(long id)
        {
            return Add(ArgumentNames.ObjectId, id);
        }

        public QueryStringBuilder AddObjectIds(IEnumerable<long> ids)
        {
            if (ids == null || !(ids.Any()))
            {
                return this;
            }

            return Add(ArgumentNames.ObjectIds, ids);
        }

        /// <summary>
        /// More efficient when invoking service methods with a large number of object ids.  A reference
        /// here means to use a Reference object in a ClientReportArguments argument list (a sparse array).
        /// The recipient has access to this array for the client request.
        /// </summary>
        public QueryStringBuilder AddObjectIdsReference(int argsId)
        {
            // The reference is sent as a string made of '@' and the slot number, for argsId 12 the
            // text @12, and so it is quoted and escaped like any string. It uses the same
            // ObjectIds name as AddObjectIds, and the builder does not stop both from being added.
            return Add(ArgumentNames.ObjectIds, "@" + argsId);
        }

        /// <summary>
        /// Adds a property specification to return from the COL.  To get all available properties
        /// call either getPropertyData or getProperties with no Select argument (or null for Select).
        /// 
        /// This only returns a single propId, for multiple props, call AddPropertyIds
        /// This is here to give users a clear view and differentiate between singular and multiple
        /// add property list operations.
        /// </summary>
        public QueryStringBuilder AddPropertyId(int id)
        {
            return Add(ArgumentNames.PropertyId, id);
        }

        /// <summary>
        /// Adds the property ids as a comma-separated list.
        /// </summary>
        public QueryStringBuilder AddPropertyIds(IEnumerable<PropId> ids)
        {
            // This helper has no emptiness check. An empty list is sent as an empty quoted value,
            // and a null list throws in Cast. It sends under ArgumentNames.PropertyIds.
            return Add(ArgumentNames.PropertyIds, ids.Cast<int>());
        }

        public QueryStringBuilder AddPropertyIds(string ids)
        {
            // The string and spec-list overloads send under ArgumentNames.PropIds, while the
            // PropId-list and reference overloads send under ArgumentNames.PropertyIds. An empty
            // or null string is skipped.
            return AddStringIfNotEmpty(ArgumentNames.PropIds, ids);
        }

        public QueryStringBuilder AddPropertyIds(IPropertySpecList ids)
        {
            // An empty spec list adds nothing. A non-empty one is converted by ToStringIdsCsv and
            // then passed to the string overload, whose empty check applies once more.
            if (!ids.Any())
            {
                return this;
            }

            return AddPropertyIds(ids.ToStringIdsCsv());
        }

        public QueryStringBuilder AddRequestsCsv<T>(IList<T> requests) 
        {
            // AddCsv skips a list for which AnyOpt is false and otherwise renders it with ToCsv
            // before sending it as a quoted string.
            return AddCsv(requests, ArgumentNames.Requests);
        }

        /// <summary>
        /// Same as AddObjectIdsReference above except with property ids.
        /// </summary>
        public QueryStringBuilder AddPropertyIdsReference(int argsId)
        {
            // Works like AddObjectIdsReference: '@' plus the slot number, quoted and escaped. It
            // uses the PropertyIds name that AddPropertyIds(IEnumerable<PropId>) also uses.
            return Add(ArgumentNames.PropertyIds, "@" + argsId);
        }

        public QueryStringBuilder AddChildToolItemId(long id)
        {
            return Add(ArgumentNames.ChildToolItemId, id);
        }

        /// <summary>
        /// Remove the provided TIE from search result set, if need be (i.e. if connection search is running), so
        /// that there are no TIE self-references.
        /// </summary>
        public QueryStringBuilder AddExtremityToolItemIdToExclude(long id)
        {
            return Add(ArgumentNames.ExtremityToolItemIdToExclude, id);
        }

        /// <summary>
        /// Add ?query=QUERY_STRING[&=] to a query string where query parameter is of type QueryString (string subclass).
        /// An empty query string is left out only if "isRequired" is set to false.
        /// </summary>
        public QueryStringBuilder AddQueryString(string queryString, bool isRequired = true)
        {
            // When the query is optional, null and empty text are dropped. When it is required
            // (the default), the text goes straight to Add, so an empty query is sent as '' and a
            // null one throws.
            if (isRequired == false)
            {
                return AddStringIfNotEmpty(ArgumentNames.QueryString, queryString);
            }

            return Add(ArgumentNames.QueryString, queryString);
        }

        /// <summary>
        /// Add ?queryScript=SQL[&=] to a query string where queryScript parameter is of type string.
        /// </summary>
        public QueryStringBuilder AddQueryScript(string queryScript)
        {
            // Unlike AddQueryString there is no required mode, so an empty or null script is
            // always left out.
            return AddStringIfNotEmpty(ArgumentNames.QueryScript, queryScript);
        }

        public QueryStringBuilder AddLanguage(LanguageId language)
        {
            return Add(ArgumentNames.Language, language);
        }

        public QueryStringBuilder AddApplicationId(string applicationId)
        {
            return AddStringIfNotEmpty(ArgumentNames.ApplicationId, applicationId);
        }

        public QueryStringBuilder AddDoRollup(bool doRollup)
        {
            return Add(ArgumentNames.DoRollup, doRollup);
        }

        public QueryStringBuilder AddJustFirst(bool justFirst)
        {
            return Add(ArgumentNames.JustFirst, justFirst);
        }

        public QueryStringBuilder AddFreeFormMode(FreeFormConfigMode mode)
        {
            // FreeFormConfigMode.None is never sent; any other mode is sent by name.
            if (mode != FreeFormConfigMode.None)
            {
                return Add(ArgumentNames.FreeFormMode, mode);
            }

            return this;
        }

        public QueryStringBuilder AddIncludeValues(bool includeValues)
        {
            return Add(ArgumentNames.IncludeValues, includeValues);
        }

        public QueryStringBuilder AddIgnoreCache(bool? ignoreCache)
        {
            // T is bool? here, which does not equal typeof(Boolean). A non-null value therefore
            // skips the quoting branch and is formatted by whichever later branch of Add accepts
            // bool?.
            return AddIfSet(ArgumentNames.IgnoreCache, ignoreCache);
        }

        public QueryStringBuilder AddGetExpandedData(bool getExpandedData)
        {
            return Add(ArgumentNames.GetExpandedData, getExpandedData);
        }

        /// <summary>
        /// Add this when the client has a specific node id selected for query (right click).
        /// </summary>
        public QueryStringBuilder AddWithinNodeId(long nodeId)
        {
            // Single-node form of AddWithinNodeIds; the id is sent as a number under its own
            // WithinNodeId name.
            return Add(ArgumentNames.WithinNodeId, nodeId);
        }

        /// <summary>
        /// If Any, add to query string.
        /// </summary>
        public QueryStringBuilder AddWithinNodeIds(IEnumerable<long> nodeIds)
        {
            // Only emptiness is checked. A null list makes Any throw ArgumentNullException, so
            // callers must pass a list, even if it is empty.
            if (!(nodeIds.Any()))
            {
                return this;
            }

            return Add(ArgumentNames.WithinNodeIds, nodeIds);
        }

        public QueryStringBuilder AddAdditionalPropIds(IPropertySpecList propIds)
        {
            // There is no emptiness check: the spec list's ToString is always sent, quoted and
            // escaped, and a null list throws.
            return Add(ArgumentNames.AdditionalPropIds, propIds.ToString());
        }

        public QueryStringBuilder AddParentObjectId(long parentObjectId)
        {
            return Add(ArgumentNames.ParentObjectId, parentObjectId);
        }

        public QueryStringBuilder AddNodeName(string nodeName)
        {
            return AddStringIfNotEmpty(ArgumentNames.NodeName, nodeName);
        }
        public QueryStringBuilder AddMaxObjects(long maxObjects)
        {
            // The count is always sent, 0 included; the builder gives no value a special meaning.
            return Add(ArgumentNames.MaxObjects, maxObjects);
        }

        public QueryStringBuilder AddMaxValues(long maxValues)
        {
            return Add(ArgumentNames.MaxValues, maxValues);
        }

        public QueryStringBuilder AddEchoValue(string valueToEcho)
        {
            // Shares the Value name with AddValue<T>. Here the value is a string, so it is quoted,
            // and a null string throws.
            return Add(ArgumentNames.Value, valueToEcho);
        }

        public QueryStringBuilder AddUnits(Units units)
        {
            return Add(ArgumentNames.Units, units);
        }

        public QueryStringBuilder AddSearchBasis(SearchBasis searchBasis)
        {
            return Add(ArgumentNames.SearchBasis, searchBasis);
        }

        public QueryStringBuilder AddSearchString(string searchString)
        {
            return AddStringIfNotEmpty(ArgumentNames.SearchString, searchString);
        }

        public QueryStringBuilder AddIsECommerceTestMode(bool value)
        {
            return Add(ArgumentNames.IsECommerceTestMode, value);
        }

        public QueryStringBuilder AddLogonName(string logonName)
        {
            // Plain Add: the logon name is always sent and must not be null.
            return Add(ArgumentNames.LogonName, logonName);
        }

        public QueryStringBuilder AddLayeredFlag(bool layeredFlag)
        {
            return Add(ArgumentNames.LayeredFlag, layeredFlag);
        }

        public QueryStringBuilder AddExceptionType(Type exceptionType)
        {
            // Only the type's simple name is sent, so typeof(ArgumentException) gives
            // ArgumentException without its namespace. A null Type throws when Name is read.
            return AddStringIfNotEmpty(ArgumentNames.ExceptionType, exceptionType.Name);
        }

        public QueryStringBuilder AddPublisherIdOrName(PublisherId publisherIdOrName)
        {
            return Add(ArgumentNames.PublisherIdOrName, publisherIdOrName);
        }

        public QueryStringBuilder AddUploadToStagingArea(bool uploadToStagingArea)
        {
            return Add(ArgumentNames.UploadToStagingArea, uploadToStagingArea);
        }

        public QueryStringBuilder AddUseStagingArea(bool useStagingArea)
        {
            return Add(ArgumentNames.UseStagingArea, useStagingArea);
        }

        public QueryStringBuilder AddFileDatabaseType(FileDatabaseType fileDatabaseType)
        {
            return Add(ArgumentNames.FileDatabaseType, fileDatabaseType);
        }

        public QueryStringBuilder AddAbstractPropertyDataDocId(long abstractPropertyDataDocId)
        {
            return Add(ArgumentNames.AbstractPropertyDataDocId, abstractPropertyDataDocId);
        }

        public QueryStringBuilder AddDisplayName(string displayName)
        {
            return Add(ArgumentNames.DisplayName, displayName);
        }

        public QueryStringBuilder AddFirstName(string firstName)
        {
            // AddIfSet skips a null first name but sends an empty one as ''.
            return AddIfSet(ArgumentNames.FirstName, firstName);
        }

        public QueryStringBuilder AddLastName(string lastName)
        {
            return AddIfSet(ArgumentNames.LastName, lastName);
        }

        public QueryStringBuilder AddEmailAddress(string emailAddress)
        {
            return Add(ArgumentNames.EmailAddress, emailAddress);
        }

        public QueryStringBuilder AddEmailAddressesCsv(string emailAddressesCsv)
        {
            return Add(ArgumentNames.EmailAddressesCsv, emailAddressesCsv);
        }

        public QueryStringBuilder AddCompanyName(string companyName)
        {
            return AddIfSet(ArgumentNames.CompanyName, companyName);
        }

        public QueryStringBuilder AddCurrentClientBuildVersion(string currentClientBuildVersion)
        {
            return Add(ArgumentNames.CurrentClientBuildVersion, currentClientBuildVersion);
        }

        public QueryStringBuilder AddRankingWeightMrr(double rankingWeight)
        {
            return Add(ArgumentNames.RankingWeightMrr, rankingWeight);
        }

        public QueryStringBuilder AddBrandList(string brandList)
        {
            return AddStringIfNotEmpty(ArgumentNames.BrandList, brandList);
        }

        public QueryStringBuilder AddRankingWeightListPrice(double rankingWeight)
        {
            // The parameter is a non-nullable double, so AddIfSet never skips it and the weight is
            // always sent, 0 included.
            return AddIfSet(ArgumentNames.RankingWeightListPrice, rankingWeight);
        }

        public QueryStringBuilder AddOperationRankingAlgorithmType(short? operRankAlgoId)
        {
            // A null short? is skipped. A non-null value reaches Add typed as short?, so how it is
            // formatted depends on whether CommonUtil.IsNumericType accepts the nullable type.
            return AddIfSet(ArgumentNames.OperationRankingAlgorithmType, operRankAlgoId);
        }

        public QueryStringBuilder AddExportJobSettingsId(long exportJobSettingsId)
        {
            return Add(ArgumentNames.ExportJobSettingsId, exportJobSettingsId);
        }

        public QueryStringBuilder AddBaseUnits(Units units)
        {
            return Add(ArgumentNames.BaseUnits, units);
        }

        public QueryStringBuilder AddFilterUnits(Units units)
        {
            return Add(ArgumentNames.FilterUnits, units);
        }

        public QueryStringBuilder AddTypeOfThreadList(string typeOfThreadList)
        {
            return AddStringIfNotEmpty(ArgumentNames.TypeOfThreadList, typeOfThreadList);
        }

        public QueryStringBuilder AddContactId(long contactId)
        {
            return Add(ArgumentNames.ContactId, contactId);
        }

        public QueryStringBuilder AddRuleName(string ruleName)
        {
            return AddStringIfNotEmpty(ArgumentNames.RuleName, ruleName);
        }

        public QueryStringBuilder AddSequenceName(string sequenceName)
        {
            return AddStringIfNotEmpty(ArgumentNames.SequenceName, sequenceName);
        }

        public QueryStringBuilder AddOperationName(string operationName)
        {
            return AddStringIfNotEmpty(ArgumentNames.OperationName, operationName);
        }

        public QueryStringBuilder AddConstraintName(string constraintName)
        {
            return AddStringIfNotEmpty(ArgumentNames.ConstraintName, constraintName);
        }
        
        public QueryStringBuilder AddRuleDescription(string ruleDescription)
        {
            return AddStringIfNotEmpty(ArgumentNames.RuleDescription, ruleDescription);
        }

        public QueryStringBuilder AddSequenceDescription(string sequenceDescription)
        {
            return AddStringIfNotEmpty(ArgumentNames.SeqDescription, sequenceDescription);
        }

        public QueryStringBuilder AddOperationDescription(string operationDescription)
        {
            return AddStringIfNotEmpty(ArgumentNames.OperationDescription, operationDescription);
        }

        public QueryStringBuilder AddConstraintDescription(string constraintDescription)
        {
            return AddStringIfNotEmpty(ArgumentNames.ConstraintDescription, constraintDescription);
        }

        public QueryStringBuilder AddRuleId(long ruleId)
        {
            return Add(ArgumentNames.RuleId, ruleId);
        }

        public QueryStringBuilder AddSequenceId(long sequenceId)
        {
            return Add(ArgumentNames.SequenceId, sequenceId);
        }

        public QueryStringBuilder AddOperationId(long operationId)
        {
            return Add(ArgumentNames.OperationId, operationId);
        }

        public QueryStringBuilder AddConstraintId(long constraintId)
        {
            return Add(ArgumentNames.ConstraintId, constraintId);
        }

        public QueryStringBuilder AddFeatureId(int featureId)
        {
            return Add(ArgumentNames.FeatureId, featureId);
        }

        public QueryStringBuilder AddParentFeatureId(long parentFeatureId)
        {
            return Add(ArgumentNames.ParentFeatureId, parentFeatureId);
        }

        public QueryStringBuilder AddFeatureGroupId(long featureGroupId)
        {
            return Add(ArgumentNames.FeatureGroupId, featureGroupId);
        }

        public QueryStringBuilder AddDoRecursiveSearch(bool doRecursive)
        {
            return Add(ArgumentNames.DoRecursiveSearch, doRecursive);
        }

        public QueryStringBuilder AddFeatureType(FeatureType featType)
        {
            // Passing featType.ToString() makes T string, so the value is sent as the quoted name,
            // the same text the enum branch of Add would give.
            return Add(ArgumentNames.FeatureType, featType.ToString());
        }

        public QueryStringBuilder AddRuleFeatureId(long ruleFeatureId)
        {
            return Add(ArgumentNames.RuleFeatureId, ruleFeatureId);
        }

        public QueryStringBuilder AddOwnerRuleId(long ownerRuleId)
        {
            return Add(ArgumentNames.OwnerRuleId, ownerRuleId);
        }

        public QueryStringBuilder AddGroupId(long groupId)
        {
            return Add(ArgumentNames.GroupId, groupId);
        }

        public QueryStringBuilder AddGroupName(string groupName)
        {
            return AddStringIfNotEmpty(ArgumentNames.GroupName, groupName);
        }

        public QueryStringBuilder AddOwnerSequenceId(long ownerSeqId)
        {
            return Add(ArgumentNames.OwnerSeqId, ownerSeqId);
        }

        public QueryStringBuilder AddOwnerOperationId(long ownerOperId)
        {
            return Add(ArgumentNames.OwnerOperId, ownerOperId);
        }
        
        public QueryStringBuilder AddConstraintType(string constraintType)
        {
            return AddStringIfNotEmpty(ArgumentNames.ConstraintType, constraintType);
        }

        public QueryStringBuilder AddOrder(string order)
        {
            return AddStringIfNotEmpty(ArgumentNames.Order, order);
        }

        public QueryStringBuilder AddOrderNumbers(string orderNumbers)
        {
            return AddStringIfNotEmpty(ArgumentNames.OrderNumbers, orderNumbers);
        }

        public QueryStringBuilder AddFeatureParameters(string featureParameters)
        {
            return AddStringIfNotEmpty(ArgumentNames.FeatureParameters, featureParameters);
        }

        public QueryStringBuilder AddFeatureValues(string featureValues)
        {
            return AddStringIfNotEmpty(ArgumentNames.FeatureValues, featureValues);
        }

        public QueryStringBuilder AddNcMachParmNames(string ncParmNames)
        {
            return AddStringIfNotEmpty(ArgumentNames.NcMachParameterNamesCsv, ncParmNames);
        }

        public QueryStringBuilder AddNcMachParmValues(string ncParmValues)
        {
            return AddStringIfNotEmpty(ArgumentNames.NcMachParameterValuesCsv, ncParmValues);
        }

        public QueryStringBuilder AddRuleComponentId(long ruleComponentId)
        {
            return Add(ArgumentNames.RuleComponentId, ruleComponentId);
        }

        public QueryStringBuilder AddRuleComponentType(string ruleComponentType)
        {
            return AddStringIfNotEmpty(ArgumentNames.RuleComponentType, ruleComponentType);
        }

        public QueryStringBuilder AddRuleComponentIds(string ruleComponentIds)
        {
            return AddStringIfNotEmpty(ArgumentNames.RuleComponentIds, ruleComponentIds);
        }

        public QueryStringBuilder AddRuleComponentTypes(string ruleComponentTypes)
        {
            return AddStringIfNotEmpty(ArgumentNames.RuleComponentTypes, ruleComponentTypes);
        }

        public QueryStringBuilder AddFeatureParameterScript(string featureParameterScript)
        {
            return AddStringIfNotEmpty(ArgumentNames.FeatureParameterScript, featureParameterScript);
        }

        public QueryStringBuilder AddSequenceGroupId(long sequenceGroupId)
        {
            return Add(ArgumentNames.SequenceGroupId, sequenceGroupId);
        }

        public QueryStringBuilder AddSequenceGroupName(string sequenceGroupName)
        {
            return AddStringIfNotEmpty(ArgumentNames.SequenceGroupName, sequenceGroupName);
        }

        public QueryStringBuilder AddRuleScript(string ruleScript)
        {
            return AddStringIfNotEmpty(ArgumentNames.RuleScript, ruleScript);
        }

        public QueryStringBuilder AddOptFeatureId(long optFeatureId)
        {
            return Add(ArgumentNames.OptFeatureId, optFeatureId);
        }

        public QueryStringBuilder AddOptAdditionalPropIds(string optAdditionalPropIds)
        {
            return AddStringIfNotEmpty(ArgumentNames.OptAdditionalPropIds, optAdditionalPropIds);
        }

        public QueryStringBuilder AddOptPrevFeatureParameters(string optPrevFeatureParameters)
        {
            return AddStringIfNotEmpty(ArgumentNames.OptPrevFeatureParameters, optPrevFeatureParameters);
        }

        public QueryStringBuilder AddOptPrevFeatureValues(string optPrevFeatureValues)
        {
            return AddStringIfNotEmpty(ArgumentNames.OptPrevFeatureValues, optPrevFeatureValues);
        }
        
        public QueryStringBuilder AddOptOrigFeatureParameters(string optOrigFeatureParameters)
        {
            return AddStringIfNotEmpty(ArgumentNames.OptOrigFeatureParameters, optOrigFeatureParameters);
        }

        public QueryStringBuilder AddOptOrigFeatureValues(string optOrigFeatureValues)
        {
            return AddStringIfNotEmpty(ArgumentNames.OptOrigFeatureValues, optOrigFeatureValues);
        }

        public QueryStringBuilder AddSrcRuleComponentId(long srcRuleComponentId)
        {
            return Add(ArgumentNames.SrcRuleComponentId, srcRuleComponentId);
        }

        public QueryStringBuilder AddTgtRuleComponentId(long tgtRuleComponentId)
        {
            return Add(ArgumentNames.TgtRuleComponentId, tgtRuleComponentId);
        }

        public QueryStringBuilder AddFeatureIdForTarget(long featureIdForTarget)
        {
            return Add(ArgumentNames.FeatureIdForTarget, featureIdForTarget);
        }

        public QueryStringBuilder AddInsertBeforeTarget(bool insertBeforeTarget)
        {
            return Add(ArgumentNames.InsertBeforeTarget, insertBeforeTarget);
        }

        public QueryStringBuilder AddHowManyToSelect(int howManyToSelectOrZero)
        {
            // Zero is sent like any other count; nothing here leaves it out.
            return Add(ArgumentNames.HowManyToSelectOrZero, howManyToSelectOrZero);
        }

        public QueryStringBuilder AddRankingInputParameter(string rankingInputParameters)
        {
            return AddStringIfNotEmpty(ArgumentNames.RankingInputParameters, rankingInputParameters);
        }

        public QueryStringBuilder AddRankingInputValue(string rankingInputValues)
        {
            return AddStringIfNotEmpty(ArgumentNames.RankingInputValues, rankingInputValues);
        }

        public QueryStringBuilder AddEvaluationMode(RuleEngineEvaluationMode evaluationMode)
        {
            // EvaluateRulesOnly is never sent; every other mode is sent by name.
            if (evaluationMode == RuleEngineEvaluationMode.EvaluateRulesOnly)
            {
                return this;
            }

            return Add(ArgumentNames.EvaluationMode, evaluationMode);
        }

        public QueryStringBuilder AddCutterObjectId(long cutterObjectId)
        {
            return Add(ArgumentNames.CutterObjectId, cutterObjectId);
        }

        public QueryStringBuilder AddMsObjectId(long msObjectId)
        {
            return Add(ArgumentNames.MsObjectId, msObjectId);
        }

        public QueryStringBuilder AddInsertObjectIdCsv(string insertObjectIdCsv)
        {
            return AddStringIfNotEmpty(ArgumentNames.InsertObjectIdCsv, insertObjectIdCsv);
        }
        
        public QueryStringBuilder AddWpsObjectIdCsv(string wpsObjectIdCsv)
        {
            return AddStringIfNotEmpty(ArgumentNames.WpsObjectIdCsv, wpsObjectIdCsv);
        }

        public QueryStringBuilder AddNcMachParmNamesCsv(string ncMachParmNamesCsv)
        {
            return AddStringIfNotEmpty(ArgumentNames.NcMachParmNamesCsv, ncMachParmNamesCsv);
        }

        public QueryStringBuilder AddNcMachParmValuesCsv(string ncMachParmValuesCsv)
        {
            return AddStringIfNotEmpty(ArgumentNames.NcMachParmValuesCsv, ncMachParmValuesCsv);
        }

        public QueryStringBuilder AddAdjustForNcMachine(bool adjustForNcMachine)
        {
            return Add(ArgumentNames.AdjustForNcMachine, adjustForNcMachine);
        }

        public QueryStringBuilder AddFilePathOrDocId(string filePathOrDocId)
        {
            // Plain Add with a string: the value is quoted and escaped, and it must not be null.
            return Add(ArgumentNames.FilePathOrDocId, filePathOrDocId);
        }

        public QueryStringBuilder AddOptToolItemId(long toolItemId)
        {
            return Add(ArgumentNames.OptToolItemId, toolItemId);
        }

        public QueryStringBuilder AddMaxNbOfRowsForRankingInfo(int maxNbOfRowsForRankingInfo)
        {
            return Add(ArgumentNames.MaxNbOfRowsForRankingInfo, maxNbOfRowsForRankingInfo);
        }

        public QueryStringBuilder AddRuleType(RuleType ruleType)
        {
            return Add(ArgumentNames.RuleType, ruleType);
        }
        
        public QueryStringBuilder AddRuleTypeSelectionMode(RuleTypeSelectionMode ruleTypeSelectionMode)
        {
            return Add(ArgumentNames.RuleTypeSelectionMode, ruleTypeSelectionMode);
        }

        public QueryStringBuilder AddSequenceImageId(int sequenceImageId)
        {
            return Add(ArgumentNames.SequenceImageId, sequenceImageId);
        }

        public QueryStringBuilder AddRuleDataLocalizationType(RuleDataLocalizationType ruleDataLocalizationType)
        {
            // The Title localization type is never sent. Every other value is sent by name under
            // RuleDataLocalizationTypeStr.
            if (ruleDataLocalizationType == RuleDataLocalizationType.Title)
            {
                return this;
            }

            return Add(ArgumentNames.RuleDataLocalizationTypeStr, ruleDataLocalizationType);
        }

        public QueryStringBuilder AddJobId(long jobId)
        {
            return Add(ArgumentNames.JobId, jobId);
        }

        public QueryStringBuilder AddToolAssemblyId(long toolAssemblyId)
        {
            return Add(ArgumentNames.ToolAssemblyId, toolAssemblyId);
        }

        public QueryStringBuilder AddDeleteCustomToolObjectIdCsv(string deleteCustomToolObjectIdCsv)
        {
            // Plain Add: an empty CSV is still sent as '' and a null one throws, whereas most
            // other CSV string helpers here use AddStringIfNotEmpty.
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

        /// <summary>
        /// Null is turned into "" before Add, so the parameter is always present, sent as '' when
        /// no group was given.
        /// </summary>
        public QueryStringBuilder AddMaterialGroup(string materialGroup)
        {
            // can't (shouldn't?) find material group or description as "" so for now convert from null
            return Add(ArgumentNames.MaterialGroup, materialGroup ?? string.Empty);
        }

        /// <summary>
        /// Uses the same null-to-empty rule as AddMaterialGroup, so the description parameter is
        /// always sent.
        /// </summary>
        public QueryStringBuilder AddMaterialDescription(string materialDescription)
        {
            // can't (shouldn't?) find material group or description as "" so for now convert from null
            return Add(ArgumentNames.MaterialDescription, materialDescription ?? string.Empty);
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

        public QueryStringBuilder AddVirtualPathNameOrId(int documentId)
        {
            return Add(ArgumentNames.VirtualPathNameOrId, documentId);
        }

        public QueryStringBuilder AddVirtualPathNameOrId(string virtualPathOrId)
        {
            // Both overloads share the VirtualPathNameOrId name. The int form is sent as an
            // unquoted number and the string form quoted and escaped.
            return Add(ArgumentNames.VirtualPathNameOrId, virtualPathOrId);
        }

        public QueryStringBuilder AddImageId(int imageId)
        {
            return Add(ArgumentNames.ImageId, imageId);
        }

        public QueryStringBuilder AddJobReportFileFormat(ReportDownloadFileFormat format)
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

        public QueryStringBuilder AddCopyFromJobFeatureId(long copyFromJobFeatureId)
        {
            return Add(ArgumentNames.CopyFromJobFeatureId, copyFromJobFeatureId);
        }

        public QueryStringBuilder AddCopyFromJobFeatureIds(IEnumerable<long> featureIds)
        {
            // AnyOpt decides whether anything is sent. When it reports no items the parameter is
            // omitted; otherwise the ids go through the private collection overload as one quoted
            // list.
            if (!featureIds.AnyOpt())
            {
                return this;
            }

            return Add(ArgumentNames.CopyFromJobFeatureIds, featureIds);
        }

        public QueryStringBuilder AddJobFeatureIds(IEnumerable<long> featureIds)
        {
            if (!featureIds.AnyOpt())
            {
                return this;
            }

            return Add(ArgumentNames.JobFeatureIds, featureIds);
        }
        
        public QueryStringBuilder AddToolAssembliesIds(IEnumerable<long> toolAssembliesIds)
        {
            if (!toolAssembliesIds.AnyOpt())
            {
                return this;
            }

            return Add(ArgumentNames.ToolAssembliesIds, toolAssembliesIds);
        }

        public QueryStringBuilder AddOrderItemIds(IEnumerable<long> orderItemIds)
        {
            if (!orderItemIds.AnyOpt())
            {
                return this;
            }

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
            // LanguageId.None maps to the invariant culture. Any other language is turned into a
            // culture from its EnumDescription text, so that text must be a culture name the
            // runtime knows, or the CultureInfo constructor throws.
            var culture = (languageId == LanguageId.None) ? System.Globalization.CultureInfo.InvariantCulture : new System.Globalization.CultureInfo(MiviNor.Enumerations.Oav.EnumDescription.Description(languageId));
            // CultureInfo.ToString returns the culture name. The invariant culture's name is
            // empty, so None is sent as ''.
            return Add(ArgumentNames.CultureName, culture.ToString());
        }

        public QueryStringBuilder AddClientTimeZoneInfo()
        {
            // The local zone is sent in the serialized form that TimeZoneInfo.FromSerializedString
            // can read back. Being a string, it is quoted and escaped by UriValue.
            return Add(ArgumentNames.ClientTimeZone, TimeZoneInfo.Local.ToSerializedString());
        }

        public QueryStringBuilder AddIsTemp(bool isTemp)
        {
            return Add(ArgumentNames.IsTemp, isTemp);
        }

        public QueryStringBuilder AddReturnJobIdOnly(bool returnJobIdOnly)
        {
            return Add(ArgumentNames.ReturnJobIdOnly, returnJobIdOnly);
        }

        public QueryStringBuilder AddToolAssemblyIdsInOrder(IEnumerable<long> toolAssemblyIds)
        {
            // Uses the same null-or-empty guard as AddObjectIds. string.Join in the collection
            // overload keeps the ids in the order the caller enumerates them.
            if ((toolAssemblyIds == null) || !(toolAssemblyIds.Any()))
            {
                return this;
            }

            return Add(ArgumentNames.ToolAssemblyIdsInOrder, toolAssemblyIds);
        }

        public QueryStringBuilder AddNcPropGroupInstIdOpt(long ncPropGroupInstIdOpt)
        {
            // Takes a non-nullable long, so this parameter is always sent.
            return Add(ArgumentNames.NcPropGroupInstIdOpt, ncPropGroupInstIdOpt);
        }

        public QueryStringBuilder AddNcPropGroupInstId(long ncPropGroupInstId)
        {
            return Add(ArgumentNames.NcPropGroupInstId, ncPropGroupInstId);
        }

        public QueryStringBuilder AddMachineEfficiency(decimal? machineEfficiency)
        {
            // Add is called directly, not AddIfSet. A null efficiency reaches Add typed as
            // decimal?, and it is left out only if the numeric branch turns it into an empty
            // string.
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
            // An empty or null purchase order number is dropped, while the end-customer number
            // below drops only null and sends an empty one as ''.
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
            // The date is first turned into text by CommonUtil.DateTimeAsString with "s", which in
            // .NET standard formatting is the sortable date-time pattern. AddIfSet then tests that
            // text, not the DateTime?, for null.
            return AddIfSet(ArgumentNames.RequestedDeliveryDateUtc, CommonUtil.DateTimeAsString(requestedDeliveryDateUtc, "s"));
        }

        public QueryStringBuilder AddAccountId(string accountId)
        {
            return AddStringIfNotEmpty(ArgumentNames.AccountId, accountId);
        }

        public QueryStringBuilder AddPaymentAccountId(long paymentAccountId)
        {
            return Add(ArgumentNames.PaymentAccountId, paymentAccountId);
        }

        public QueryStringBuilder AddMaterialNumber(string materialNumber)
        {
            return AddIfSet(ArgumentNames.MaterialNumber, materialNumber);
        }

        public QueryStringBuilder AddToEmailAddresses(IList<string> toEmailAddresses)
        {
            // A list for which AnyOpt is false adds nothing. Otherwise ToCsv builds the text,
            // which is quoted and escaped like any string.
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
            if (!orderIds.AnyOpt())
            {
                return this;
            }

            return Add(ArgumentNames.OrderIds, orderIds);
        }

        public QueryStringBuilder AddJobIds(IEnumerable<long> jobIds)
        {
            if (!jobIds.AnyOpt())
            {
                return this;
            }

            return Add(ArgumentNames.JobIds, jobIds);
        }

        public QueryStringBuilder AddDeleteSourceOrders(bool deleteSourceOrders)
        {
            return Add(ArgumentNames.DeleteSourceOrders, deleteSourceOrders);
        }

        public QueryStringBuilder AddPurchasingAccountType(string accountType)
        {
            return AddIfSet(ArgumentNames.PurchasingAccountType, accountType);
        }

        public QueryStringBuilder AddPurchasingAccountId(int accountId)
        {
            // Sends under the same AccountId name as AddAccountId, here as an unquoted number
            // rather than a quoted string.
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
            // Decimals take the invariant-culture numeric branch, so a limit such as 28.5 keeps a
            // dot as its separator on any machine.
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
            // A null depth is dropped by AddIfSet. A value reaches Add typed as decimal?.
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

        public QueryStringBuilder AddSolidEndMillOperationType(SolidEndMillOperationType operationType)
        {
            return Add(ArgumentNames.SolidEndMillOperationType, operationType);
        }

        public QueryStringBuilder AddFeedSpeedApplication(FeedSpeedApplicationType application)
        {
            // Uses the Application name shared with AddApplication(string). The enum is sent as
            // its quoted name.
            return Add(ArgumentNames.Application, application);
        }

        /// <summary>
        /// Client needs to know if values are uniformly in QC units or not.  It is the WS's responsibility
        /// to convert input dimensions/feeds speeds to a common unit.
        /// </summary>
        public QueryStringBuilder AddConvertToQueryContextUnits(bool convertToQueryContextUnits)
        {
            return Add(ArgumentNames.ConvertToQueryContextUnits, convertToQueryContextUnits);
        }

        public QueryStringBuilder AddPowerKc(decimal? powerKc)
        {
            // Plain Add with decimal?, unlike AddFeatureDepthOfHole, which filters nulls first. A
            // null Kc is omitted only if the numeric branch turns it into an empty string.
            return Add(ArgumentNames.PowerKc, powerKc);
        }

        public QueryStringBuilder AddTriangulationCoeff(double coeff)
        {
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
            // The null check must come before Add, because Add throws for a null nullable enum. A
            // non-null value is sent as its quoted name.
            if (complexity == null)
            {
                return this; // Caller doesn't care about Complexity
            }

            return Add(ArgumentNames.Complexity, complexity);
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

        /// <summary>
        /// Adds the feature name only when one was given.
        /// </summary>
        public QueryStringBuilder AddFeatureName(string featureName)
        {
            // if the consumer passed through a featureName we should add it into the querystring, otherwise don't and
            // rely on the Webservice method to default it appropriately
            return AddStringIfNotEmpty(ArgumentNames.FeatureName, featureName);
        }

        public QueryStringBuilder AddFeatureSequenceId(int featureSequenceId)
        {
            return Add(ArgumentNames.FeatureSequenceId, featureSequenceId);
        }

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
            // AddCsv renders this list rather than the private collection Add, so a list for which
            // AnyOpt is false is omitted and the separator is whatever ToCsv uses.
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

        public QueryStringBuilder AddInventorySystemIds(IEnumerable<int> ids)
        {
            // The private collection overload has no emptiness check. An empty list is sent as '',
            // and a null one makes string.Join throw.
            return Add(ArgumentNames.InventorySystemIds, ids);
        }

        public QueryStringBuilder AddUserInventoryIds(IEnumerable<int> userInventoryIds)
        {
            return Add(ArgumentNames.UserInventoryIds, userInventoryIds);
        }

        public QueryStringBuilder AddUserInventoryId(int userInventoryId)
        {
            return Add(ArgumentNames.UserInventoryId, userInventoryId);
        }

        public QueryStringBuilder AddDatabaseToken(string databaseToken)
        {
            // Tokens are optional: null is skipped, but an empty token is sent as ''.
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
        
        public QueryStringBuilder AddFolderName(string folderName)
        {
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
            // Takes the AddCsv path like the other IList helpers, so an empty list sends nothing.
            return AddCsv(folderIds, ArgumentNames.FolderIds);
        }

        /// <summary>
        /// Escape a UTF-8, dotNet string not suitable for remote use central to COL.  This method
        /// is called by Add to preprocess any arbitrary dotnet string entered as a service parameter.  Therefore,
        /// don't call this method explicitly when using the builder since it will double process, causing in unfortunate
        /// behavior in conjunction with the receiver during unescaping parameter values.
        /// </summary>
        public static string UriValue(string s)
        {
            // Apostrophes are doubled before escaping so that a quote inside the value cannot end
            // the surrounding '...' early. Uri.EscapeDataString then percent-encodes the rest, and
            // the result is wrapped in single quotes, so a b becomes 'a%20b'. The input must not
            // be null, since Replace is called on it.
            return "'" + Uri.EscapeDataString(s.Replace("'", "''")) + "'";
        }

        /// <summary>
        /// Adds the values as a single quoted and escaped comma-separated parameter.
        /// </summary>
        private QueryStringBuilder Add<T>(string field, IEnumerable<T> values)
        {
            // string.Join writes each item through its ToString, in enumeration order, separated
            // by commas, and the whole list is then quoted and escaped once as a single value.
            // Calls inside the class reach this overload whenever they pass an IEnumerable,
            // because C# prefers it over the generic T overload as the more specific match.
            _queryString.AppendFormat("&{0}={1}", field, UriValue(string.Join(",", values)));

            return this;
        }

        private QueryStringBuilder AddCsv<T>(IList<T> values, string argumentName)
        {
            // Both checks must pass for anything to be sent: AnyOpt must report items, and the
            // ToCsv text must then be non-empty for AddStringIfNotEmpty to add it.
            if (!values.AnyOpt())
            {
                return this;
            }

            return AddStringIfNotEmpty(argumentName, values.ToCsv());
        }
    }
}
