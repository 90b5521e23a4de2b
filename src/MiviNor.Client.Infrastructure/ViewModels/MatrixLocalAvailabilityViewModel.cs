using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Availability;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// Real-time availability read from the Matrix inventories: one row per order number with
    /// fixed order number and brand columns plus one column per inventory name.
    /// </summary>
    public class MatrixLocalAvailabilityViewModel : AvailabilityViewModel
    {
        private readonly Dictionary<Brand, Dictionary<long, string>> _brandToObjectIdToOrderNumber;

        public MatrixLocalAvailabilityViewModel(IInventoryService service, Dictionary<Brand, Dictionary<long, string>> brandToObjectIdToOrderNumber) : base(service)
        {
            _brandToObjectIdToOrderNumber = brandToObjectIdToOrderNumber ?? new Dictionary<Brand, Dictionary<long, string>>();
            Header = Resource.Matrix;
        }

        public override ViewModelBase UpdateViewModel()
        {
            try
            {
                if (IsViewModelLoaded)
                {
                    return LoadedViewModel;
                }

                ItemToColumnInfoKeyValuePair.Clear();
                var orderNumberKey = GetBrandOrderNumberHeader(_brandToObjectIdToOrderNumber.Keys.ToList());
                foreach (var pair in _brandToObjectIdToOrderNumber)
                {
                    // One request per brand; a brand the service cannot ask for gives null and no rows.
                    var results = InventoryService.GetMatrixLocalAvailability(pair.Value.Values.Distinct().ToList(), pair.Key);
                    if (results == null)
                    {
                        continue;
                    }

                    foreach (var orderNumberResults in results)
                    {
                        var row = new Dictionary<string, object> { { orderNumberKey, orderNumberResults.Key }, { Resource.Brand, pair.Key } };
                        foreach (var inventoryResult in orderNumberResults.Value)
                        {
                            // The inventory name is the column key, so an unnamed inventory gets no column.
                            if (inventoryResult.Key.InventoryName == null)
                            {
                                continue;
                            }
                            var result = inventoryResult.Value;
                            // A failed request shows its message in place of the quantity.
                            row[inventoryResult.Key.InventoryName] = result.Success ? result.Model?.Quantity.ToString() : result.Message;
                        }
                        ItemToColumnInfoKeyValuePair.Add(row);
                    }
                }

                IsViewModelLoaded = true;
                DataTransfer = new AvailabilityDataTransfer(this);
                RaisePropertyChanged(() => DataTransfer);
                LoadedViewModel = ItemToColumnInfoKeyValuePair.AnyOpt()
                    ? this
                    : new NotificationMessageViewModel(Resource.LocalAvailabilityNoData, MessageBoxImage.Asterisk, NotificationMessageViewModel.SupportTypeToShow.None);
            }
            catch (Exception e)
            {
                // The loaded flag stays false, so the next call asks the inventories again.
                ExceptionsCollector.Add(e);
                LoadedViewModel = new ExceptionMessageViewModel { Message = Resource.ErrorWhileGettingAvailability };
            }
            return LoadedViewModel;
        }
    }
}
