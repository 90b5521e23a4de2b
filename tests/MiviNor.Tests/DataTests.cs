/*
 * Pins rules of the client data model: feed-and-speed ranges and their rounding, the default
 * material choice, the assembly collection, navigation pointers on machines and assemblies,
 * replacing tool items, job deletion, machine caching, enum parsing, unit-dependent filters,
 * rule-result assemblies, the feature tree provider and the hierarchical product tree.
 * Collaborators come in two forms. FakeToolItemManager returns a fixed tree and misc list and
 * throws on any change. Fake<T> builds a DispatchProxy whose one handler answers every interface
 * call, so a test can pick answers by method name or count calls. The test that sets the shared
 * ClientBranding singleton's brand restores it in finally.
 */
using MiviNor.Data;
using MiviNor.Data.FeedAndSpeed;
using MiviNor.Data.NcMachine;
using MiviNor.DataContracts;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContracts.RuleEngine;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.NcMachine;
using MiviNor.Common.Core;
using Xunit;

namespace MiviNor.Tests
{
    public class DataTests
    {
        [Fact]
        public void RangeUpdateMovesAnOutOfRangeValueToTheNewDefaultAndKeepsOneInside()
        {
            // 500 lies outside the new range 100 to 300, so the update replaces it with the new
            // default, 200.
            var range = new FeedAndSpeedRange(Units.Metric) { Value = 500m };
            range.UpdateDefaultInformation(Units.Metric, 100m, 300m, 200m, null);
            Assert.Equal(200m, range.Value);

            // 150 lies inside the new range 120 to 320, so it is kept and only Default moves to
            // 220.
            range.Value = 150m;
            range.UpdateDefaultInformation(Units.Metric, 120m, 320m, 220m, null);
            Assert.Equal(150m, range.Value);
            Assert.Equal(220m, range.Default);
        }

        [Fact]
        public void RangeRoundsToTheDecimalPlacesOfItsUnitSystem()
        {
            // Inch rounds to 5 places, so 0.123456 becomes 0.12346. After switching to metric, the
            // same input set again rounds to 4 places, giving 0.1235.
            var range = new FeedAndSpeedRange(Units.Inch, 5, 4) { Value = 0.123456m };
            Assert.Equal(0.12346m, range.Value);

            range.Unit = Units.Metric;
            range.Value = 0.123456m;
            Assert.Equal(0.1235m, range.Value);
        }

        [Fact]
        public void MaterialStrategyPrefersTheGroupOfThePreviousCalculation()
        {
            var materials = new List<IMaterialDescriptionExt>
            {
                new MaterialDescriptionExt(new MaterialDescription { MaterialGroup = "P1" }, false),
                new MaterialDescriptionExt(new MaterialDescription { MaterialGroup = "M2" }, false)
            };
            // The saved input from the previous calculation names group M2, which matches the
            // second material.
            var info = new FeedAndSpeedCalculationInfo
            {
                SavedInputFromPreviousCalculation = new FeedAndSpeedCalculationInputForSolidDrill { MaterialGroup = "M2" }
            };
            var strategy = new FeedAndSpeedMaterialStrategy(null);

            Assert.Same(materials[1], strategy.GetDefaultMaterial(materials, info));
            // With no saved input, the first material is chosen.
            Assert.Same(materials[0], strategy.GetDefaultMaterial(materials, new FeedAndSpeedCalculationInfo()));
        }

        [Fact]
        public void AssemblyCollectionFromNullIsAnEmptyNonRootPage()
        {
            // Null is accepted and gives an empty collection that is not flagged as a root page.
            var collection = new AssemblyCollection(null);
            Assert.Empty(collection);
            Assert.False(collection.IsRootPage);
        }

        [Fact]
        public void PointerFollowsTheHistoryCursorAndIsRaisedAgainOnlyAfterReset()
        {
            var machine = new NcMachineExt();
            var raised = new List<string>();
            machine.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            var page = new DummyHistoryPage("next");

            // Adding a page moves the pointer to it and marks it as new.
            machine.CurrentNavigationHistory.AddHistoryPage(page);
            Assert.Same(page, machine.Pointer);
            Assert.True(machine.IsPointerNewPage);

            machine.SetPointerToSelf();
            machine.SetPointerToSelf();
            // The handler was attached before the page was added, so this count covers the add and
            // both SetPointerToSelf calls together; StartEditing must then raise exactly one more.
            Assert.Equal(2, raised.Count(n => n == NavigationPointer.PointerPropertyName));

            machine.StartEditing();
            Assert.Equal(3, raised.Count(n => n == NavigationPointer.PointerPropertyName));
        }

        /// <summary>
        /// Tool item manager that only answers reads: the tree and misc list come from its public
        /// fields. Every changing call throws NotSupportedException, so a test fails if the code
        /// under test tries to change the assembly through it.
        /// </summary>
        private class FakeToolItemManager : MiviNor.Interface.ApiManagers.IToolItemManager
        {
            public IToolItem Tree;
            public IList<IMiscItem> Misc = new List<IMiscItem>();
            public IList<IMiscItem> GetToolAssemblyMiscItems(IToolAssembly toolAssembly) => Misc;
            public IToolItem GetToolAssemblyToolTree(IToolAssembly toolAssembly) => Tree;
            public IMiscItem AddMiscItem(MiviNor.DataContractsInterface.IMiscItemInfo miscItemInfo) => throw new NotSupportedException();
            public void DeleteMiscItem(MiviNor.DataContractsInterface.IMiscItemInfo miscItemInfo) => throw new NotSupportedException();
            public long ReplaceMiscItem(long toolAssemblyId, long objectIdOld, long objectIdNew, MiviNor.Enumerations.Enum.Brand brand) => throw new NotSupportedException();
            public IList<long> AddToolItemToToolTree(IToolItemInfoExtended info, IGroupedFilters filters, Units units, long connectTo, ToolItemConnectionMode mode, short port = 0) => throw new NotSupportedException();
            public long InsertToolItem(IToolItemInfoExtended info, IGroupedFilters filters, long ms, long wps, short port, Units units, ToolItemConnectionMode mode) => throw new NotSupportedException();
            public long SwapToolItem(IToolItemInfoExtended info, IGroupedFilters filters, long swapOut, short port, Units units, ToolItemConnectionMode mode) => throw new NotSupportedException();
            public void DeleteToolItemFromToolTree(IToolItemInfoExtended info, ToolItemConnectionMode mode) => throw new NotSupportedException();
            public bool UpdateMiscItem(MiviNor.DataContractsInterface.IMiscItemInfo miscItemInfo) => throw new NotSupportedException();
        }

        [Fact]
        public void StartBuildingNewOpensAFreshHistoryAtTheRootNode()
        {
            var assembly = new ToolAssembly(new ToolAssemblyInfoExtended(), new FakeToolItemManager());
            // Node 42 with true is expected to give a root-node pointer for node 42 that allows
            // filter edits. The new history holds that root as its only page.
            assembly.StartBuildingNew(MiviNor.Enumerations.Enum.Brand.Ixrivik, 42, true);

            var root = Assert.IsType<TreeItemsRootNodeSourceInfo>(assembly.Pointer);
            Assert.Equal(42, root.NodeId);
            Assert.True(root.CanEditFilters);
            Assert.Same(root, Assert.Single(assembly.CurrentNavigationHistory.Book));
        }

        [Fact]
        public void ReplacingItemsAreFoundAnywhereBelowTheRoot()
        {
            // The replacing item sits one level below the root, next to the plain item 2.
            var leaf = new ToolItem(new ReplacingToolItemInfo(new MiviNor.Data.ToolItemInfo(3)), null, null);
            var root = new ToolItem(new ToolItem(new MiviNor.Data.ToolItemInfo(1)), new List<IToolItem> { new ToolItem(new MiviNor.Data.ToolItemInfo(2)), leaf });
            var assembly = new ToolAssembly(new ToolAssemblyInfoExtended(), new FakeToolItemManager { Tree = root });

            // The search reaches the root's neighbours and finds a single replacing item. Starting
            // from item 2, which was built without neighbours, it finds none.
            Assert.True(assembly.HasReplacingToolItem(root));
            Assert.True(assembly.HasOnlyOneItemToReplace);
            Assert.False(assembly.HasReplacingToolItem(root.WorkpieceSideToolItemNeighbors[0]));
        }

        [Fact]
        public void AnItemTurnedIntoAReplacingItemAndBackKeepsItsConnectionOffsetAndFlags()
        {
            // Most positional arguments are defaults. The named ones are the values the conversion
            // round trip must keep.
            var item = new ToolItem(new MiviNor.Data.ToolItemInfo(5, 50, null, "N", null, null, AssemblyToolItemSide.Extremity, 1, default, default, null, null,
                isDeletable: true, msToolItemId: 4, toolItemConnectionMode: ToolItemConnectionMode.FreeForm, offset: 12.5m));
            // The ms tool item id, connection mode, offset and deletable flag must all survive
            // both conversions.
            item.ConvertToReplacingItem();
            item.ConvertToNormalItem();

            Assert.Equal((4L, ToolItemConnectionMode.FreeForm, 12.5m, true),
                (item.Info.MsToolItemId, item.Info.ToolItemConnectionMode, item.Info.Offset, item.Info.IsDeletable));
        }

        [Fact]
        public void ReplacingAMiscItemTheAssemblyDoesNotHaveThrows()
        {
            var assembly = new ToolAssembly(new ToolAssemblyInfoExtended(), new FakeToolItemManager());
            // The fake's misc list is empty, so item 5 is not in the assembly. The expected
            // InvalidOperationException, rather than the manager's NotSupportedException, shows
            // the check comes before any manager call.
            Assert.Throws<InvalidOperationException>(() => assembly.ReplaceMiscItem(5, 6));
        }

        [Fact]
        public void AssemblyInfoUpdateIgnoresNullAndACopyKeepsItsOwner()
        {
            var job = new TempJob(null, null, null);
            var info = new ToolAssemblyInfoExtended(new ToolAssemblyInfo { Id = 7, Title = "T" }, null, job);
            // A null update must leave Id 7 and Title T untouched.
            info.UpdateAssemblyInfo(null);
            // The second argument becomes the copy's Id, while the title and the owning job are
            // taken from the source.
            var copy = new ToolAssemblyInfoExtended(info, 9);

            Assert.Equal("T", copy.Title);
            Assert.Equal(9, copy.Id);
            Assert.Same(job, copy.JobOwner);
        }

        /// <summary>
        /// DispatchProxy fake: every call on the proxied interface goes to Handler with its
        /// MethodInfo and arguments, and the handler's return value becomes the call's result.
        /// </summary>
        public class Fake<T> : System.Reflection.DispatchProxy
        {
            public Func<System.Reflection.MethodInfo, object[], object> Handler;
            protected override object Invoke(System.Reflection.MethodInfo method, object[] args) => Handler(method, args);

            public static T Of(Func<System.Reflection.MethodInfo, object[], object> handler)
            {
                // Create returns the proxy typed as T. Casting it through object to Fake<T>
                // reaches the instance so its handler can be set.
                var proxy = Create<T, Fake<T>>();
                ((Fake<T>)(object)proxy).Handler = handler;
                return proxy;
            }
        }

        [Fact]
        public void DeletingTheCurrentJobDropsItAndClearsCurrentJobOnlyWhenTheServerAgrees()
        {
            // NewJob captures this variable, so each job it builds gets whatever user holds when
            // GetUsersJobs is answered.
            User user = null;
            IJob NewJob(long id) => new Job(new MiviNor.Data.JobInfo(new MiviNor.DataContracts.JobInfo { Id = id }, user, false), null, null);
            // The handler reads outcome at each call, so changing it between the two deletes
            // changes the server's answer.
            var outcome = CollaborationOperationResult.JobAlreadyLocked;
            // Any method other than GetUsersJobs, including the delete, is answered with the
            // collaboration result.
            var jobManager = Fake<MiviNor.Interface.ApiManagers.IJobManager>.Of((m, a) => m.Name == "GetUsersJobs"
                ? new JobsInformationExtended(new List<IJob> { NewJob(1), NewJob(2) }, null)
                : new MiviNor.DataContracts.CollaborationServiceResult { CollaborationOperationResult = outcome });
            user = new User(null, jobManager, null, null, null, null, null, null, 0, null, null);
            var changes = new List<PropertyChangedExtEventArgs>();
            user.PropertyChanged += (s, e) => changes.Add(e as PropertyChangedExtEventArgs);
            var first = user.Jobs[0];
            user.CurrentJob = first;

            // JobAlreadyLocked: the job is not purged and stays current.
            user.DeleteJob(first.Info);
            Assert.False(user.IsPurgedJob(first.Info));
            Assert.Same(first, user.CurrentJob);

            outcome = CollaborationOperationResult.Success;
            // Success: the job is purged, CurrentJob is cleared, and the last change event carries
            // the deleted job as its old value.
            user.DeleteJob(first.Info);
            Assert.True(user.IsPurgedJob(first.Info));
            Assert.Null(user.CurrentJob);
            Assert.Same(first, changes.Last().OldValue);
        }

        [Fact]
        public void MachineEditsKeepTheLoadedListWithoutLoadingAgain()
        {
            var loads = 0;
            // The handler counts every call on the machines provider, so loads tells how often it
            // was used.
            var machines = Fake<MiviNor.Interface.Provider.IMachinesDataProvider>.Of((m, a) => { loads++; return new List<INcMachine> { new NcMachine(1, 1) }; });
            // The data provider answers any call with the machines provider.
            var user = new User(null, null, null, Fake<MiviNor.Interface.Provider.IDataProvider>.Of((m, a) => machines), null, null, null, null, 0, null, null);

            user.AddNcMachine(new NcMachine(2, 2));
            // The delete uses a new instance built from the same arguments, so removal here does
            // not rely on reference identity.
            user.DeleteNcMachine(new NcMachine(1, 1));

            // Only machine 2 remains, and the provider was called once, so both edits worked on
            // the list loaded the first time.
            Assert.Equal(2, Assert.Single(user.GetMachines()).Id);
            Assert.Equal(1, loads);
        }

        [Fact]
        public void EnumFromStringGivesTheDefaultForAnUnknownNameOnlyWhenAsked()
        {
            // An unknown name returns the given default only when exceptionOnFailedConversion is
            // false; otherwise it throws.
            Assert.Equal(Units.Metric, "Meters".EnumFromString(null, Units.Metric, exceptionOnFailedConversion: false));
            Assert.Throws<ArgumentOutOfRangeException>(() => "Meters".EnumFromString(null, Units.Metric));
        }

        [Fact]
        public void UnitChangeSelectsTheNearestValueInTheOtherUnits()
        {
            // Local factory for a multi-select filter in the given units, with one option per
            // string, each built from that string twice.
            FilterStringDecimalValueUnitDependent<string> Filter(Units units, params string[] values) =>
                new FilterStringDecimalValueUnitDependent<string>("D", (PropId)1, values.Select(v =>
                    (ISelectableObject<IObjectDisplayInfo<string>>)new SelectableObject<IObjectDisplayInfo<string>>(new ObjectDisplayInfo<string>(v, v))).ToList(),
                    FilterSelectType.Multi, false, false, true, units);
            var inch = Filter(Units.Inch, "0.25", "0.5");
            inch.SelectableValues[1].IsSelected = true;
            var metric = Filter(Units.Metric, "6", "12", "13");

            // 0.5 inch is 12.7 mm. Of 6, 12 and 13, the nearest is 13 (0.3 away, against 0.7 for
            // 12), so only 13 ends up selected.
            metric.UpdateFilterUnitChange(Units.Metric, inch);

            Assert.Equal(new[] { "13" }, metric.SelectedSelectableValues.Select(v => v.ObjectData.Value));
        }

        [Fact]
        public void RuleResultAssemblyKeepsMiscItemsApartAndReadsValuesByPropertyName()
        {
            // Wraps a value with a named property so the result can look values up by property
            // name.
            IObjectPropertyValue Value(long objectId, string name, decimal? number = null, string text = null) =>
                new ObjectPropertyValueExtended(new TypedProperty { Name = name }, new ObjectPropertyValue { ObjectId = objectId, NumericValue = number, StringValue = text });
            var cutter = new RuleEvaluationResultToolItem { ObjectPropertyValues = new List<IObjectPropertyValue> { Value(11, "CatalogNumber", text: "C-1"), Value(11, "CuttingDiameter", 12m) } };
            var shim = new RuleEvaluationResultMiscItem { ObjectPropertyValues = new List<IObjectPropertyValue> { Value(99, "CatalogNumber", text: "S-1") } };
            var assembly = new RuleEvaluationResultToolAssembly
            {
                ResultToolItems = new List<IRuleEvaluationResultToolItem> { cutter, shim },
                ResultRankingInformation = new RankingResultRecord { RankingScore = 0.8m, CalculatedPropertyValues = new List<IObjectPropertyValue> { Value(0, "FeedrateDefault", 300m) } }
            };

            // The id list holds 11, the cutter's object id, which is what IsInMyTools is expected
            // to report.
            var result = new RuleEvaluationResultToolAssemblyExt(assembly, Units.Metric, 2, new List<long> { 11 });

            // The misc item is kept apart from the tool items. Catalog number and diameter come
            // from the cutter, feed rate from the ranking's calculated values and the ranking from
            // its score, while Group stays unset.
            Assert.Equal(11, Assert.Single(result.ResultToolItems).ObjectId);
            Assert.Same(shim, Assert.Single(result.MiscItems));
            Assert.Equal(("C-1", 12m, 300m, 0.8m), (result.CatalogNumber, result.CuttingDiameter, result.FeedRate, result.Ranking));
            Assert.True(result.IsInMyTools);
            Assert.Null(result.Group);
        }

        [Fact]
        public void TheLoadedFeatureTreeRootShowsItsOwnFeature()
        {
            var root = new MiviNor.DataContracts.MachiningFeature.MachiningFeatureNode
            {
                FeatureInformation = new MiviNor.DataContracts.MachiningFeature.MachiningFeature { ObjectId = 5000, FeatureClass = "Machining features", FeatureImageId = 7, IsActive = true },
                FeatureSubClassNodes = new List<MiviNor.DataContractsInterface.MachiningFeature.IMachiningFeatureNodeBase>()
            };
            // The fake client returns the prepared root and grants tool advisor access.
            var client = JobViewModelsTests.Fake.Create<MiviNor.Client.Services.Proxy.IToolSelectionClient>(new() { ["GetFeatureTreeRoot"] = root, ["CanAccessToolAdvisor"] = true });
            var provider = new MiviNor.API.Provider.FeaturesTreeDataProvider(client, null, JobViewModelsTests.Fake.Create<MiviNor.Client.ServicesInterface.Settings.IApplicationSettings>(new()), null);

            // Loading fills the provider for the brand that the reads below ask for.
            provider.LoadFeatureTree(MiviNor.Enumerations.Enum.Brand.Ixrivik);

            var shown = provider.GetFeatureTreeRoot(MiviNor.Enumerations.Enum.Brand.Ixrivik);
            // The root shows its feature class as its name and is not disabled. Its image id 7 is
            // then found by the feature's object id 5000.
            Assert.Equal(("Machining features", false), (shown.Name, shown.IsDisabled));
            Assert.Equal(7, provider.GetFeatureImageByFeatureId(5000, MiviNor.Enumerations.Enum.Brand.Ixrivik));
        }

        [Fact]
        public void AHierarchicalProductTreePutsEachNodeUnderTheParentThatListsIt()
        {
            // Local node builder taking level, child ids and its own id. The child count is the
            // list's length, and the name is Node followed by the id.
            HierarchicalTreeItemsNodeSourceInfo Node(long level, long id, params long[] children) =>
                new(level, children.ToList(), id, MiviNor.Enumerations.Enum.Brand.Ixrivik, children.Length, "Node " + id, null, null);
            var branding = MiviNor.Client.Infrastructure.Managers.ClientBranding.Instance;
            var brandBefore = branding.SelectedBrand;
            // Sets the shared branding singleton's default brand; finally puts the earlier one
            // back so other tests are unaffected.
            branding.SetDefaultBrand(new MiviNor.Client.Infrastructure.Managers.ClientBrandingItem(MiviNor.Enumerations.Enum.Brand.Ixrivik, null));
            try
            {
                // The nodes come as a flat list: node 1 lists 10 and 20, which list 100 and 200.
                // The result is one root with two children, each holding one child, in the listed
                // order.
                var tree = MiviNor.Client.Infrastructure.Factories.DataToViewModelFactory.CreateToolItemHierarchicalGroupViewModels(
                    new List<IToolsSourceInfo> { Node(1, 1, 10, 20), Node(2, 10, 100), Node(2, 20, 200), Node(3, 100), Node(3, 200) },
                    JobViewModelsTests.Fake.Create<IContext>(new()));

                var root = Assert.Single(tree);
                Assert.Equal(new[] { "Node 10", "Node 20" }, root.ChildNodes.Select(n => n.Name));
                Assert.Equal(new[] { "Node 100", "Node 200" }, root.ChildNodes.Select(n => Assert.Single(n.ChildNodes).Name));
            }
            finally
            {
                branding.SetDefaultBrand(brandBefore);
            }
        }
    }
}
