/*
 * Dialog model that walks an assembly tree from its root toward the workpiece side when it is
 * constructed. It collects each parent and neighbor pair whose neighbor is in free-form mode into
 * a list for display. Pressing OK only closes the dialog through the window popup service.
 */
using System;
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Assemblies
{
	public class ListFreeFormConnectionsViewModel : OkCancelDialogViewModel
	{
		public ListFreeFormConnectionsViewModel(IToolItem assemblyRootNode)
		{
			List<FreeFormConnectionViewModel> freeFormConnections = new List<FreeFormConnectionViewModel>();

			GetFreeFormConnections(assemblyRootNode, freeFormConnections);

			FreeFormConnections = freeFormConnections;

			OkRequested += OnOkClick;
		}

		public List<FreeFormConnectionViewModel> FreeFormConnections { get; set; }

		/// <summary>
		/// Depth-first: a pair is recorded when the neighbor's own connection mode is FreeForm, and
		/// then the neighbor's subtree is searched, so results come out in pre-order.
		/// </summary>
		private void GetFreeFormConnections(IToolItem parentItem, List<FreeFormConnectionViewModel> freeFormConnections)
		{
			foreach (IToolItem neighbor in parentItem.WorkpieceSideToolItemNeighbors)
			{
				if (neighbor.Info.ToolItemConnectionMode == ToolItemConnectionMode.FreeForm)
				{
					freeFormConnections.Add(new FreeFormConnectionViewModel(parentItem.Info, neighbor.Info));
				}

				// This null check stops recursion at leaves; the root's neighbor list is iterated
				// without a check, so it must not be null.
				if (neighbor.WorkpieceSideToolItemNeighbors != null)
				{
					GetFreeFormConnections(neighbor, freeFormConnections);
				}
			}
		}

		private void OnOkClick(object sender, EventArgs e)
		{
			ApplicationObjectsProvider.Instance.Get<IWindowPopupService>().CloseDialog(this);
		}
	}
}
