/*
 * Satisfies ISoftwareUpdateService without downloading or installing. The download method returns
 * at once, InstallApplicationAndQuit reports true for any path and label, and
 * InstallSoftwareUpdate awaits an already completed task.
 */
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using System.Threading.Tasks;

namespace MiviNor.Client.Infrastructure.Services
{
	public class SoftwareUpdateService : ISoftwareUpdateService
	{
		#region Methods

		public void DownloadLatestSoftwareAsync(IVersionHandler versionHandler, ClientAppPrivateLabel privateLabel)
		{
		}

		public bool InstallApplicationAndQuit(string installerPath, ClientAppPrivateLabel privateLabel)
		{
			return true;
		}

		public async Task InstallSoftwareUpdate(IVersionHandler versionHandler)
		{
			await Task.CompletedTask;
		}

		#endregion Methods
	}
}
