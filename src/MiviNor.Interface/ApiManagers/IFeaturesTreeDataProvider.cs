/*
 * Data service for a tree of machining features and the rules evaluated against them. It covers
 * tree roots and nodes, property and sequence groups, operations, rule and precondition
 * evaluation, ranked tool results, adapter advice and item history. Most calls take a Units value,
 * and many take a Brand that defaults to Brand.Undefined. Feature, machine and ranking inputs are
 * passed as string-to-string dictionaries, or as a RuleRankingParameters-keyed map for operation
 * and precondition evaluation. ResetFeatureTreeData and LoadFeatureTree return nothing and sit
 * apart from the getters. The interface extends IDataServiceProvider.
 */
namespace MiviNor.Interface.ApiManagers
{
    using System.Collections.Generic;
    using ApplicationData;
    using Enumerations.Constants;
    using Enumerations.Enum;
    using DataContractsInterface;
    using DataContractsInterface.MachiningFeature;
    using DataContractsInterface.RuleEngine;
    using Provider;

    public interface IFeaturesTreeDataProvider : IDataServiceProvider
    {
        void ResetFeatureTreeData();

        IFeatureItemsRootNodeSourceInfo GetFeatureTreeRoot(Brand brand = Brand.Undefined);

        IList<IMachiningFeaturePropertyGroupOfProperties> GetFeatureGroupsByFeatureId(Units unit, long featureId);

        IList<IFeatureSourceInfo> GetFeatures(IFeatureItemsNodeSourceInfo rootSourceInfo, Brand brand = Brand.Undefined);

        /// <summary>
        /// Sequence groups depend on the feature parameters and also on a machine id and a machine
        /// component id. includeInActiveCstSupport defaults to true.
        /// </summary>
        IList<IMachiningSequenceGroup> GetFeatureSequenceGroupsByFeatureId(
            IMachiningFeature feature, Dictionary<string, string> featureParameters, Units unit, long machineId, long machineComponentId, bool includeInActiveCstSupport = true);

        IToolSelectorOperation GetMachiningOperationById(long p);

        /// <summary>
        /// Evaluates a single operation of a feature against the given parameters and ranking map,
        /// returning the same result type as the ranking lookups below.
        /// </summary>
        IStandardRuleEvaluationResultInfo EvaluateOperation(long featureId, long operationId,
            Dictionary<string, string> featureParameters, Dictionary<RuleRankingParameters, string> rankingParams,
            Units unit, Brand brand = Brand.Undefined);

        /// <summary>
        /// Takes both the previous and the original feature parameter maps, the preceding rule's
        /// name, and whether that source rule was itself a precondition rule.
        /// </summary>
        IPreconditionRuleEvaluationInfo EvaluatePreconditionRule(string precondition, long toolItemId,
            string previousRuleName, bool sourceRuleIsPreconditionRule,
            Dictionary<string, string> previousFeatureParameters, Dictionary<string, string> originalFeatureParameters,
            Dictionary<RuleRankingParameters, string> rankingParams, Units units, Brand brand = Brand.Undefined);

        /// <summary>
        /// Returns string pairs rather than a bool, so one validation can report several entries.
        /// </summary>
        IEnumerable<IStringPair> ValidateFeatureParameterScript(string script, long toolItemId,
            Dictionary<string, string> previousFeatureParameters, Dictionary<string, string> originalFeatureParameters,
            string ruleName, Units units);

        IList<IHistoryPage> PopulateHistoryForFeatureItem(IJobFeatureInfoExt jobFeature);

        int GetFeatureImageByFeatureId(long featureId, Brand brand);

        void LoadFeatureTree(Brand brand);

        Dictionary<string, List<IMachiningFeatureThreadingProperties>> LoadRelatedFeatureEnumProperties(
            int propertyId, IEnumerable<string> enumKeys);

        /// <summary>
        /// Takes one cutter object id and a list of insert object ids, together with machine
        /// parameters and the adjustForNcMachine flag.
        /// </summary>
        IStandardRuleEvaluationResultInfo GetToolItemsByRank(IGroupedFilters lastFiltersUsed, Units units,
            long cutterObjectId, List<long> insertObjectIds, Dictionary<string, string> ncMachParameters,
            bool adjustForNcMachine, Dictionary<string, string> rankingInputParameterToValue, 
            Brand brand = Brand.Undefined);

        /// <summary>
        /// Follows the shape of GetToolItemsByRank but uses one ms object id and a list of wps
        /// object ids. It also takes feature parameters, and it returns the same result type.
        /// </summary>
        IStandardRuleEvaluationResultInfo GetAdapterAdvisorResults(Units units, long msObjectId,
            List<long> wpsObjectIds, Dictionary<string, string> ncMachParameters,
            Dictionary<string, string> featureParameterToValue,
            Dictionary<string, string> rankingInputParameterToValue, Brand brand = Brand.Undefined);

        ISmartSearchData GetSmartSearchRankingData(long cutterObjectId, List<long> insertObjectIds, Units units);

        /// <summary>
        /// Uses the same ms object id and feature parameter map as GetAdapterAdvisorResults.
        /// </summary>
        IList<IMachiningFeaturePropertyGroup> GetFeaturePropertyGroupsForAdapterAdvisor(Units units, long msObjectId,
            Dictionary<string, string> featureParameterToValue);
    }
}
