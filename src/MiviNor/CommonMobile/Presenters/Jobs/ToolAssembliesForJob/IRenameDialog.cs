/*
 * Asynchronously asks the user for a new name, given the current one.
 */
using System.Threading.Tasks;

namespace MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob
{
	public interface IRenameDialog
	{
		Task<string> RequestNewNameFromTheUser(string caption, string messageBoxText, string currentToolAssemblyName);
	}
}
