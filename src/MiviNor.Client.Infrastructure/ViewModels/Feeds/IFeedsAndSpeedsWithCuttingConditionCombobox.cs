/*
 * Cutting-condition combo box contract. The selection is a plain CuttingCondition value, but the
 * choices are CuttingConditionOptionViewModel items.
 */
using MiviNor.Client.Infrastructure.View_Models.DataViewModels;
using MiviNor.Enumerations.Pub;
using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.ViewModels.Feeds
{
    public interface IFeedsAndSpeedsWithCuttingConditionCombobox
    {
        CuttingCondition SelectedCuttingCondition { get; set; }
        IList<CuttingConditionOptionViewModel> CuttingConditions { get; }
    }
}
