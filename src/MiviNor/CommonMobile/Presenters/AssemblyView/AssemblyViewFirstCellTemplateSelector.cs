/*
 * Concrete first-column selector for assembly rows that only decides which image sits beside the
 * first cell's text. All cell construction comes from the base class.
 */
using System;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
	public class AssemblyViewFirstCellTemplateSelector : AssemblyViewFirstCellTemplateSelectorBase
	{
		public AssemblyViewFirstCellTemplateSelector(IWorkflowAggregator workflowAggregator, Func<AddRelatedItemViewModel, Task> addRelatedItemClickFunction) : base(workflowAggregator, addRelatedItemClickFunction)
		{
		}

		protected override string GetImageForFirstColumn(AssemblyNodeViewModel row)
		{
			var miscRow = row as AssemblyMiscToolsGroupViewModel;
			// Misc tool groups turn their own item image URI into a mobile path. Other rows go
			// through the image path provider, using the workflow's current brand when the row's
			// Brand is null.
			return miscRow != null ? miscRow.ItemImage.UriToMobileImagePath() : ImagePathProvider.Instance.GetImagePath(row.ImageName, row.Brand ?? WorkflowAggregator.CurrentBrand);
		}
	}
}
