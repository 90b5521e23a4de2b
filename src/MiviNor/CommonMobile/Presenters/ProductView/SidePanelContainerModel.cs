/*
 * Bindable state for a side panel: whether it is shown, the collection of tab view models, and
 * which tab is active.
 */
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using MiviNor.MobilePresenters.Models;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    public class SidePanelContainerModel : NotifyPropertyChangedBase
    {
        public bool IsShown { get; set; }

        public ObservableCollection<ISidePanelTabMobileViewModel> Panels { get; set; }

        public ISidePanelTabMobileViewModel ActivePanel { get; set; }
    }
}
