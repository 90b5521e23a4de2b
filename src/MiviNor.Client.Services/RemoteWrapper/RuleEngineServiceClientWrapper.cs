/*
 * Wraps the remote rule engine client and reshapes what its calls return before handing it to the
 * client. Property-group queries go through GetProperties. There, dependent properties are folded
 * into meta properties, and each property is converted to an extended property that carries unit
 * data from _miviNorClient.GetPropById. Enum properties that have dependents become meta enum
 * properties, and defaults are then applied. Evaluation and ranking calls run the base request,
 * then rewrite, in place, the ranking values of each tool assembly and the property values of each
 * tool item into extended lists built from _miviNorClient.PropCache.
 */
namespace MiviNor.Client.Services.RemoteWrapper
{
  using MiviNor.Client.Services.Proxy;
  using System;
  using System.Collections.Generic;
  using System.Linq;


  using DataContractInterface = MiviNor.DataContractsInterface;
  using DataContracts = MiviNor.DataContracts;
  using ApplicationSettingsInterface = MiviNor.Client.ServicesInterface.Settings;
  using RemoteInterface = MiviNor.Client.ServicesInterface.RemoteWrapper;

  using Constants = MiviNor.Enumerations.Constants;
  using Enumerations = MiviNor.Enumerations;
  using RuleEngineInterface = MiviNor.Interface;

  using System.ServiceModel;
  using System.ServiceModel.Channels;
  using MiviNor.Client.ServicesInterface.Remote;
  using MiviNor.Client.ServicesInterface.Settings;
  using MiviNor.Common.Core;
  using MiviNor.DataContractsInterface.RuleEngine;
  using MiviNor.Data;
  using MiviNor.Client.Services.Utility;
  using MiviNor.DataContractsInterface.MachiningFeature;
  using MiviNor.Client.ServicesInterface.RemoteWrapper;

  public class RuleEngineServiceClientWrapper: Remote.RuleEngineServiceClient, IRuleEngineServiceClientWrapper
  {
    /// <summary>
    /// Tool-selection client state, used only to build the MetaPropertyBuilder inside
    /// GetProperties.
    /// </summary>
    private readonly IToolSelectionClient _clientState;

    public RuleEngineServiceClientWrapper(IToolSelectionClient clientState, IMiviNorClient miviNorClient) : base(miviNorClient)
    {
      _clientState = clientState;
    }

    public IList<IMachiningFeaturePropertyGroup> GetMachiningFeaturePropertyGroupsByFeatureId(ApplicationSettingsInterface.IApplicationSettings applicationSettings, long featureId, Constants.Units units = Constants.Units.MetricUnits)
    {
      // Fetches the raw groups for the feature from the service; GetProperties then does all the
      // conversion, so callers never see the unprocessed groups.
      var groups = ListFeaturePropertyGroupsByFeatureId(applicationSettings, featureId, units);

      return GetProperties(groups, applicationSettings, units);

    }

    public IList<IMachiningFeaturePropertyGroup> GetFeaturePropertyGroupsForAdapterAdvisor(ApplicationSettingsInterface.IApplicationSettings applicationSettings, long msObjectId, Dictionary<string, string> featureParameterToValue, Constants.Units units = Constants.Units.MetricUnits)
    {
      var groups = ListFeaturePropertyGroupsForAdapterAdvisor(applicationSettings, units, msObjectId, featureParameterToValue);
      return GetProperties(groups, applicationSettings, units);
    }

    /// <summary>
    /// Builds a new list and returns it, so null or empty input gives an empty list, never null.
    /// Groups of properties are changed in place and added. A group of groups is replaced by a new
    /// flat group with the same name. A group that is neither kind is dropped.
    /// </summary>
    private IList<IMachiningFeaturePropertyGroup> GetProperties(IList<IMachiningFeaturePropertyGroup> groups, ApplicationSettingsInterface.IApplicationSettings applicationSettings, Constants.Units units)
    {
      IList<IMachiningFeaturePropertyGroup> groupList = new List<IMachiningFeaturePropertyGroup>();
      if (groups != null && groups.Any())
      {
        // One builder is shared by every group in this call.
        MetaPropertyBuilder metabPropertyBuilder = new MetaPropertyBuilder(applicationSettings, _clientState);
        foreach (var group in groups)
        {
          if (group is IMachiningFeaturePropertyGroupOfProperties)
          {
            var propGroup = group as IMachiningFeaturePropertyGroupOfProperties;

            int position;

            // Process hands back a meta property and the index to put it at, or null when the
            // group needs none; in that case the list is left as it is.
            var metaProperty = metabPropertyBuilder.Process(propGroup.FeatureProperties, out position);

            if (metaProperty != null)
            {
              // Removal runs before the insert, so position indexes the shortened list; Insert
              // throws ArgumentOutOfRangeException if position is past its end.
              propGroup.FeatureProperties.RemoveAll(fp => metabPropertyBuilder.IsDependentProperty((MiviNor.Enumerations.Constants.PropId)fp.PropertyId));

              propGroup.FeatureProperties.Insert(position, metaProperty);
            }

            // Dependent enum value properties are left out here; they only reappear as part of
            // meta enum properties built from this list.
            List<IMachiningFeatureProperty> standardFeatureProperties = propGroup.FeatureProperties.Where(p => !(p is IMachiningFeatureDependentEnumValueProperty)).Select(p => p.ToExtendedProperty().ToPropertyWithUnit(_miviNorClient.GetPropById((Constants.PropId)p.PropertyId))).ToList();

            // The group now holds only the non-dependent, unit-converted properties, with enum
            // parents that have dependents swapped for meta enum properties.
            propGroup.FeatureProperties = ProcessDependentFeatureProperties(standardFeatureProperties, propGroup.FeatureProperties);

            // The method above returns the same list instance it was given, so these defaults land
            // on the list the group now holds.
            standardFeatureProperties.UpdatePropertiesDefaults();

            groupList.Add(group);
          }
          else if (group is IMachiningFeaturePropertyGroupOfGroups)
          {
            // Converts the properties of every nested leaf group to unit-carrying versions before
            // the advanced properties are built from them.
            UpdateNumericProperties(group as IMachiningFeaturePropertyGroupOfGroups);

            var groupOfProps = new MachiningFeaturePropertyGroupOfProperties() { FeaturePropertyGroupName = group.FeaturePropertyGroupName };
            groupOfProps.FeatureProperties = new List<IMachiningFeatureProperty>();
            // Adding P Class and Insert Grade properties             
            IEnumerable<RuleEngineInterface.IMachiningFeatureMetaEnumProperty> advancedProperties = (group as IMachiningFeaturePropertyGroupOfGroups).FeaturePropertyGroups.Cast<IMachiningFeaturePropertyGroupOfProperties>().CreateAdvancedMachiningProperties();

            groupOfProps.FeatureProperties.AddRange(advancedProperties);
            //Adding the power Consumption properties to the group.
            IList<IMachiningFeatureProperty> powerProperties = GetMachiningFeaturePropertyByGroupId(applicationSettings, group.FeaturePropertyGroupId, units);

            groupOfProps.FeatureProperties.AddRange(powerProperties);

            groupList.Add(groupOfProps);
          }
        }
      }

      return groupList;
    }

    /// <summary>
    /// For each enum property in the original list, gathers the dependent enum value properties
    /// that point at it through DependentPropertyId. It maps each of the parent's valid values to
    /// searchable multi-value properties and swaps the parent's entry in the processed list for a
    /// meta enum property holding that map. For example, parent 12 has values A and B, and
    /// dependent 30 maps A to [x, y]; the map becomes A → [property 30 offering x, y] and B → [].
    /// </summary>
    private List<IMachiningFeatureProperty> ProcessDependentFeatureProperties(List<IMachiningFeatureProperty> processedParentFeatureProperties, List<IMachiningFeatureProperty> originalPropGroupFeatureProperties)
    {
        foreach(var parentFeatureProperty in originalPropGroupFeatureProperties.Where(x => !(x is IMachiningFeatureDependentEnumValueProperty)))
        {
          var enumPropertyFromParent = parentFeatureProperty as IMachiningFeatureEnumValueProperty;

          if (enumPropertyFromParent != null)
          {
            var validEnumValueAndProp = new Dictionary<string, IList<IMachiningFeatureProperty>>();
            var depenDentEnumValProp = originalPropGroupFeatureProperties.OfType<IMachiningFeatureDependentEnumValueProperty>()
                                                                       .Where(p => p.DependentPropertyId == parentFeatureProperty.PropertyId).ToList();
            
            // Enum properties with no dependents keep their converted entry unchanged.
            if (depenDentEnumValProp.AnyOpt())
            {
              foreach (var validEnVal in enumPropertyFromParent.ValidEnumValue.ValidEnumValues)
              {
                var propertyList = new List<IMachiningFeatureProperty>();
                foreach (var dependentEnumValueProp in depenDentEnumValProp)
                {
                  // A dependent that has no entry, or a null entry, for this value adds nothing,
                  // so the value can end up mapped to an empty list.
                  if (dependentEnumValueProp.DependentValueToEnumValues.TryGetValue(validEnVal, out var validEnumValues)
                    && validEnumValues != null)
                  {
                    var searchableProperty = new MachiningFeatureSearcheableMultiValuePropertyExt(dependentEnumValueProp.DisplaySymbol, dependentEnumValueProp.Caption, dependentEnumValueProp.PropertyId, dependentEnumValueProp.PropertyImageId, dependentEnumValueProp.ShortDescription, validEnumValues.ToFeatureEnumItems(), false, dependentEnumValueProp.DisplayImageId, dependentEnumValueProp.IsMandatory, true, dependentEnumValueProp.IsSearchable);

                    propertyList.Add(searchableProperty);
                  }
                }
                // Add throws ArgumentException if the parent lists the same valid value twice.
                validEnumValueAndProp.Add(validEnVal, propertyList);
              }

              // Wraps the parent from the original list, not the unit-converted copy in the
              // processed list.
              var metaEnumProperty = new MachiningFeatureMetaEnumProperty(enumPropertyFromParent, validEnumValueAndProp);

              var metaEnumPropertyFromGroup = processedParentFeatureProperties.FirstOrDefault(p => p.PropertyId == parentFeatureProperty.PropertyId);

              // Matching is by PropertyId; if the parent has no counterpart in the processed list,
              // nothing is replaced.
              var propertyIndex = processedParentFeatureProperties.IndexOf(metaEnumPropertyFromGroup);

              if (metaEnumPropertyFromGroup != null && propertyIndex != -1)
              {
                processedParentFeatureProperties[propertyIndex] = metaEnumProperty;
              }
            }
          }
        }

        return processedParentFeatureProperties;
    }

    /// <summary>
    /// Walks the tree depth-first, replacing each leaf group's property list with a new list of
    /// unit-carrying properties; children that are neither kind are skipped.
    /// </summary>
    private void UpdateNumericProperties(IMachiningFeaturePropertyGroupOfGroups groups)
    {
      foreach (var group in groups.FeaturePropertyGroups)
      {
        if (group is IMachiningFeaturePropertyGroupOfGroups)
        {
          UpdateNumericProperties(group as IMachiningFeaturePropertyGroupOfGroups);
        }
        else
        {
          var grpOfProps = group as IMachiningFeaturePropertyGroupOfProperties;
          if (grpOfProps != null)
          {
            grpOfProps.FeatureProperties = new List<IMachiningFeatureProperty>(grpOfProps.FeatureProperties.Select(p => p.ToPropertyWithUnit(_miviNorClient.GetPropById((Constants.PropId)p.PropertyId))));
          }
        }
      }
    }

    /// <summary>
    /// Fetches the child properties under a parent group id, converts each to an extended,
    /// unit-carrying property, and applies defaults. GetProperties also uses it for groups of
    /// groups.
    /// </summary>
    public IList<IMachiningFeatureProperty> GetMachiningFeaturePropertyByGroupId(ApplicationSettingsInterface.IApplicationSettings applicationSettings, long groupId, Constants.Units units)
    {
      List<IMachiningFeatureProperty> properties =
          new List<IMachiningFeatureProperty>(ListChildFeaturePropertiesByParentGroupId(applicationSettings, groupId, units).Select(p => p.ToExtendedProperty()).
          Select(q => q.ToPropertyWithUnit(_miviNorClient.GetPropById((Constants.PropId)q.PropertyId))));

      properties.UpdatePropertiesDefaults();

      return properties;
    }

    /// <summary>
    /// Passes straight through with no unit conversion or defaults, unlike the property queries.
    /// </summary>
    public IList<IMachiningFeaturePropertyGroup> GetMachiningFeatureGroupsByGroupId(ApplicationSettingsInterface.IApplicationSettings applicationSettings, long groupId)
    {
      return ListChildFeaturePropertyGroupsByParentGroupId(applicationSettings, groupId);
    }

    /// <summary>
    /// For every evaluated sequence, lists its operations, fetches each one's data by id and drops
    /// null results. Each sequence therefore costs one remote call per operation. The result is
    /// wrapped together with the feature.
    /// </summary>
    public IList<RuleEngineInterface.IToolSelectorSequenceExt> GetMachiningFeatureSequences(ApplicationSettingsInterface.IApplicationSettings applicationSettings, IMachiningFeature feature, Dictionary<string, string> parameters, Constants.Units units, bool includeInActiveCstSupport = true)
    {
      var listOfSequencesEvaluated = ListDataForSequenceWithAllOperationsHaveAtLeastOneHit(feature.ObjectId, parameters, applicationSettings, units, includeInActiveCstSupport);

      IList<RuleEngineInterface.IToolSelectorSequenceExt> sequenceList = new List<RuleEngineInterface.IToolSelectorSequenceExt>();

      foreach (var seq in listOfSequencesEvaluated.RuleSequences)
      {
        var operations = ListOperations(seq.ObjectId, applicationSettings, Constants.RuleTypeSelectionMode.StandardAndPostProcessingStage).Keys.Select(key => GetOperationData(key, applicationSettings)).Where(op => op != null).ToList();

        sequenceList.Add(new ToolSelectorSequenceExt(seq, feature, operations));
      }

      // Custom tool parameter values add one extra sequence, numbered after the highest existing
      // OrderOfCreation: sequences 1, 2 and 4 give 5, and no sequences give 1.
      if (listOfSequencesEvaluated.CustomToolConfigParameterValues != null && listOfSequencesEvaluated.CustomToolConfigParameterValues.Any())
      {
        var sequenceCount = listOfSequencesEvaluated.RuleSequences.AnyOpt() ? listOfSequencesEvaluated.RuleSequences.Max(x => x.OrderOfCreation) : 0;

        // The custom sequence has no operations list and is named from the localized
        // customer-specific resource.
        var customToolSequence = new CustomToolSelectorSequence(new DataContracts.RuleEngine.ToolSelectorSequence() { SequenceName = MiviNor.Common.ClientLocalizableResources.Resource.CustomerSpecificSolution, OrderOfCreation = sequenceCount + 1}, feature, null, listOfSequencesEvaluated.CustomToolConfigParameterValues);

        sequenceList.Add(customToolSequence);
      }

      return sequenceList;
    }

    /// <summary>
    /// Passes straight through to the operation lookup.
    /// </summary>
    public IToolSelectorOperation GetMachiningOperationById(ApplicationSettingsInterface.IApplicationSettings applicationSettings, long operationId)
    {
      return GetOperationData(operationId, applicationSettings);
    }

    public IList<IRuleEvaluationResultRecord> EvaluateMachiningOperation(ApplicationSettingsInterface.IApplicationSettings applicationSettings, long featureId, long operationId, Dictionary<string, string> featureParameters, Dictionary<Constants.RuleRankingParameters, string> rankingParams, Constants.Units units)
    {
      // The operation id is sent as an invariant-culture string, together with the component type
      // name. The fixed property id list and numeric limit are passed exactly as written.
      var objectResults = EvaluateRuleComponent(operationId.ToStringInvariant(),
                                                Constants.RuleComponentTypes.Operation.ToString(),
                                                featureId,
                                                featureParameters,
                                                applicationSettings, 
                                                units,
                                                "2611,2798,2530,2539,3313,3314,2807", 
                                                Constants.RuleEngineEvaluationMode.OperationRuleComponentEvaluation,
                                                Constants.RuleTypeSelectionMode.StandardAndPostProcessingStage,
                                                rankingParams,
                                                50000
                                                );

      if (objectResults != null && objectResults.Any())
      {
        foreach (var obj in objectResults)
        {
          if (obj.ResultToolAssemblies != null)
          {
            // Ranking values are converted only when they are present, but every tool item's
            // property values are converted, so ResultToolItems must be non-null.
            obj.ResultToolAssemblies.ForEach(q =>
               {
                 if (q.ResultRankingInformation != null && q.ResultRankingInformation.CalculatedPropertyValues != null)
                 {
                   q.ResultRankingInformation.CalculatedPropertyValues = q.ResultRankingInformation.CalculatedPropertyValues.ToExtendedPropertyList(_miviNorClient.PropCache);
                 }
                 q.ResultToolItems.ForEach(p =>
                 {
                   p.ObjectPropertyValues = p.ObjectPropertyValues.ToExtendedPropertyList(_miviNorClient.PropCache);
                 });
               });
          }
        }
      }

      return objectResults;
    }

    /// <summary>
    /// Ranks adapters through the base call, passing a fixed limit of 100, then converts the
    /// property lists in place just as the operation evaluation does.
    /// </summary>
    public IList<IRuleEvaluationResultRecord> GetAdapterAdvisorResults(ApplicationSettingsInterface.IApplicationSettings applicationSettings, Constants.Units units, long msObjectId, List<long> wpsObjectIds, Dictionary<string, string> ncMachParameters, Dictionary<string, string> featureParameterToValue, Dictionary<string, string> rankingInputParameterToValue)
    {
      var results = base.EvaluateAndRankAdapters(applicationSettings, units, msObjectId, wpsObjectIds, ncMachParameters, featureParameterToValue, rankingInputParameterToValue, 100);

      if (results != null && results.Any())
      {
        foreach (var res in results)
        {
          if (res.ResultToolAssemblies != null)
          {
            res.ResultToolAssemblies.ForEach(q =>
            {
              if (q.ResultRankingInformation != null && q.ResultRankingInformation.CalculatedPropertyValues != null)
              {
                q.ResultRankingInformation.CalculatedPropertyValues = q.ResultRankingInformation.CalculatedPropertyValues.ToExtendedPropertyList(_miviNorClient.PropCache);
              }
              q.ResultToolItems.ForEach(p =>
              {
                p.ObjectPropertyValues = p.ObjectPropertyValues.ToExtendedPropertyList(_miviNorClient.PropCache);
              });
            });
          }
        }
      }

      return results;
    }

    public IList<IRuleEvaluationResultRecord> GetToolItemsByRank(ApplicationSettingsInterface.IApplicationSettings applicationSettings, RuleEngineInterface.IGroupedFilters lastFiltersUsed, Constants.Units units, long cutterObjectId, List<long> insertObjectIds, Dictionary<string, string> ncMachParameters, bool adjustForNcMachine, Dictionary<string, string> rankingInputParameterToValue)
    {
      // Filter group states are built from the last filters used, in imperial units, and wrapped
      // in a new ClientFilterContext for the insert ranking call.
      var clientFilterGroupStates = ToolProductTreeHelper.CreateClientFilterGroupStates(lastFiltersUsed, Constants.Units.ImperialUnits);

      var results = base.RankInserts(applicationSettings, units, cutterObjectId, insertObjectIds, new DataContracts.Filters.ClientFilterContext() { GroupStates = clientFilterGroupStates }, ncMachParameters, adjustForNcMachine, rankingInputParameterToValue);

      // Same in-place conversion of ranking values and tool item values as the other evaluation
      // methods.
      if (results != null && results.Any())
      {
        foreach (var res in results)
        {
          if (res.ResultToolAssemblies != null)
          {
            res.ResultToolAssemblies.ForEach(q =>
            {
              if (q.ResultRankingInformation != null && q.ResultRankingInformation.CalculatedPropertyValues != null)
              {
                q.ResultRankingInformation.CalculatedPropertyValues = q.ResultRankingInformation.CalculatedPropertyValues.ToExtendedPropertyList(_miviNorClient.PropCache);
              }
              q.ResultToolItems.ForEach(p =>
              {
                p.ObjectPropertyValues = p.ObjectPropertyValues.ToExtendedPropertyList(_miviNorClient.PropCache);
              });
            });
          }
        }
      }

      return results;
    }

    /// <summary>
    /// Fetches the smart-search data and reshapes only its ranking groups; a null ranking group
    /// list becomes an empty list.
    /// </summary>
    public DataContractInterface.ISmartSearchData GetSmartSearchRankingData(ApplicationSettingsInterface.IApplicationSettings applicationSettings, Constants.Units units, long cutterObjectId, List<long> insertObjectIds)
    {
      var smartData = base.GetSmartSearchPropertyGroups(applicationSettings, units, cutterObjectId, insertObjectIds);

      smartData.RankingPropertyGroups = GetProperties(smartData.RankingPropertyGroups, applicationSettings, units);

      return smartData;
    }

    /// <summary>
    /// Has the same signature as the base method but does not override it. A call made through a
    /// RuleEngineServiceClient-typed reference runs the base version and skips this conversion.
    /// </summary>
    public IList<IRuleEvaluationResultRecord> EvaluatePreconditionRule(long ruleId, long featureId, ApplicationSettingsInterface.IApplicationSettings applicationSettings, Constants.Units units, long toolItemId = 0, string additionalPropIds = null, Dictionary<string, string> prevFeatureParameterToValue = null, Dictionary<string, string> origFeatureParameterToValue = null, Constants.RuleEngineEvaluationMode evaluationMode = Constants.RuleEngineEvaluationMode.FilterEvaluation, Constants.RuleTypeSelectionMode selectionMode = Constants.RuleTypeSelectionMode.StandardAndPostProcessingStage, Dictionary<Constants.RuleRankingParameters, string> rankingInputParameterToValue = null)
    {
      IList<IRuleEvaluationResultRecord> objectResults = base.EvaluatePreconditionRule(ruleId, featureId, applicationSettings, units, toolItemId, additionalPropIds, prevFeatureParameterToValue, origFeatureParameterToValue, evaluationMode, selectionMode, rankingInputParameterToValue);

      if (objectResults != null && objectResults.Any())
      {
        foreach (var obj in objectResults)
        {
          if (obj.ResultToolAssemblies != null)
          {
            obj.ResultToolAssemblies.ForEach(q =>
            {
              if (q.ResultRankingInformation != null && q.ResultRankingInformation.CalculatedPropertyValues != null)
              {
                // Ranking values are converted and copied into a list; tool item values below are
                // converted without the copy.
                q.ResultRankingInformation.CalculatedPropertyValues = q.ResultRankingInformation.CalculatedPropertyValues.ToExtendedPropertyList(_miviNorClient.PropCache).ToList();
              }
              q.ResultToolItems.ForEach(p =>
              {
                p.ObjectPropertyValues = p.ObjectPropertyValues.ToExtendedPropertyList(_miviNorClient.PropCache);
              });
            });
          }
        }
      }

      return objectResults;
    }
  }
}
