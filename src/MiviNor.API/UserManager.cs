using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Client.Services.Proxy;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
namespace MiviNor.API
{
    /// <summary>
    /// Thin manager that forwards user requests to the base service client together with the stored
    /// application settings.
    /// </summary>
    public class UserManager : IUserManager
    {
        #region Private Variables
        /// <summary>
        /// Private variable for MiviNorClient proxy object
        /// </summary>
        private readonly IToolSelectionClient _toolSelectionClient;
        /// <summary>
        /// Abstract variable for IApplicationSettings 
        /// </summary>
        private readonly IApplicationSettings _applicationSettings;

        #endregion

        #region Constructor
        public UserManager(IToolSelectionClient toolSelectionClient, IApplicationSettings applicationSettings)
        {
            _toolSelectionClient = toolSelectionClient;
            _applicationSettings = applicationSettings;
        }
        #endregion
        #region SendUserInvite
        /// <summary>
        /// This method will Sent a User invite Request to new user
        /// </summary>
        /// <param name="request">The request.<see cref="IInviteUserRequest"/>
        /// </param>
        public void SendUserInvite(IInviteUserRequest request)
        {
            // Each call walks the client chain at call time, so a MiviNorClient swapped on the
            // tool selection client is picked up here.
            _toolSelectionClient.MiviNorClient.BaseServiceClient.SendUserInvite(_applicationSettings, request);
        }

        #endregion
    }
}
