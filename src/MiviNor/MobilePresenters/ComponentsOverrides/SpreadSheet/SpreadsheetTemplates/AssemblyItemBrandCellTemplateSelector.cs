/*
 * Chooses the spreadsheet cell for an assembly item's brand column. Non-assembly models get an
 * empty text cell, and most brand rows get a text cell with the brand description. Only a known
 * brand that has an image, running under the one private label the check names, gets an image
 * cell.
 */
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Common.Core;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Interface;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;

namespace MiviNor.MobilePresenters.ComponentsOverrides.SpreadSheet.SpreadsheetTemplates
{
    public class AssemblyItemBrandCellTemplateSelector : ICellTemplateSelector
    {
        /// <summary>
        /// Cells are not rebuilt when the model's properties change.
        /// </summary>
        public bool CanRegenerateOnPropertyChange => false;

        public CellModelBase GetCellFor(SpreadSheetRow row, NotifyObject model, object columnValue)
        {
            if (!(model is AssemblyNodeViewModel item))
            {
                return new StringCellModel(null);
            }

            // A text description is used when the brand is unknown, has no image, or the app isn't
            // the Branelio private label.
            if (item.Brand == Brand.UNKNOWN || item.BrandImageUrl == null || ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>().AppIdentity.PrivateLabel != ClientAppPrivateLabel.Branelio)
            {
                return new StringCellModel(item.BrandDescription);
            }

            // The image cell carries the description as its filter value, so text filters still
            // match brand rows shown as images.
            return new ImageCellModel(item.BrandImageUrl.Url) {StringValueForFilter = item.BrandDescription };
        }
    }
}
