/*
 * Brand and deletion delegates for custom tool quantities. CanDeleteHandler returns a bool that
 * says whether that deletion is allowed.
 */
using MiviNor.Client.Infrastructure.ViewModels.Generic;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.View_Models.Search
{
    public delegate void BrandEventHandlerDelegate(Brand brand);
    public delegate void OnDeleteHandler(CustomToolQuantityViewModel objectToDelete);
    public delegate bool CanDeleteHandler(CustomToolQuantityViewModel objectToDelete);
}
