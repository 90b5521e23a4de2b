using MiviNor.CommonMobile.Presenters.ProductView;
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
            var sheet = new SpreadSheetModel(new List<SpreadSheetRow> { a, a1, b });

            sheet.MoveRowUpOrDown(b, true);
            Assert.Equal(new[] { b, a, a1 }, sheet.AllRowsIncludingHidden);

            sheet.MoveRowUpOrDown(b, true);
            Assert.Equal(new[] { b, a, a1 }, sheet.AllRowsIncludingHidden);
        }

        [Fact]
        public void NumericColumnFilterComparesAndLetsHalfTypedNumbersThrough()
        {
            IFilter filter = FilterDescriptorFactory.Create(ColumnDataType.Numeric);
            filter.Operator = FilterOperator.IsGreaterThan;
            filter.Value = "5";
            Assert.True(filter.IsFilterPassed(7.5m));
            Assert.False(filter.IsFilterPassed(5));

            filter.Value = "-";
            Assert.True(filter.IsFilterPassed(1));
        }

        [Fact]
        public void TextColumnFilterIgnoresCaseAndIsContainedInTestsTheOtherWay()
        {
            IFilter filter = FilterDescriptorFactory.Create(ColumnDataType.String);
            filter.Operator = FilterOperator.Contains;
            filter.Value = "DRILL";
            Assert.True(filter.IsFilterPassed("Solid drill"));

            filter.Operator = FilterOperator.IsContainedIn;
            filter.Value = "abcd";
            Assert.True(filter.IsFilterPassed("BC"));
            Assert.False(filter.IsFilterPassed("abcde"));
        }
    }
}
