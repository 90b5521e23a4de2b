using MiviNor.Client.Infrastructure.View_Models.Feeds;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.FeedsAndSpeeds;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using Xunit;
using static MiviNor.Tests.Host;

namespace MiviNor.Tests
{
    /// <summary>
    /// The feeds-and-speeds calculation of an assembly as the screens drive it: the brand helper's data
    /// model loading through the material provider and the Material.svc client from the
    /// stand-in, the screen's view model and presenter.
    /// </summary>
    [Collection("WebServices")]
    public class FeedsAndSpeedsTests : IDisposable
    {
        private readonly SessionTests _sessions = new SessionTests();
        private readonly IUser _user;
        private readonly Client.Infrastructure.Managers.ClientBrandingItem _brandBefore = Client.Infrastructure.Managers.ClientBranding.Instance.SelectedBrand;

        public FeedsAndSpeedsTests()
        {
            // The brand the person chose after signing in.
            Client.Infrastructure.Managers.ClientBranding.Instance.SetDefaultBrand(new Client.Infrastructure.Managers.ClientBrandingItem(Brand.Ixrivik, null));
            _sessions.SignUp();
            _user = _sessions.SignIn("s3cret!").Info.User;
        }

        public void Dispose()
        {
            Client.Infrastructure.Managers.ClientBranding.Instance.SetDefaultBrand(_brandBefore);
            _sessions.Dispose();
        }

        /// <summary>
        /// An assembly of the catalogue items the person picked (as CreateToolAssemblyTask builds it), opened on its
        /// feeds-and-speeds screen as the assembly view's command and WorkflowAggregatorBase.ShowFeedsAndSpeeds do.
        /// </summary>
        private (T vm, IToolAssembly assembly) Open<T>(params long[] itemIds) where T : class
        {
            var assembly = _user.AddJob(new JobInfo(), true).AddToolAssembly(new ToolAssemblyInfoExtended(), true);
            foreach (var item in itemIds.Select(id => _sessions.Server.Catalogue.Items.Single(i => i.Id == id)))
                assembly.AddToolItem(new ToolItemInfo(item.Id, item.ParentId, AssemblyToolItemSide.Workpiece, brand: item.Brand), true, true);
            Assert.True(assembly.RequestFeedsAndSpeedsData());
            return ((T)FeedsSpeedsViewModelHelper.CreateFeedsAndSpeedsViewModel(assembly.FeedsAndSpeedsDataModel.ProductGroup, assembly).DataViewModel, assembly);
        }

        private static decimal? Result(object vm, string name) =>
            ((FeedsSpeedsResultsViewModel)((dynamic)vm).ResultContainer).FeedResults.FirstOrDefault(r => r.Name == name)?.NumericValue;

        private static void AwaitResults(IFeedsAndSpeedsDataModel model, Func<bool> done)
        {
            Assert.True(SpinWait.SpinUntil(() => model.DataReady && !model.IsBusy && done(), 10000));
        }

        [Fact]
        public void ReamerSpeedChangedRecomputesTheResultsAndASpeedOutsideTheMaterialGoesBackToTheRecommendedOne()
        {
            var (vm, assembly) = Open<ReamerFeedsSpeedsViewModel>(220001);
            var screen = new ReamerFeedsAndSpeedsPresenter(JobViewModelsTests.Fake.Create<IWorkflowAggregator>(new())).CreateModel(assembly, vm);
            Assert.Null(screen.ExceptionMessage);
            // Low carbon steel (P): 10..15 m/min, 12 recommended; 10 mm, 6 flutes, 0.08 mm per tooth.
            Assert.Equal(12m, vm.Speed.Value);
            Assert.Equal(381.9719m, Result(vm, "Spindle speed"));

            vm.Speed.Value = 15m;
            vm.Speed.RecalculateFunction();
            AwaitResults(vm.ModelInfo, () => Result(vm, "Spindle speed") != 381.9719m);
            Assert.Equal(477.4648m, Result(vm, "Spindle speed"));
            Assert.Equal(229.1831m, Result(vm, "Feed rate"));
            Assert.Equal(15m, Result(vm, "Cutting speed"));
            Assert.Null(vm.Message);

            // Outside the material's range: the range goes back to the recommended speed and its results.
            vm.Speed.Value = 40m;
            vm.Speed.RecalculateFunction();
            AwaitResults(vm.ModelInfo, () => Result(vm, "Spindle speed") != 477.4648m);
            Assert.Equal(12m, vm.Speed.Value);
            Assert.Equal(381.9719m, Result(vm, "Spindle speed"));
            Assert.Equal(12m, Result(vm, "Cutting speed"));
            Assert.Null(vm.Message);
        }

        [Fact]
        public void ClosingTheScreenSavesTheInputAndTheAssemblyReopensWithIt()
        {
            var (vm, assembly) = Open<ReamerFeedsSpeedsViewModel>(220001);
            var screen = new ReamerFeedsAndSpeedsPresenter(JobViewModelsTests.Fake.Create<IWorkflowAggregator>(new())).CreateModel(assembly, vm);
            vm.Speed.Value = 14m;
            vm.Speed.RecalculateFunction();
            AwaitResults(vm.ModelInfo, () => Result(vm, "Spindle speed") != 381.9719m);

            screen.Close().Wait();

            Assert.True(assembly.RequestFeedsAndSpeedsData());
            var reopened = (ReamerFeedsSpeedsViewModel)FeedsSpeedsViewModelHelper.CreateFeedsAndSpeedsViewModel(assembly.FeedsAndSpeedsDataModel.ProductGroup, assembly).DataViewModel;
            Assert.True(reopened.ModelInfo.HasSavedData);
            AwaitResults(reopened.ModelInfo, () => true);
            Assert.Equal(14m, reopened.ModelInfo.Speed.Value);
        }

        [Fact]
        public void AnAssemblyTheServerDoesNotKnowIsRefused()
        {
            var assembly = JobViewModelsTests.Fake.Create<IToolAssembly>(new() { ["Id"] = 404L, ["Brands"] = new List<Brand> { Brand.Ixrivik } });
            var ex = Assert.Throws<ClientWebServiceException>(() => _user.DataProvider.MaterialDataProvider.GetFeedsAndSpeedsCalculationInformation(_user.Preferences.BaseUnit, assembly));
            var fault = ((AggregateException)ex.InnerException).InnerExceptions.OfType<System.ServiceModel.FaultException<IMiviNorFault>>().Single();
            Assert.Equal("There is no tool assembly 404.", fault.Detail.EndUserMessage);
        }

        [Fact]
        public void TheCalculationInformationIsAskedForInTheUnitGiven()
        {
            Units? asked = null;
            _sessions.Server.Router.Add("Material", "GetFeedAndSpeedCalculationInfo", call =>
            {
                asked = call.Read<MiviNor.DataContracts.FeedAndSpeed.GetFeedAndSpeedCalculationInfoAndDefaultContext>().QueryContextFields.Unit;
                return new MiviNorServer.Reply(new MiviNor.DataContracts.FeedAndSpeed.FeedAndSpeedCalculationInfo(), typeof(MiviNor.DataContracts.FeedAndSpeed.FeedAndSpeedCalculationInfo));
            });
            var assembly = JobViewModelsTests.Fake.Create<IToolAssembly>(new() { ["Id"] = 1L, ["Brands"] = new List<Brand> { Brand.Ixrivik }, ["FeedsAndSpeedsDataModel"] = null });

            // The user's base unit is metric; the caller asks in inches.
            _user.DataProvider.MaterialDataProvider.GetFeedsAndSpeedsCalculationInformation(Units.Inch, assembly);

            Assert.Equal(Units.Inch, asked);
        }

        [Fact]
        public void AnotherMaterialGivesItsOwnRangeAndResults()
        {
            var (vm, _) = Open<ReamerFeedsSpeedsViewModel>(220002);
            Assert.True(SpinWait.SpinUntil(() => vm.ModelInfo.DataReady, 10000));

            Assert.Contains(vm.SelectedMaterialInfo, vm.Materials);
            // Grey cast iron (K1): 12..18 m/min, 15 recommended; the speed and feed in use are kept, their rows show them.
            vm.SelectedMaterialInfo = vm.Materials.Single(m => m.ObjectData.GroupName == "K1");
            AwaitResults(vm.ModelInfo, () => vm.ModelInfo.Speed.Default == 15m);
            Assert.Equal(12m, Result(vm, "Cutting speed"));
            Assert.Equal(0.08m, Result(vm, "Feed per tooth"));
            Assert.Equal(238.7324m, Result(vm, "Spindle speed"));

            vm.SelectedMaterialInfo = vm.Materials.Single(m => m.ObjectData.GroupName == "N1");
            AwaitResults(vm.ModelInfo, () => vm.ModelInfo.Speed.Default == 25m);

            // Aluminium: 20..30 m/min; 16 mm: n = 25*1000/(pi*16).
            Assert.Equal(20m, vm.ModelInfo.Speed.Minimum);
            Assert.Equal(497.3592m, Result(vm, "Spindle speed"));
        }
    
        [Fact]
        public void EndMillCutDepthsGiveTheRemovalRateAndADepthBeyondTheToolIsFlagged()
        {
            var (vm, assembly) = Open<EndMillFeedsSpeedsViewModel>(110002);
            var screen = new SolidEndMillsFeedsAndSpeedsPresenter(JobViewModelsTests.Fake.Create<IWorkflowAggregator>(new())).CreateModel(assembly, vm);
            Assert.Null(screen.ExceptionMessage);
            // 10 mm, 4 flutes, cutting length 20 mm: no depth chosen yet.
            Assert.Equal(20m, vm.AxialDepthOfCut.Maximum);
            Assert.Contains(string.Format(Common.ClientLocalizableResources.Resource.OutOfRangeFeedsAndSpeedsParameters, Common.ClientLocalizableResources.Resource.AxialDepthOfCut), vm.Message.Message);

            // vf = 0.05*4*150000/(pi*10) = 954.9297 mm/min; MRR = 15*3*vf/1000.
            vm.AxialDepthOfCut.Value = 15m;
            vm.RadialWidthOfCut.Value = 3m;
            vm.AxialDepthOfCut.RecalculateFunction();
            AwaitResults(vm.ModelInfo, () => Result(vm, "Metal removal rate") != 0m);
            Assert.Equal(42.9718m, Result(vm, "Metal removal rate"));
            Assert.Null(vm.Message);

            vm.AxialDepthOfCut.Value = 30m;
            vm.AxialDepthOfCut.RecalculateFunction();
            Assert.True(SpinWait.SpinUntil(() => vm.Message != null, 10000));
        }

        [Fact]
        public void TurningWorkpieceDiameterChangedRecomputesTheSpindleSpeed()
        {
            var (vm, assembly) = Open<TurningFeedsSpeedsViewModel>(320001);
            new TurningFeedsAndSpeedsPresenter(JobViewModelsTests.Fake.Create<IWorkflowAggregator>(new())).CreateModel(assembly, vm);
            Assert.Equal(795.7747m, Result(vm, "Spindle speed"));

            // n = 250*1000/(pi*50)
            vm.WorkpieceDiameter = 50m;
            AwaitResults(vm.ModelInfo, () => Result(vm, "Spindle speed") != 795.7747m);
            Assert.Equal(1591.5494m, Result(vm, "Spindle speed"));
        }

        /// <summary>Each family's screen opens on its tool with the recommended speed of the first material and its spindle speed.</summary>
        [Theory]
        [InlineData(110002L, typeof(EndMillFeedsSpeedsViewModel), typeof(SolidEndMillsFeedsAndSpeedsPresenter), 150, 10)]
        [InlineData(140001L, typeof(SolidThreadMillFeedsSpeedsViewModel), typeof(ThreadMillsFeedsAndSpeedsPresenter), 100, 8)]
        [InlineData(120001L, typeof(IndexableMillFeedsSpeedsViewModel), typeof(IndexableMillFeedsAndSpeedsPresenter), 220, 50)]
        [InlineData(210001L, typeof(DrillFeedsSpeedsViewModel), typeof(SolidDrillsFeedsAndSpeedsPresenter), 90, 8.5)]
        [InlineData(230001L, typeof(ModularDrillFeedsSpeedsViewModel), typeof(ModularDrillsFeedsAndSpeedsPresenter), 200, 20)]
        [InlineData(240001L, typeof(TapFeedsSpeedsViewModel), typeof(TapFeedsAndSpeedsPresenter), 12, 10)]
        [InlineData(140002L, typeof(IndexableThreadMillFeedsSpeedsViewModel), typeof(IndexableThreadMillFeedsAndSpeedsPresenter), 150, 20)]
        [InlineData(250001L, typeof(RotatingBoringFeedsSpeedsViewModel), typeof(RotatingBoringFeedsAndSpeedsPresenter), 150, 100)]
        [InlineData(260001L, typeof(IndexableDrillFeedsSpeedsViewModel), typeof(IndexableDrillsFeedsAndSpeedsPresenter), 180, 25)]
        [InlineData(320001L, typeof(TurningFeedsSpeedsViewModel), typeof(TurningFeedsAndSpeedsPresenter), 250, 100)]
        [InlineData(320002L, typeof(GroovingFeedsSpeedsViewModel), typeof(GroovingFeedsAndSpeedsPresenter), 130, 100)]
        [InlineData(320003L, typeof(ThreadFeedsSpeedsViewModel), typeof(ThreadingFeedsAndSpeedsPresenter), 120, 100)]
        [InlineData(330001L, typeof(GenericFeedsSpeedsViewModel), typeof(GenericFeedsAndSpeedsPresenter), 150, 8)]
        public void EachFamilyOpensOnItsToolWithTheComputedSpindleSpeed(long itemId, Type screen, Type presenter, double speed, double diameter)
        {
            var (vm, assembly) = Open<object>(itemId);
            Assert.IsType(screen, vm);
            var shown = ((dynamic)Activator.CreateInstance(presenter, JobViewModelsTests.Fake.Create<IWorkflowAggregator>(new()))).CreateModel(assembly, (dynamic)vm);
            Assert.Null(shown.ExceptionMessage);
            Assert.Equal(Math.Round((decimal)speed * 1000 / ((decimal)Math.PI * (decimal)diameter), 4), Result(vm, "Spindle speed"));
        }

        [Fact]
        public void ADrillSpeedChangedShowsInItsResultRowAndTheRecalculatedPenetrationRate()
        {
            var (vm, assembly) = Open<DrillFeedsSpeedsViewModel>(210001);
            new SolidDrillsFeedsAndSpeedsPresenter(JobViewModelsTests.Fake.Create<IWorkflowAggregator>(new())).CreateModel(assembly, vm);
            Assert.Equal(90m, Result(vm, "Cutting speed"));

            // The partial recalculation: the recommended speed's row takes the kept speed, n = 100000/(pi*8.5), vf = 0.2*n.
            vm.Speed.Value = 100m;
            vm.Speed.RecalculateFunction();
            AwaitResults(vm.ModelInfo, () => Result(vm, "Spindle speed") == 3744.8222m);
            var rows = ((FeedsSpeedsResultsViewModel)vm.ResultContainer).FeedResults;
            Assert.Equal("100", rows.Single(r => r.Name == "Cutting speed").StringValue);
            Assert.Equal(748.9644m, Result(vm, "Penetration rate"));
        }

        [Fact]
        public void ADrillOffersTheCoolantsItIsMadeForAndKeepsTheOneChosenThroughTheRecalculation()
        {
            var (vm, assembly) = Open<DrillFeedsSpeedsViewModel>(210001);
            new SolidDrillsFeedsAndSpeedsPresenter(JobViewModelsTests.Fake.Create<IWorkflowAggregator>(new())).CreateModel(assembly, vm);
            Assert.Equal(new[] { Enumerations.Pub.Coolant.Through, Enumerations.Pub.Coolant.Flood }, vm.Coolants);
            Assert.Equal(Enumerations.Pub.Coolant.Through, vm.SelectedCoolant);

            vm.SelectedCoolant = Enumerations.Pub.Coolant.Flood;
            AwaitResults(vm.ModelInfo, () => true);
            Assert.Equal(Enumerations.Pub.Coolant.Flood, vm.SelectedCoolant);
            Assert.Equal(3370.3400m, Result(vm, "Spindle speed"));
        }

        [Fact]
        public void EndMillSlottingTakesTheRadialWidthOutOfTheOperationAndItsRangeCheck()
        {
            var (vm, assembly) = Open<EndMillFeedsSpeedsViewModel>(110002);
            new SolidEndMillsFeedsAndSpeedsPresenter(JobViewModelsTests.Fake.Create<IWorkflowAggregator>(new())).CreateModel(assembly, vm);
            Assert.Equal(MillOperationType.SideMilling, vm.OperationType);
            vm.RadialWidthOfCut.Value = 8m;
            vm.AxialDepthOfCut.Value = 30m;
            vm.AxialDepthOfCut.RecalculateFunction();
            Assert.True(SpinWait.SpinUntil(() => vm.Message?.Message.Contains(Common.ClientLocalizableResources.Resource.RadialWidthOfCut) == true, 10000));

            // Slotting: the width goes back to the tool's and is no longer checked; the depth still is.
            vm.OperationType = MillOperationType.Slotting;
            AwaitResults(vm.ModelInfo, () => vm.Message?.Message.Contains(Common.ClientLocalizableResources.Resource.RadialWidthOfCut) == false);
            Assert.False(vm.IsSideMillingOperation);
            Assert.Equal(vm.RadialWidthOfCut.Default, vm.RadialWidthOfCut.Value);
            Assert.Contains(Common.ClientLocalizableResources.Resource.AxialDepthOfCut, vm.Message.Message);
        }

        /// <summary>The app through the host, in a collection of its own (see AssemblyInfo.cs).</summary>
        public class ThroughTheHost
        {
            [HostFact]
            public void EndMillAndDrillScreensOpenFromTheAssemblyPageRecomputeChangedInputsAndRefuseOnesOutOfRangeThroughTheHost()
            {
                using var host = new Host();
                var screens = host.SignedIn("choose listView 0", "wait 5", "choose GridView 0", "wait 5", "choose GridView 0", "wait 5",
                    "tap SpreadSheetViewRowText 1", "wait 3", "tap MenuElement", "wait 10", "tap MenuElement 6", "wait 10",
                    "type EditTextSliderValue#2 180", "key EditTextSliderValue#2 done", "wait 5", "tap buttonDefault", "wait 5",
                    "type EditTextSliderValue#2 200", "key EditTextSliderValue#2 done", "wait 5",
                    "type EditTextSliderValue#0 5", "key EditTextSliderValue#0 done", "wait 2",
                    "tap slottingButton", "wait 5", "tap materialSpinner", "wait 2", "choose dropdownlist 2", "wait 5",
                    "tap materialSpinner", "choose dropdownlist 4", "wait 3", "tap StandardTabButton", "wait 2", "choose StandardsSpinner 0", "wait 2",
                    "tap MaterialsSpinner", "wait 2", "choose dropdownlist 0", "wait 2", "tap android:button_1", "wait 6",
                    "back", "tap layout_nav_bar_back", "wait 5", "tap SpreadSheetViewRowText 0", "tap MenuElement", "wait 10");

                // The 10 mm, 4 flute end mill at 150 m/min: n = 150000/(pi*10), vf = 0.05*4*n; side milling is chosen.
                var opened = Shown(screens, "wait 10", 1);
                Assert.Contains("-- dialog FocusRevokingAlertDialog \"Feeds and speeds\"", opened);
                Assert.Contains("[TextViewSliderTitle] TextView \"Cutting speed\"", opened);
                Assert.Contains("TextView \"4774.6483\"", opened);
                Assert.Contains("[slottingButton] ToggleButton \"\" (off)", opened);
                Assert.Contains("[sideMillingButton] ToggleButton \"\" (on)", opened);
                Assert.Contains("[TextViewSliderTitle] TextView \"Radial width of cut\"", opened);
                // 180 m/min is taken: the results follow it, and the cutting speed result shows it.
                var faster = Shown(screens, "key EditTextSliderValue#2 done");
                Assert.Contains("TextView \"5729.5780\"", faster);
                Assert.Contains("TextView \"1145.9156\"", faster);
                Assert.Contains("TextView \"(CuttingSpeedGeneral)\"\n      TextView \"180\"\n      TextView \"m/min\"", faster);
                // "Feeds and speeds default" shows and computes the family's defaults again, as the screen opened with them.
                var defaults = Shown(screens, "wait 5", 6);
                Assert.Contains("[EditTextSliderValue] EditText \"150\"", defaults);
                Assert.Contains("TextView \"(CuttingSpeedGeneral)\"\n      TextView \"150\"\n      TextView \"m/min\"", defaults);
                Assert.Contains("TextView \"4774.6483\"", defaults);
                Assert.DoesNotContain("5729.5780", defaults);
                // 200 m/min lies beyond the material's range: the speed goes back to the recommended one.
                var beyond = Shown(screens, "key EditTextSliderValue#2 done", 1);
                Assert.Contains("[EditTextSliderValue] EditText \"150\"", beyond);
                Assert.Contains("TextView \"4774.6483\"", beyond);
                Assert.Contains("TextView \"(CuttingSpeedGeneral)\"\n      TextView \"150\"\n      TextView \"m/min\"", beyond);
                Assert.DoesNotContain("5729.5780", beyond);
                // Slotting: the radial width of cut is the tool's diameter, so its range and its message go.
                var slotting = Shown(screens, "tap slottingButton");
                Assert.Contains("[slottingButton] ToggleButton \"\" (on)", slotting);
                Assert.Contains("[sideMillingButton] ToggleButton \"\" (off)", slotting);
                Assert.Contains("[TextViewSliderTitle] TextView \"Axial depth of cut\"", slotting);
                Assert.DoesNotContain("Radial width of cut", slotting);
                // 5 mm deep, side milling with no width chosen removes nothing; slotting takes the tool's 10 mm: MRR = 5*10*vf.
                Assert.Contains("TextView \"(MRRDefault)\"\n      TextView \"0\"", Shown(screens, "key EditTextSliderValue#0 done"));
                Assert.Contains("TextView \"(FeedRateDefault)\"\n      TextView \"954.9297\"", slotting);
                Assert.Contains("TextView \"(MRRDefault)\"\n      TextView \"47.7465\"", slotting);
                // The material drop-down lists the materials with cutting data for the mill; the stainless steel (M1) is chosen:
                // 60..100 m/min, 80 recommended, n = 80000/(pi*10), vf = 0.05*4*n (0.05 mm lies in M's range too).
                var materials = Shown(screens, "tap materialSpinner");
                Assert.Contains("[materialSpinner] DropDownList (1 items, #0 chosen)\n    LinearLayout\n      [Material] TextView \"P1\"\n      [android:text1] TextView \"Low carbon steel, 125 HB\"", materials);
                Assert.Contains("[dropdownlist] ListView (5 items)", materials);
                Assert.Contains("[Material] TextView \"P2\"\n      [android:text1] TextView \"Alloy steel, hardened and tempered, 300 HB\"", materials);
                Assert.Contains("[Material] TextView \"M1\"\n      [android:text1] TextView \"Austenitic stainless steel, 180 HB\"", materials);
                Assert.Contains("[Material] TextView \"N1\"\n      [android:text1] TextView \"Wrought aluminium alloy, 75 HB\"", materials);
                var stainless = Shown(screens, "wait 5", 9);
                Assert.Contains("[materialSpinner] DropDownList (1 items, #0 chosen)\n    LinearLayout\n      [Material] TextView \"M1\"", stainless);
                Assert.Contains("[TextViewSliderMinValue] TextView \"60\"\n  [TextViewSliderMaxValue] TextView \"100\"\n  [TextViewSliderTitle] TextView \"Cutting speed\"", stainless);
                Assert.Contains("[EditTextSliderValue] EditText \"80\"", stainless);
                Assert.Contains("TextView \"2546.4791\"", stainless);
                Assert.Contains("TextView \"509.2958\"", stainless);
                // Advanced > Standards: DIN's 42CrMo4 (P2) is listed and chosen, and computed with P's cutting data (150 m/min).
                var standard = Shown(screens, "wait 6");
                Assert.Contains("[materialSpinner] DropDownList (1 items, #0 chosen)\n    LinearLayout\n      [Material] TextView \"P2\"\n      [android:text1] TextView \"DIN - 42CrMo4\"", standard);
                Assert.Contains("[EditTextSliderValue] EditText \"150\"", standard);
                Assert.Contains("TextView \"4774.6483\"", standard);
                // Back from the screen and the page to the product table, the 6 mm end mill is added: the page shows again with both.
                var added = Shown(screens, "wait 10", 2);
                Assert.Contains("[SpreadSheetViewRowText] TextView \"IX-EM-1000-4\"", added);
                Assert.Contains("[SpreadSheetViewRowText] TextView \"IX-EM-0600-4\"", added);
                Assert.DoesNotContain("== ExceptionActivity", screens);

                // The 8.5 mm solid drill, in a run of its own; then from Search by product family (leaving the assembly page) the tap and the reamer.
                screens = host.Run("wait 3", "type edit_email ada@example.com", "type edit_password secret1", "tap android:button_1", "wait 5",
                    "choose PartnersGrid 0", "wait 5", "choose listView 0", "wait 5", "choose GridView 1", "wait 5", "choose GridView 0", "wait 5",
                    "tap SpreadSheetViewRowText 0", "wait 3", "tap MenuElement", "wait 10", "tap MenuElement 6", "wait 10",
                    "choose feedsSpeedsSolidDrillsCoolantSpinner 1", "wait 5", "type EditTextSliderValue#0 100", "key EditTextSliderValue#0 done", "wait 5",
                    "type EditTextSliderValue#1 0.3", "key EditTextSliderValue#1 done", "wait 5",
                    "tap materialSpinner", "choose dropdownlist 3", "wait 5", "back", "tap MenuElement 0", "wait 2", "choose taskbarSubmenu 1", "wait 5",
                    "choose taskbarList 3", "choose taskbarSubmenu 0", "tap android:button_1", "wait 5", "choose GridView 1", "wait 5", "choose GridView 4", "wait 5",
                    "tap SpreadSheetViewRowText 0", "wait 3", "tap MenuElement", "wait 10", "tap MenuElement 7", "wait 10",
                    "type EditTextSliderValue#0 15", "key EditTextSliderValue#0 done", "choose tapApplicationSpinner 1",
                    "type EditTextSliderValue#0 15", "key EditTextSliderValue#0 done", "tap buttonDefault",
                    "back", "choose taskbarList 3", "choose taskbarSubmenu 0", "tap android:button_1", "wait 5", "choose GridView 1", "wait 5", "choose GridView 5", "wait 5",
                    "tap SpreadSheetViewRowText 0", "wait 3", "tap MenuElement", "wait 10", "tap MenuElement 6", "wait 10",
                    "type EditTextSliderValue#0 14", "key EditTextSliderValue#0 done", "tap buttonDefault");
                // 90 m/min, 0.2 mm per revolution: n = 90000/(pi*8.5), vf = 0.2*n.
                var drill = Shown(screens, "wait 10", 1);
                Assert.Contains("[feedsSpeedsSolidDrillsCoolantLabel] TextView \"Coolant\"", drill);
                // The drill's materials (its brand lists minor groups only) and coolants, the recommended one first.
                Assert.Contains("[materialSpinner] DropDownList (1 items, #0 chosen)\n    LinearLayout\n      [Material] TextView \"P1\"", drill);
                Assert.Contains("[feedsSpeedsSolidDrillsCoolantSpinner] Spinner (2 items, #0 chosen)\n    [android:text1] TextView \"Through\"", drill);
                Assert.Contains("[TextViewSliderTitle] TextView \"Feed per revolution\"", drill);
                Assert.Contains("[TextViewSliderTitle] TextView \"Cutting speed\"\n  [TextViewSliderTitleUnits] TextView \"[m/min]\"", drill);
                Assert.Contains("TextView \"3370.3400\"", drill);
                Assert.Contains("TextView \"674.0680\"", drill);
                // 100 m/min: n, vf and the removal rate (pi*8.5^2/4*vf) follow it.
                var drillFaster = Shown(screens, "key EditTextSliderValue#0 done");
                Assert.Contains("TextView \"(CuttingSpeedGeneral)\"\n      TextView \"100\"\n      TextView \"m/min\"", drillFaster);
                Assert.Contains("TextView \"3744.8222\"", drillFaster);
                Assert.Contains("TextView \"748.9644\"", drillFaster);
                Assert.Contains("TextView \"42.5000\"", drillFaster);
                Assert.Contains("[messageText] TextView \"\"", drillFaster);
                // Flood coolant, chosen before, stays chosen through the recalculations.
                Assert.Contains("[feedsSpeedsSolidDrillsCoolantSpinner] Spinner (2 items, #1 chosen)\n    [android:text1] TextView \"Flood\"", drillFaster);
                // 0.3 mm lies beyond the material's 0.15..0.25: the screen says so and the rate stays the recommended feed's.
                var drillBeyond = Shown(screens, "key EditTextSliderValue#1 done");
                Assert.Contains("[messageText] TextView \"" + string.Format(Common.ClientLocalizableResources.Resource.OutOfRangeFeedsAndSpeedsParameters, "Feed per revolution") + "\"", drillBeyond);
                Assert.Contains("TextView \"748.9644\"", drillBeyond);
                // Grey cast iron (K1) takes its recommended 100 m/min and 0.25 mm, and the results are theirs: vf = 0.25*n, MRR = pi*8.5^2/4*vf.
                var castIron = Shown(screens, "wait 5", 8);
                Assert.Contains("[EditTextSliderValue] EditText \"100\"", castIron);
                Assert.Contains("[EditTextSliderValue] EditText \"0.25\"", castIron);
                foreach (var row in new[] { "(AdvanceGeneral)\"\n      TextView \"0.25\"", "(CuttingSpeedGeneral)\"\n      TextView \"100\"",
                    "(SpindleSpeedDefault)\"\n      TextView \"3744.8222\"", "(PenetrationRateDefault)\"\n      TextView \"936.2055\"", "(MRRDefault)\"\n      TextView \"53.1250\"" })
                    Assert.Contains("TextView \"" + row, castIron);
                // The M10 tap in a new assembly: its applications listed, its speed titled; 15 m/min, then Blind, computed again at the recommended
                // 12 m/min (n = 12000/(pi*10)); 15 again, then "Feeds and speeds default": 12 again. The 10 mm reamer in a new assembly: 14 m/min, then
                // "Feeds and speeds default": its recommended 12 m/min again.
                var tap = Shown(screens, "wait 10", 3);
                Assert.Contains("[tapApplicationSpinner] Spinner (2 items, #0 chosen)\n    [android:text1] TextView \"Through\"", tap);
                Assert.Contains("[TextViewSliderTitle] TextView \"Cutting speed\"\n  [TextViewSliderTitleUnits] TextView \"[m/min]\"\n  [EditTextSliderValue] EditText \"12\"", tap);
                Assert.Contains("[tapApplicationSpinner] Spinner (2 items, #1 chosen)\n    [android:text1] TextView \"Blind\"", Shown(screens, "choose tapApplicationSpinner 1"));
                foreach (var (typed, rpm) in new[] { (1, "477.4648"), (2, "477.4648"), (3, "445.6338") })
                    Assert.Contains("(SpindleSpeedDefault)\"\n      TextView \"" + rpm + "\"", Shown(screens, "key EditTextSliderValue#0 done", typed));
                foreach (var reset in new[] { Shown(screens, "choose tapApplicationSpinner 1"), Shown(screens, "tap buttonDefault"), Shown(screens, "tap buttonDefault", 1) })
                {
                    Assert.Contains("[EditTextSliderValue] EditText \"12\"", reset);
                    Assert.Contains("(SpindleSpeedDefault)\"\n      TextView \"381.9719\"", reset);
                }

                // The 50 mm face mill with 5 pockets, in a run of its own: the assembly page starts several loads at once, yet its
                // results list, read once, holds each result once (8 rows, 8 results), with the speed and feed in use: n = 240000/(pi*50), vf = 0.18*5*n.
                // Before it, My machines' new Mill is given a spindle (Add spindle), and Index G220 is made without one; the face mill's
                // screen chooses Mill, then Index G220, which is still chosen when the screen opens again.
                screens = host.Run("wait 3", "type edit_email ada@example.com", "type edit_password secret1", "tap android:button_1", "wait 5",
                    "choose PartnersGrid 0", "wait 5", "choose taskbarList 2", "wait 3", "choose MenuLayoutTop 0", "wait 3", "type 900000 Mill",
                    "tap MenuButtonText 0", "type 900005 Main spindle", "tap MenuButtonText 1", "wait 5", "choose MenuLayoutTop 0", "wait 3",
                    "type 900000 Index G220", "tap MenuButtonText 1", "wait 3", "choose taskbarList 0", "wait 3",
                    "choose listView 0", "wait 5", "choose GridView 0", "wait 5", "choose GridView 3", "wait 5",
                    "tap SpreadSheetViewRowText 0", "wait 3", "tap MenuElement", "wait 10", "tap MenuElement 6", "wait 10",
                    "type EditTextSliderValue#2 240", "key EditTextSliderValue#2 done", "type EditTextSliderValue#3 0.18", "key EditTextSliderValue#3 done",
                    "tap buttonDefault", "choose MachineSpinner 2", "choose MachineSpinner 1", "back", "tap MenuElement 6", "wait 5");
                Assert.DoesNotContain("-- dialog", Shown(screens, "back"));
                var reopened = screens.Substring(screens.LastIndexOf("> wait", StringComparison.Ordinal));
                Assert.Contains("[MachineSpinner] MvxSpinner (3 items, #1 chosen)\n    [android:text1] TextView \"Index G220\"\n  [SpindleTitle]", reopened);
                var faceMill = Shown(screens, "key EditTextSliderValue#3 done");
                Assert.Contains("[ResultListView] ListView (8 items)", faceMill);
                foreach (var row in new[] { "(FeedPerToothGeneral)\"\n      TextView \"0.18\"", "(CuttingSpeedGeneral)\"\n      TextView \"240\"",
                    "(FeedRateDefault)\"\n      TextView \"1375.0987\"", "(SpindleSpeedDefault)\"\n      TextView \"1527.8875\"", "(MRRDefault)",
                    "(AdvanceDefault)\"\n      TextView \"1375.0987\"", "(NoOfEffectiveCuttingEdge)\"\n      TextView \"5\"", "(WorkingDiameter)\"\n      TextView \"50\"" })
                    Assert.Contains("TextView \"" + row, faceMill);
                // "Feeds and speeds default": the recommended 220 m/min and 0.15 mm again, n = 220000/(pi*50), vf = 0.15*5*n.
                foreach (var shown in new[] { "EditText \"220\"", "EditText \"0.15\"", "(SpindleSpeedDefault)\"\n      TextView \"1400.5635\"", "(FeedRateDefault)\"\n      TextView \"1050.4226\"" })
                    Assert.Contains(shown, Shown(screens, "tap buttonDefault"));
                // The Turret / spindle drop-down lists Mill's spindle by its name.
                Assert.Contains("[SpindleSpinner] MvxSpinner (1 items, #0 chosen)\n    [android:text1] TextView \"Main spindle\"", Shown(screens, "choose MachineSpinner 2"));

                // The drill's assembly, added to a new job at the end of its run (Add to, New job), opened after a restart from the job's
                // Tools tab: its feeds and speeds open on the drill's screen with the input saved on the drill's assembly, which the copy holds (cast iron,
                // flood coolant, 100 m/min), and compute 90 m/min; the page reads the assembly a few times, not in a loop.
                var log = new StringWriter();
                host.Server.Router.Log = TextWriter.Synchronized(log);
                screens = host.Run("wait 3", "type edit_email ada@example.com", "type edit_password secret1", "tap android:button_1", "wait 5",
                    "choose PartnersGrid 0", "wait 5", "choose taskbarList 1", "choose taskbarSubmenu 0", "wait 6", "tap SpreadSheetViewRowOffset 0", "wait 2",
                    "tap MenuButtonText 2", "wait 8", "tap android:text1 1", "wait 8", "tap SpreadSheetViewRowText 0", "wait 2", "tap MenuButtonText 0", "wait 10",
                    "tap MenuElement 6", "wait 10", "type EditTextSliderValue#0 90", "key EditTextSliderValue#0 done", "wait 5");
                Assert.Contains("[feedsSpeedsSolidDrillsCoolantSpinner] Spinner (2 items, #1 chosen)\n    [android:text1] TextView \"Flood\"", Shown(screens, "wait 10", 1));
                Assert.Contains("[Material] TextView \"K1\"", Shown(screens, "wait 10", 1));
                // The saved input's first load shows the sliders' titles, as a first load without saved input does.
                Assert.Contains("[TextViewSliderTitle] TextView \"Cutting speed\"\n  [TextViewSliderTitleUnits] TextView \"[m/min]\"\n  [EditTextSliderValue] EditText \"100\"", Shown(screens, "wait 10", 1));
                Assert.Contains("(SpindleSpeedDefault)\"\n      TextView \"3744.8222\"", Shown(screens, "wait 10", 1));
                Assert.Contains("(SpindleSpeedDefault)\"\n      TextView \"3370.3400\"", Shown(screens, "wait 5", 2));
                Assert.DoesNotContain("== ExceptionActivity", screens);
                Assert.InRange(log.ToString().Split("Job.svc/GetToolAssemblyInfo").Length - 1, 1, 8);
                Assert.DoesNotContain("404 ", log.ToString());
            }
        }
    }
}
