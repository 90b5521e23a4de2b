/*
 * Holds a slider's range, current value, default and step for one unit system, and raises
 * PropertyChanged so bound views refresh. Setters pass numbers through
 * NumericHelper.ToFixedNumberPlaces for the current unit, and a changed Minimum or Maximum pulls
 * the value back inside. MultiplyUnitChangeFactor converts every stored number to another unit
 * system by writing the fields directly and raises nothing, so RaisePropertiesEvents has to follow
 * it for views to show the converted numbers.
 */
using System.ComponentModel;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class SliderRange : ISliderRange, INotifyPropertyChanged
    {
        private decimal _value;
        private decimal _minimum;
        private decimal _maximum;
        private decimal _default;
        private Units _unitValue;
        private string _units;
        private decimal _precision = .01M;
        private decimal? _fullGripClampingLength = null;
        public bool UpdateValueOnPropertyChange { get; set; }

        public virtual decimal Value
        {
            get { return _value; }
            set
            {
                // The comparison uses the incoming value before it is fixed to the unit's places,
                // so a value that differs only beyond those places still gets through and sets
                // ValueChanged.
                if (_value == value)
                    return;
                _value = NumericHelper.ToFixedNumberPlaces(value, _unitValue);
                // Stays true until RaisePropertiesEvents clears it.
                ValueChanged = true;
                RaisePropertyChanged("Value");
                // IsOutOfRange is computed from Value, so it is raised with it.
                RaisePropertyChanged("IsOutOfRange");
            }
        }

        public decimal Minimum
        {
            get { return _minimum; }
            set
            {
                if (_minimum == value)
                    return;
                _minimum = NumericHelper.ToFixedNumberPlaces(value, _unitValue);
                RaisePropertyChanged("Minimum");
                RaisePropertyChanged("MinText");
                // Clamps through the Value setter, so Value and IsOutOfRange are raised too: with
                // value 2, setting Minimum to 5 makes Value 5.
                if (_value < _minimum)
                    Value = Minimum;
            }
        }

        public decimal Maximum
        {
            get { return _maximum; }
            set
            {
                if (_maximum == value)
                    return;
                _maximum = NumericHelper.ToFixedNumberPlaces(value, _unitValue);
                RaisePropertyChanged("Maximum");
                RaisePropertyChanged("MaxText");
                // With value 9, setting Maximum to 6 makes Value 6 through the Value setter.
                if (_value > _maximum)
                    Value = _maximum;
            }
        }

        public decimal Default
        {
            get { return _default; }
            set
            {
                // No equality check here, so every assignment raises Default.
                _default = NumericHelper.ToFixedNumberPlaces(value, _unitValue);
                RaisePropertyChanged("Default");
            }
        }

        public decimal? FullGripClampingLength
        {
            get
            {
                return _fullGripClampingLength;
            }
            set
            {
                if (_fullGripClampingLength == value)
                    return;
                // Null clears the length; any other value is fixed to the current unit's places.
                _fullGripClampingLength = value == null
                    ? (decimal?)null
                    : NumericHelper.ToFixedNumberPlaces((decimal) value, _unitValue);

                RaisePropertyChanged("FullGripClampingLength");
            }
        }
        
        /// <summary>
        /// Unit text for display, set on its own; changing Unit or converting does not touch it.
        /// </summary>
        public string Units
        {
            get { return _units; }
            set
            {
                _units = value;
                RaisePropertyChanged("Units");
            }
        }

        public Units Unit
        {
            get { return _unitValue; }
            // Changes only how later values are fixed and raises nothing; stored numbers are not
            // converted, which MultiplyUnitChangeFactor does.
            set { _unitValue = value; }
        }

        public decimal Precision
        {
            get { return _precision; }
            set
            {
                _precision = value;
                RaisePropertyChanged("Precision");
            }
        }

        public string MinText
        {
            get { return _minimum.ToStringTrimmed(); }
        }

        public string MaxText
        {
            get { return _maximum.ToStringTrimmed(); }
        }

        public bool ValueChanged { get; set; }
        public bool ShowEditBoxUnderSlider { get; set; }
        public string TitleText { get; set; }

        public bool IsOutOfRange
        {
            // Setting Value is not clamped, so it can lie outside the range; only a changed
            // Minimum or Maximum pulls it back.
            get { return Value < Minimum || Value > Maximum; }
        }

        public SliderRange(Units unit)
        {
            _unitValue = unit;
            // The step is .001 for metric and .01 for any other unit.
            SetPrecision(unit);
        }

        public void MultiplyUnitChangeFactor(Units newUnits)
        {
            _minimum = DataHelper.MultiplyUnitChangeFactor(_minimum, newUnits);
            _maximum = DataHelper.MultiplyUnitChangeFactor(_maximum, newUnits);
            _default = DataHelper.MultiplyUnitChangeFactor(_default, newUnits);
            _value = DataHelper.MultiplyUnitChangeFactor(_value, newUnits);
            // Same step rule as SetPrecision.
            _precision = newUnits == MiviNor.Enumerations.Constants.Units.Metric ? .001M : .01M;
            _unitValue = newUnits;
            _fullGripClampingLength = _fullGripClampingLength == null
                ? (decimal?) null
                : DataHelper.MultiplyUnitChangeFactor((decimal) _fullGripClampingLength, newUnits);
        }

        public void RaisePropertiesEvents()
        {
            // Cleared so that only a Value set after this refresh marks a change.
            ValueChanged = false;

            RaisePropertyChanged("Maximum");
            RaisePropertyChanged("Minimum");
            RaisePropertyChanged("Value");

            RaisePropertyChanged("MinText");
            RaisePropertyChanged("MaxText");

            RaisePropertyChanged("Precision");
            RaisePropertyChanged("IsOutOfRange");
            RaisePropertyChanged("FullGripClampingLength");
        }

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        private void SetPrecision(Units unit)
        {
            _precision = unit == MiviNor.Enumerations.Constants.Units.Metric ? .001M : .01M;
        }
    }
}
