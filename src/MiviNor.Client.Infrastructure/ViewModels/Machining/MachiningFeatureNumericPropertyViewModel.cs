/*
 * Edits a numeric machining feature parameter whose number is stored in the property's
 * DefaultValue, so what the user entered stays on the property object. The typed text is kept
 * apart in _stringValue, so text that does not parse stays visible while the stored number is left
 * as it was. The Value and StringValue setters both write the property, mark it used, run Validate
 * and raise changes for both names. Validate only sets ErrorMessage, and the base class derives
 * IsValid from that.
 */
using System.Globalization;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// Numeric input. The value lives in the property's DefaultValue, so the property itself
    /// carries what the user entered; the text is checked against the valid range.
    /// </summary>
    public class MachiningFeatureNumericPropertyViewModel : MachiningFeaturePropertyViewModel<IMachiningFeatureNumericProperty>
    {
        private string _stringValue;

        public MachiningFeatureNumericPropertyViewModel(IMachiningFeatureNumericProperty property, Units unit = Units.Metric)
            : base(property)
        {
            // A missing DefaultValue is created first, because every member below reads
            // Property.DefaultValue without a null check.
            if (property.DefaultValue == null)
            {
                property.DefaultValue = new MachiningNumericDefaultValue();
            }
            _stringValue = property.DefaultValue.Value?.ToString(CultureInfo.CurrentCulture);
            // Validate runs in the constructor, so a mandatory property with no starting number
            // shows its error at once.
            UpdateParameterUnitInformation(unit);
            Validate();
        }

        public decimal? Value
        {
            get { return Property.DefaultValue.Value; }
            set
            {
                Property.DefaultValue.Value = value;
                _stringValue = value?.ToString(CultureInfo.CurrentCulture);
                IsUsed = true;
                Validate();
                RaisePropertyChanged(nameof(Value));
                RaisePropertyChanged(nameof(StringValue));
            }
        }

        /// <summary>
        /// The entered text in the current culture. Text that is no number keeps the previous
        /// value and sets the error message.
        /// </summary>
        public string StringValue
        {
            get { return _stringValue; }
            set
            {
                _stringValue = value;
                decimal parsed;
                // NumberStyles.Number takes a sign, thousands separators and a decimal point but
                // no exponent. Example: with comma as the decimal separator, "1,5" stores 1.5.
                // Blank or whitespace text clears the number instead.
                if (!string.IsNullOrWhiteSpace(value) && decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out parsed))
                {
                    Property.DefaultValue.Value = parsed;
                }
                else if (string.IsNullOrWhiteSpace(value))
                {
                    Property.DefaultValue.Value = null;
                }
                IsUsed = true;
                Validate();
                RaisePropertyChanged(nameof(StringValue));
                RaisePropertyChanged(nameof(Value));
            }
        }

        /// <summary>
        /// A tolerance counts only when at least one limit has a value; a tolerance object whose
        /// two limits are both null does not.
        /// </summary>
        public bool HasTolerance => Property.Tolerance != null && (Property.Tolerance.LowTolerance.HasValue || Property.Tolerance.HighTolerance.HasValue);

        public string HighToleranceStringValue
        {
            get { return Property.Tolerance?.HighTolerance?.ToString(CultureInfo.CurrentCulture); }
            set
            {
                // Text that does not parse sets the limit to null.
                Property.Tolerance.HighTolerance = ParseOrNull(value);
                RaisePropertyChanged(nameof(HighToleranceStringValue));
            }
        }

        public string LowToleranceStringValue
        {
            get { return Property.Tolerance?.LowTolerance?.ToString(CultureInfo.CurrentCulture); }
            set
            {
                Property.Tolerance.LowTolerance = ParseOrNull(value);
                RaisePropertyChanged(nameof(LowToleranceStringValue));
            }
        }

        /// <summary>
        /// Shows the unit label the property gives for the unit system, if any.
        /// </summary>
        public void UpdateParameterUnitInformation(Units unit)
        {
            string label;
            // With no label for this unit system, Unit keeps its previous text.
            if (Property.UnitLabels != null && Property.UnitLabels.TryGetValue(unit, out label))
            {
                Unit = label;
            }
        }

        public override string GetStringValue()
        {
            return Property.ExtractPropertyValue();
        }

        private static decimal? ParseOrNull(string value)
        {
            decimal parsed;
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out parsed) ? parsed : (decimal?)null;
        }

        private void Validate()
        {
            var value = Property.DefaultValue.Value;
            // Blank text is checked first: it is an error only for a mandatory property, and the
            // number is not examined.
            if (string.IsNullOrWhiteSpace(_stringValue))
            {
                ErrorMessage = IsMandatory ? Caption + " " + Resource.MandatoryField : null;
                return;
            }
            // Example for an integer-only property: 2.5 truncates to 2, which differs, so it is
            // reported invalid; 3.0 passes.
            if (!value.HasValue || (Property.IsIntegerOnly && value.Value != decimal.Truncate(value.Value)))
            {
                ErrorMessage = string.Format(Resource.PropertyValueIsInvalid, _stringValue);
                return;
            }
            var range = Property.ValidRange;
            if (range != null)
            {
                var low = range.LowRangeLimit;
                var high = range.HighRangeLimit;
                // Only an explicit false makes the low limit exclusive. Example: with low 0
                // exclusive, 0 is rejected; with low 0 inclusive, 0 passes and -0.1 is rejected.
                var belowLow = low.HasValue && (range.IsLowRangeInclusive == false ? value.Value <= low.Value : value.Value < low.Value);
                // The same rule applies to the high limit. Example: with high 10 exclusive, 10 is
                // rejected; with high 10 inclusive, 10 passes and 10.01 is rejected.
                var aboveHigh = high.HasValue && (range.IsHighRangeInclusive == false ? value.Value >= high.Value : value.Value > high.Value);
                if (belowLow || aboveHigh)
                {
                    ErrorMessage = string.Format(Resource.OutOfMinMaxRangeFeedsAndSpeedsValue, Caption);
                    return;
                }
            }
            ErrorMessage = null;
        }
    }
}
