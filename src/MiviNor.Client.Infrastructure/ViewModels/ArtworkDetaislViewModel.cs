using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Core;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// The tool item details popup; it shows the artwork page it was made with.
    /// </summary>
    public class ArtworkDetaislViewModel : ViewModelBase
    {
        public ArtworkDetaislViewModel(ActivityViewModel childViewModel)
        {
            ChildViewModel = childViewModel;
        }

        public ActivityViewModel ChildViewModel { get; }
    }
}
