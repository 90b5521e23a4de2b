namespace MiviNor.Client.Infrastructure.Controllers
{
    /// <summary>
    /// Base class for SearchControllers User
    /// </summary>
    /// <seealso cref="MiviNor.Client.Infrastructure.Controllers.ControllerBase" />
    public abstract class SearchControllerBase : ControllerBase
    {
        /// <summary>
        /// Intializes the controller commands.
        /// </summary>
        public abstract void IntializeControllerCommands();
    }
}
