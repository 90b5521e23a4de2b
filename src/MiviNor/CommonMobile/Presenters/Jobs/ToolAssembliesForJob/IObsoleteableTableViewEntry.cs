/*
 * Lets a table entry report whether it is marked obsolete.
 */
namespace MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob
{
	public interface IObsoleteableTableViewEntry
	{
		bool IsObsolete { get; }
	}
}
