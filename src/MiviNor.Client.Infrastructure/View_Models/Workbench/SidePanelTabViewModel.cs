using System.Windows.Media;
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.Client.Infrastructure.View_Models.Workbench
{
    /// <summary>
    /// One tab of the side panel: its header, icon and badge, whether it is shown and whether it
    /// is the selected one.
    /// </summary>
    public abstract class SidePanelTabViewModel : NotifyObject
    {
        private bool _isSelected;

        public abstract string TabHeader { get; }

        public abstract ImageSource Image { get; }

        /// <summary>Short text over the tab icon; none by default.</summary>
        public virtual string Badge => null;

        public virtual bool IsVisible => true;

        /// <summary>Reloads what the tab shows; tabs holding no loaded data have nothing to do.</summary>
        public virtual void RefreshData()
        {
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }
    }
}
