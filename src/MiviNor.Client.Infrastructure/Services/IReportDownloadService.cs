using System;
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.ServicesInterface.Types;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.Services.Tasks;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Enumerations.User;
using MiviNor.Interface;


namespace MiviNor.Client.Infrastructure.Services
{
    /// <summary>
    /// Interface for downloading reports from the server. 
    /// </summary>
    public interface IReportDownloadService
    {
        /// <summary>
        /// Downloads the selected reports to the specified filepath.
        /// </summary>
        /// <param name="privateLabel"> The private label of the client app which is used to retrieve the correct server. </param>
        /// <param name="reportRequest">Defines the List of reports to be downloaded and the selected reporting options (W/RoughParts, Pdf/HTML)  </param>
        /// <param name="downloadedFileInfo"></param>
        /// <param name="filePath">The filepath to which the reports will be downloaded </param>
        /// <param name="uiCompletedHandler">Callback function which is called after completion</param>
        /// <param name="exceptionHandler">Callback function which is invoked when an error occured while downloading the reports</param>
        /// <returns> The running task</returns>        
        TaskBase Download(IApplicationSettings applicationSettings,ClientAppPrivateLabel privateLabel, IJobReportRequest reportRequest, IDownloadFileInfo downloadedFileInfo, string filePath, Action uiCompletedHandler, Action<Exception> exceptionHandler);

        /// <summary>
        /// Downloads the reports for the given tool assemblies. 
        /// </summary>
        /// <param name="toolSelectionClient"> The client with which the request is done </param>
        /// <param name="applicationSettings"> The ApplicationSettings instance containing information about the current client </param>
        /// <param name="privateLabel"> The private label of the client app which is used to retrieve the correct server. </param>
        /// <param name="toolAssemblyIds"> The Id's of the tool assemblies whose information should be downloaded </param>
        /// <param name="reportRequest">Defines the List of reports to be downloaded and the selected reporting options (W/RoughParts, Pdf/HTML)  </param>
        /// <param name="filePath">The filepath to which the reports will be downloaded </param>
        /// <param name="completedHandler">Callback function which is called after completion</param>
        /// <param name="exceptionHandler">Callback function which is invoked when an error occured while downloading the reports</param>
        void Download(IToolSelectionClient toolSelectionClient, IApplicationSettings applicationSettings,ClientAppPrivateLabel privateLabel, List<long> toolAssemblyIds, IJobReportRequest reportRequest, string filePath, Action completedHandler, Action<Exception> exceptionHandler);
    }
}
