/*
 * Client for the remote export-job service, with every call sent to "/ExportJob.svc" through the
 * inherited ServiceName and WebAccessor. Each public method copies the caller's
 * CurrentQueryContext into a query string or a request object, then issues one GET or POST by web
 * method name. Direct exports go through Export, which posts an ExportJobRequest and gets back a
 * MemoryStream tied to filePath. The Queue variants post the same request and return
 * TaskInformation instead of data, and the warning methods post an ExportJobWarningsRequest.
 * Methods that take an OnResult callback pass it to WebAccessor unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.DrateDex;
using MiviNor.DataContracts;
using MiviNor.DataContracts.ExportJob;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Enumerations.User;
using MiviNor.Interface.Export;

namespace MiviNor.Client.Services.Remote
{
	public class ExportJobServiceClient : ServiceClient, IExportJobServiceClient
	{
		public ExportJobServiceClient(IMiviNorClient miviNorClient) : base(miviNorClient, @"/ExportJob.svc")
		{
		}

		public virtual IEnumerable<IExportJobSettings> GetExportJobSettings(IApplicationSettings applicationSettings, OnResult<IEnumerable<IExportJobSettings>> cb = null)
		{
			// Only the query context goes into the query string; the Get result type is inferred
			// from cb's declared type, so it is fixed even when cb is null.
			var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext);

			return WebAccessor.Get(ServiceName, "GetExportJobSettings", queryString.ToString(), cb);
		}

        public bool SaveExportJobSettings(long exportJobSettingsId, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            // Saving is sent as a GET: the id travels as a query-string parameter added by
            // AddExportJobSettingsId, and the server's bool answer is returned.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddExportJobSettingsId(exportJobSettingsId);

            return WebAccessor.Get<bool>(ServiceName, "SaveExportJobSettings", queryString.ToString(), cb);
        }

		public Stream ExportJob(long jobId, IExportOptions exportOptions, string filePath, IApplicationSettings applicationSettings)
		{
			// The job id fills the fourth constructor slot; the tool-assembly list, single
			// assembly id and library type keep their defaults, unlike the assembly exports below.
			var exportJobRequest = new ExportJobRequest(exportOptions, true, new QueryContextFields(applicationSettings.CurrentQueryContext), jobId);

			return Export(exportJobRequest, "ExportJobAsStream", filePath);
		}

		public ITaskInformation QueueExportJob(long jobId, IExportOptions exportOptions, IApplicationSettings applicationSettings)
		{
			var exportJobRequest = new ExportJobRequest(exportOptions, true, new QueryContextFields(applicationSettings.CurrentQueryContext), jobId);
			// No callback or query string is passed; the server's TaskInformation is returned
			// through the ITaskInformation interface.
			return WebAccessor.Post<ExportJobRequest, TaskInformation>(ServiceName, "QueueExportJob", null, exportJobRequest);
		}

		public Stream ExportLibraryToolAssemblies(List<long> toolAssemblyIds, ToolLibraryType toolLibraryType, IExportOptions exportOptions, string filePath, IApplicationSettings applicationSettings)
		{
			// The id list and library type are set, while both the job id and the single assembly
			// id are 0.
			var exportJobRequest = new ExportJobRequest(exportOptions, true, new QueryContextFields(applicationSettings.CurrentQueryContext), 0, toolAssemblyIds, 0, toolLibraryType);

			return Export(exportJobRequest, "ExportLibraryToolAssembliesAsStream", filePath);
		}

		public ITaskInformation QueueExportLibraryToolAssemblies(List<long> toolAssemblyIds, ToolLibraryType toolLibraryType, IExportOptions exportOptions, IApplicationSettings applicationSettings)
		{
			var exportJobRequest = new ExportJobRequest(exportOptions, true, new QueryContextFields(applicationSettings.CurrentQueryContext), 0, toolAssemblyIds, 0, toolLibraryType);
			return WebAccessor.Post<ExportJobRequest, TaskInformation>(ServiceName, "QueueExportLibraryToolAssemblies", null, exportJobRequest);
		}

		public Stream ExportJobAssemblies(List<long> toolAssemblyIds, ToolLibraryType toolLibraryType, IExportOptions exportOptions, string filePath, IApplicationSettings applicationSettings)
		{
			// Builds the same request as ExportLibraryToolAssemblies; only the web method name
			// tells the server which kind of assemblies the ids refer to.
			var exportJobRequest = new ExportJobRequest(exportOptions, true, new QueryContextFields(applicationSettings.CurrentQueryContext), 0, toolAssemblyIds, 0, toolLibraryType);

			return Export(exportJobRequest, "ExportJobToolAssembliesAsStream", filePath);
		}

		public ITaskInformation QueueExportJobAssemblies(List<long> toolAssemblyIds, ToolLibraryType toolLibraryType, IExportOptions exportOptions, IApplicationSettings applicationSettings)
		{
			var exportJobRequest = new ExportJobRequest(exportOptions, true, new QueryContextFields(applicationSettings.CurrentQueryContext), 0, toolAssemblyIds, 0, toolLibraryType);
			return WebAccessor.Post<ExportJobRequest, TaskInformation>(ServiceName, "QueueExportJobToolAssemblies", null, exportJobRequest);
		}

		public Stream ExportToolAssembly(long toolAssemblyId, IExportOptions exportOptions, string filePath, IApplicationSettings applicationSettings)
		{
			// Only the single assembly id is set here: the job id is 0 and the list is null.
			var exportJobRequest = new ExportJobRequest(exportOptions, true, new QueryContextFields(applicationSettings.CurrentQueryContext), 0, null, toolAssemblyId);

			return Export(exportJobRequest, "ExportToolAssemblyAsStream", filePath);
		}

		public ITaskInformation QueueExportToolAssembly(long toolAssemblyId, IExportOptions exportOptions, IApplicationSettings applicationSettings)
		{
			var exportJobRequest = new ExportJobRequest(exportOptions, true, new QueryContextFields(applicationSettings.CurrentQueryContext), 0, null, toolAssemblyId);
			return WebAccessor.Post<ExportJobRequest, TaskInformation>(ServiceName, "QueueExportToolAssemblyAsStream", null, exportJobRequest);
		}

		public IExportJobWarnings GetExportJobWarnings(long jobId, bool gtmModelsRequested, bool lwmModelsRequested, IApplicationSettings applicationSettings, OnResult<IExportJobWarnings> cb = null)
		{
			// Argument order differs from ExportJobRequest: the query context comes first, then
			// the two model flags, then the job id, the list and the single assembly id.
			var request = new ExportJobWarningsRequest(new QueryContextFields(applicationSettings.CurrentQueryContext), gtmModelsRequested, lwmModelsRequested, jobId);

			return WebAccessor.Post<ExportJobWarningsRequest, IExportJobWarnings>(ServiceName, "GetExportJobWarnings", null, request, cb);
		}

		public IExportJobWarnings GetExportLibraryAssembliesWarnings(List<long> toolAssemblyIds, bool gtmModelsRequested, bool lwmModelsRequested, IApplicationSettings applicationSettings, OnResult<IExportJobWarnings> cb = null)
		{
			var request = new ExportJobWarningsRequest(new QueryContextFields(applicationSettings.CurrentQueryContext), gtmModelsRequested, lwmModelsRequested, 0, toolAssemblyIds, 0);

			return WebAccessor.Post<ExportJobWarningsRequest, IExportJobWarnings>(ServiceName, "GetExportLibraryToolAssembliesWarnings", null, request, cb);
		}

		public IExportJobWarnings GetExportJobAssembliesWarnings(List<long> toolAssemblyIds, bool gtmModelsRequested, bool lwmModelsRequested, IApplicationSettings applicationSettings, OnResult<IExportJobWarnings> cb = null)
		{
			// Same request shape as GetExportLibraryAssembliesWarnings; the web method name alone
			// separates the two.
			var request = new ExportJobWarningsRequest(new QueryContextFields(applicationSettings.CurrentQueryContext), gtmModelsRequested, lwmModelsRequested, 0, toolAssemblyIds, 0);

			return WebAccessor.Post<ExportJobWarningsRequest, IExportJobWarnings>(ServiceName, "GetExportJobToolAssembliesWarnings", null, request, cb);
		}

		public IExportJobWarnings GetExportToolAssemblyWarnings(long toolAssemblyId, bool gtmModelsRequested, bool lwmModelsRequested, IApplicationSettings applicationSettings, OnResult<IExportJobWarnings> cb = null)
		{
			var request = new ExportJobWarningsRequest(new QueryContextFields(applicationSettings.CurrentQueryContext), gtmModelsRequested, lwmModelsRequested, 0, null, toolAssemblyId);

			return WebAccessor.Post<ExportJobWarningsRequest, IExportJobWarnings>(ServiceName, "GetExportToolAssemblyWarnings", null, request, cb);
		}

		/// <summary>
		/// Shared by the four stream exports: the trailing arguments are the same for all of them,
		/// and a FileInfo built from filePath is passed to WebAccessor with the request. The
		/// MemoryStream result reaches callers typed as Stream.
		/// </summary>
		private MemoryStream Export(ExportJobRequest request, string webMethod, string filePath)
		{
			try
			{
				return WebAccessor.Post<ExportJobRequest, MemoryStream>(ServiceName, webMethod, null, request, null, 1800*1000, 3, 1, new FileInfo(filePath));
			}
			catch (Exception exception)
			{
				// Every failure, including a bad file path, is passed to
				// MiviNorClient.WrapException, so callers see the wrapped exception and not the
				// raw one.
				throw MiviNorClient.WrapException(exception);
			}
		}
	}
}
