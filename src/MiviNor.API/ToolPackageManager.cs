using System;
using System.Collections.Generic;
using MiviNor.Client.Services.Proxy;
using MiviNor.DataContractsInterface;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;

namespace MiviNor.API
{
    /// <summary>
    /// ToolPackageManager class exposes all tool packages  provided services at user level like Mfg Mill. 
    /// </summary>
    public partial class ToolPackageManager : IToolPackageManager
    {
        private readonly IToolSelectionClient _toolSelectionClient;
        private readonly IApplicationSettings _applicationSettings;

        /// <summary>
        /// Constructor that is called by the ApiFactory
        /// </summary>
        public ToolPackageManager(IToolSelectionClient toolSelectionClient, IApplicationSettings applicationSettings)
        {
            _toolSelectionClient = toolSelectionClient;
            _applicationSettings = applicationSettings;
        }

        // The web services have no tool-package operation to call.
        public IList<IToolPackage> GetUsersToolPackages(IUser user) => throw new NotSupportedException();
        public IToolPackage AddToolPackageToUser(IToolPackageInfo toolPackageInfo) => throw new NotSupportedException();
        public void DeleteToolPackageFromUser(IToolPackageInfo toolPackageInfo) => throw new NotSupportedException();
    }
}
