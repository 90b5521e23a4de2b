using MiviNor.Data;
using MiviNor.Data.FeedAndSpeed;
using MiviNor.Data.NcMachine;
using MiviNor.DataContracts;
using MiviNor.DataContracts.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using Xunit;

namespace MiviNor.Tests
{
    public class DataTests
    {
        [Fact]
        public void RangeUpdateMovesAnOutOfRangeValueToTheNewDefaultAndKeepsOneInside()
        {
            var range = new FeedAndSpeedRange(Units.Metric) { Value = 500m };
            range.UpdateDefaultInformation(Units.Metric, 100m, 300m, 200m, null);
            Assert.Equal(200m, range.Value);

            range.Value = 150m;
            range.UpdateDefaultInformation(Units.Metric, 120m, 320m, 220m, null);
            Assert.Equal(150m, range.Value);
            Assert.Equal(220m, range.Default);
        }

        [Fact]
        public void RangeRoundsToTheDecimalPlacesOfItsUnitSystem()
        {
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
            var info = new FeedAndSpeedCalculationInfo
            {
                SavedInputFromPreviousCalculation = new FeedAndSpeedCalculationInputForSolidDrill { MaterialGroup = "M2" }
            };
            var strategy = new FeedAndSpeedMaterialStrategy(null);

            Assert.Same(materials[1], strategy.GetDefaultMaterial(materials, info));
            Assert.Same(materials[0], strategy.GetDefaultMaterial(materials, new FeedAndSpeedCalculationInfo()));
        }

        [Fact]
        public void AssemblyCollectionFromNullIsAnEmptyNonRootPage()
        {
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

            machine.CurrentNavigationHistory.AddHistoryPage(page);
            Assert.Same(page, machine.Pointer);
            Assert.True(machine.IsPointerNewPage);

            machine.SetPointerToSelf();
            machine.SetPointerToSelf();
            Assert.Equal(2, raised.Count(n => n == NavigationPointer.PointerPropertyName));

            machine.StartEditing();
            Assert.Equal(3, raised.Count(n => n == NavigationPointer.PointerPropertyName));
        }

    }
}
