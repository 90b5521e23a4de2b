/*
 * Tests that the feeds-and-speeds view models stay in step with their data models: out-of-range
 * speeds are flagged, a repeated tap application choice is applied, the helper picks the indexable
 * drill screen, and a new speed brings new results. Each test builds a data model from fakes
 * sharing one dictionary, stores it under FeedsAndSpeedsDataModel, and only then creates the view
 * model from a fake tool assembly holding that same dictionary. Changes are made on the model or
 * view model, and the results container or message is checked afterwards.
 */
using MiviNor.Client.Infrastructure.View_Models.Feeds;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data;
using MiviNor.Data.FeedAndSpeed;
using MiviNor.DataContracts;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using Xunit;

namespace MiviNor.Tests
{
    public class FeedsSpeedsViewModelTests
    {
        /// <summary>
        /// Returns the dictionary too, so a test can add more entries for the fakes after the view
        /// model exists.
        /// </summary>
        private static (ReamerFeedsSpeedsViewModel, FeedAndSpeedReamerModel, Dictionary<string, object>) CreateReamer()
        {
            var values = new Dictionary<string, object>();
            var model = new FeedAndSpeedReamerModel(JobViewModelsTests.Fake.Create<IToolAssembly>(values), Units.Metric, JobViewModelsTests.Fake.Create<IFeedAndSpeedHelper>(values));
            // Stored before the view model is created, so the view model built next can reach this
            // model through the shared dictionary.
            values["FeedsAndSpeedsDataModel"] = model;
            return (new ReamerFeedsSpeedsViewModel(JobViewModelsTests.Fake.Create<IToolAssembly>(values)), model, values);
        }

        [Fact]
        public void SpeedOutsideItsRangeIsFlaggedUntilItIsBackInside()
        {
            var (vm, model, _) = CreateReamer();
            // The assertions below treat 100 to 300 as the allowed range: 350 lies above it and
            // 250 inside it.
            model.Speed.UpdateDefaultInformation(Units.Metric, 100m, 300m, 200m, null);
            model.Speed.Title = "Cutting speed";
            // Gives the results a cutting speed row captioned like the speed's title, which the
            // out-of-range message is expected to name.
            model.FeedResults.Add(new FeedsAndSpeedsProperty("CuttingSpeed", new ObjectPropertyValueExtended { Caption = "Cutting speed" }, Units.Metric));
            var results = (FeedsSpeedsResultsViewModel)vm.ResultContainer;

            model.Speed.Value = 350m;
            // DataReady is set again after each value change; the assertions check the state that
            // follows it.
            model.DataReady = true;
            Assert.True(results.HasErrors);
            Assert.Equal(string.Format(Resource.OutOfRangeFeedsAndSpeedsParameters, "Cutting speed"), vm.Message.Message);

            model.Speed.Value = 250m;
            model.DataReady = true;
            Assert.False(results.HasErrors);
            // Once the speed is back inside the range, the message is cleared to null, not merely
            // emptied.
            Assert.Null(vm.Message);
        }

        [Fact]
        public void TapApplicationPickedAgainAfterTheModelChangedItIsApplied()
        {
            var values = new Dictionary<string, object>();
            var model = new FeedAndSpeedTapModel(JobViewModelsTests.Fake.Create<IToolAssembly>(values), Units.Metric, JobViewModelsTests.Fake.Create<IFeedAndSpeedHelper>(values));
            values["FeedsAndSpeedsDataModel"] = model;
            var vm = new TapFeedsSpeedsViewModel(JobViewModelsTests.Fake.Create<IToolAssembly>(values));

            vm.SelectedApplication = Enumerations.Pub.FeedSpeedApplicationType.Through;
            model.ApplicationType = Enumerations.Pub.FeedSpeedApplicationType.Blind;
            // The same choice is made again after the model moved to Blind, so it must reach the
            // model and not be skipped as unchanged.
            vm.SelectedApplication = Enumerations.Pub.FeedSpeedApplicationType.Through;

            Assert.Equal(Enumerations.Pub.FeedSpeedApplicationType.Through, model.ApplicationType);
        }

        [Fact]
        public void AnIndexableDrillWhoseHelperBuiltTheIndexableDrillModelGetsItsScreen()
        {
            // As TalrodexFeedAndSpeedHelper builds it for ProductGroup.IndexableDrill.
            var values = new Dictionary<string, object>();
            var model = new FeedAndSpeedIndexableDrillModel(JobViewModelsTests.Fake.Create<IToolAssembly>(values), Units.Metric, JobViewModelsTests.Fake.Create<IFeedAndSpeedHelper>(values));
            // CalculationInfo is set by reflection to give the model the IndexableDrill product
            // group that the factory call is matched against.
            typeof(FeedsAndSpeedsDataModel).GetProperty("CalculationInfo").SetValue(model, new FeedAndSpeedCalculationInfo { FeedAndSpeedType = Enumerations.Pub.ProductGroup.IndexableDrill });
            values["FeedsAndSpeedsDataModel"] = model;

            var container = FeedsSpeedsViewModelHelper.CreateFeedsAndSpeedsViewModel(Enumerations.Pub.ProductGroup.IndexableDrill, JobViewModelsTests.Fake.Create<IToolAssembly>(values));

            Assert.IsType<IndexableDrillFeedsSpeedsViewModel>(container.DataViewModel);
        }

        [Fact]
        public void NewSpeedRecalculatesAndShowsTheNewResults()
        {
            var (vm, _, values) = CreateReamer();
            var spindleSpeed = new ObjectPropertyValueExtended(new TypedProperty { ColumnName = "SpindleSpeedDefault" }) { NumericValue = 1234m };
            // The only spindle speed offered is 1234, so finding it in the results shows they came
            // from a fresh calculation.
            values["GetFeedsAndSpeedsForAssembly"] = new List<IFeedAndSpeedInfo>
            {
                new FeedAndSpeedInfo { ObjectPropertyValues = new List<DataContractsInterface.IObjectPropertyValue> { spindleSpeed } }
            };
            var results = (FeedsSpeedsResultsViewModel)vm.ResultContainer;

            vm.Speed = new FeedAndSpeedRange(Units.Metric) { Value = 150m };

            // Results arrive later, so IsDataReady is polled for up to 5000 ms and the test fails
            // if it never turns true.
            Assert.True(SpinWait.SpinUntil(() => results.IsDataReady, 5000));
            Assert.Contains(results.FeedResults, r => r.NumericValue == 1234m);
        }
    }
}
