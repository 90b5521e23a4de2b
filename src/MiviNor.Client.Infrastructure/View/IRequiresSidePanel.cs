/*
 * Contract for a view model that offers a side panel. It exposes whether the panel may be shown,
 * the observable collection of tabs, and a call that reloads the panel's data.
 */
using System.Collections.ObjectModel;
using MiviNor.Client.Infrastructure.View_Models.Workbench;

namespace MiviNor.Client.Infrastructure.View
{
    public interface IRequiresSidePanel
    {
        bool CanShowSidePanel { get; }
        ObservableCollection<SidePanelTabViewModel> TabsCollection { get; }

        void RefreshPanelData();                                             
    }
}
