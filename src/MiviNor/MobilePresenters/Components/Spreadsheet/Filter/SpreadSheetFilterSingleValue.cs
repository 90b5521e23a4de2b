using System.Collections.Generic;
using MiviNor.MobilePresenters.Models;

namespace MiviNor.MobilePresenters.Components.Spreadsheet.Filter
{
    /// <summary>
    /// One distinct value offered in a column filter, with the cells holding it.
    /// </summary>
    public class SpreadSheetFilterSingleValue : NotifyPropertyChangedBase
    {
        private bool _isSelected;

        public SpreadSheetFilterSingleValue(string stringValue, object cell)
        {
            StringValue = stringValue;
            Values = new List<object> { cell };
        }

        public string StringValue { get; }

        public IList<object> Values { get; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value == _isSelected)
                    return;
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public override string ToString()
        {
            return StringValue;
        }
    }

    /// <summary>
    /// A filter value that also keeps its typed value, used to order and compare the values.
    /// </summary>
    public class SpreadSheetFilterTypedValue<T> : SpreadSheetFilterSingleValue
    {
        public SpreadSheetFilterTypedValue(T value, object cell)
            : this(value, value?.ToString(), cell)
        {
        }

        public SpreadSheetFilterTypedValue(T value, string stringValue, object cell)
            : base(stringValue, cell)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
