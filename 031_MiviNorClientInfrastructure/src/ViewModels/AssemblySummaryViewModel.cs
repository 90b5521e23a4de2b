using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    public abstract class AssemblySummaryViewModel : AssemblyListBaseViewModel
    {
        protected AssemblySummaryViewModel(IContext context, IActivity activity, ToolLibraryType toolLibraryType, bool showCheckBoxAtChildren)
            : base(context, activity, toolLibraryType, showCheckBoxAtChildren)
        {
        }
    }
}
