using System.Collections.Generic;
using System.Windows.Media;
using MiviNor.Client.ImageResources;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;

namespace MiviNor.Client.Infrastructure.View_Models.Workbench
{
    /// <summary>
    /// Side-panel tab that lists links to technical information; it is shown only when there are
    /// links.
    /// </summary>
    public class SidePanelInformationTabViewModel : SidePanelTabViewModel
    {
        public SidePanelInformationTabViewModel(List<HyperLinkViewModel> helpLinks)
        {
            HelpLinks = helpLinks;
        }

        public List<HyperLinkViewModel> HelpLinks { get; }

        public override string TabHeader => Resource.TechnicalInformation;

        public override ImageSource Image => StaticImageResource.TechnicalInformationIcon;

        public override bool IsVisible => HelpLinks.AnyOpt();
    }
}
