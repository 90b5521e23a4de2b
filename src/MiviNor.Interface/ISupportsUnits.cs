/*
 * Lets a bound object expose its unit system and raise change notifications.
 */
using System.ComponentModel;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    public interface ISupportsUnits : INotifyPropertyChanged
    {
        Units Unit { get; }
    }
}
