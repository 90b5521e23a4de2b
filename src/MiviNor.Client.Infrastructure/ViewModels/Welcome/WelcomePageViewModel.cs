namespace MiviNor.Client.Infrastructure.ViewModels.Welcome
{
    using System.Collections.Generic;
    using Interface;
    using View_Models.Core;

    /// <summary>
    /// The home screen: its tiles, in the order given, and the software update notice.
    /// </summary>
    public class WelcomePageViewModel : ActivityViewModel
    {
        public WelcomePageViewModel(IContext context, List<WelcomeItemViewModel> items)
            : base(context)
        {
            Items = items;
            SoftwareAvailabilityViewModel = new SoftwareUpdateAvailabilityViewModel();
        }

        public List<WelcomeItemViewModel> Items { get; }

        public SoftwareUpdateAvailabilityViewModel SoftwareAvailabilityViewModel { get; }
    }
}
