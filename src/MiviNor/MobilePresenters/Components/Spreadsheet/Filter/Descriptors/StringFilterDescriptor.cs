/*
 * Filters text cells. It offers equality, prefix, suffix, containment in both directions,
 * emptiness and ordering operators, in case-sensitive or case-insensitive mode. Equality, prefix,
 * suffix and ordering use ordinal comparison with or without case. The four containment operators
 * instead compare against a lowercased copy of the filter text, which the Value setter keeps in
 * step. Changing IsCaseSensitive raises Changed only while the filter has text, so listeners
 * re-run the filter only when results can change.
 */
using System;

namespace MiviNor.MobilePresenters.Components.Spreadsheet.Filter.Descriptors
{
    public class StringFilterDescriptor : FilterDescriptor<string>
    {
        private bool _isCaseSensitive;
        /// <summary>
        /// Lowered once per Value change so the containment operators do not lower the filter text
        /// on every row. It uses culture-sensitive ToLower, not the ordinal rules of
        /// ComparisonType.
        /// </summary>
        private string _lowercaseValue;

        public StringFilterDescriptor()
        {
            // Starts with empty text rather than null. IsEnabled still reads false, but because
            // null differs from "", the base setter raises PropertyChanged and Changed from here.
            Value = string.Empty;
        }

        public override string Value
        {
            get => base.Value;
            set
            {
                if (base.Value != value)
                {
                    // Updated before base.Value, so the lowercase copy is already current when the
                    // base setter raises Changed and listeners re-run the filter.
                    _lowercaseValue = value?.ToLower();
                    base.Value = value;
                }
            }
        }

        public bool IsCaseSensitive
        {
            get => _isCaseSensitive;

            set
            {
                if (_isCaseSensitive == value)
                {
                    return;
                }

                _isCaseSensitive = value;
                OnPropertyChanged(nameof(IsCaseSensitive));

                // Same rule as Operator: a mode change with no filter text cannot change results,
                // so Changed is not raised.
                if (IsEnabled)
                {
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Ordinal in both modes; the case-insensitive mode folds case character by character with
        /// no culture rules.
        /// </summary>
        private StringComparison ComparisonType => IsCaseSensitive ? (StringComparison.Ordinal) : (StringComparison.OrdinalIgnoreCase);

        protected override bool GetTypedValue(out string value)
        {
            value = Value;

            return value != null;
        }

        protected override bool IsFilterPassedInternal(string item)
        {
            switch (Operator)
            {
                case FilterOperator.IsEqualTo:
                    // string.Equals accepts null on either side, so a null item equals only a null
                    // Value.
                    return string.Equals(Value, item, ComparisonType);
                case FilterOperator.IsNotEqualTo:
                    return !string.Equals(Value, item, ComparisonType);
                case FilterOperator.StartsWith:
                    // A null item fails every prefix, suffix and containment operator, negated
                    // ones included.
                    return (item != null && item.StartsWith(Value, ComparisonType));
                case FilterOperator.EndsWith:
                    return (item != null && item.EndsWith(Value, ComparisonType));
                case FilterOperator.Contains:
                    // Example: with Value "Ab", item "xaby" and case-insensitive mode,
                    // "xaby".Contains("ab") is true.
                    if (!IsCaseSensitive)
                    {
                        return (item != null && item.ToLower().Contains(_lowercaseValue));
                    }
                    return (item != null && item.Contains(Value));
                case FilterOperator.DoesNotContain:
                    if (!IsCaseSensitive)
                    {
                        return (item != null && !item.ToLower().Contains(_lowercaseValue));
                    }
                    return (item != null && !item.Contains(Value));
                // Reverse containment: the item must appear inside the filter text, so item "B"
                // passes against Value "abc" when case is ignored.
                case FilterOperator.IsContainedIn:
                    if (!IsCaseSensitive)
                    {
                        return (item != null && _lowercaseValue.Contains(item.ToLower()));
                    }
                    return (item != null && Value.Contains(item));
                case FilterOperator.IsNotContainedIn:
                    if (!IsCaseSensitive)
                    {
                        return (item != null && !_lowercaseValue.Contains(item.ToLower()));
                    }
                    return (item != null && !Value.Contains(item));
                case FilterOperator.IsEmpty:
                    // These two ignore Value and test only the item.
                    return string.IsNullOrEmpty(item);
                case FilterOperator.IsNotEmpty:
                    return !string.IsNullOrEmpty(item);
                case FilterOperator.IsLessThan:
                    // string.Compare orders null before any string, so a null item is less than
                    // any non-null Value.
                    return string.Compare(item, Value, ComparisonType) < 0;
                case FilterOperator.IsLessThanOrEqualTo:
                    return string.Compare(item, Value, ComparisonType) <= 0;
                case FilterOperator.IsGreaterThan:
                    return string.Compare(item, Value, ComparisonType) > 0; ;
                case FilterOperator.IsGreaterThanOrEqualTo:
                    return string.Compare(item, Value, ComparisonType) >= 0;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
