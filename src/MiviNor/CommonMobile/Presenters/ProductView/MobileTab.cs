using System.ComponentModel;
using MiviNor.Client.Infrastructure.View_Models.Workbench;
using MiviNor.CommonMobile.Helpers;
using MiviNor.MobilePresenters.Models;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    /// <summary>
    /// MobileTab mobile view model proxying Fusion's side panel tab view model.
    /// Allows us to binds the view of multiple tabs to a single template. -> We bind the tab header to "Title" and a tab
    /// icon to "Icon" regardless of which SPC tab the view belongs to.
    /// </summary>
    public class MobileTab<T> : NotifyPropertyChangedBase, ISidePanelTabMobileViewModel where T : Client.Infrastructure.View_Models.Workbench.SidePanelTabViewModel
    {
        /// <summary>
        /// Tab title, icon and badge are read live from the wrapped tab. Only badge changes are
        /// forwarded, so title or icon changes do not update the view.
        /// </summary>
        public string Title => DalModel.TabHeader;

        public string Icon => DalModel.Image.Url;

        public string Badge => DalModel.Badge;

        public T DalModel { get; }

        public MobileTab(T tab)
        {
            DalModel = tab;
            // The handler is registered with the tab passed in, and the proxy then reacts to that
            // tab's property changes.
            this.SetPropertyChangedHandler(tab, DalModelPropertyChanged);
        }

        private void DalModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DalModel.Badge))
            {
                OnPropertyChanged(nameof(Badge));
            }
        }
    }
}
