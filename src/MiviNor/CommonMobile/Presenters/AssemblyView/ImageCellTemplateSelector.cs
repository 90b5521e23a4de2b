/*
 * Renders a column as an image cell built from the value's string form, or from null when the
 * value is null; CanRegenerateOnPropertyChange is false, so model property changes leave these
 * cells as they were built.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Presenters.ProductView;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    public class ImageCellTemplateSelector : ICellTemplateSelector
    {
        public bool CanRegenerateOnPropertyChange => false;

        public CellModelBase GetCellFor(SpreadSheetRow spreadSheetRow, NotifyObject row, object columnValue)
        {
            return new ImageCellModel((columnValue == null) ? null : columnValue.ToString(), null, true);
        }
    }
}
