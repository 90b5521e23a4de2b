/*
 * Maps a decimal model value onto the integer positions of an Android SeekBar and back, reading
 * minimum, maximum and step size from delegates on each conversion. Positions count steps from the
 * minimum, or from the maximum when the direction is reversed.
 */
using System;
using MvvmCross.Binding;

namespace MiviNor.UI.Droid.Infrastructure.Bindings.Converters
{
    public class SliderValueConverter : DefaultConverter<int, decimal>
    {
        private readonly Func<decimal> _precisionFunc;
        private readonly bool _isDirectionReversed;
        private readonly Func<decimal> _minimumFunc;
        private readonly Func<decimal> _maximumFunc;

        public SliderValueConverter(Func<decimal> minimumFunc, Func<decimal> maximumFunc, Func<decimal> precisionFunc, bool isDirectionReversed = false)
        {
            _precisionFunc = precisionFunc;
            _isDirectionReversed = isDirectionReversed;

            _minimumFunc = minimumFunc;
            _maximumFunc = maximumFunc;
        }

        private decimal Scale
        {
            // Steps per unit; a precision of 0.5 gives a scale of 2.
            get { return decimal.One / _precisionFunc(); }
        }

        private decimal Range
        {
            get { return _maximumFunc() - _minimumFunc(); }
        }

        public override object ToViewValue(object view, object sourceValue)
        {
            var seekBar = (Android.Widget.SeekBar) view;
            // The bar's maximum is reset on every conversion so changed bounds apply; min 0, max
            // 10 and precision 0.5 give Max 20.
            seekBar.Max = (int)(Range * Scale);

            var v = (decimal) sourceValue;
            // The int cast truncates: 3.7 with min 0 and scale 2 gives 7.4, so position 7;
            // reversed with max 10 gives (10 - 3.7) * 2 = 12.6, so 12.
            var result = (int)( ( _isDirectionReversed ? (_maximumFunc() - v) : (v - _minimumFunc()) ) * Scale);
            _minimumFunc();
            _maximumFunc();
            return result;
        }

        public override object ToModelValue(object view, object viewValue)
        {
            var seekBarValue = (int) viewValue;
            var viewAsDecimal = seekBarValue / Scale;
            // Position 7 with min 0 and scale 2 gives 3.5; rounding to five decimals trims residue
            // from the division.
            return Math.Round(_isDirectionReversed ? (_maximumFunc() - viewAsDecimal) : (_minimumFunc() + viewAsDecimal), 5);
        }
    }
}
