using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Presenters.ProductView;
using System.Windows;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.UI.Converters;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.MobilePresenters.Presenters.AssemblyView
{
    /// <summary>
    /// Class GradeTemplateSelector.
    /// Implements the <see cref="MiviNor.CommonMobile.Presenters.AssemblyView.ICellTemplateSelector" />
    /// </summary>
    /// <seealso cref="MiviNor.CommonMobile.Presenters.AssemblyView.ICellTemplateSelector" />
    public class GradeTemplateSelector : ICellTemplateSelector
    {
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

            // Unlike the description column, no visibility check runs here, so every assembly node
            // gets a grade cell.
            if (keyValue != null)
            {
                // Only writable misc items outside the publisher catalogue can have their grade
                // edited.
                if (miscItem != null && !miscItem.IsReadOnly && !miscItem.IsItemInPublisherCatalog)
                {
                    return new EditableCellModel<string>(
                        () => miscItem.Grade,
                        s =>
                        {
                            // Null and empty grades count as equal, so committing an empty cell
                            // over an empty grade changes nothing.
                            if (string.IsNullOrEmpty(s) && string.IsNullOrEmpty(miscItem.Grade))
                            {
                                return;
                            }

                            miscItem.Grade = s;
                        });
                }

                return new StringCellModel(keyValue.Grade);
            }

            // Non-node rows show the column value as is.
            return new StringCellModel(columnValue);
        }
    }
}
