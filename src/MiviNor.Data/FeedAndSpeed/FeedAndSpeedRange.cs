/*
 * Holds one slider's value, limits and default, and rounds each stored number to the inch or
 * metric decimal places that the current Unit selects. Each setter raises its own change name, and
 * any text name that mirrors it. UpdateDefaultInformation writes the fields directly and then
 * raises all bound names at once through Refresh. IsEnabled and IsVisible are derived from the
 * limits, the default, manual mode and an optional override.
 */
using System;
using System.ComponentModel;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed
{
    /// <summary>
    /// One slider of a feed and speed model: value, limits and default, rounded to the decimal places
    /// of the current unit system, with the unit caption and callout of the property it shows.
    /// </summary>
    public class FeedAndSpeedRange : IFeedAndSpeedRange
    {
        private readonly int _decimalPlacesInch;
        private readonly int _decimalPlacesMetric;
        private decimal _value;
        private decimal _minimum;
        private decimal _maximum;
        private decimal _default;
        private bool _isManualInputMode;
        private bool? _isVisibleOverride;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Uses 4 decimal places for inch units and 3 for metric units.
        /// </summary>
        public FeedAndSpeedRange(Units unit) : this(unit, 4, 3)
        {
        }

        public FeedAndSpeedRange(Units unit, int decimalPlacesInch, int decimalPlacesMetric)
        {
            Unit = unit;
            _decimalPlacesInch = decimalPlacesInch;
            _decimalPlacesMetric = decimalPlacesMetric;
            // Only UpdateSliderVisibility changes this later.
            IsSliderVisible = true;
        }

        public decimal Value
        {
            get { return _value; }
            set
            {
                // Rounding comes before the comparison, so with 4 inch places a value of 1.23455
                // is stored as 1.2346, and setting a value that rounds to the stored one raises no
                // event.
                var rounded = Round(value);
                if (_value == rounded) return;
                _value = rounded;
                RaisePropertyChanged("Value");
            }
        }

        public decimal Minimum
        {
            get { return _minimum; }
            // MinimumText mirrors Minimum, so both names are raised, even when the rounded value
            // is unchanged.
            set { _minimum = Round(value); RaisePropertyChanged("Minimum"); RaisePropertyChanged("MinimumText"); }
        }

        public decimal Maximum
        {
            get { return _maximum; }
            set { _maximum = Round(value); RaisePropertyChanged("Maximum"); RaisePropertyChanged("MaximumText"); }
        }

        public decimal Default
        {
            get { return _default; }
            set { _default = Round(value); RaisePropertyChanged("Default"); }
        }

        public decimal MinimumText => Minimum;

        public decimal MaximumText => Maximum;

        public bool IsDirectionReversed { get; set; }

        public decimal? IndicatorValue { get; set; }

        public bool IsIndicatorValueVisible { get; set; }

        public string IndicatorValueColorHex { get; set; }

        public string Units { get; set; }

        public Units Unit { get; set; }

        public bool IsDefaultMarkerVisible { get; set; }

        public string Callout { get; private set; }

        public bool DisplayCallout => !string.IsNullOrEmpty(Callout);

        public string Title { get; set; }

        public Action RecalculateFunction { get; set; }

        /// <summary>
        /// A slider can be moved only when its limits leave room; manual input is always open.
        /// </summary>
        public bool IsEnabled => IsManualInputMode || Maximum > Minimum;

        public bool? IsVisibleOverride
        {
            get { return _isVisibleOverride; }
            // IsVisible derives from the override, so its name is raised here rather than this
            // property's.
            set { _isVisibleOverride = value; RaisePropertyChanged("IsVisible"); }
        }

        /// <summary>
        /// Without an override, a range is shown once it has a positive limit or default.
        /// </summary>
        public bool IsVisible => IsVisibleOverride ?? (Maximum > 0 || Default > 0);

        public bool IsManualInputMode
        {
            get { return _isManualInputMode; }
            // IsEnabled depends on manual mode, so it is notified along with it.
            set { _isManualInputMode = value; RaisePropertyChanged("IsManualInputMode"); RaisePropertyChanged("IsEnabled"); }
        }

        public bool IsSliderVisible { get; private set; }

        public void UpdateSliderVisibility(bool isVisible)
        {
            IsSliderVisible = isVisible;
            RaisePropertyChanged("IsSliderVisible");
        }

        /// <summary>
        /// With updateValueIfNeeded, a Value outside the new limits is moved to the new default.
        /// </summary>
        public void UpdateDefaultInformation(Units unit, decimal minimum, decimal maximum, decimal defaultValue,
                                             IPropertyUnitAndCallout propertyUnitAndCallout, bool updateValueIfNeeded = true)
        {
            // Unit is set first because Round reads it to pick the number of decimal places.
            Unit = unit;
            // The fields are written directly so that no event fires per property; Refresh below
            // raises all the names together.
            _minimum = Round(minimum);
            _maximum = Round(maximum);
            _default = Round(defaultValue);
            if (propertyUnitAndCallout != null)
            {
                Units = propertyUnitAndCallout.GetUnitCaption(unit);
                Callout = propertyUnitAndCallout.GetCallout();
            }

            // The check is against the new rounded limits: with limits 10 to 50, a value of 60
            // becomes the default. A value inside the limits is kept as it is.
            if (updateValueIfNeeded && (_value < _minimum || _value > _maximum))
            {
                _value = _default;
            }

            Refresh();
        }

        public void Refresh()
        {
            // Only these names are raised. IsManualInputMode, IsVisibleOverride and the indicator
            // properties are not in the list.
            foreach (var name in new[] { "Value", "Minimum", "Maximum", "Default", "MinimumText", "MaximumText", "Units", "Unit",
                                         "Callout", "DisplayCallout", "Title", "IsEnabled", "IsVisible", "IsSliderVisible" })
            {
                RaisePropertyChanged(name);
            }
        }

        private decimal Round(decimal value)
        {
            // Metric uses the metric places, and any other unit uses the inch places. A midpoint
            // rounds away from zero, so 2.0005 becomes 2.001 with 3 places.
            return Math.Round(value, Unit == Enumerations.Constants.Units.Metric ? _decimalPlacesMetric : _decimalPlacesInch, MidpointRounding.AwayFromZero);
        }

        private void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers, the call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
