using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MiviNor.MobilePresenters.Models
{
    /// <summary>
    /// Base for mobile models that raise PropertyChanged.
    /// </summary>
    public class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
