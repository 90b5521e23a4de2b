/*
 * First-cell selector for tool lists. It shows the node's name and, when the node has an image
 * name, its item image as a mobile image path; editing of the first cell is turned off.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.ProductView;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    public class ToolListViewFirstCellTemplateSelector : AssemblyViewFirstCellTemplateSelectorBase
    {
        public ToolListViewFirstCellTemplateSelector(IWorkflowAggregator workflowAggregator) : base(
            workflowAggregator, null)
        {
            AllowEditableFirst = false;
        }

        protected override string GetTextForFirstCell(
            AssemblyNodeViewModel assemblyNode)
        {
            return assemblyNode.Name;
        }

        protected override string GetImageForFirstColumn(AssemblyNodeViewModel row)
        {
            // Returns an empty string when ImageName is null or empty, so ItemImage is converted
            // only when a name exists.
            return string.IsNullOrEmpty(row.ImageName) ? "" : row.ItemImage.UriToMobileImagePath();
        }
    }
}
