/*
 * Delegate whose handlers receive a view model typed only as INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace MiviNor.Client.Infrastructure.Controllers
{
    public delegate void ActiveViewModelChangedEventHandler(INotifyPropertyChanged viewModel);
}
