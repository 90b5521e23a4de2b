/*
 * Factory methods for the image cells that show obsolete, status and new markers in product
 * spreadsheets. When a marker is off they return an enabled image cell with an empty path instead
 * of null, so every row still gets a cell.
 */
using System;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    public static class CellModelsHelper
    {
        /// <summary>
        /// This is a getter, so each read creates a new cell and rows never share an instance.
        /// </summary>
        public static ImageCellModel ObsoleteCell => new ImageCellModel("/Icons/FromDesktop/messagewarning.png", (Action)null, true) { Tooltip = Resource.ToolItemObsolete };

        public static ImageCellModel GetObsoleteCellByState(bool isObsolete, string message = null)
        {
            // A null message falls back to the obsolete resource text, while an empty string is
            // kept as given.
            if (message == null)
                message = Resource.ToolItemObsolete;
            if (isObsolete)
                return new ImageCellModel("/Icons/FromDesktop/messagewarning.png", (Action)null, true) { Tooltip = message };
            else
                return new ImageCellModel("", (Action)null, true);
        }

        /// <summary>
        /// The node's status image URI is converted to a mobile image path, and the node's status
        /// tooltip is attached.
        /// </summary>
        public static ImageCellModel GetStatusCell(this AssemblyNodeViewModel assemblyNode) => assemblyNode.IsStatusVisible
            ? new ImageCellModel(assemblyNode.StatusImageSource.UriToMobileImagePath(), (Action)null, true) { Tooltip = assemblyNode.ItemStatusTooltip }
            : new ImageCellModel("", (Action)null, true);

        /// <summary>
        /// Both branches set StringValueForFilter, so filtering can match both new and not-new rows
        /// by their localized text.
        /// </summary>
        public static ImageCellModel GetNewCell(bool visible) => visible
            ? new ImageCellModel("/Icons/FromDesktop/new.png", (Action)null, true) { Tooltip = Resource.NewToolTooltip, StringValueForFilter = Resource.New }
            : new ImageCellModel("", (Action)null, true) { StringValueForFilter = Resource.NotNewStatusFilter };
    }
}
