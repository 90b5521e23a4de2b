/*
 * Declares a client contract that extends IRuleEngineServiceClient for rule evaluation and tool
 * selection. It covers evaluating machining operations and precondition rules, fetching feature
 * property groups and tool selector sequences, and ranking tool items or adapter advisor results.
 * Every member takes the application settings, and all but GetMachiningOperationById also take a
 * units value. Feature, NC machine and ranking inputs travel as string-keyed dictionaries.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.DataContractsInterface.RuleEngine;
using System.Collections.Generic;
using ApplicationSettingsInterface = MiviNor.Client.ServicesInterface.Settings;
using Constants = MiviNor.Enumerations.Constants;
using DataContractInterface = MiviNor.DataContractsInterface;
using RuleEngineInterface = MiviNor.Interface;

namespace MiviNor.Client.ServicesInterface.RemoteWrapper
{
    public interface IRuleEngineServiceClientWrapper : IRuleEngineServiceClient
    {
        IList<IRuleEvaluationResultRecord> EvaluateMachiningOperation(ApplicationSettingsInterface.IApplicationSettings applicationSettings, long featureId, long operationId, Dictionary<string, string> featureParameters, Dictionary<Constants.RuleRankingParameters, string> rankingParams, Constants.Units units);
        /// <summary>
        /// Unlike the other members, this takes the settings after the rule and feature ids. Every
        /// argument from toolItemId on is optional: 0 or null for ids, property ids and
        /// dictionaries, with FilterEvaluation and StandardAndPostProcessingStage as the default
        /// modes.
        /// </summary>
        IList<IRuleEvaluationResultRecord> EvaluatePreconditionRule(long ruleId, long featureId, ApplicationSettingsInterface.IApplicationSettings applicationSettings, Constants.Units units, long toolItemId = 0, string additionalPropIds = null, Dictionary<string, string> prevFeatureParameterToValue = null, Dictionary<string, string> origFeatureParameterToValue = null, Constants.RuleEngineEvaluationMode evaluationMode = Constants.RuleEngineEvaluationMode.FilterEvaluation, Constants.RuleTypeSelectionMode selectionMode = Constants.RuleTypeSelectionMode.StandardAndPostProcessingStage, Dictionary<Constants.RuleRankingParameters, string> rankingInputParameterToValue = null);
        IList<IRuleEvaluationResultRecord> GetAdapterAdvisorResults(ApplicationSettingsInterface.IApplicationSettings applicationSettings, Constants.Units units, long msObjectId, List<long> wpsObjectIds, Dictionary<string, string> ncMachParameters, Dictionary<string, string> featureParameterToValue, Dictionary<string, string> rankingInputParameterToValue);
        /// <summary>
        /// Units default to Constants.Units.MetricUnits here and in
        /// GetMachiningFeaturePropertyGroupsByFeatureId, so a caller that omits them asks in metric
        /// units.
        /// </summary>
        IList<IMachiningFeaturePropertyGroup> GetFeaturePropertyGroupsForAdapterAdvisor(ApplicationSettingsInterface.IApplicationSettings applicationSettings, long msObjectId, Dictionary<string, string> featureParameterToValue, Constants.Units units = Constants.Units.MetricUnits);
        IList<IMachiningFeaturePropertyGroup> GetMachiningFeaturePropertyGroupsByFeatureId(ApplicationSettingsInterface.IApplicationSettings applicationSettings, long featureId, Constants.Units units = Constants.Units.MetricUnits);
        IList<RuleEngineInterface.IToolSelectorSequenceExt> GetMachiningFeatureSequences(ApplicationSettingsInterface.IApplicationSettings applicationSettings, IMachiningFeature feature, Dictionary<string, string> parameters, Constants.Units units, bool includeInActiveCstSupport = true);
        IToolSelectorOperation GetMachiningOperationById(ApplicationSettingsInterface.IApplicationSettings applicationSettings, long operationId);
        DataContractInterface.ISmartSearchData GetSmartSearchRankingData(ApplicationSettingsInterface.IApplicationSettings applicationSettings, Constants.Units units, long cutterObjectId, List<long> insertObjectIds);
        /// <summary>
        /// Takes the last filters used together with the cutter and insert object ids.
        /// adjustForNcMachine is a separate flag from the NC machine parameter dictionary.
        /// </summary>
        IList<IRuleEvaluationResultRecord> GetToolItemsByRank(ApplicationSettingsInterface.IApplicationSettings applicationSettings, RuleEngineInterface.IGroupedFilters lastFiltersUsed, Constants.Units units, long cutterObjectId, List<long> insertObjectIds, Dictionary<string, string> ncMachParameters, bool adjustForNcMachine, Dictionary<string, string> rankingInputParameterToValue);
    }
}
