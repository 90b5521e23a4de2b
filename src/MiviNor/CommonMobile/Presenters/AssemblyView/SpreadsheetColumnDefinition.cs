/*
 * Describes one spreadsheet column: its header text and behavior flags, the template selector that
 * renders its cells, and how to read a row's value. The value comes either from a supplied
 * function or from a named property read by reflection.
 */
using System;
using System.Reflection;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using MiviNor.MobilePresenters.Helpers;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    /// <summary>
    /// Non-generic shortcut for columns over KeyValueModel rows.
    /// </summary>
    public class SpreadsheetColumnDefinition : SpreadsheetColumnDefinition<KeyValueModel>
    {
        public SpreadsheetColumnDefinition(Func<KeyValueModel, object> getColumnValueFunction) :
            base(getColumnValueFunction)
        {
        }

        public SpreadsheetColumnDefinition(string columnName) :
            base(columnName)
        {
        }
    }

    public class SpreadsheetColumnDefinition<T> where T : NotifyObject
    {
        /// <summary>
        /// Only one of these two fields is set, depending on which constructor was used.
        /// </summary>
        private readonly string _columnName;
        private readonly Func<T, object> _getColumnValueFunction;

        public SpreadsheetColumnDefinition(Func<T, object> getColumnValueFunction)
        {
            _getColumnValueFunction = getColumnValueFunction;
        }

        public SpreadsheetColumnDefinition(string columnName)
        {
            _columnName = columnName;
        }

        public virtual string Header { get; set; }
        /// <summary>
        /// CreateHeaders2 uses this to set the header title and keep it in sync with a property
        /// source.
        /// </summary>
        public PropertyChangedDefinition HeaderSource { get; set; }

        public virtual string Tooltip { get; set; }

        public virtual bool IsVisible { get; set; }
        public virtual bool IsFilterable { get; set; }
        public virtual bool IsSortable { get; set; }
        public virtual bool IsCollapsable { get; set; }
        public virtual bool SortNestedRows { get; set; } = true;
        public virtual bool EnableNeutralSorting { get; set; } = true;
        public virtual ColumnDataType FilterDataType { get; set; }

        /// <summary>
        /// The function takes precedence when it is given. Otherwise the named public property is
        /// looked up on the row's runtime type, so properties declared only on subclasses are
        /// found. For example, column name "Name" returns row.Name, and a row with no such property
        /// gives null. The row must be non-null on the reflection path.
        /// </summary>
        public object GetCellValue(T row)
        {
            if (_getColumnValueFunction != null)
            {
                return _getColumnValueFunction.Invoke(row);
            }
            PropertyInfo pi = row.GetType().GetProperty(_columnName);
            if (pi == null)
            {
                return null;
            }
            return pi.GetValue(row, null);
        }

        public virtual ICellTemplateSelector CellTemplateSelector { get; set; }
    }
}
