/*
 * Opens tool or workholding library management through the controller activity taken from the
 * application context. It implements IToolLibraryActions directly rather than deriving from
 * ControllerBase.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Enumerations.User;

namespace MiviNor.Client.Infrastructure.Controllers
{
    public class ToolLibraryController : IToolLibraryActions
    {
        private readonly IApplicationContext _context;
        private readonly IActivity _activity;

        public ToolLibraryController(IApplicationContext context)
        {
            _context = context;
            _activity = _context.GetControllerActivity();
        }


        /// <summary>
        /// selectedAssemblyId is handed unchanged to whichever start method the switch picks; 0 is
        /// used when the caller gives none.
        /// </summary>
        public void ShowLibraryManagement(ToolLibraryType toolLibraryType, long selectedAssemblyId = 0)
        {
            var job = _context.GetCurrentJob();
            // The open job's current tool assembly is cleared before the switch, so it is reset
            // even for a library type that opens nothing.
            if (job != null) job.CurrentToolAssembly = null;

            // Only LocalTools and LocalWorkHolding start a view; any other value leaves with just
            // the assembly cleared.
            switch (toolLibraryType)
            {
                case ToolLibraryType.LocalTools:
                    _activity.MyShopActions.StartMyTools(selectedAssemblyId, true);
                    break;

                case ToolLibraryType.LocalWorkHolding:
                     _activity.MyShopActions.StartMyWorkholdings(selectedAssemblyId);
                    break;
            }
        }


    }
}
