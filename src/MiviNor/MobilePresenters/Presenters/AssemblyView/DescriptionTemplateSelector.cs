using System;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.UI.Converters;
using MiviNor.CommonMobile.Presenters.ProductView;
using System.Windows;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.MobilePresenters.Presenters.AssemblyView
{
/// <summary>
    /// Class DescriptionTemplateSelector.
    /// Implements the <see cref="MiviNor.CommonMobile.Presenters.AssemblyView.ICellTemplateSelector" />
    /// </summary>
    /// <seealso cref="MiviNor.CommonMobile.Presenters.AssemblyView.ICellTemplateSelector" />
    public class DescriptionTemplateSelector:ICellTemplateSelector
        {
        /// <summary>
        /// The converter.
        /// </summary>
        private static readonly ToolListNodeToEditableConverter _converter = new ToolListNodeToEditableConverter();

        /// <summary>
        /// Gets a value indicating whether this instance can regenerate on property change.
        /// </summary>
        /// <value><c>true</c> if this instance can regenerate on property change; otherwise, <c>false</c>.</value>
        public bool CanRegenerateOnPropertyChange => true;

        /// <summary>
        /// Gets the cell for.
        /// </summary>
        /// <param name="spreadSheetRow">The spread sheet row.</param>
        /// <param name="row">The row.</param>
        /// <param name="columnValue">The column value.</param>
        /// <returns>CellModelBase.</returns>
        public CellModelBase GetCellFor(SpreadSheetRow spreadSheetRow, NotifyObject row, object columnValue)
        {
            var keyValue = row as AssemblyNodeViewModel;
            var miscItem = row as AssemblyMiscItemViewModel;

            // Rows the converter hides get an empty text cell before any type check.
            if ((Visibility)_converter.Convert(row, null, null, null) != Visibility.Visible)
            {
                return new StringCellModel("");
            }

            if (keyValue != null)
            {
                // Editing is offered only for misc items that are writable and not in the
                // publisher catalogue; other nodes show read-only text.
                if (miscItem != null && !miscItem.IsReadOnly && !miscItem.IsItemInPublisherCatalog)
                {
                    return new EditableCellModel<string>(
                        () => miscItem.Text,
                        s =>
                        {
                            // Clearing an already empty text is ignored, so null and empty count
                            // as the same and no change is raised.
                            if (string.IsNullOrEmpty(s) && string.IsNullOrEmpty(miscItem.Text))
                            {
                                return;
                            }

                            miscItem.Text = s;
                        });
                }

                return new StringCellModel(keyValue.Text);
            }

            // Rows that are not assembly nodes fall back to the raw column value.
            return new StringCellModel(columnValue);
        }
    }
}
