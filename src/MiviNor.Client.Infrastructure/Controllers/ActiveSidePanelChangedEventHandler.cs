/*
 * Delegate whose handlers receive a side panel view model typed only as INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace MiviNor.Client.Infrastructure.Controllers
{
    public delegate void ActiveSidePanelChangedEventHandler(INotifyPropertyChanged viewModel);
}
