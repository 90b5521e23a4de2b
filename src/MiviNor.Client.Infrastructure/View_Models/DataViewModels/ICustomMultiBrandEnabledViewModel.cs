/*
 * Extends the multi-brand view model contract with a call that shows the manufacturer options.
 */
using MiviNor.Client.Infrastructure.ViewModels.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.View_Models.DataViewModels
{
    public interface ICustomMultiBrandEnabledViewModel : IMultiBrandEnabledViewModel
    {
        void ShowManufacturerOptions();
    }
}
