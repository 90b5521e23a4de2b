using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Assemblies.ToolLibrary
{
    public abstract class ToolLibraryViewModel : AssemblyListBaseViewModel
    {
        protected ToolLibraryViewModel(IContext context, IActivity activity, ToolLibraryType toolLibraryType, long selectedAssemblyId, bool isToolView, bool showCheckBoxAtChildren)
            : base(context, activity, toolLibraryType, showCheckBoxAtChildren)
        {
        }
    }
}
