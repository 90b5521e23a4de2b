/*
 * Base class for the spreadsheet column filters. It holds the operator and the filter text and
 * raises PropertyChanged for binding and Changed so that listeners re-run the filter.
 * IsFilterPassed answers the null operators from the raw cell value. Every other operator gets the
 * value converted to T by ConvertItem and is passed to the subclass's IsFilterPassedInternal,
 * which compares it with the Value that GetTypedValue parses.
 */
using System;
using MiviNor.MobilePresenters.Models;

namespace MiviNor.MobilePresenters.Components.Spreadsheet.Filter.Descriptors
{
    public abstract class FilterDescriptor<T> : NotifyPropertyChangedBase, IFilter
    {
        private string _value;
        private FilterOperator _operator;

        public event EventHandler Changed;

        protected FilterDescriptor()
        {
            // Value is still null here, so IsEnabled is false and no Changed event is raised.
            Operator = FilterOperator.IsEqualTo;
        }

        public FilterOperator Operator
        {
            get => _operator;
            set
            {
                if (_operator == value)
                {
                    return;
                }

                _operator = value;

                OnPropertyChanged(nameof(Operator));

                // An operator change only alters results while filter text is set, so Changed is
                // raised only then. PropertyChanged is raised either way.
                if (IsEnabled)
                {
                    OnChanged();
                }
            }
        }

        public virtual string Value
        {
            get => _value;

            set
            {
                if (Equals(_value, value))
                {
                    return;
                }

                _value = value;
                OnPropertyChanged(nameof(Value));
                // Unlike an Operator change, a Value change always raises Changed, because setting
                // or clearing the text turns the filter on or off.
                OnChanged();
            }
        }

        /// <summary>
        /// Empty text counts as no filter, so the "" that StringFilterDescriptor starts with leaves
        /// it disabled.
        /// </summary>
        public bool IsEnabled => Value != null && !string.IsNullOrEmpty(Value);

        protected abstract bool IsFilterPassedInternal(T item);

        public bool IsFilterPassed(object item)
        {
            switch (Operator)
            {
                // Tests the raw cell value before any conversion, because subclasses may turn null
                // into a default such as 0.
                case FilterOperator.IsNull:
                    return item == null;
                case FilterOperator.IsNotNull:
                    return item != null;
                default: // rest are handled internally
                    return IsFilterPassedInternal(ConvertItem(item));
            }
        }

        protected virtual T ConvertItem(object item)
        {
            if (item is T)
            {
                return (T) item;
            }

            if (item is SpreadSheetFilterTypedValue<T>)
            {
                return ((SpreadSheetFilterTypedValue<T>) item).Value;
            }

            // Last resort for values that are neither T nor wrapped. Convert.ChangeType throws
            // when it cannot convert the value.
            return (T) Convert.ChangeType(item, typeof(T));
        }

        protected abstract bool GetTypedValue(out T value);

        protected virtual void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
