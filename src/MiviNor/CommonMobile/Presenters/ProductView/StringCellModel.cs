/*
 * A grid cell with an object value and an optional text override. Its text is the override if one
 * is set, otherwise the value's string, and empty when the value is null. Changes to IsBold raise
 * a notification only when the value really changes; alignment changes raise none.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    public class StringCellModel : CellModelBase
    {
        public bool IsBold
        {
            get { return _isBold; }
            set
            {
                if (value == _isBold) return;
                _isBold = value;
                this.OnPropertyChanged(nameof(IsBold));
            }
        }

        private bool _isBold = false;

        public TextAlignment TextAlignment { get; set; }

        private string _stringValue;
        public virtual object Value { get; set; }

        public StringCellModel(object value)
        {
            // Null becomes an empty string, so a new cell starts with a non-null Value unless a
            // subclass overrides the setter.
            Value = value ?? string.Empty;
        }

        public string StringValue
        {
            get { return ToString(); }
            set { _stringValue = value; }
        }

        public override string ToString()
        {
            // For example, Value 5 with no override gives "5", and with the override "five" it
            // gives "five".
            return !Equals(Value, null) ? _stringValue ?? Value.ToString() : string.Empty;
        }

        public override int GetHashCode()
        {
            return Value?.GetHashCode() ?? 0;
        }
    }
}
