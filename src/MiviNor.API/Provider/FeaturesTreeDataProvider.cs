namespace MiviNor.API.Provider
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using MiviNor.Client.Services.Proxy;
    using MiviNor.Client.ServicesInterface.RemoteWrapper;
    using MiviNor.Client.ServicesInterface.Remote;
    using MiviNor.Client.ServicesInterface.Settings;
    using MiviNor.Common.Core;
    using MiviNor.Common.RuleEngineCommonInfrastructure;
    using MiviNor.Data;
    using MiviNor.Data.DataHistory;
    using MiviNor.DataContractsInterface;
    using MiviNor.DataContractsInterface.MachiningFeature;
    using MiviNor.DataContractsInterface.RuleEngine;
    using MiviNor.Enumerations.Enum;
    using MiviNor.Interface;
    using MiviNor.Interface.ApiManagers;
    using MiviNor.Interface.ApplicationData;
    using MiviNor.Interface.Provider;
    using Constants = MiviNor.Enumerations.Constants;

    /// <summary>
    /// Provides for fetching feature tree data
    /// </summary>
    public class FeaturesTreeDataProvider : DataProviderBase, IFeaturesTreeDataProvider
    {
        #region Fields

        /// <summary>
        /// One cache per brand. Entries are replaced whole rather than edited, so a rebuilt tree
        /// never shares maps or rules with the tree it replaces.
        /// </summary>
        private readonly Dictionary<Brand, FeatureTreeDataCache> _featureTreeDataCaches = new Dictionary<Brand, FeatureTreeDataCache>();

        /// <summary>
        /// One flag shared by all brands. The first brand loaded after a reset clears it, so other
        /// brands keep their old cache until their root is missing.
        /// </summary>
        private bool _isFeatureTreeUpdateRequired;

        private readonly IRuleEngineServiceClientWrapper _ruleClient;

        private readonly IToolLibraryServiceClient _toolLibraryServiceClient;

        /// <summary>
        /// Guards only LoadFeatureTree. GetFeatureTreeRoot and the other cache readers touch the
        /// dictionary without taking this lock.
        /// </summary>
        private readonly object _featureLoadLock = new object();

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FeaturesTreeDataProvider"/> class.
        /// </summary>
        /// <param name="toolSelectionClient">the tool selection client</param>
        /// <param name="ruleClient">the rule client</param>
        /// <param name="applicationSettings">the application settings</param>
        /// <param name="toolLibraryServiceClient">the tool library service client</param>
        public FeaturesTreeDataProvider(IToolSelectionClient toolSelectionClient, IRuleEngineServiceClientWrapper ruleClient, IApplicationSettings applicationSettings, IToolLibraryServiceClient toolLibraryServiceClient)
            : base(toolSelectionClient, applicationSettings)
        {
            _ruleClient = ruleClient;
            // Starts true so the first LoadFeatureTree always builds a fresh cache.
            _isFeatureTreeUpdateRequired = true;
            _toolLibraryServiceClient = toolLibraryServiceClient;
        }

        /// <summary>
        /// This function will allow user to reset the  Feature tree data
        /// </summary>
        public void ResetFeatureTreeData()
        {
            // Only marks the data stale. The rebuild happens on the next LoadFeatureTree call.
            _isFeatureTreeUpdateRequired = true;
        }

        /// <summary>
        /// Loads the feature tree.
        /// </summary>
        /// <param name="brand">The brand.</param>
        public void LoadFeatureTree(Brand brand)
        {
            // The recursive GetFeatures path can call back into LoadFeatureTree on the same
            // thread. The Monitor-based lock is re-entrant, so this does not deadlock.
            lock (_featureLoadLock)
            {
                // Brand.None means "use the current brand". The key is resolved here so the cache
                // is stored under a real brand.
                if (brand == Brand.None)
                {
                    brand = AppSettings.CurrentBrand;
                }

                // Brands without tool advisor access get no cache at all. Later lookups for them
                // return null or 0.
                if (ToolSelectionClient.BrandCatalogsManager.GetAvailableFeatures(brand).CanAccessToolAdvisor)
                {
                    var cache = GetBrandFeatureTreeDataCache(brand);

                    // Any of the three conditions discards the brand's cache, including its cached
                    // precondition rules and image map.
                    if (cache == null || cache.RootSourceInfo == null || _isFeatureTreeUpdateRequired)
                    {
                        cache = new FeatureTreeDataCache();
                        // Remove before Add, because Dictionary.Add throws on a duplicate key.
                        _featureTreeDataCaches.Remove(brand);
                        _isFeatureTreeUpdateRequired = false;
                        _featureTreeDataCaches.Add(brand, cache);
                    }

                    // The root is fetched once per cache. Later calls with a filled root skip the
                    // remote call and the tree walk.
                    if (cache.RootSourceInfo.FeatureNode == null)
                    {
                        cache.RootSourceInfo.UpdateFeatureNode(ToolSelectionClient.GetFeatureTreeRoot(brand));
                        // Walks the whole tree and fills the id maps. This must run after
                        // UpdateFeatureNode, or the walk would see no root node.
                        ProcessFeatureData(cache.RootSourceInfo, brand);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the features.
        /// </summary>
        /// <param name="sourceInfo">The source information.</param>
        /// <param name="brand">The brand.</param>
        /// <returns>list of sub-feature info</returns>
        public IList<IFeatureSourceInfo> GetFeatures(IFeatureItemsNodeSourceInfo sourceInfo, Brand brand = Brand.None)
        {
            // A null sourceInfo gives an empty list, not an exception.
            IList<IFeatureSourceInfo> subFeatures = new List<IFeatureSourceInfo>();
            if (sourceInfo == null)
            {
                return subFeatures;
            }

            // Loads the tree for the brand. This only fills sourceInfo.FeatureNode when sourceInfo
            // is that brand's cached root object.
            if (sourceInfo.FeatureNode == null)
            {
                var owner = _featureTreeDataCaches.FirstOrDefault(p => p.Value != null && ReferenceEquals(p.Value.RootSourceInfo, sourceInfo));
                LoadFeatureTree(owner.Value != null ? owner.Key : brand);
            }

            var features = sourceInfo.FeatureNode.FeatureSubClassNodes;
            foreach (var feature in features)
            {
                // Nodes with children become branch infos and nodes without become leaf infos.
                // This split decides what FetchChildren can descend into.
                if (feature.FeatureSubClassNodes.Count > 0)
                {
                    subFeatures.Add(new FeatureItemsNodeSourceInfo(feature as IMachiningFeatureNode));
                }
                else
                {
                    subFeatures.Add(new FeatureItemLeafNodeSourceInfo(feature as IMachiningFeatureNode));
                }
            }

            return subFeatures;
        }

        /// <summary>
        /// Gets the feature tree root.
        /// </summary>
        /// <param name="brand">The brand.</param>
        /// <returns>the root node source info</returns>
        public IFeatureItemsRootNodeSourceInfo GetFeatureTreeRoot(Brand brand = Brand.None)
        {
            // Resolves None to the current brand so the key matches the one LoadFeatureTree uses.
            if (brand == Brand.None)
            {
                brand = AppSettings.CurrentBrand;
            }

            var cache = GetBrandFeatureTreeDataCache(brand);

            // Creates an empty cache when missing but never loads the root node. The returned
            // root's FeatureNode may still be null until LoadFeatureTree runs.
            if (cache == null || cache.RootSourceInfo == null)
            {
                cache = new FeatureTreeDataCache();
                _featureTreeDataCaches.Remove(brand);
                // Clears the shared reset flag. A following LoadFeatureTree then keeps this empty
                // cache and fills it rather than rebuilding.
                _isFeatureTreeUpdateRequired = false;
                _featureTreeDataCaches.Add(brand, cache);
            }

            return cache.RootSourceInfo;
        }

        /// <summary>
        /// Gets the feature groups by feature id
        /// </summary>
        /// <param name="unit">Unit of measure in which the feature group data is to be returned</param>
        /// <param name="featureId">Feature Id</param>
        /// <returns>A list of IMachiningFeaturePropertyGroupOfProperties containing the group information</returns>
        public IList<IMachiningFeaturePropertyGroupOfProperties> GetFeatureGroupsByFeatureId(Constants.Units unit, long featureId)
        {
            return this._ruleClient.GetMachiningFeaturePropertyGroupsByFeatureId(AppSettings, featureId, unit).Cast<IMachiningFeaturePropertyGroupOfProperties>().ToList();
        }

        /// <summary>
        /// Gets the feature sequence groups by feature id.
        /// </summary>
        /// <param name="feature">The feature.</param>
        /// <param name="featureParameters">The feature parameters.</param>
        /// <param name="units">The units.</param>
        /// <param name="machineId">The spindle id.</param>
        /// <param name="machineComponentId">The spindle end id.</param>
        /// <param name="includeInActiveCstSupport">if set to <c>true</c> include in activate CST support.</param>
        /// <returns>
        /// A list of sequence groups.
        /// </returns>
        public IList<IMachiningSequenceGroup> GetFeatureSequenceGroupsByFeatureId(IMachiningFeature feature, Dictionary<string, string> featureParameters, Constants.Units units, long machineId, long machineComponentId, bool includeInActiveCstSupport = true)
        {
            // Each selector is grouped by its Info.SequenceGroupInfo. Every group becomes one
            // MachiningSequenceGroup carrying the same feature id, parameters, units and machine
            // ids.
            IList<IToolSelectorSequenceExt> toolSelectors = this._ruleClient.GetMachiningFeatureSequences(AppSettings, feature, featureParameters, units, includeInActiveCstSupport);

            var selectorsBySequenceGroup = toolSelectors.GroupBy(p => new { p.Info.SequenceGroupInfo });
            return selectorsBySequenceGroup.Select(item => new MachiningSequenceGroup(item.Key.SequenceGroupInfo.Value, item.ToList(), feature.ObjectId, featureParameters, units, machineId, machineComponentId)).Cast<IMachiningSequenceGroup>().ToList();
        }

        /// <summary>
        /// Loads the related feature enum properties.
        /// </summary>
        /// <param name="propertyId">The property id.</param>
        /// <param name="enumKeys">The enum property keys.</param>
        /// <returns>A dictionary containing the features and its related properties retrieved from database.</returns>
        public Dictionary<string, List<IMachiningFeatureThreadingProperties>> LoadRelatedFeatureEnumProperties(int propertyId, IEnumerable<string> enumKeys)
        {
            return this._ruleClient.LoadRelatedFeatureEnumProperties(AppSettings, propertyId, enumKeys);
        }

        /// <summary>
        /// Evaluates the operation.
        /// </summary>
        /// <param name="featureId">The feature identifier.</param>
        /// <param name="operationId">The operation identifier.</param>
        /// <param name="featureParameters">The feature parameters.</param>
        /// <param name="rankingParams">the ranking params</param>
        /// <param name="units">The units.</param>
        /// <param name="brand">the brand</param>
        /// <returns>the standard rule evaluation result</returns>
        public IStandardRuleEvaluationResultInfo EvaluateOperation(long featureId, long operationId, Dictionary<string, string> featureParameters, Dictionary<Constants.RuleRankingParameters, string> rankingParams, Constants.Units units, Brand brand = Brand.None)
        {
            IList<IRuleEvaluationResultRecord> results = null;
            IList<long> myToolsInfo = null;
            // The user's tool library is read on a worker thread while the rule engine call runs
            // on this thread. That overlaps the two remote waits.
            var task = Task.Factory.StartNew(() =>
                {
                    var user = ApplicationObjectsProvider.Instance.Get<ISession>().Info.User;
                    // Guests have no library, so myToolsInfo stays null and no results are marked
                    // as owned.
                    if (!user.IsGuest)
                    {
                        // FirstOrDefault on key/value pairs yields a default pair when the brand
                        // is absent, so Value is null. Here brand is compared as passed, and
                        // Brand.None is not resolved to the current brand.
                        myToolsInfo = user.DataProvider.ToolLibraryItemsProvider.GetToolLibraryItemsForCurrentUser().FirstOrDefault(x => x.Key == brand).Value;
                    }
                })
                .ContinueWith(t =>
                    {
                        if (t.Exception != null)
                        {
                            // Library lookup failures are swallowed. Evaluation continues as if
                            // the user owned no tools.
                            t.Exception.Handle(x => true);
                        }
                    }, TaskContinuationOptions.None);

            results = _ruleClient.EvaluateMachiningOperation(AppSettings, featureId, operationId, featureParameters, rankingParams, units);

            // Waits for the continuation, which never throws. After this, myToolsInfo is either
            // set or still null, and reading it is safe.
            task.Wait();

            return GetRuleEvaluationResultInfo(results, myToolsInfo, units);
        }

        /// <summary>
        /// Gets adapter advisor results
        /// </summary>
        /// <param name="units">the units</param>
        /// <param name="msObjectId">the spindle adapter id</param>
        /// <param name="wpsObjectIds">the work holding system Ids</param>
        /// <param name="ncMachParameters">the legacy machine data</param>
        /// <param name="featureParameterToValue">the feature parameter to value dict</param>
        /// <param name="rankingInputParameterToValue">the feature Ranking Input ParameterTo Value Dictionary</param>
        /// <param name="brand">the brand to be used</param>
        /// <returns>the rule evaluation results</returns>
        public IStandardRuleEvaluationResultInfo GetAdapterAdvisorResults(Constants.Units units, long msObjectId, List<long> wpsObjectIds, Dictionary<string, string> ncMachParameters, Dictionary<string, string> featureParameterToValue, Dictionary<string, string> rankingInputParameterToValue, Brand brand = Brand.None)
        {
            IList<long> myToolsInfo = null;
            var task = Task.Factory.StartNew(() =>
                {
                    var user = ApplicationObjectsProvider.Instance.Get<ISession>().Info.User;
                    if (!user.IsGuest)
                    {
                        myToolsInfo = user.DataProvider.ToolLibraryItemsProvider.GetToolLibraryItemsForCurrentUser().FirstOrDefault(x => x.Key == brand).Value;
                    }
                })
                .ContinueWith(t =>
                {
                    if (t.Exception != null)
                    {
                        t.Exception.Handle(x => true);
                    }
                }, TaskContinuationOptions.None);

            IList<IRuleEvaluationResultRecord> results = _ruleClient.GetAdapterAdvisorResults(AppSettings, units, msObjectId, wpsObjectIds, ncMachParameters, featureParameterToValue, rankingInputParameterToValue);

            task.Wait();

            return GetRuleEvaluationResultInfo(results, myToolsInfo, units);
        }

        /// <summary>
        /// Gets the items by rank.
        /// </summary>
        /// <param name="lastFiltersUsed">the last filters used</param>
        /// <param name="units">The units.</param>
        /// <param name="cutterObjectId">The cutter identifier.</param>
        /// <param name="insertObjectIds">The insert ids.</param>
        /// <param name="ncMachParameters">LegacyMachine Parameters.</param>
        /// <param name="adjustForNcMachine">whether or not to adjust for an nc machine</param>
        /// <param name="rankingInputParameterToValue">the feature Ranking Input ParameterTo Value Dictionary</param>
        /// <param name="brand">The brand to be used in the search</param>
        /// <returns>The rule evaluation result list</returns>
        public IStandardRuleEvaluationResultInfo GetToolItemsByRank(IGroupedFilters lastFiltersUsed, Constants.Units units, long cutterObjectId, List<long> insertObjectIds, Dictionary<string, string> ncMachParameters, bool adjustForNcMachine, Dictionary<string, string> rankingInputParameterToValue, Brand brand)
        {
            IList<IRuleEvaluationResultRecord> results = null;
            IList<long> myToolsInfo = null;
            var task = Task.Factory.StartNew(() =>
            {
                var user = ApplicationObjectsProvider.Instance.Get<ISession>().Info.User;
                if (!user.IsGuest)
                {
                    myToolsInfo = user.DataProvider.ToolLibraryItemsProvider.GetToolLibraryItemsForCurrentUser().FirstOrDefault(x => x.Key == brand).Value;
                }
            })
                .ContinueWith(t =>
                {
                    if (t.Exception != null)
                    {
                        t.Exception.Handle(x => true);
                    }
                }, TaskContinuationOptions.None);

            results = _ruleClient.GetToolItemsByRank(AppSettings, lastFiltersUsed, units, cutterObjectId, insertObjectIds, ncMachParameters, adjustForNcMachine, rankingInputParameterToValue);

            task.Wait();

            return GetRuleEvaluationResultInfo(results, myToolsInfo, units);
        }

        /// <summary>
        /// Builds the ranked result from the first record only. Any later records in results are
        /// ignored.
        /// </summary>
        private IStandardRuleEvaluationResultInfo GetRuleEvaluationResultInfo(IList<IRuleEvaluationResultRecord> results, IList<long> myToolsInfo, Constants.Units units)
        {
            IRuleEvaluationResultRecord firstResult = null;
            // Starts empty so the owned-tool filter below works without null checks.
            List<long> myToolsItemsObjectIds = new List<long>();
            if (myToolsInfo != null)
            {
                myToolsItemsObjectIds = myToolsInfo.ToList();
            }

            if (results != null && results.Any())
            {
                firstResult = results.First();
                if (firstResult.ResultToolAssemblies != null && firstResult.ResultToolAssemblies.Any())
                {
                    // Rank is one-based, from the position the rule engine returned. For example,
                    // the third assembly gets rank 3. Each assembly gets the owned ids that match
                    // the first property value's ObjectId of any of its tool items.
                    IList<IRuleEvaluationResultToolAssemblyExt> resultAssemblies = firstResult.ResultToolAssemblies
                        .Select((item, index) => new RuleEvaluationResultToolAssemblyExt(item, units, index + 1, myToolsItemsObjectIds.Where(r => item.ResultToolItems.Select(p => p.ObjectPropertyValues.DenullOpt().First().ObjectId).ToList().Contains(r)).ToList()))
                        .Cast<IRuleEvaluationResultToolAssemblyExt>()
                        .ToList();

                    return new StandardRuleEvaluationResultInfo(resultAssemblies, firstResult.EvaluationErrorGroups);
                }
            }

            // With no results the error groups are null. With a result that has no assemblies, its
            // error groups are still returned.
            return new StandardRuleEvaluationResultInfo(new List<IRuleEvaluationResultToolAssemblyExt>(), firstResult?.EvaluationErrorGroups);
        }

        /// <summary>
        /// Gets the feature property groups for adapter advisor.
        /// </summary>
        /// <param name="units">The units.</param>
        /// <param name="msObjectId">The adapter identifier.</param>
        /// <param name="featureParameterToValue">the feature parameter to value dict</param>
        /// <returns>The feature group info</returns>
        public IList<IMachiningFeaturePropertyGroup> GetFeaturePropertyGroupsForAdapterAdvisor(Constants.Units units, long msObjectId, Dictionary<string, string> featureParameterToValue)
        {
            return _ruleClient.GetFeaturePropertyGroupsForAdapterAdvisor(AppSettings, msObjectId, featureParameterToValue, units);
        }

        /// <summary>
        /// Gets the smart search ranking data.
        /// </summary>
        /// <param name="cutterObjectId">The cutter object identifier.</param>
        /// <param name="insertObjectIds">The insert object ids.</param>
        /// <param name="units">The units.</param>
        /// <returns>smart search data</returns>
        public ISmartSearchData GetSmartSearchRankingData(long cutterObjectId, List<long> insertObjectIds, Constants.Units units)
        {
            return _ruleClient.GetSmartSearchRankingData(AppSettings, units, cutterObjectId, insertObjectIds);
        }

        /// <summary>
        /// Evaluates the precondition rule.
        /// </summary>
        /// <param name="precondition">The precondition.</param>
        /// <param name="toolItemId">The tool item id.</param>
        /// <param name="previousRuleName">the previous Rule Name</param>
        /// <param name="sourceRuleIsPreconditionRule">true is the sourceRuleIsPreconditionRule</param>
        /// <param name="previousFeatureParameters">The previous feature parameters.</param>
        /// <param name="originalFeatureParameters">The original feature parameters.</param>
        /// <param name="rankingParams">the ranking params</param>
        /// <param name="units">The units.</param>
        /// <param name="brand">the brand</param>
        /// <returns>the precondition rule evaluation info</returns>
        public IPreconditionRuleEvaluationInfo EvaluatePreconditionRule(string precondition, long toolItemId, string previousRuleName, bool sourceRuleIsPreconditionRule, Dictionary<string, string> previousFeatureParameters, Dictionary<string, string> originalFeatureParameters, Dictionary<Constants.RuleRankingParameters, string> rankingParams, Constants.Units units, Brand brand = Brand.None)
        {
            // No brand fallback happens beyond Brand.None. A brand whose tree was never loaded has
            // no cache and throws the same "not found" error as a missing rule.
            var cache = GetBrandFeatureTreeDataCache(brand);
            if (cache == null)
            {
                throw new InvalidOperationException("Precondition rule not found.");
            }

            // Rule names match case-insensitively. Cached rules are checked first so repeat
            // evaluations skip the GetRuleByName call.
            var rule = cache.PreconditionRules.FirstOrDefault(p => p.RuleName.Equals(precondition, StringComparison.OrdinalIgnoreCase));
            if (rule == null)
            {
                rule = _ruleClient.GetRuleByName(precondition, AppSettings, units);

                if (rule == null)
                {
                    throw new InvalidOperationException("Precondition rule not found.");
                }

                // Rules are cached per brand cache, so they are dropped whenever that brand's
                // cache is rebuilt.
                cache.PreconditionRules.Add(rule);
            }

            // When the previous rule was not a precondition, original values overwrite matching
            // keys in previousFeatureParameters. This mutates the caller's dictionary.
            if (!sourceRuleIsPreconditionRule)
            {
                foreach (var pair in originalFeatureParameters.AsEnumerable())
                {
                    previousFeatureParameters[pair.Key] = pair.Value;
                }
            }

            // Runs after the merge so the feature class is set on the final parameter set that is
            // sent below.
            RuleEngineUtil.SetFeatureClassFromParameterData(previousFeatureParameters, previousRuleName);

            var stringPairs = this._ruleClient.ValidateFeatureParameterScript(rule.FeatureParameterScript, toolItemId, previousFeatureParameters, originalFeatureParameters, AppSettings, units, rule.RuleName);
            // ToDictionary throws on duplicate FirstString keys.
            var paramToValueDic = stringPairs.ToDictionary(p => p.FirstString, q => q.SecondString);

            IList<long> myToolsInfo = null;
            var task = Task.Factory.StartNew(() =>
            {
                var user = ApplicationObjectsProvider.Instance.Get<ISession>().Info.User;
                if (!user.IsGuest)
                {
                    myToolsInfo = user.DataProvider.ToolLibraryItemsProvider.GetToolLibraryItemsForCurrentUser().FirstOrDefault(x => x.Key == brand).Value;
                }
            })
                .ContinueWith(t =>
                {
                    if (t.Exception != null)
                    {
                        t.Exception.Handle(x => true);
                    }
                }, TaskContinuationOptions.None);

            IList<IRuleEvaluationResultRecord> results = null;
            // The library read runs concurrently with this evaluation. The wait below must stay
            // before myToolsInfo is read.
            results = _ruleClient.EvaluatePreconditionRule(
                rule.ObjectId,
                rule.RuleFeatureId,
                AppSettings,
                units,
                toolItemId,
                "2611,2798,2530,2539,3313,3314",
                previousFeatureParameters,
                originalFeatureParameters,
                Constants.RuleEngineEvaluationMode.Normal,
                Constants.RuleTypeSelectionMode.ConsiderAllMaterialTypes,
                rankingParams);

            task.Wait();

            List<long> myToolsOrderNumbersList = new List<long>();
            if (myToolsInfo != null)
            {
                myToolsOrderNumbersList = myToolsInfo.ToList();
            }

            var abortFromStopReturnedFromPreCondScript = false;
            if (results != null && results.Any())
            {
                var firstResult = results.First();
                // The abort flag is kept even when no assemblies come back, so the caller can see
                // a script stop with an empty list.
                abortFromStopReturnedFromPreCondScript = firstResult.AbortFromStopReturnedFromPreCondScript;
                if (firstResult.ResultToolAssemblies != null && firstResult.ResultToolAssemblies.Any())
                {
                    IList<IRuleEvaluationResultToolAssemblyExt> toolAssemblies = firstResult.ResultToolAssemblies
                        .Select((item, index) => new RuleEvaluationResultToolAssemblyExt(item, units, index + 1, myToolsOrderNumbersList.Where(r => item.ResultToolItems.Select(p => p.ObjectPropertyValues.DenullOpt().First().ObjectId).ToList().Contains(r)).ToList()))
                        .Cast<IRuleEvaluationResultToolAssemblyExt>()
                        .ToList();
                    return new PreconditionRuleEvaluationInfo(rule, toolAssemblies, paramToValueDic, firstResult.AbortFromStopReturnedFromPreCondScript, firstResult.EvaluationErrorGroups);
                }
            }

            return new PreconditionRuleEvaluationInfo(rule, new List<IRuleEvaluationResultToolAssemblyExt>(), paramToValueDic, abortFromStopReturnedFromPreCondScript, results?.FirstOrDefault()?.EvaluationErrorGroups);
        }

        /// <summary>
        /// Validates the feature parameter script.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <param name="toolItemId">The tool item id.</param>
        /// <param name="prevfeatureParameters">The prevfeature parameters.</param>
        /// <param name="origfeatureParameters">The origfeature parameters.</param>
        /// <param name="ruleName">the rule name</param>
        /// <param name="units">the units</param>
        /// <returns>string pairs</returns>
        public IEnumerable<IStringPair> ValidateFeatureParameterScript(string script, long toolItemId, Dictionary<string, string> prevfeatureParameters, Dictionary<string, string> origfeatureParameters, string ruleName, Constants.Units units)
        {
            return _ruleClient.ValidateFeatureParameterScript(script, toolItemId, prevfeatureParameters, origfeatureParameters, AppSettings, units, ruleName);
        }

        /// <summary>
        /// Gets the machining operation by identifier.
        /// </summary>
        /// <param name="operationId">The operation identifier.</param>
        /// <returns>The tool selector operation</returns>
        public IToolSelectorOperation GetMachiningOperationById(long operationId)
        {
            return _ruleClient.GetMachiningOperationById(AppSettings, operationId);
        }

        /// <summary>
        /// Gets the feature image by feature identifier.
        /// </summary>
        /// <param name="featureId">The feature identifier.</param>
        /// <param name="brand">the brand to be used</param>
        /// <returns>the image id</returns>
        public int GetFeatureImageByFeatureId(long featureId, Brand brand)
        {
            var cache = GetBrandFeatureTreeDataCache(brand);
            if (cache == null)
            {
                return 0;
            }

            // Unknown feature ids and unloaded brands both yield image id 0.
            if (cache.FeatureIdToImageIdMap.ContainsKey(featureId))
            {
                return cache.FeatureIdToImageIdMap[featureId];
            }

            return 0;
        }

        /// <summary>
        /// Populates the history for the feature item.
        /// </summary>
        /// <param name="featureInfo">The feature information.</param>
        /// <returns>history page collection</returns>
        public IList<IHistoryPage> PopulateHistoryForFeatureItem(IJobFeatureInfoExt featureInfo)
        {
            IList<IHistoryPage> historyPages = new List<IHistoryPage>();
            // The brand is taken from the first brand of the first tool assembly. If either is
            // missing, Brand.None falls back to the current brand.
            var rootNode = GetFeatureTreeRoot(featureInfo.ToolAssemblyInfos.FirstOrDefault()?.Brands.FirstOrDefault() ?? Brand.None);

            if (rootNode != null)
            {
                var path = new Stack<IFeatureSourceInfo>();
                // On success the stack holds root to target, with the target on top.
                GetPathToNode(featureInfo.FeatureId, rootNode, ref path);

                if (path.Any())
                {
                    // Stack enumeration runs top first, so Reverse gives root-first order for the
                    // history pages.
                    var pages = path.Reverse().ToList();

                    // Only a leaf target gets the saved parameters. Branch nodes are added as
                    // pages unchanged.
                    var lastItem = pages.Last() as IFeatureItemsLeafSourceInfo;
                    if (lastItem != null)
                    {
                        lastItem.Parameters = featureInfo.Parameters;
                    }

                    foreach (var page in pages)
                    {
                        historyPages.Add(page);
                    }
                }
            }

            return historyPages;
        }

        /// <summary>
        /// Gets the path to node.
        /// </summary>
        /// <param name="targetNodeId">The target node id.</param>
        /// <param name="source">The source.</param>
        /// <param name="currentStack">The current stack.</param>
        /// <returns>true if the path is found, false otherwise</returns>
        public bool GetPathToNode(long targetNodeId, IFeatureSourceInfo source, ref Stack<IFeatureSourceInfo> currentStack)
        {
            // Push first and pop on failure, so the stack always holds just the current candidate
            // path. This is a depth-first search that stops at the first match.
            currentStack.Push(source);

            // A node without FeatureNode gets id 0. A target id of 0 would match it.
            var currentId = source.FeatureNode?.FeatureInformation.ObjectId ?? 0;
            if (currentId == targetNodeId)
            {
                return true;
            }

            // FetchChildren calls GetFeatures, which builds new info objects on each call. The
            // returned path is made of fresh objects, not cached ones.
            var children = FetchChildren(source);
            if (children != null && children.Any())
            {
                foreach (var child in children)
                {
                    var found = GetPathToNode(targetNodeId, child, ref currentStack);
                    if (found)
                    {
                        return true;
                    }
                }
            }

            if (currentStack.Count > 0)
            {
               currentStack.Pop();
            }

            return false;
        }

        private void ProcessFeatureData(IFeatureSourceInfo source, Brand brand)
        {
            var cache = GetBrandFeatureTreeDataCache(brand);
            if (cache == null)
            {
                return;
            }

            // Clears the maps first so a rebuild does not keep ids from the previous tree.
            cache.FeatureIdToFeatureSourceInfoMap.Clear();
            cache.FeatureIdToImageIdMap.Clear();
            var allFeatures = TreeHelper.TraverseTree(source, FetchChildren);
            foreach (IFeatureSourceInfo importMethod in allFeatures)
            {
                if (importMethod.FeatureNode != null)
                {
                    var featureId = importMethod.FeatureNode.FeatureInformation.ObjectId;
                    // The first occurrence of a feature id wins. Duplicates found later in the
                    // traversal are skipped, so Add cannot throw.
                    if (!cache.FeatureIdToFeatureSourceInfoMap.ContainsKey(featureId))
                    {
                        cache.FeatureIdToFeatureSourceInfoMap.Add(featureId, importMethod);
                        cache.FeatureIdToImageIdMap.Add(featureId, importMethod.ImageId);
                    }
                }
            }
        }

        private IList<IFeatureSourceInfo> FetchChildren(IFeatureSourceInfo sourceInfo)
        {
            // Leaf infos return null, which ends recursion at that node.
            var item = sourceInfo as IFeatureItemsNodeSourceInfo;
            if (item == null)
            {
                return null;
            }

            // Passes Brand.None. A cached root is loaded for its own brand, other nodes use the
            // current brand.
            return GetFeatures(item, Brand.None);
        }

        private FeatureTreeDataCache GetBrandFeatureTreeDataCache(Brand brand)
        {
            if (brand == Brand.None)
            {
                brand = AppSettings.CurrentBrand;
            }

            // Returns null when the brand has no cache. Callers treat null as "not loaded".
            _featureTreeDataCaches.TryGetValue(brand, out var result);
            return result;
        }
    }
}
