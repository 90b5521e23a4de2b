/*
 * Catalog delegates. One carries an item's object id, part number and brand, one carries a plain
 * integer, and one carries a tool item view model.
 */
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    public delegate void ItemPartNumberHandler(long objectId, string partNumber, Brand brand);

    public delegate void IntegerEventHandler(int value);
    public delegate void ToolItemViewModelEventHandler(ToolItemViewModel toolItem);
}
