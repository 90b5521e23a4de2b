/*
 * Holds one free-form connection as a pair of tool item infos fixed at construction: the
 * machine-side item and the workpiece-side item attached beneath it.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Assemblies
{
	public class FreeFormConnectionViewModel : NotifyObject
	{
		public FreeFormConnectionViewModel(IToolItemInfo machineSideToolItem, IToolItemInfo workpieceSideToolItem)
		{
			MachineSideToolItem = machineSideToolItem;
			WorkpieceSideToolItem = workpieceSideToolItem;
		}

		public IToolItemInfo MachineSideToolItem
		{
			get;
		}

		public IToolItemInfo WorkpieceSideToolItem
		{
			get;
		}
	}
}
