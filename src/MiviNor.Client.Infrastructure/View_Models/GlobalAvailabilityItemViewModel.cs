/*
 * Builds one grid row for an item's global availability. The row is a dictionary keyed by column
 * name that starts with the order number and gains one entry per distinct non-blank location.
 * Availabilities without a location are kept in a separate list. Everything is built once in the
 * constructor.
 */
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Helpers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Availability;
using GlobalAvailabilityResultViewModel = MiviNor.Client.Infrastructure.View_Models.Availability.GlobalAvailabilityItemViewModel;
using MiviNor.Common;
using MiviNor.Common.Core;
using MiviNor.Common.Helpers;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.View_Models
{
    public class GlobalAvailabilityItemViewModel : NotifyObject
    {
        /// <summary>
        /// The source model is kept public and unchanged; the row is never rebuilt if it changes.
        /// </summary>
        public readonly IItemGlobalAvailability ItemGlobalAvailabilityModel;

        public bool IsAnyAvailabilityWithLocation { get; private set; }

        public IList<GlobalAvailabilityResultViewModel> NoLocationAvailabilityResultViewModels { get; private set; }

        public Dictionary<string, object> ColumnInfoKeyValuePair { get; private set; }

        public GlobalAvailabilityItemViewModel(IItemGlobalAvailability globalAvailabilityModelItem)
        {
            ItemGlobalAvailabilityModel = globalAvailabilityModelItem;
            CreateColumnProperties();
        }

        private void CreateColumnProperties()
        {
            // The order number sits in the same dictionary as the location columns, so a location
            // named exactly "OrderNumber" is treated as already present and skipped.
            ColumnInfoKeyValuePair = new Dictionary<string, object>{ {"OrderNumber", ItemGlobalAvailabilityModel.OrderNumber} };
            NoLocationAvailabilityResultViewModels = new List<GlobalAvailabilityResultViewModel>();
            foreach (var item in ItemGlobalAvailabilityModel.GlobalAvailabilities)
            {
                if(!item.Location.IsNullOrEmptyOrWhiteSpace())
                {
                    // Only the first availability for each location becomes a column; later ones
                    // with the same location are dropped.
                    if(!ColumnInfoKeyValuePair.ContainsKey(item.Location))
                    {
                        // Location columns get null as the third argument, while the no-location
                        // entries below receive the order number.
                        ColumnInfoKeyValuePair[item.Location] = new GlobalAvailabilityResultViewModel(item, ItemGlobalAvailabilityModel.Brand, null);
                    }
                    // Set only when at least one availability has a non-blank location; otherwise
                    // it stays false.
                    IsAnyAvailabilityWithLocation = true;
                }
                else
                {
                    NoLocationAvailabilityResultViewModels.Add(new GlobalAvailabilityResultViewModel(item, ItemGlobalAvailabilityModel.Brand, ItemGlobalAvailabilityModel.OrderNumber));
                }
            }
        }
    }
}
