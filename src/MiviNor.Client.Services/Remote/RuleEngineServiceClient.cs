/*
 * Wraps the rule engine web service for the client, turning each call's arguments and the
 * settings' current query context into one HTTP request sent through the inherited WebAccessor.
 * Most methods chain a QueryStringBuilder and send a GET, some with the five-minute timeout.
 * Script validation and insert ranking post a data-contract object instead, and the upload methods
 * first store a file through UploadDocument, then pass its document id to the Publisher or
 * Localization service. Rules own sequences, sequences own operations and operations own
 * constraints, as the owner ids taken by the Create and List methods show. Feature parameter
 * dictionaries become two parallel comma-separated lists through
 * RuleEngineUtil.ConvertTableToPairOfStrings, and ranking dictionaries are first completed by
 * SetUpRankingInputParameters. Query scripts pass through ConvertToHttpHeaderSavedString, and
 * feature-tree requests pass through CheckCompatibilityAndAdjustIfNecessary, which can cancel
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.DataContracts.MachiningFeature;
using MiviNor.DataContracts.RuleEngine;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.Rul;
using Brand = MiviNor.Enumerations.Enum.Brand;
using MiviNor.Client.ServicesInterface.Settings;

using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Common.DrateDex;
using MiviNor.Common.DrateDex.Exceptions;

using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Common.RuleEngineCommonInfrastructure;
using MiviNor.Common.Core;

namespace MiviNor.Client.Services.Remote
{
    /// <summary>
    /// Client for the "/RuleEngine.svc" endpoint. Most methods build a query string from the
    /// current query context plus the operation's arguments and send it as an HTTP GET. Script
    /// validation and insert ranking send a POST body instead.
    /// </summary>
    public class RuleEngineServiceClient : ServiceClient, IRuleEngineServiceClient
    {
        /// <summary>
        /// 300000 ms is five minutes. It is used for the evaluation and ranking calls, which can
        /// run long. Calls that don't pass it use the accessor's own default timeout.
        /// </summary>
        private const int MaxHttpTimeoutMillis = 300000;

        /// <summary>
        /// ServiceName, WebAccessor and _miviNorClient are used throughout but not declared in this
        /// class, so they come from the base, which receives the client and the "/RuleEngine.svc"
        /// path here. Besides the compiled regex, this class declares no instance fields, so its
        /// calls share no state of their own.
        /// </summary>
        public RuleEngineServiceClient(IMiviNorClient miviNorClient)
            : base(miviNorClient, "/RuleEngine.svc")
        {
        }

        /// <summary>
        /// Conditional GET. When the server answers 304 Not Modified, this returns null, and
        /// lastModifiedUtc still carries the value from the response. Both outputs are null when
        /// the feature type is not compatible with the brand.
        /// </summary>
        public IMachiningFeatureNode GetFeatureTreeByFeatureType(
            IApplicationSettings applicationSettings,
            out DateTime? lastModifiedUtc,
            FeatureType featureType = FeatureType.Standard,
            Brand brand = Brand.Undefined,
            DateTime? ifModifiedSinceUtc = null
            )
        {

            FeatureType featureTypeToUse;
            // featureTypeToUse can differ from the argument. For the Elrenor feature brand it
            // becomes ElrenorSpecial, and the adjusted value, not featureType, is what goes into
            // the query below. When the check fails, no request is sent at all.
            if (!CheckCompatibilityAndAdjustIfNecessary(applicationSettings, featureType, out featureTypeToUse))
            {
                lastModifiedUtc = null;
                return null;
            }

            // Brand.Undefined keeps the brands from the current context. Any other brand replaces
            // that list with just this one brand.
            var queryString =
            (
                new QueryStringBuilder( // need to replace the brands of the current approved one with the given one
                    brand == Brand.Undefined ? new QueryContext(applicationSettings.CurrentQueryContext) :
                    new QueryContext(applicationSettings.CurrentQueryContext,
                    new List<Brand>() {brand } /* the one chosen */, null, null, null, null)

                    ) // current
                )
                .AddFeatureType(featureTypeToUse)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv);

            // The same context object is handed to GetCachable and read again afterwards. It
            // carries the caller's ifModifiedSinceUtc into the request, and after the call it
            // holds the response status and Last-Modified time used on the next lines.
            var netCtx = new CachedHttpGetContext(ifModifiedSinceUtc);

            // Whatever GetCachable returns here is replaced by null below when the status is
            // NotModified, so a caller never gets an object back for an unchanged tree.
            var retVal = WebAccessor.GetCachable<IMachiningFeatureNode>(
                netCtx, ServiceName,
                "GetFeatureTreeByFeatureType", queryString.ToString()
                );

            // This is copied before the status check, so the caller receives the server's
            // Last-Modified time on both the full-reply path and the 304 path, and can hand it
            // back as ifModifiedSinceUtc on a later call.
            lastModifiedUtc = netCtx.LastModifiedUtc;
            // A null return can mean either an incompatible feature type or an unchanged tree.
            // Check lastModifiedUtc, or call compatibility first, to tell the two apart.
            return (netCtx.HttpStatusCode == System.Net.HttpStatusCode.NotModified) ? null : retVal;
        }

        /// <summary>
        /// Sends the feature id, the parameter pairs, the units override and the include-inactive
        /// flag in one GET, and waits up to MaxHttpTimeoutMillis for the reply.
        /// includeInActiveCstSupport defaults to true, so callers that leave it out still send it.
        /// </summary>
        public IRuleEvaluationSequenceSearchResult ListDataForSequenceWithAllOperationsHaveAtLeastOneHit(
            long featureId,
            Dictionary<string, string> featureParameterToValue,
            IApplicationSettings applicationSettings,
            Units units,
            bool includeInActiveCstSupport = true)
        {
            string csvParmsInput;
            string csvValuesInput;
            // The parameters and values go out as two parallel comma-separated lists. Their
            // positions must match.
            RuleEngineUtil.ConvertTableToPairOfStrings(
                featureParameterToValue,
                ',',
                out csvParmsInput,
                out csvValuesInput);

            // (int)featureId narrows the long. In the default unchecked context, an id above
            // int.MaxValue wraps to a different number, for example 2147483648 becomes
            // -2147483648, so ids must fit in 32 bits here and in every other AddFeatureId call in
            // this class.
            var queryString =
            (
                new QueryStringBuilder(
                    new QueryContext(applicationSettings.CurrentQueryContext, null, null, null, units, null)
                )
                .AddFeatureId((int)featureId)
                .AddFeatureParameters(csvParmsInput)
                .AddFeatureValues(csvValuesInput)
                .AddIncludeInActiveCstSupport(includeInActiveCstSupport)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            // Get takes the timeout as its sixth argument, after two nulls, while GetEnumerable
            // further down takes it as its fifth. The two accessor methods therefore have
            // different parameter lists, and a timeout must be placed by position accordingly.
            return WebAccessor.Get<IRuleEvaluationSequenceSearchResult>(
                        ServiceName, "ListDataForSequenceWithAllOperationsHaveAtLeastOneHit", queryString.ToString(), null,
                        null, MaxHttpTimeoutMillis
                   );

        }


        /// <summary>
        /// Uses the current context unchanged, so no units override is sent.
        /// ListFeaturePropertyGroupsByFeatureId below overrides units and this method does not, so
        /// the two can return values in different units for the same feature.
        /// </summary>
        public IList<IMachiningFeatureProperty> ListFeaturePropertiesOfAFeatureById(
            IApplicationSettings applicationSettings, long featureId)
        {
            var queryString = (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddFeatureId((int)featureId)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
                );


            return WebAccessor.GetEnumerable<IMachiningFeatureProperty>(
                        ServiceName, "ListFeaturePropertiesOfAFeatureById", queryString.ToString()
                   );
        }


        /// <summary>
        /// This is the only virtual method in the class, so a subclass can replace how property
        /// groups are fetched by feature id without touching the other calls.
        /// </summary>
        public virtual IList<IMachiningFeaturePropertyGroup> ListFeaturePropertyGroupsByFeatureId(
            IApplicationSettings applicationSettings, long featureId, Units units)
        {
            var queryString =
            (
                new QueryStringBuilder(
                    new QueryContext(applicationSettings.CurrentQueryContext, null, null, null, units, null)
                )
                .AddFeatureId((int)featureId)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            return WebAccessor.GetEnumerable<IMachiningFeaturePropertyGroup>(
                        ServiceName, "ListFeaturePropertyGroupsByFeatureId", queryString.ToString()
                   );
        }

        /// <summary>
        /// Looks up property groups by msObjectId rather than by a feature id. The parameter pairs
        /// travel with it as the same two parallel lists used by the evaluation calls, and units
        /// come from the argument.
        /// </summary>
        public IList<IMachiningFeaturePropertyGroup> ListFeaturePropertyGroupsForAdapterAdvisor(
            IApplicationSettings applicationSettings, Units units, long msObjectId, Dictionary<string, string> featureParameterToValue)
        {
            // Builds a QueryContext from the current one with the given units. It is kept in its
            // own variable and handed to the builder after the parameter lists have been produced.
            var queryContextFields =
                new QueryContext(applicationSettings.CurrentQueryContext, null, null, null, units, null);

            string csvParmsInput;
            string csvValuesInput;
            RuleEngineUtil.ConvertTableToPairOfStrings(
                featureParameterToValue,
                ',',
                out csvParmsInput,
                out csvValuesInput);

            var queryString = (new QueryStringBuilder(queryContextFields))
                .AddMsObjectId(msObjectId)
                .AddFeatureParameters(csvParmsInput)
                .AddFeatureValues(csvValuesInput)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv);

            return WebAccessor.GetEnumerable<IMachiningFeaturePropertyGroup>(
                        ServiceName, "ListFeaturePropertyGroupsForAdapterAdvisor", queryString.ToString()
                   );

        }


        /// <summary>
        /// Queries by featureGroupId instead of featureId. There is no units override, so the
        /// current context's units apply, unlike ListChildFeaturePropertiesByParentGroupId just
        /// below.
        /// </summary>
        public IList<IMachiningFeaturePropertyGroup> ListChildFeaturePropertyGroupsByParentGroupId(
            IApplicationSettings applicationSettings, long featureGroupId)
        {
            var queryString = (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddFeatureGroupId(featureGroupId)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
                );


            return WebAccessor.GetEnumerable<IMachiningFeaturePropertyGroup>(
                        ServiceName, "ListChildFeaturePropertyGroupsByParentGroupId", queryString.ToString()
                   );
        }

        /// <summary>
        /// DoRecursiveSearch is sent as false on every call, and no parameter lets a caller change
        /// it. Units come from the argument through a new QueryContext.
        /// </summary>
        public IList<IMachiningFeatureProperty> ListChildFeaturePropertiesByParentGroupId(
            IApplicationSettings applicationSettings, long featureGroupId, Units units)
        {
            var queryString =
            (
                new QueryStringBuilder(
                    new QueryContext(applicationSettings.CurrentQueryContext, null, null, null, units, null)
                )
                .AddFeatureGroupId(featureGroupId)
                .AddDoRecursiveSearch(false)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            return WebAccessor.GetEnumerable<IMachiningFeatureProperty>(
                        ServiceName, "ListChildFeaturePropertiesByParentGroupId", queryString.ToString()
                   );
        }

        /// <summary>
        /// Returns null without a request when the compatibility check fails. Unlike
        /// GetFeatureTreeByFeatureType, it has no brand override and no conditional GET, so every
        /// successful check leads to a plain Get and a freshly deserialized tree.
        /// </summary>
        public IFeatureTree GetFeatureTree(
            IApplicationSettings applicationSettings,
            FeatureType featureType = FeatureType.Standard
            )
        {
            FeatureType featureTypeToUse;
            if (!CheckCompatibilityAndAdjustIfNecessary(applicationSettings, featureType, out featureTypeToUse))
            {
                return null;
            }


            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddFeatureType(featureTypeToUse)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            return WebAccessor.Get<IFeatureTree>(
                        ServiceName, "GetFeatureTree", queryString.ToString()
                   );
        }

        public IGenericResponse DumpRuleData(
            IApplicationSettings applicationSettings
            )
        {
            // The query string is just the context's own ToString(), with no provider id added.
            var queryString = applicationSettings.CurrentQueryContext;

            return WebAccessor.Get<IGenericResponse>(
                        ServiceName, "DumpRuleData", queryString.ToString()
                   );
        }

        /// <summary>
        /// Creates a rule through a GET and returns the long id the server sends back.
        /// featureParameterScript goes in as given. Only query scripts, in CreateConstraint,
        /// UpdateConstraint and EvaluateQueryScript, pass through ConvertToHttpHeaderSavedString.
        /// </summary>
        public long CreateRule(
            string ruleName,
            string ruleDescription,
            long featureId,
            string featureParameterScript,
            IApplicationSettings applicationSettings,
            RuleType ruleType = RuleType.Search
            )
        {
            var queryString =
            (
                new QueryStringBuilder(
                    applicationSettings.CurrentQueryContext
                )
                .AddRuleName(ruleName)
                .AddRuleDescription(ruleDescription)
                .AddRuleFeatureId(featureId)
                .AddFeatureParameterScript(featureParameterScript)
                .AddRuleType(ruleType)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            return WebAccessor.Get<long>(
                        ServiceName, "CreateRule", queryString.ToString()
                   );
        }

        /// <summary>
        /// The new sequence is tied to ownerRuleId and groupId and gets the server's long id back.
        /// The image id goes through AddImageId here but through AddSequenceImageId in
        /// UpdateSequence, so the create and update calls use different builder methods for it.
        /// </summary>
        public long CreateSequence(
            string seqName,
            string seqDescription,
            long ownerRuleId,
            long groupId,
            int imageId,
            IApplicationSettings applicationSettings,
            RuleType ruleType = RuleType.Search
            )
        {
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddSequenceName(seqName)
                .AddSequenceDescription(seqDescription)
                .AddOwnerRuleId(ownerRuleId)
                .AddGroupId(groupId)
                .AddImageId(imageId)
                .AddRuleType(ruleType)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );


            return WebAccessor.Get<long>(
                        ServiceName, "CreateSequence", queryString.ToString()
                   );
        }

        /// <summary>
        /// Returns an int, unlike the other Create methods, which return long. UpdateSequence takes
        /// its groupId as an int, while UpdateSequenceGroup and DeleteSequenceGroup take long ids,
        /// into which the int widens without loss.
        /// </summary>
        public int CreateSequenceGroup(string groupName, IApplicationSettings applicationSettings)
        {
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddGroupName(groupName)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );


            return WebAccessor.Get<int>(
                        ServiceName, "CreateSequenceGroup", queryString.ToString()
                   );
        }

        /// <summary>
        /// Attaches the operation to ownerSeqId and returns the new operation id.
        /// operationRankingAlgorithmType is an optional Int16 and is handed to the builder as is,
        /// null included. ruleType defaults to Search, as in the other Create methods.
        /// </summary>
        public long CreateOperation(
            string operName,
            string operDescription,
            long ownerSeqId,
            Int16? operationRankingAlgorithmType,
            IApplicationSettings applicationSettings,
            RuleType ruleType = RuleType.Search
            )
        {
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOperationName(operName)
                .AddOperationDescription(operDescription)
                .AddOwnerSequenceId(ownerSeqId)
                .AddOperationRankingAlgorithmType(operationRankingAlgorithmType)
                .AddRuleType(ruleType)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );


            return WebAccessor.Get<long>(
                        ServiceName, "CreateOperation", queryString.ToString()
                   );
        }

        /// <summary>
        /// The constraint type travels as its enum name from ToString(). The script is altered by
        /// ConvertToHttpHeaderSavedString before it is added, so the stored text can differ from
        /// queryScript by a space after some '&lt;' characters, for example "a&lt;b" is stored as
        /// "a&lt; b".
        /// </summary>
        public long CreateConstraint(
            string constraintName,
            RuleConstraintTypes constraintType,
            string constraintDescription,
            long ownerOperId,
            string queryScript,
            IApplicationSettings applicationSettings,
            RuleType ruleType = RuleType.Search
            )
        {
            var queryString =
            (
                new QueryStringBuilder(
                    applicationSettings.CurrentQueryContext
                )
                .AddOwnerOperationId(ownerOperId)
                .AddConstraintName(constraintName)
                .AddConstraintDescription(constraintDescription)
                .AddConstraintType(constraintType.ToString())
                .AddQueryScript(/* call to ConvertToHttpHeaderSavedString is here */ ConvertToHttpHeaderSavedString(queryScript))
                .AddRuleType(ruleType)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );


            return WebAccessor.Get<long>(
                        ServiceName, "CreateConstraint", queryString.ToString()
                   );
        }

        // returns a dictionary of long (id) and string (name) pairs

        public Dictionary<long, string> ListRules(
            IApplicationSettings applicationSettings,
            RuleTypeSelectionMode selectionMode = RuleTypeSelectionMode.SearchSystemOrCustom
            )
        {
            Dictionary<long, string> retNames = null;

            // selectionMode defaults to SearchSystemOrCustom here and in every other List method
            // that takes it, so callers that leave it out all ask for the same selection.
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddRuleTypeSelectionMode(selectionMode)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            // The Select below passes each pair through unchanged, so the dictionary is built
            // straight from EntityId and EntityName of each returned item.
            var idNamePairs = WebAccessor.GetEnumerable<IEntityIdNamePair>(
                        ServiceName, "ListRules", queryString.ToString()
                   );

            // A null response gives a null dictionary, not an empty one. ToDictionary throws if
            // the server returns a duplicate EntityId. The same holds for the other List methods
            // below.
            if (idNamePairs != null)
                retNames =
                    idNamePairs
                    .Select(rIdNm => rIdNm)
                    .ToDictionary(
                    rIdNm => rIdNm.EntityId,
                    rIdNm => rIdNm.EntityName
                    );

            return retNames;
        }

        /// <summary>
        /// Lists the sequences owned by ownerRuleId as id-to-name pairs, with the same null result
        /// for a null reply and the same exception on duplicate ids as ListRules.
        /// </summary>
        public Dictionary<long, string> ListSequences(
            long ownerRuleId,
            IApplicationSettings applicationSettings,
            RuleTypeSelectionMode selectionMode = RuleTypeSelectionMode.SearchSystemOrCustom
            )
        {
            Dictionary<long, string> retNames = null;
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOwnerRuleId(ownerRuleId)
                .AddRuleTypeSelectionMode(selectionMode)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            var idNamePairs = WebAccessor.GetEnumerable<IEntityIdNamePair>(
                        ServiceName, "ListSequences", queryString.ToString()
                   );

            if (idNamePairs != null)
                retNames =
                    idNamePairs
                    .Select(sIdNm => sIdNm)
                    .ToDictionary(
                    sIdNm => sIdNm.EntityId,
                    sIdNm => sIdNm.EntityName
                    );

            return retNames;
        }

        /// <summary>
        /// Lists the operations owned by ownerSeqId, turned into a dictionary exactly as in
        /// ListRules and ListSequences.
        /// </summary>
        public Dictionary<long, string> ListOperations(
            long ownerSeqId,
            IApplicationSettings applicationSettings,
            RuleTypeSelectionMode selectionMode = RuleTypeSelectionMode.SearchSystemOrCustom
            )
        {
            Dictionary<long, string> retNames = null;
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOwnerSequenceId(ownerSeqId)
                .AddRuleTypeSelectionMode(selectionMode)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );


            var idNamePairs = WebAccessor.GetEnumerable<IEntityIdNamePair>(
                        ServiceName, "ListOperations", queryString.ToString()
                   );

            if (idNamePairs != null)
                retNames =
                    idNamePairs
                    .Select(opIdNm => opIdNm)
                    .ToDictionary(
                    opIdNm => opIdNm.EntityId,
                    opIdNm => opIdNm.EntityName
                    );

            return retNames;
        }

        /// <summary>
        /// Returns the matching ids as a list rather than a dictionary, so repeated ids in the
        /// reply are kept as they are instead of making ToDictionary throw.
        /// </summary>
        public IList<long> ListOperationIdsMatchingName(
            IApplicationSettings applicationSettings,
            string operationName,
            RuleTypeSelectionMode selectionMode = RuleTypeSelectionMode.SearchSystemOrCustom
            )
        {
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOperationName(operationName)
                .AddRuleTypeSelectionMode(selectionMode)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            return WebAccessor.GetEnumerable<long>(
                        ServiceName, "ListOperationIdsMatchingName", queryString.ToString()
                   );
        }

        /// <summary>
        /// Convert.ToString on the enum gives the same name text as constraintType.ToString() in
        /// CreateConstraint, so listing and creating send the constraint type in the same form.
        /// </summary>
        public Dictionary<long, string> ListConstraints(
            long ownerOperId,
            RuleConstraintTypes ruleCstType,
            IApplicationSettings applicationSettings,
            RuleTypeSelectionMode selectionMode = RuleTypeSelectionMode.SearchSystemOrCustom
            )
        {
            Dictionary<long, string> retNames = null;
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOwnerOperationId(ownerOperId)
                .AddConstraintType(Convert.ToString(ruleCstType))
                .AddRuleTypeSelectionMode(selectionMode)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );


            var idNamePairs = WebAccessor.GetEnumerable<IEntityIdNamePair>(
                        ServiceName, "ListConstraints", queryString.ToString()
                   );

            if (idNamePairs != null)
                retNames =
                    idNamePairs
                    .Select(cstIdNm => cstIdNm)
                    .ToDictionary(
                    cstIdNm => cstIdNm.EntityId,
                    cstIdNm => cstIdNm.EntityName
                    );

            return retNames;
        }

        /// <summary>
        /// Fetches one rule by its id. GetSequenceData, GetOperationData and GetConstraintData
        /// below follow the same pattern for the three lower levels. Each one uses the unchanged
        /// current context plus the provider id, and returns the reply as deserialized.
        /// </summary>
        public IToolSelectorRule GetRuleData(
            long ruleId, IApplicationSettings applicationSettings)
        {
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddRuleId(ruleId)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            return WebAccessor.Get<IToolSelectorRule>(
                        ServiceName, "GetRuleData", queryString.ToString()
                   );
        }

        public IToolSelectorSequence GetSequenceData(
            long sequenceId, IApplicationSettings applicationSettings)
        {

            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddSequenceId(sequenceId)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            return WebAccessor.Get<IToolSelectorSequence>(
                        ServiceName, "GetSequenceData", queryString.ToString()
                   );
        }

        public IToolSelectorOperation GetOperationData(
            long operationId, IApplicationSettings applicationSettings)
        {

            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOperationId(operationId)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            return WebAccessor.Get<IToolSelectorOperation>(
                        ServiceName, "GetOperationData", queryString.ToString()
                   );
        }

        public IToolSelectorConstraint GetConstraintData(
            long constraintId, IApplicationSettings applicationSettings)
        {
            var queryString =
               (
                   new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                   .AddConstraintId(constraintId)
                   .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
               );

            return WebAccessor.Get<IToolSelectorConstraint>(
                        ServiceName, "GetConstraintData", queryString.ToString()
                   );
        }

        public IGenericResponse UpdateRule(
                long ruleId,
                string ruleName,
                string ruleDescription,
                long featureId,
                string featureParameterScript,
                IApplicationSettings applicationSettings
            )
        {
            // Rule id, name and description are always sent. The feature id and the script are
            // added to this same builder afterwards, through calls whose return values are not
            // kept.
            var queryString =
               (
                   new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                   .AddRuleId(ruleId)
                   .AddRuleName(ruleName).AddRuleDescription(ruleDescription)
                   .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)

               );

            // Add featureId only if not zero or negative
            if (featureId > 0)
            {
                queryString.AddFeatureId((int)featureId);
            }

            // The script is added on every call, whether or not the feature id was skipped above.
            // Like CreateRule, it is sent without ConvertToHttpHeaderSavedString.
            queryString.AddFeatureParameterScript(featureParameterScript);

            return WebAccessor.Get<IGenericResponse>(
                        ServiceName, "UpdateRule", queryString.ToString()
                   );
        }


        // Update a ranking rule sequence

        public IGenericResponse UpdateSequence(
            long sequenceId,
            string sequenceName,
            string seqDescription,
            string seqOrder,
            int groupId,
            int sequenceImageId,
            IApplicationSettings applicationSettings
            )
        {
            // seqOrder is passed as a string, as are operOrder and cstOrder in the two update
            // methods below. Whatever text the caller gives goes to AddOrder unchanged, so the
            // caller controls its format.
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddSequenceId(sequenceId)
                .AddSequenceName(sequenceName)
                .AddSequenceDescription(seqDescription)
                .AddOrder(seqOrder)
                .AddGroupId(groupId)
                .AddSequenceImageId(sequenceImageId)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            return WebAccessor.Get<IGenericResponse>(
                        ServiceName, "UpdateSequence", queryString.ToString()
                   );
        }

        public IGenericResponse UpdateSequenceGroup(
            long sequenceGroupId,
            string sequenceGroupName,
            IApplicationSettings applicationSettings
            )
        {
            // The group is identified by a long here, while CreateSequenceGroup hands back an int,
            // which widens into this parameter without loss.
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddSequenceGroupId(sequenceGroupId)
                .AddSequenceGroupName(sequenceGroupName)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            return WebAccessor.Get<IGenericResponse>(
                        ServiceName, "UpdateSequenceGroup", queryString.ToString()
                   );
        }

        public IGenericResponse UpdateOperation(
            long operationId,
            string operName,
            string operDescription,
            string operOrder,
            Int16? operationRankingAlgorithmType,
            IApplicationSettings applicationSettings
            )
        {
            // Updates name, description, order and ranking algorithm type in one request. The
            // owning sequence is not sent, so this call cannot move an operation to another
            // sequence.
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOperationId(operationId)
                .AddOperationName(operName)
                .AddOperationDescription(operDescription)
                .AddOrder(operOrder)
                .AddOperationRankingAlgorithmType(operationRankingAlgorithmType)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            return WebAccessor.Get<IGenericResponse>(
                        ServiceName, "UpdateOperation", queryString.ToString()
                   );
        }

        public IGenericResponse UpdateConstraint(
            long constraintId,
            string constraintName,
            string constraintDescription,
            string queryScript,
            string cstOrder,
            IApplicationSettings applicationSettings
            )
        {
            // The script is transformed by ConvertToHttpHeaderSavedString, as in CreateConstraint,
            // so created and edited constraints store the same spacing after '<'. The constraint
            // type is not sent here.
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddConstraintId(constraintId)
                .AddConstraintName(constraintName)
                .AddConstraintDescription(constraintDescription)
                .AddQueryScript(/* call to ConvertToHttpHeaderSavedString is here */ ConvertToHttpHeaderSavedString(queryScript))
                .AddOrder(cstOrder)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            return WebAccessor.Get<IGenericResponse>(
                        ServiceName, "UpdateConstraint", queryString.ToString()
                   );
        }

        public IList<IEntityIdNamePair> ListApplicationProperties(
            IApplicationSettings appSettings)
        {

            // Only the current context is sent, with no provider id, as in DumpRuleData and
            // ListNcMachinePropertyGroups.
            var queryString =
                new QueryStringBuilder(appSettings.CurrentQueryContext);

            return WebAccessor.GetEnumerable<IEntityIdNamePair>(
                        ServiceName, "ListApplicationProperties", queryString.ToString()
                   );
        }

        public IList<IEntityIdNamePair> ListFeaturePropertyIdCallOutPairs(
                IApplicationSettings appSettings,
                long featureId
            )
        {

            // The reply stays a list of pairs and is not turned into a dictionary, so duplicate
            // ids do not throw here, unlike ListRules and its siblings.
            var queryString =
                new QueryStringBuilder(
                appSettings.CurrentQueryContext)
                .AddFeatureId((int)featureId)
                .AddToolAdvisorProviderIdOpt(appSettings.ToolAdvisorProviderIdCsv)
                ;

            return WebAccessor.GetEnumerable<IEntityIdNamePair>(
                        ServiceName, "ListFeaturePropertyIdCallOutPairs", queryString.ToString()
                   );
        }

        public IList<IEntityIdNamePair> ListRankingAlgorithmIdNamePairs(
            IApplicationSettings applicationSettings
            )
        {

            var queryContext = applicationSettings.CurrentQueryContext;

            // Starts from a builder with no context, so only the staging flag, the brand list and
            // the provider id are sent, and other context fields such as the publisher id are left
            // out. string.Join<Brand> writes each brand's enum name, so a list holding only
            // Brand.Elrenor gives "Elrenor".
            var queryString =
                new QueryStringBuilder(
                null)
                .AddUseStagingArea(queryContext.UseStagingDatabase)
                .AddBrandList(string.Join<Brand>(",", queryContext.Brands))
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
                ;

            return WebAccessor.GetEnumerable<IEntityIdNamePair>(
                        ServiceName, "ListRankingAlgorithmIdNamePairs", queryString.ToString()
                   );
        }

        public IGenericResponse ValidateRuleScript(
            string ruleScript, IApplicationSettings applicationSettings)
        {
            // All failures, including errors while building the query, are rethrown as
            // ClientWebServiceException with the same message and the original as the inner
            // exception.
            try
            {
                // The raw script goes into the query string as given. Unlike query scripts, no
                // space is inserted after '<' here.
                var queryString =
                (
                    new QueryStringBuilder(
                        applicationSettings.CurrentQueryContext)
                    .AddRuleScript(ruleScript)
                    .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
                );
                return WebAccessor.Get<IGenericResponse>(
                            ServiceName, "ValidateRuleScript", queryString.ToString()
                       );
            }
            catch (Exception ex)
            {   // Not showing to user
                throw new ClientWebServiceException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Posts the script in a body instead of the query string. ToolItemId is fixed at 0 and no
        /// previous or original parameter values are set. ValidateFeatureParameterScript further
        /// down posts to the same "ValidateFeatureParameterScript" operation with those fields
        /// filled in.
        /// </summary>
        public IList<IStringPair> ValidatePreconditionRuleScript(
            string ruleScript,
            IApplicationSettings applicationSettings,
            OnResult<IList<IStringPair>> onResult = null)
        {
            try
            {
                // The context is turned into the QueryContextFields data contract so it can travel
                // in the body. Its units are left as they are, while
                // ValidateFeatureParameterScript overrides them.
                var vfpsInput =
                    new ValidateFeatureParameterScriptInput
                    {
                        QueryContextFields = new DataContracts.QueryContextFields(applicationSettings.CurrentQueryContext),
                        ToolItemId = 0,
                        FeatureParameterScript = ruleScript,
                        ToolAdvisorProviderIdCsv = applicationSettings.ToolAdvisorProviderIdCsv
                    };

                return WebAccessor.Post<ValidateFeatureParameterScriptInput, IList<IStringPair>>(
                        ServiceName, "ValidateFeatureParameterScript",
                        postObj: vfpsInput,
                        onResult: onResult);
            }
            catch (Exception ex)
            {   // Not showing to user
                throw new ClientWebServiceException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Evaluates the script text passed in, rather than stored components looked up by id.
        /// optFeatureId, the parameter pairs and the ranking pairs go along with it. evaluationMode
        /// defaults to Both and maxNbOfRowsForRankingInfo to 0.
        /// </summary>
        public IList<IRuleEvaluationResultRecord>
        EvaluateQueryScript(
            string queryScript,
            Dictionary<string, string> featureParameterToValue,
            long optFeatureId,
            IApplicationSettings applicationSettings,
            RuleEngineEvaluationMode evaluationMode = RuleEngineEvaluationMode.Both,
            Dictionary<RuleRankingParameters, string> rankingInputParameterToValue = null,
            int maxNbOfRowsForRankingInfo = 0)
        {
            try
            {
                string csvParms;
                string csvValues;
                RuleEngineUtil.ConvertTableToPairOfStrings(
                    featureParameterToValue,
                    ',',
                    out csvParms,
                    out csvValues);

                string rkInputCsvParams;
                string rkInputCsvValues;
                // The enum keys are turned into their names in a new dictionary, so the defaults
                // added by SetUpRankingInputParameters never reach the caller's dictionary.
                RuleEngineUtil.ConvertTableToPairOfStrings(
                    SetUpRankingInputParameters(rankingInputParameterToValue == null ? null : rankingInputParameterToValue.ToDictionary(p => p.Key.ToString(), p => p.Value)),
                    ',',
                    out rkInputCsvParams,
                    out rkInputCsvValues);
                // Uses the unchanged context, so no units override is sent, and no provider id or
                // rule type selection mode is added, unlike EvaluateRuleComponent.
                var queryString =
                (
                    new QueryStringBuilder(
                    applicationSettings.CurrentQueryContext)
                    .AddQueryScript(/* call to ConvertToHttpHeaderSavedString is here */ ConvertToHttpHeaderSavedString(queryScript))
                    .AddOptFeatureId(optFeatureId)
                    .AddFeatureParameters(csvParms)
                    .AddFeatureValues(csvValues)
                    .AddEvaluationMode(evaluationMode)
                    .AddRankingInputParameter(rkInputCsvParams)
                    .AddRankingInputValue(rkInputCsvValues)
                    .AddMaxNbOfRowsForRankingInfo(maxNbOfRowsForRankingInfo)
                );
                // GetEnumerable takes the timeout as its fifth argument, so the null before it
                // fills the slot between the query string and the timeout.
                return WebAccessor.GetEnumerable<IRuleEvaluationResultRecord>(
                         ServiceName, "EvaluateQueryScript", queryString.ToString(), null,
                         MaxHttpTimeoutMillis
                    );
            }
            catch (Exception ex)
            {
                throw new ClientWebServiceException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Evaluate a query rule component
        /// </summary>
        public IList<IRuleEvaluationResultRecord>
        EvaluateRuleComponent(
            string ruleCompIds,
            string ruleCompTypes,
            long featureId,
            Dictionary<string, string> featureParameterToValue,
            IApplicationSettings applicationSettings,
            Units units,
            string additionalPropIds = null,
            RuleEngineEvaluationMode evaluationMode = RuleEngineEvaluationMode.Both,
            RuleTypeSelectionMode selectionMode = RuleTypeSelectionMode.SearchSystemOrCustom,
            Dictionary<RuleRankingParameters, string> rankingInputParameterToValue = null,
            int maxNbOfRowsForRankingInfo = 0)
        {
            try
            {
                string csvParms;
                string csvValues;
                RuleEngineUtil.ConvertTableToPairOfStrings(
                    featureParameterToValue,
                    ',',
                    out csvParms,
                    out csvValues);

                string rkInputCsvParams;
                string rkInputCsvValues;
                RuleEngineUtil.ConvertTableToPairOfStrings(
                    SetUpRankingInputParameters(rankingInputParameterToValue == null ? null : rankingInputParameterToValue.ToDictionary(p => p.Key.ToString(), p => p.Value)),
                    ',',
                    out rkInputCsvParams,
                    out rkInputCsvValues);
                // Units are overridden here. CreateUriForEvaluateRuleComponentAndDownLoadResult
                // adds the same fields but on the unchanged context, so the list returned here and
                // the downloaded result can be built with different units.
                var queryString =
                (
                    new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, null, null, null, units, null))
                    .AddRuleComponentIds(ruleCompIds)
                    .AddRuleComponentTypes(ruleCompTypes)
                    .AddFeatureId((int)featureId)
                    .AddFeatureParameters(csvParms)
                    .AddFeatureValues(csvValues)
                    .AddOptAdditionalPropIds(additionalPropIds)
                    .AddEvaluationMode(evaluationMode)
                    .AddRankingInputParameter(rkInputCsvParams)
                    .AddRankingInputValue(rkInputCsvValues)
                    .AddMaxNbOfRowsForRankingInfo(maxNbOfRowsForRankingInfo)
                    .AddRuleTypeSelectionMode(selectionMode)
                    .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
                );
                return WebAccessor.GetEnumerable<IRuleEvaluationResultRecord>(
                            ServiceName, "EvaluateRuleComponent", queryString.ToString(), null,
                            MaxHttpTimeoutMillis);
            }
            catch (Exception ex)
            {
                throw new ClientWebServiceException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Ranks adapters for msObjectId against the wpsObjectIds list in one GET with the
        /// five-minute timeout. Feature and ranking pairs are sent, while ncMachParameters is
        /// accepted but not used. No provider id and no rule type selection mode are added.
        /// </summary>
        public IList<IRuleEvaluationResultRecord>
        EvaluateAndRankAdapters(
            IApplicationSettings applicationSettings,
            Units units,
            long msObjectId,
            List<long> wpsObjectIds,
            Dictionary<string, string> ncMachParameters,
            Dictionary<string, string> featureParameterToValue,
            Dictionary<string, string> rankingInputParameterToValue,
            int maxNbOfRowsForRankingInfo)
        {
            // The result is held here and returned after the try block, so any failure inside it
            // leaves nothing returned and surfaces only as the rethrown ClientWebServiceException.
            IList<IRuleEvaluationResultRecord> retEvalRecs = null;
            try
            {
                string csvParms;
                string csvValues;
                RuleEngineUtil.ConvertTableToPairOfStrings(
                    featureParameterToValue,
                    ',',
                    out csvParms,
                    out csvValues);

                string rkInputCsvParams;
                string rkInputCsvValues;
                // This dictionary goes out as given, without SetUpRankingInputParameters, so no
                // ranking defaults are added here. The same goes for ncMachParameters, which is
                // not added to the query at all.
                RuleEngineUtil.ConvertTableToPairOfStrings(
                    rankingInputParameterToValue, ',', out rkInputCsvParams, out rkInputCsvValues);
                var queryString =
                (
                    new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, null, null, null, units, null))
                    .AddFeatureParameters(csvParms)
                    .AddFeatureValues(csvValues)
                    .AddRankingInputParameter(rkInputCsvParams)
                    .AddRankingInputValue(rkInputCsvValues)
                    .AddMaxNbOfRowsForRankingInfo(maxNbOfRowsForRankingInfo)
                    .AddMsObjectId(msObjectId)
                    .AddWpsObjectIdCsv(wpsObjectIds.ToCsv(","))
                );
                retEvalRecs = WebAccessor.GetEnumerable<IRuleEvaluationResultRecord>(
                            ServiceName, "EvaluateAndRankAdapters", queryString.ToString(), null, MaxHttpTimeoutMillis);
            }
            catch (Exception ex)
            {
                throw new ClientWebServiceException(ex.Message, ex);
            }
            return retEvalRecs;
        }

        /// <summary>
        /// Posts a SmartSearchRankingInput body instead of building a query string. No timeout is
        /// passed to Post, so the accessor's default applies, unlike the query-string ranking call
        /// above. Errors are not wrapped here.
        /// </summary>
        public IList<IRuleEvaluationResultRecord>
        RankInserts(
            IApplicationSettings applicationSettings,
            Units units,
            long cutterObjectId,
            List<long> insertObjectIds,
            DataContracts.Filters.ClientFilterContext filterContext,
            Dictionary<string, string> ncMachParameters, // possibly a null
            bool adjustForNcMachine,
            Dictionary<string, string> rankingInputParameterToValue,
            OnResult<IList<IRuleEvaluationResultRecord>> onResult = null)
        {
            // Units come from the argument. The context is then converted into QueryContextFields
            // for the body, as the validation posts do.
            var qryCtx = new QueryContext(applicationSettings.CurrentQueryContext, null, null, null, units, null);

            // Unlike the query-string methods, this passes the caller's dictionary straight to
            // SetUpRankingInputParameters, so the defaults are added to the caller's own instance.
            Dictionary<string, string> rkInputParms = SetUpRankingInputParameters(rankingInputParameterToValue);
            var smtSearchInput = new SmartSearchRankingInput()
            {
                QueryContextFields = new DataContracts.QueryContextFields(qryCtx),
                CutterObjectId = cutterObjectId,
                InsertObjectIds = insertObjectIds,
                NcMachParameters = ncMachParameters,   // null allowed
                AdjustForNcMachine = adjustForNcMachine,
                RankingInputParameters = rkInputParms,
                FilterContext = filterContext
            };

            // onResult is forwarded as is, and the deserialized records are returned to the
            // caller.
            return WebAccessor.Post<SmartSearchRankingInput, IList<IRuleEvaluationResultRecord>>(
                ServiceName, "RankInserts", postObj: smtSearchInput,
                onResult: onResult);

        }

        /// <summary>
        /// Sends the cutter id and the insert ids as one comma-joined value, over the unit-adjusted
        /// context, and waits up to MaxHttpTimeoutMillis. No provider id is added.
        /// </summary>
        public ISmartSearchData GetSmartSearchPropertyGroups(
            IApplicationSettings applicationSettings,
            Units units,
            long cutterObjectId,
            List<long> insertObjectIds
        )
        {
            var queryString =
            (
                new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, null, null, null, units, null))
                .AddCutterObjectId(cutterObjectId)
                .AddInsertObjectIdCsv(insertObjectIds.ToCsvOpt(returnNullCsv: MiviNor.Common.ReturnNullCsv.WhenNullOrEmpty, joinSeparator: ","))
            );
            return WebAccessor.Get<ISmartSearchData>(
                ServiceName, "GetSmartSearchPropertyGroups", queryString.ToString(),
                null, null, MaxHttpTimeoutMillis);
        }

        /// <summary>
        /// Builds the request URI through CreateUriForEvaluateRuleComponentAndDownLoadResult and
        /// writes the reply to destinationFilePath with the five-minute timeout. The Stream
        /// overload below shares every argument except the file path.
        /// </summary>
        public void 
        EvaluateRuleComponentAndDownLoadResult(            
            string destinationFilePath,
            string ruleCompIds,
            string ruleCompTypes,
            long featureId,
            Dictionary<string, string> featureParameterToValue,
            IApplicationSettings applicationSettings,
            string additionalPropIds = null,
            RuleEngineEvaluationMode evaluationMode = RuleEngineEvaluationMode.Both,
            RuleTypeSelectionMode selectionMode = RuleTypeSelectionMode.SearchSystemOrCustom,
            Dictionary<RuleRankingParameters, string> rankingInputParameterToValue = null,
            int maxNbOfRowsForRankingInfo = 0
            )
        {
            try
            {
                var uri =
                    CreateUriForEvaluateRuleComponentAndDownLoadResult(		                    
			            ruleCompIds,
			            ruleCompTypes,
			            featureId,
			            featureParameterToValue,
			            applicationSettings,
			            additionalPropIds,
			            evaluationMode,
			            selectionMode,
			            rankingInputParameterToValue,
			            maxNbOfRowsForRankingInfo);

                // DownloadFile returns a FileInfo elsewhere in this class. Here that value is not
                // kept, so a caller learns of success only by the absence of an exception.
                this.WebAccessor.DownloadFile(uri, destinationFilePath, MaxHttpTimeoutMillis);
            }
            catch (Exception ex)
            {
                throw new ClientWebServiceException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns the download as a Stream instead of writing a file. Nothing in this method
        /// disposes it, so the caller owns the stream and must close it.
        /// </summary>
        public Stream 
        EvaluateRuleComponentAndDownLoadResult(            
            string ruleCompIds,
            string ruleCompTypes,
            long featureId,
            Dictionary<string, string> featureParameterToValue,
            IApplicationSettings applicationSettings,
            string additionalPropIds = null,
            RuleEngineEvaluationMode evaluationMode = RuleEngineEvaluationMode.Both,
            RuleTypeSelectionMode selectionMode = RuleTypeSelectionMode.SearchSystemOrCustom,
            Dictionary<RuleRankingParameters, string> rankingInputParameterToValue = null,
            int maxNbOfRowsForRankingInfo = 0
            )
        {
            try
            {
                var uri = 
                    CreateUriForEvaluateRuleComponentAndDownLoadResult(			            
			            ruleCompIds,
			            ruleCompTypes,
			            featureId,
			            featureParameterToValue,
			            applicationSettings,
			            additionalPropIds,
			            evaluationMode,
			            selectionMode,
			            rankingInputParameterToValue,
			            maxNbOfRowsForRankingInfo);

                // Just return the download stream
                return this.WebAccessor.DownloadData(uri, timeoutMillisOpt: MaxHttpTimeoutMillis);
            }
            catch (Exception ex)
            {
                throw new ClientWebServiceException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Public so a caller can get the relative URI without downloading. Both download overloads
        /// go through it, so a change here changes both. It sends no request itself, so its try
        /// block only rewraps errors raised while the strings are being built.
        /// </summary>
        public string 
        CreateUriForEvaluateRuleComponentAndDownLoadResult(
            string ruleCompIds,
            string ruleCompTypes,
            long featureId,
            Dictionary<string, string> featureParameterToValue,
            IApplicationSettings applicationSettings,
            string additionalPropIds = null,
            RuleEngineEvaluationMode evaluationMode = RuleEngineEvaluationMode.Both,            
            RuleTypeSelectionMode selectionMode = RuleTypeSelectionMode.SearchSystemOrCustom,
            Dictionary<RuleRankingParameters, string> rankingInputParameterToValue = null,
            int maxNbOfRowsForRankingInfo = 0
            )
        {
            try
            {
                string csvParms;
                string csvValues;
                RuleEngineUtil.ConvertTableToPairOfStrings(
                    featureParameterToValue,
                    ',',
                    out csvParms, out csvValues
                );

                string rkInputCsvParams;
                string rkInputCsvValues;
                RuleEngineUtil.ConvertTableToPairOfStrings(
                    SetUpRankingInputParameters(rankingInputParameterToValue == null ? null : rankingInputParameterToValue.ToDictionary(p => p.Key.ToString(), p => p.Value)),
                    ',',
                    out rkInputCsvParams,
                    out rkInputCsvValues
                );

                // Uses the unchanged context, so no units override is possible here, while
                // EvaluateRuleComponent adds the same fields over a unit-adjusted context.
                var queryString =
                (
                    new QueryStringBuilder(
                        applicationSettings.CurrentQueryContext)
                    .AddRuleComponentIds(ruleCompIds)
                    .AddRuleComponentTypes(ruleCompTypes)
                    .AddFeatureId((int)featureId)
                    .AddFeatureParameters(csvParms)
                    .AddFeatureValues(csvValues)
                    .AddOptAdditionalPropIds(additionalPropIds)
                    .AddEvaluationMode(evaluationMode)
                    .AddRankingInputParameter(rkInputCsvParams)
                    .AddRankingInputValue(rkInputCsvValues)
                    .AddMaxNbOfRowsForRankingInfo(maxNbOfRowsForRankingInfo)
                    .AddRuleTypeSelectionMode(selectionMode)
                    .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
                );

                // The "?" is added only when the query string is not empty. The result is a
                // relative URI built on ServiceName.
                var uri =
                    ServiceName + "/" +
                    "EvaluateRuleComponentAndDownLoadResult" +
                    ((queryString.ToString() ?? "").Length > 0
                        ? "?"
                        : "") +
                    queryString;

                // With ServiceName S and query q, this gives
                // "S/EvaluateRuleComponentAndDownLoadResult?q", and with an empty query it gives
                // "S/EvaluateRuleComponentAndDownLoadResult".
                return uri;
            }
            catch (Exception ex)
            {
                throw new ClientWebServiceException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Evaluates one stored rule by id. It takes no current parameter values, only the optional
        /// previous and original pairs below. The request uses the accessor's default timeout, not
        /// MaxHttpTimeoutMillis, even though it is an evaluation call.
        /// </summary>
        public IList<IRuleEvaluationResultRecord>
        EvaluatePreconditionRule(
            long ruleId,
            long featureId,
            IApplicationSettings applicationSettings,
            Units units,
            long toolItemId = 0,
            string additionalPropIds = null,
            Dictionary<string, string> prevFeatureParameterToValue = null,
            Dictionary<string, string> origFeatureParameterToValue = null,
            RuleEngineEvaluationMode evaluationMode = RuleEngineEvaluationMode.Both,
            RuleTypeSelectionMode selectionMode = RuleTypeSelectionMode.SearchSystemOrCustom,
            Dictionary<RuleRankingParameters, string> rankingInputParameterToValue = null,
            int maxNbOfRowsForRankingInfo = 0)
        {
            try
            {
                string rkInputCsvParams;
                string rkInputCsvValues;
                RuleEngineUtil.ConvertTableToPairOfStrings(
                    SetUpRankingInputParameters(rankingInputParameterToValue == null ? null : rankingInputParameterToValue.ToDictionary(p => p.Key.ToString(), p => p.Value)),
                    ',',
                    out rkInputCsvParams,
                    out rkInputCsvValues);
                // toolItemId defaults to 0 and is always passed to AddOptToolItemId. Units come
                // from the argument through a new QueryContext.
                var queryString =
                (
                    new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, null, null, null, units, null))
                    .AddRuleId(ruleId)
                    .AddFeatureId((int)featureId)
                    .AddOptToolItemId(toolItemId)
                    .AddOptAdditionalPropIds(additionalPropIds)
                    .AddEvaluationMode(evaluationMode)
                    .AddRankingInputParameter(rkInputCsvParams)
                    .AddRankingInputValue(rkInputCsvValues)
                    .AddMaxNbOfRowsForRankingInfo(maxNbOfRowsForRankingInfo)
                    .AddRuleTypeSelectionMode(selectionMode)
                    .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
                );

                // Previous and original parameter pairs are added only when present and non-empty,
                // so empty dictionaries add nothing to the request.
                if (prevFeatureParameterToValue != null && prevFeatureParameterToValue.Any())
                {
                    string csvParms;
                    string csvValues;
                    RuleEngineUtil.ConvertTableToPairOfStrings(
                        prevFeatureParameterToValue,
                        ',',
                        out csvParms,
                        out csvValues
                    );

                    queryString.AddOptPrevFeatureParameters(csvParms)
                        .AddOptPrevFeatureValues(csvValues);
                }

                if (origFeatureParameterToValue != null && origFeatureParameterToValue.Any())
                {
                    string csvParms;
                    string csvValues;
                    RuleEngineUtil.ConvertTableToPairOfStrings(
                        origFeatureParameterToValue,
                        ',',
                        out csvParms,
                        out csvValues
                    );

                    queryString.AddOptOrigFeatureParameters(csvParms)
                        .AddOptOrigFeatureValues(csvValues);
                }

                return WebAccessor.GetEnumerable<IRuleEvaluationResultRecord>(
                            ServiceName, "EvaluatePreconditionRule", queryString.ToString()
                    );
            }
            catch (Exception ex)
            {
                throw new ClientWebServiceException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Extract the property ids used in the query script of a rule component
        /// </summary>
        public IList<PropId>
        ExtractPropertyIdsUsedInQueryScript(
            string ruleCompIds,
            string ruleCompTypes,
            long featureId,
            Dictionary<string, string> featureParameterToValue,
            IApplicationSettings applicationSettings
            )
        {
            // Sends the same component and parameter fields as EvaluateRuleComponent, over the
            // unchanged context, without evaluation mode or ranking fields, and with the default
            // timeout.
            try
            {
                string csvParms;
                string csvValues;
                RuleEngineUtil.ConvertTableToPairOfStrings(
                    featureParameterToValue,
                    ',',
                    out csvParms,
                    out csvValues);
                var queryString =
                (
                    new QueryStringBuilder(
                        applicationSettings.CurrentQueryContext)
                    .AddRuleComponentIds(ruleCompIds)
                    .AddRuleComponentTypes(ruleCompTypes)
                    .AddFeatureId((int)featureId)
                    .AddFeatureParameters(csvParms)
                    .AddFeatureValues(csvValues)
                    .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
                );
                // The server returns plain ints, which are cast to PropId one by one.
                return WebAccessor.GetEnumerable<int>(
                            ServiceName, "ExtractPropertyIdsUsedInQueryScript", queryString.ToString()
                    ).Cast<PropId>().ToList();
            }
            catch (Exception ex)
            {
                throw new ClientWebServiceException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Evaluate a rule componant
        /// </summary>
        public IList<IRuleEvaluationResultRecord>
        EvaluateRuleComponentWithPreCondition(
            string ruleCompIds,
            string ruleCompTypes,
            long featureId,
            Dictionary<string, string> featureParameterToValue,
            IApplicationSettings applicationSettings,
            RuleEngineEvaluationMode evaluationMode,
            int howManyToSelectOrZero, /*number of tool items that is to be brought up to client */
            RuleTypeSelectionMode selectionMode = RuleTypeSelectionMode.SearchSystemOrCustom,
            string additionalPropIds = null,
            Dictionary<string, string> prevFeatureParameterToValue = null,
            Dictionary<string, string> origFeatureParameterToValue = null,
            Dictionary<RuleRankingParameters, string> rankingInputParameterToValue = null,
            int maxNbOfRowsForRankingInfo = 0
            )
        {
            // Like EvaluateRuleComponent, but it also sends howManyToSelectOrZero and the optional
            // previous and original pairs. It uses the unchanged context, so no units override,
            // and the default timeout.
            try
            {
                string csvParms;
                string csvValues;
                RuleEngineUtil.ConvertTableToPairOfStrings(
                    featureParameterToValue,
                    ',',
                    out csvParms,
                    out csvValues);

                string rkInputCsvParams;
                string rkInputCsvValues;
                RuleEngineUtil.ConvertTableToPairOfStrings(
                    SetUpRankingInputParameters(rankingInputParameterToValue == null ? null : rankingInputParameterToValue.ToDictionary(p => p.Key.ToString(), p => p.Value)),
                    ',',
                    out rkInputCsvParams,
                    out rkInputCsvValues);
                var queryString =
                (
                    new QueryStringBuilder(
                        applicationSettings.CurrentQueryContext)
                    .AddRuleComponentIds(ruleCompIds)
                    .AddRuleComponentTypes(ruleCompTypes)
                    .AddFeatureId((int)featureId)
                    .AddFeatureParameters(csvParms)
                    .AddFeatureValues(csvValues)
                    .AddEvaluationMode(evaluationMode)
                    .AddHowManyToSelect(howManyToSelectOrZero)
                    .AddOptAdditionalPropIds(additionalPropIds)
                    .AddRankingInputParameter(rkInputCsvParams)
                    .AddRankingInputValue(rkInputCsvValues)
                    .AddMaxNbOfRowsForRankingInfo(maxNbOfRowsForRankingInfo)
                    .AddRuleTypeSelectionMode(selectionMode)
                    .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
                );

                if (prevFeatureParameterToValue != null && prevFeatureParameterToValue.Any())
                {
                    // Reusing csvParms and csvValues here does not alter the feature pairs already
                    // added to the builder, because those strings were passed by value. Only the
                    // new pair is appended below.
                    RuleEngineUtil.ConvertTableToPairOfStrings(
                        prevFeatureParameterToValue,
                        ',',
                        out csvParms,
                        out csvValues);

                    queryString.AddOptPrevFeatureParameters(csvParms)
                        .AddOptPrevFeatureValues(csvValues);
                }

                if (origFeatureParameterToValue != null && origFeatureParameterToValue.Any())
                {
                    RuleEngineUtil.ConvertTableToPairOfStrings(
                        origFeatureParameterToValue,
                        ',',
                        out csvParms,
                        out csvValues);

                    queryString.AddOptOrigFeatureParameters(csvParms)
                        .AddOptOrigFeatureValues(csvValues);
                }

                // No timeout is passed, so the accessor's default applies, unlike the five-minute
                // limit in EvaluateRuleComponent.
                return WebAccessor.GetEnumerable<IRuleEvaluationResultRecord>(
                            ServiceName, "EvaluateRuleComponentWithPreCondition", queryString.ToString()
                    );
            }
            catch (Exception ex)
            {
                throw new ClientWebServiceException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Delete the specified rule component using currently logged in user's credential.
        /// </summary>
        /// <param name="ruleId">Id of a rule.</param>
        /// <param name="ruleComponentType">Type of a component</param>
        /// <returns>IGenericResponse which indicates either success or failure of invocation, and its message.</returns>
        public IGenericResponse DeleteRuleComponent(
                long ruleId,
                RuleComponentTypes ruleComponentType,
                IApplicationSettings applicationSettings)
        {
            // The id goes through AddRuleComponentId together with the type's enum name from
            // ToString(), so the server gets both the id and its component type in the same
            // request.
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddRuleComponentId(ruleId)
                .AddRuleComponentType(ruleComponentType.ToString())
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            return WebAccessor.Get<IGenericResponse>(
                        ServiceName, "DeleteRuleComponent", queryString.ToString()
                   );
        }

        public IGenericResponse DeleteSequenceGroup(
            long groupId,
            IApplicationSettings applicationSettings
            )
        {
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddGroupId(groupId)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            return WebAccessor.Get<IGenericResponse>(
                        ServiceName, "DeleteSequenceGroup", queryString.ToString()
                   );
        }

        public IGenericResponse CopyRuleComponent(
                        long srcRuleComponentId,
                        long tgtRuleComponentId,
                        RuleComponentTypes ruleComponentType,
                        long featureIdForTarget,
                        bool insertBeforeTarget,
                        IApplicationSettings applicationSettings
            )
        {
            // Sends the source and target ids, the component type name, the target's feature id
            // and the insertBeforeTarget flag. The reply is returned as a generic response.
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddSrcRuleComponentId(srcRuleComponentId)
                .AddTgtRuleComponentId(tgtRuleComponentId)
                .AddRuleComponentType(ruleComponentType.ToString())
                .AddFeatureIdForTarget(featureIdForTarget)
                .AddInsertBeforeTarget(insertBeforeTarget)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );
            return WebAccessor.Get<IGenericResponse>(
                        ServiceName, "CopyRuleComponent", queryString.ToString()
                   );
        }

        /// <summary>
        /// Returns the node counts, which represents the number of sequences in the Advisor, 
        /// for all feature nodes.
        /// </summary>
        public IList<IFeatureTreeNodeSequenceCount> ListFeatureNodeSequenceCounts(IApplicationSettings applicationSettings)
        {
            var queryContext = applicationSettings.CurrentQueryContext;
            // Starts from a builder with no context and always sends LanguageId.English, whatever
            // the settings hold. The publisher id and staging flag are copied from the current
            // context, and units and brands are not sent.
            var queryString =
              (
                  new QueryStringBuilder(null)
                  .AddLanguage(LanguageId.English)
                  .AddPublisherIdOrName(queryContext.PublisherId)
                  .AddUseStagingArea(queryContext.UseStagingDatabase)
                  .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
              );

            return WebAccessor.GetEnumerable<IFeatureTreeNodeSequenceCount>(
                        ServiceName, "ListFeatureNodeSequenceCounts", queryString.ToString()
                   );

        }

        /// <summary>
        /// Both dictionaries go to ConvertTableToPairOfStrings as given, without the null-or-empty
        /// checks that EvaluatePreconditionRule makes before adding its previous and original
        /// pairs.
        /// </summary>
        public IList<IStringPair> ValidateFeatureParameterScript(
            string scriptCode,
            long toolItemId,
            Dictionary<string, string> prevfeatureParameterToValue,
            Dictionary<string, string> origfeatureParameterToValue,
            IApplicationSettings applicationSettings,
            Units units,
            string ruleName = null,
            OnResult<IList<IStringPair>> onResult = null
            )
        {
            try
            {
                string parms;
                string values;
                RuleEngineUtil.ConvertTableToPairOfStrings(
                    prevfeatureParameterToValue,
                    ',',
                    out parms,
                    out values
                );

                string oparms;
                string ovalues;
                RuleEngineUtil.ConvertTableToPairOfStrings(
                    origfeatureParameterToValue,
                    ',',
                    out oparms,
                    out ovalues
                );

                // Units come from the argument, unlike ValidatePreconditionRuleScript, which posts
                // to the same operation with the unchanged context.
                var queryContext = new QueryContext(applicationSettings.CurrentQueryContext, null, null, null, units, null);
                var vfpsInput =
                    new ValidateFeatureParameterScriptInput
                    {
                        QueryContextFields = new DataContracts.QueryContextFields(queryContext),
                        ToolItemId = toolItemId,
                        FeatureParameterScript = scriptCode,
                        RuleName = ruleName,
                        OptPrevFeatureParameters = parms,
                        OptPrevFeatureValues = values,
                        OptOrigFeatureParameters = oparms,
                        OptOrigFeatureValues = ovalues,
                        ToolAdvisorProviderIdCsv = applicationSettings.ToolAdvisorProviderIdCsv
                    };

                // Post's type arguments are inferred from vfpsInput and onResult, so this is the
                // same generic call that ValidatePreconditionRuleScript writes out explicitly.
                return WebAccessor.Post(
                        ServiceName, "ValidateFeatureParameterScript",
                        postObj: vfpsInput,
                        onResult: onResult);
            }
            catch (Exception ex)
            {   // Not showing to user
                throw new ClientWebServiceException(ex.Message, ex);
            }

        }

        public IList<IRuleEngineFunctionInfo> ListScriptingFunctionInfos(IApplicationSettings applicationSettings)
        {
            // Passes the context's own ToString() as the query, with no builder and no provider
            // id.
            return
                WebAccessor.GetEnumerable<IRuleEngineFunctionInfo>(
                       ServiceName, "ListScriptingFunctionInfos",
                       queryString: applicationSettings.CurrentQueryContext.ToString()
                  );
        }

        public IList<IRuleEngineFunctionInfo> ListFunctionCallsForConstraints(IApplicationSettings applicationSettings)
        {
            // Sends only the publisher id, from a builder with no context. The operation name on
            // the wire is "ListQueryScriptFunctionInfos", not the method's name.
            var queryString = (
                new QueryStringBuilder()
                .AddPublisherIdOrName(applicationSettings.CurrentQueryContext.PublisherId)
                );


            return
                WebAccessor.GetEnumerable<IRuleEngineFunctionInfo>(
                       ServiceName, "ListQueryScriptFunctionInfos",
                       queryString: queryString.ToString()
                  );
        }

        /// <summary>
        /// Works in two steps. UploadDocument first stores the file and returns a document id, then
        /// the Publisher service is asked to process that document. Errors from both steps,
        /// including the "Failed to upload" exception thrown below, pass through
        /// MiviNorClient.WrapException.
        /// </summary>
        public IRankingPropertyUploadStatus UploadDifferentialRankingPropertyData(string localAbsolutePathName, IApplicationSettings applicationSettings)
        {
            try
            {
                // The two false arguments are useRuleArea and fetchableByName, the same values as
                // UploadDocument's defaults.
                var docId = UploadDocument(localAbsolutePathName, applicationSettings, MiviNor.Enumerations.Doc.Access.PublicUpload, false, false);
                var queryContext = applicationSettings.CurrentQueryContext;
                // UploadDocument returns 0 when the upload gives back no document. That case
                // throws here and is then wrapped by the catch below.
                if (docId > 0)
                {
                    // The id is formatted with InvariantCulture, so it carries no culture-specific
                    // digits or separators. The staging flag goes out as the upload-to-staging
                    // parameter, and the brands are joined by their enum names.
                    var queryString =
                        (new QueryStringBuilder()
                        .AddFilePathOrDocId(docId.ToString(System.Globalization.CultureInfo.InvariantCulture))
                        .AddUploadToStagingArea(queryContext.UseStagingDatabase)
                        .AddBrandList(string.Join(",", queryContext.Brands))
                        );

                    // This goes to the Publisher service, not RuleEngine, and refers to the file
                    // by its uploaded document id.
                    return WebAccessor.Get<IRankingPropertyUploadStatus>(
                            _miviNorClient.ActiveUriBaseName + "/Publisher.svc",
                            "UploadDifferentialRankingPropertyDataFile",
                            queryString.ToString());
                }
                else
                    throw new ClientWebServiceException("Failed to upload " + localAbsolutePathName);
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Follows the same two steps as UploadDifferentialRankingPropertyData, but calls the
        /// algorithm-data operation of the Publisher service. The two methods are otherwise line
        /// for line alike, so a change to one usually needs the same change in the other.
        /// </summary>
        public IRankingPropertyUploadStatus UploadDifferentialRankingAlgorithmData(string localAbsolutePathName, IApplicationSettings applicationSettings)
        {
            try
            {
                var docId = UploadDocument(localAbsolutePathName, applicationSettings, MiviNor.Enumerations.Doc.Access.PublicUpload, false, false);
                var queryContext = applicationSettings.CurrentQueryContext;
                if (docId > 0)
                {
                    var queryString =
                        (new QueryStringBuilder()
                        .AddFilePathOrDocId(docId.ToString(CultureInfo.InvariantCulture))
                        .AddUploadToStagingArea(queryContext.UseStagingDatabase)
                        .AddBrandList(string.Join(",", queryContext.Brands))
                        );

                    return WebAccessor.Get<IRankingPropertyUploadStatus>(
                            _miviNorClient.ActiveUriBaseName + "/Publisher.svc",
                            "UploadDifferentialRankingAlgorithmDataFile",
                            queryString.ToString());
                }
                else
                    throw new ClientWebServiceException("Failed to upload " + localAbsolutePathName);
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        public void UploadRuleLocalizationData(string localAbsolutePathName, RuleDataLocalizationType ruleDataLocalizationType, IApplicationSettings applicationSettings)
        {
            try
            {
                // For the Elrenor feature brand, UploadDocument also switches the upload to the
                // ELRENOR_Feature publisher. In that case both the stored document and the brand
                // list below follow that brand.
                var docId = UploadDocument(localAbsolutePathName, applicationSettings, MiviNor.Enumerations.Doc.Access.PublicUpload, false, false);
                // For Elrenor, the brand list and staging flag come from a new context that holds
                // only that brand.
                var queryContext = applicationSettings.FeatureBrand == Brand.Elrenor ? new QueryContext(new List<Brand> { Brand.Elrenor }) : applicationSettings.CurrentQueryContext;
                // When docId is 0, nothing is sent and no error is raised, unlike the two ranking
                // upload methods.
                if (docId > 0)
                {
                    var queryString =
                        (new QueryStringBuilder()
                        .AddFilePathOrDocId(docId.ToString(CultureInfo.InvariantCulture))
                        .AddRuleDataLocalizationType(ruleDataLocalizationType)
                        .AddUploadToStagingArea(queryContext.UseStagingDatabase)
                        .AddBrandList(string.Join(",", queryContext.Brands))
                        );

                    // The string reply from the Localization service is discarded, so only an
                    // exception signals failure.
                    WebAccessor.Get<string>(
                            _miviNorClient.ActiveUriBaseName + "/Localization.svc",
                            "UploadRuleLocalizationData",
                            queryString.ToString());
                }
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Returns the stored document's id. When UploadDoc returns null, the null-conditional and
        /// ?? turn that into 0, which is the value the upload callers test with docId &gt; 0.
        /// </summary>
        public int UploadDocument(string localAbsolutePathName, IApplicationSettings applicationSettings, MiviNor.Enumerations.Doc.Access access, bool useRuleArea = false, bool fetchableByName = false)
        {
            try
            {
                // A local-time stamp to the ten-thousandth of a second is added to the file name,
                // e.g. "rules_202401021530450123.csv", so repeated uploads of the same file get
                // different names.
                var docInputFileName = Path.GetFileNameWithoutExtension(localAbsolutePathName) + "_" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + Path.GetExtension(localAbsolutePathName);
                var queryContext = applicationSettings.CurrentQueryContext;
                // Elrenor feature uploads always go under the ELRENOR_Feature publisher.
                var publisherId = applicationSettings.FeatureBrand == Brand.Elrenor ? PublisherId.ELRENOR_Feature : queryContext.PublisherId;
                // access, useRuleArea and fetchableByName are forwarded by name, and the
                // time-stamped name, not the local file name, is what the file is stored under.
                // Two uploads of the same file within one ten-thousandth of a second would still
                // get the same name.
                return _miviNorClient.FileServiceClient.UploadDoc(
                    localAbsolutePathName,
                    publisherId,
                    docInputFileName,
                    access: access, toRuleArea: useRuleArea, fetchableByName: fetchableByName)?.DocumentId ?? 0;
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        public IToolSelectorRule GetRuleByName(
            string ruleName,
            IApplicationSettings applicationSettings,
            Units units)
        {
            // Only units is overridden, through the named argument. The wire operation is
            // "GetRuleDataByName", which differs from the method name.
            var qryCtxt = new QueryContext(applicationSettings.CurrentQueryContext, units: units);
            var queryString =
            (
                new QueryStringBuilder(qryCtxt)
                .AddRuleName(ruleName)
                .AddToolAdvisorProviderIdOpt(applicationSettings.ToolAdvisorProviderIdCsv)
            );

            return WebAccessor.Get<IToolSelectorRule>(
                     ServiceName, "GetRuleDataByName", queryString.ToString());
        }

        public Dictionary<string, List<IMachiningFeatureThreadingProperties>>
        LoadRelatedFeatureEnumProperties(
            IApplicationSettings applicationSettings,
            int propertyId,
            IEnumerable<string> enumKeys
            )
        {
            // Only this property id has related properties to fetch. For any other id the method
            // returns null without sending a request.
            if (propertyId == 12296)  // 1295C_THREAD_SIZE_LIST
            {
                // The keys are joined with commas, so ["M6", "M8"] is sent as "M6,M8". No provider
                // id is added to this request.
                var queryString =
                    (
                        new QueryStringBuilder(
                            applicationSettings.CurrentQueryContext)
                        .AddTypeOfThreadList(string.Join(",", enumKeys))
                    );

                // TheMap is read straight off the reply, so the caller gets the inner dictionary
                // of thread properties keyed by string, not the wrapper object.
                return WebAccessor.Get<MachiningFeatureThreadingPropertiesMap>(
                        ServiceName, "GetThreadSizeProperties", queryString.ToString()).TheMap;
            }
            return null;
        }

        public IList<IMachiningFeaturePropertyGroup> ListNcMachinePropertyGroups(IApplicationSettings applicationSettings)
        {

            // Only the current context is sent, with no provider id and no units override.
            var queryString =
                new QueryStringBuilder(applicationSettings.CurrentQueryContext);

            return WebAccessor.GetEnumerable<IMachiningFeaturePropertyGroup>(
                        ServiceName, "ListNcMachinePropertyGroups", queryString.ToString());
        }

        public FileInfo DownloadDifferentialRankingData(IApplicationSettings applicationSettings, string filePath)
        {
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddBrandList(string.Join(",", applicationSettings.CurrentBrand))
            );

            // String.Format always puts "?" after the operation name, even for an empty query.
            // CreateUriForEvaluateRuleComponentAndDownLoadResult adds it only when the query is
            // non-empty.
            var url = String.Format(
                    "{0}/{1}?{2}",
                    ServiceName,
                    "DownloadDifferentialRankingData",
                    queryString);

            // This download uses a three-minute timeout, shorter than MaxHttpTimeoutMillis.
            return this.WebAccessor.DownloadFile(url, filePath, timeoutMillis: 180000);
        }

        /// <summary>
        /// Mirrors DownloadDifferentialRankingData for the algorithm-data operation, with the same
        /// brand list built from CurrentBrand and the same 180000 ms timeout.
        /// </summary>
        public FileInfo DownloadDifferentialRankingAlgorithmData(IApplicationSettings applicationSettings, string filePath)
        {
            var queryString =
            (
                new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddBrandList(string.Join(",", applicationSettings.CurrentBrand))
            );

            var url = String.Format(
                    "{0}/{1}?{2}",
                    ServiceName,
                    "DownloadDifferentialRankingAlgorithmData",
                    queryString);

            return this.WebAccessor.DownloadFile(url, filePath, timeoutMillis: 180000);
        }

        /// <summary>
        /// Some rule ranking parameters will have non-perverse default values
        /// </summary>
        /// <param name="ruleRankingParmToVal">Put the default values onto this dictionary.</param>
        /// <returns>Same dictionary</returns>
        public static Dictionary<string, string> SetUpRankingInputParameters(Dictionary<string, string> ruleRankingParmToVal)
        {
            // Null stays null, so callers that pass no ranking parameters send none and the server
            // uses its own defaults. A non-null dictionary is changed in place: only missing keys
            // are added, and values the caller already set are kept.
            if (ruleRankingParmToVal == null)
            {
                return null;
            }

            // Keys are the enum names from ToString(). Any key spelled differently is seen as
            // absent and gets a default added next to it.
            if (!ruleRankingParmToVal.ContainsKey(RuleRankingParameters.FilterOutInsertIdsWithMinimumNumberOfOperationsMatched.ToString()))
            {
                // Each default is checked on its own, so a caller can override any one of them and
                // keep the rest. Add cannot hit a duplicate key here, because ContainsKey was
                // tested just before.
                ruleRankingParmToVal.Add(RuleRankingParameters.FilterOutInsertIdsWithMinimumNumberOfOperationsMatched.ToString(), "True");
            }

            if (!ruleRankingParmToVal.ContainsKey(RuleRankingParameters.AllowInsertWithMatchCountZeroShowUp.ToString()))
            {
                ruleRankingParmToVal.Add(RuleRankingParameters.AllowInsertWithMatchCountZeroShowUp.ToString(), "True");
            }

            if (!ruleRankingParmToVal.ContainsKey(RuleRankingParameters.OperationScoreWeightInPercentage.ToString()))
            {
                ruleRankingParmToVal.Add(RuleRankingParameters.OperationScoreWeightInPercentage.ToString(), "100.0");
            }

            if (!ruleRankingParmToVal.ContainsKey(RuleRankingParameters.GradeFreqProrateWeightInPercentage.ToString()))
            {
                // 66.66666667 is two thirds of 100 written to eight decimals. The values are
                // strings because they go out as CSV text.
                ruleRankingParmToVal.Add(RuleRankingParameters.GradeFreqProrateWeightInPercentage.ToString(), "66.66666667");
            }

            if (!ruleRankingParmToVal.ContainsKey(RuleRankingParameters.GradeMinPercentageForGradeSignificance.ToString()))
            {
                // InvariantCulture keeps the number free of culture formatting. The other defaults
                // are already literal strings.
                ruleRankingParmToVal.Add(RuleRankingParameters.GradeMinPercentageForGradeSignificance.ToString(), 8.ToString(CultureInfo.InvariantCulture));
            }

            // For example, given {"OperationScoreWeightInPercentage": "50"}, this same dictionary
            // comes back with five entries: the caller's "50" is kept, and "True", "True",
            // "66.66666667" and "8" are added for the other four keys.
            return ruleRankingParmToVal;
        }

        // Replaces < character with < character followed by a space only when it is followed by
        // a word character or double quote character.

        private string ConvertToHttpHeaderSavedString(string src)
        {
            // Inserts a space between '<' and the character after it, e.g. "a<b" becomes "a< b".
            // Every '<' that is directly followed by a word character or quote is changed, so
            // "x<1 and y<2" becomes "x< 1 and y< 2". A null src makes Regex.Replace throw.
            return _regexltWithNoTrailingSpacePattern.Replace(
                src,
                "$1$2 $3$4");
        }

        /// <summary>
        /// Returns false only when the feature brand is Elrenor and Generic was asked for. Callers
        /// then return null and make no request. For Elrenor the requested type is always replaced
        /// by ElrenorSpecial. Other brands pass the type through unchanged.
        /// </summary>
        private bool CheckCompatibilityAndAdjustIfNecessary(
            IApplicationSettings applicationSettings,
            FeatureType featureType,
            out FeatureType featureTypeToUse)
        {
            var areTheyCompatible = true;

            // The brand comes from applicationSettings.FeatureBrand, not from the brand argument
            // that GetFeatureTreeByFeatureType accepts.
            if (applicationSettings.FeatureBrand == Brand.Elrenor)
            {
                featureTypeToUse = FeatureType.ElrenorSpecial;

                // Only Generic is refused. Standard and every other type are quietly replaced by
                // ElrenorSpecial on the line above.
                if (featureType == FeatureType.Generic)
                {
                    areTheyCompatible = false;
                }
            }
            else
            {
                // For every brand other than Elrenor the check always succeeds and the caller's
                // type is used unchanged.
                featureTypeToUse = featureType;
            }

            return areTheyCompatible;
        }

        /// <summary>
        /// Pattern in four groups: an empty group, a '&lt;', one word character or double quote,
        /// an empty group. Each qualifying '&lt;' in the input is a separate match.
        /// </summary>
        private const string _ltThenWordWithNoSpaceInBetwPattern =
            @"()"     // RE1
            + @"([\<])" // RE2
            + @"([\w\" + "\"" + @"])"     // RE3
            + @"()";  // RE4

        /// <summary>
        /// Built once per client instance and compiled. Multi-line scripts are matched the same
        /// way as single-line ones.
        /// </summary>
        private readonly System.Text.RegularExpressions.Regex _regexltWithNoTrailingSpacePattern =
            new System.Text.RegularExpressions.Regex(
                _ltThenWordWithNoSpaceInBetwPattern,
                System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.Singleline);

    }
}
