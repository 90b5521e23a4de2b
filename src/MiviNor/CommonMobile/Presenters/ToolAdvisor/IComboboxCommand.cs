/*
 * Pairs a combobox command's display title with its ICommand.
 */
using System.Windows.Input;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
	public interface IComboboxCommand
	{
		string CommandTitle { get; }
		ICommand Command { get; }
	}
}
