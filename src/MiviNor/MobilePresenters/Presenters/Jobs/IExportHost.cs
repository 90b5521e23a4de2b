/*
 * Host callbacks for export: switching export views, signalling a start, and a wait message.
 */
namespace MiviNor.MobilePresenters.Presenters.Jobs
{
	public interface IExportHost
	{
		void SwitchToExportCustom();
		void SwitchToExport();
		void ExportStarted();
		string ExportWaitMessage { get; }
	}
}
