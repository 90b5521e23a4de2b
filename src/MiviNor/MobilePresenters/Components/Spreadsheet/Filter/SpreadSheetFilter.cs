using System;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter.Descriptors;

namespace MiviNor.MobilePresenters.Components.Spreadsheet.Filter
{
    /// <summary>
    /// The two condition filters of a column, joined by LogicalOperator; Filter is raised when
    /// either changes.
    /// </summary>
    public class SpreadSheetFilter
    {
        public SpreadSheetFilter(ColumnDataType dataType)
        {
            DataType = dataType;
            Filter1 = FilterDescriptorFactory.Create(dataType);
            Filter2 = FilterDescriptorFactory.Create(dataType);
            Filter1.Changed += OnFilterChanged;
            Filter2.Changed += OnFilterChanged;
        }

        public event EventHandler Filter;

        public ColumnDataType DataType { get; }

        public IFilter Filter1 { get; }

        public IFilter Filter2 { get; }

        public LogicalOperator LogicalOperator { get; set; }

        /// <summary>
        /// A disabled condition does not take part; with none enabled every value passes.
        /// </summary>
        public bool IsFilterPassed(object value)
        {
            if (!Filter1.IsEnabled)
                return !Filter2.IsEnabled || Filter2.IsFilterPassed(value);
            if (!Filter2.IsEnabled)
                return Filter1.IsFilterPassed(value);
            return LogicalOperator == LogicalOperator.And
                ? Filter1.IsFilterPassed(value) && Filter2.IsFilterPassed(value)
                : Filter1.IsFilterPassed(value) || Filter2.IsFilterPassed(value);
        }

        private void OnFilterChanged(object sender, EventArgs e)
        {
            Filter?.Invoke(this, EventArgs.Empty);
        }
    }
}
