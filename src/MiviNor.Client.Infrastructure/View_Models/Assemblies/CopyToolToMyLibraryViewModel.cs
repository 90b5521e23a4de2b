/*
 * Gives the copy-tool view model a distinct type by passing every constructor argument unchanged
 * to CopyToolToViewModel, with no state or behavior of its own.
 */
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Assemblies
{
    public class CopyToolToMyLibraryViewModel : CopyToolToViewModel
    {
        /// <summary>
        /// The library type comes from the caller here, unlike the summary view models that fix
        /// theirs.
        /// </summary>
        public CopyToolToMyLibraryViewModel(IContext context,
                                            IActivity activity,
                                            ToolLibraryType toolLibraryType,
                                            IAddToolToJobAction addToolToJobAction) :
            base(context, activity, toolLibraryType, addToolToJobAction)
        {
        }
    }
}
