/*
 * These tests pin down rules of the mobile presenters that their screens depend on. They cover how
 * spreadsheet rows move with their children, and the cell text of the custom tool request sheet
 * built from a price quote. They also cover how numeric and text column filters compare values,
 * including half-typed numbers and case sensitivity, and how a menu button acts before and after
 * it has an action.
 */
using MiviNor.Client.Infrastructure.View_Models.Search;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.DataContracts.CustomSolution;
using MiviNor.DataContractsInterface.CustomSolution;
using MiviNor.Enumerations.User;
using MiviNor.MobilePresenters.Presenters.CustomTools;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter.Descriptors;
using Xunit;

namespace MiviNor.Tests
{
    // Rules of the mobile presenters' spreadsheet model and column filters that the screens rest on.
    public class PresenterTests
    {
        [Fact]
        public void MovingARootRowTakesItsChildRowsAlongAndStopsAtTheTop()
        {
            var a = new SpreadSheetRow();
            var a1 = new SpreadSheetRow();
            var b = new SpreadSheetRow();
            a.ChildRows.Add(a1);
            // The flat row list holds child a1 right after its parent a, next to the parent's own
            // ChildRows link.
            var sheet = new SpreadSheetModel(new List<SpreadSheetRow> { a, a1, b });

            // Moving b up one place puts it above root a, and a's child a1 moves with a, giving b,
            // a, a1.
            sheet.MoveRowUpOrDown(b, true);
            Assert.Equal(new[] { b, a, a1 }, sheet.AllRowsIncludingHidden);

            // b is already the first row, so a second move up leaves the order unchanged instead
            // of wrapping or throwing.
            sheet.MoveRowUpOrDown(b, true);
            Assert.Equal(new[] { b, a, a1 }, sheet.AllRowsIncludingHidden);
        }

        [Fact]
        public void CustomToolRequestSheetHasARowPerPricedItemWithItsQuantityAndTheQuotesCurrency()
        {
            // The second item has every field unset, to show the cell text that default values
            // produce.
            var quote = new CustomToolPriceAvailabilityInfo { Currency = "EUR", PriceAvailabilityInfos = new List<ICustomToolItemPriceAvailabilityInfo> {
                new CustomToolItemPriceAvailabilityInfo { UnitNetPrice = 10.50m, TotalNetPrice = 21.00m, AvailableQuantity = 2, AvailableOn = new DateTime(2027, 1, 15) },
                new CustomToolItemPriceAvailabilityInfo() } };
            var request = JobViewModelsTests.Fake.Create<MiviNor.Interface.ICatalogCustomToolRequest>(new() { ["ToolType"] = UserCustomToolType.CSREAMER, ["BaseToolOrderNumber"] = "IX-RM-1600-6" });

            var sheet = new RequestCustomToolMobileViewModel(new RequestCustomToolViewModel(null, quote, request)).SpreadSheet;

            Assert.Equal(new[] { "Custom tool", "Quantity", "Net price", "Total price", "Available on" }, sheet.Headers);
            // Prices keep two decimals followed by the quote's currency. The last cell is the
            // available quantity, two spaces, then the short date.
            Assert.Equal(new[] { "CSREAMER IX-RM-1600-6", "2", "10.50 EUR", "21.00 EUR", "2  " + new DateTime(2027, 1, 15).ToShortDateString() }, sheet.VisibleRows[0].Columns.Select(c => c.ToString()));
            // For the empty item the quantity cell is blank and the prices read 0.00. With no
            // date, the last cell is just 0 and two spaces.
            Assert.Equal(new[] { "CSREAMER IX-RM-1600-6", "", "0.00 EUR", "0.00 EUR", "0  " }, sheet.VisibleRows[1].Columns.Select(c => c.ToString()));
        }

        [Fact]
        public void NumericColumnFilterComparesAndLetsHalfTypedNumbersThrough()
        {
            IFilter filter = FilterDescriptorFactory.Create(ColumnDataType.Numeric);
            filter.Operator = FilterOperator.IsGreaterThan;
            filter.Value = "5";
            Assert.True(filter.IsFilterPassed(7.5m));
            // The comparison is strict: 5 is not greater than 5.
            Assert.False(filter.IsFilterPassed(5));

            // "-" is not yet a number, so the filter lets every value through. This keeps the
            // sheet from emptying while a negative number is being typed.
            filter.Value = "-";
            Assert.True(filter.IsFilterPassed(1));
        }

        [Fact]
        public void TextColumnFilterIgnoresCaseAndIsContainedInTestsTheOtherWay()
        {
            IFilter filter = FilterDescriptorFactory.Create(ColumnDataType.String);
            filter.Operator = FilterOperator.Contains;
            filter.Value = "DRILL";
            // Contains ignores case by default, so "DRILL" matches "Solid drill".
            Assert.True(filter.IsFilterPassed("Solid drill"));

            filter.Operator = FilterOperator.IsContainedIn;
            filter.Value = "abcd";
            // IsContainedIn checks whether the cell text lies inside the filter value: "bc" is in
            // "abcd" when case is ignored, but "abcde" is not.
            Assert.True(filter.IsFilterPassed("BC"));
            Assert.False(filter.IsFilterPassed("abcde"));

            // Matching case instead tells the sheet to filter again.
            var changes = 0;
            filter.Changed += (s, e) => changes++;
            ((StringFilterDescriptor)filter).IsCaseSensitive = true;
            // Setting IsCaseSensitive raises Changed exactly once.
            Assert.Equal(1, changes);
            // With case now matched, "BC" is no longer found in "abcd".
            Assert.False(filter.IsFilterPassed("BC"));
        }

        [Fact]
        public void AMenuButtonWithoutAnActionTakesATapAndStillRunsTheActionGivenLater()
        {
            // As the checkout method screen's "Return to shopping cart" button is made.
            var button = new MiviNor.CommonMobile.Presenters.Jobs.ButtonWithImageModel("/Icons/FromDesktop/plus.png", "Return to shopping cart") { Enabled = true };
            // Click on a button with no Action returns an already completed task, so awaiting it
            // does not hang.
            Assert.True(button.Click().IsCompleted);

            var clicks = 0;
            button.Action = () => { clicks++; return Task.CompletedTask; };
            button.Click();
            // An Action assigned after construction is picked up on the next Click.
            Assert.Equal(1, clicks);
        }
    }
}
