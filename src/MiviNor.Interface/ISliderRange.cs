using System.ComponentModel;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    /// <summary>
    /// A bounded decimal value shown as a slider, carrying its unit so it can be converted.
    /// </summary>
    public interface ISliderRange : INotifyPropertyChanged
    {
        decimal Value { get; set; }
        decimal Minimum { get; set; }
        decimal Maximum { get; set; }
        decimal Default { get; set; }
        /// <summary>
        /// Nullable, so a slider may have no full grip clamping length.
        /// </summary>
        decimal? FullGripClampingLength { get; set; }
        string Units { get; set; }
        Units Unit { get; set; }
        bool ValueChanged { get; set; }
        string MinText { get; }
        string MaxText { get; }
        bool UpdateValueOnPropertyChange { get; }

        /// <summary>
        /// Will change the different part of the slider according to the new unit
        /// </summary>
        /// <param name="newUnits">The chosen unit system</param>
        void MultiplyUnitChangeFactor(Units newUnits);

        /// <summary>
        /// The events of the different part of the range needs to be raised to refresh the UI
        /// </summary>
        void RaisePropertiesEvents();
    }
}
