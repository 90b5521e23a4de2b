/*
 * Fetches local stock availability for a set of items from the inventory service and turns it into
 * grid rows. Each row is a dictionary for one brand, order number and item number, with one column
 * per user inventory. UpdateViewModel picks the request form, calls the service, builds the rows
 * through CreateLocalAvailabilityItemViewModel and caches the resulting view model, so later calls
 * return it without a new query. If no rows come out, a notification message view model is
 * returned instead; a failure returns an exception message view model. The rows live in the
 * inherited ItemToColumnInfoKeyValuePair list, which IsAnyAvailabilityWithLocation and the data
 * transfer object read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MiviNor.Interface;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Availability;
using MiviNor.DataContracts;
using MiviNor.DataContracts.InventoryServices;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using Microsoft.Practices.ObjectBuilder2;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    public class LocalAvailabilityViewModel : AvailabilityViewModel
    {
        /// <summary>
        /// Sent to the service only when the brand map does not hold exactly one brand other than
        /// NilesTool; otherwise the request goes by object ids.
        /// </summary>
        private readonly List<IToolProductInfo> _productInfos;
        private readonly InventorySystemInfo _inventorySystemInfo;
        /// <summary>
        /// Brand to object id to order number; it drives both the request form and the rows, and is
        /// never null after construction.
        /// </summary>
        private readonly Dictionary<Brand, Dictionary<long, string>> _brandToObjectIdToOrderNumber;
        private string _title = Resource.LocalAvailability;

        public LocalAvailabilityViewModel(IInventoryService service, Dictionary<Brand, Dictionary<long, string>> brandToObjectIdToOrderNumber,
            List<IToolProductInfo> productInfos, InventorySystemInfo inventorySystemInfo) : base(service)
        {
            // A null map becomes empty, so the row-building loop simply produces no rows and later
            // code needs no null check.
            _brandToObjectIdToOrderNumber = brandToObjectIdToOrderNumber ?? new Dictionary<Brand, Dictionary<long, string>>();
            _inventorySystemInfo = inventorySystemInfo;
            _productInfos = productInfos;
            // Fixed at construction from the inventory system type; types other than ToolBOSS and
            // Other give a null header.
            Header = GetHeader();
        }

        public string Title
        {
            get { return _title; }
            set
            {
                // Returning early avoids raising PropertyChanged when the value did not change.
                if (_title == value)
                {
                    return;
                }

                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public bool IsEnabled
        {
            get { return InventoryService.CanRequestLocalAvailability; }
        }

        public InventorySystemType Type
        {
            get { return _inventorySystemInfo.Type; }
        }

        public bool IsAnyAvailabilityWithLocation
        {
            get
            {
                // True once the last update built at least one row.
                return ItemToColumnInfoKeyValuePair.Count > 0;
            }
        }

        public override ViewModelBase UpdateViewModel()
        {
            try
            {
                // A completed load is returned as is, whether it holds data or the no-data
                // notification.
                if (IsViewModelLoaded)
                {
                    return LoadedViewModel;
                }

                List<IToolProductInfo> productInfos = null;
                var brandToObjectIds = new Dictionary<Brand, List<long>>();

                // With a single brand that is not NilesTool, that brand's object ids are requested
                // and null product infos are sent. In every other case, including an empty map,
                // the empty id map goes with the product infos. For example, {BrandA: {10: "SO1",
                // 11: "SO2"}} sends {BrandA: [10, 11]}.
                if (_brandToObjectIdToOrderNumber.CountOpt() == 1 &&
                    !_brandToObjectIdToOrderNumber.ContainsKey(Brand.NilesTool))
                {
                    brandToObjectIds = _brandToObjectIdToOrderNumber.ToDictionary(pair => pair.Key, pair => pair.Value.Keys.ToList());
                }
                else
                {
                    productInfos = _productInfos;
                }

                var localAvailabilities = InventoryService.GetLocalAvailability(_inventorySystemInfo, brandToObjectIds, productInfos);
                
                // A null result skips row building and leaves DataTransfer unchanged, which ends
                // in the no-data message unless rows are already present.
                if (localAvailabilities != null)
                {
                    CreateLocalAvailabilityItemViewModel(localAvailabilities);
                    DataTransfer = new AvailabilityDataTransfer(this);
                    RaisePropertyChanged(() => DataTransfer);
                }

                // Set only after the service call returned, so an exception thrown earlier leaves
                // the flag unset and the next call queries again.
                IsViewModelLoaded = true;

                // The choice rests on whether any row exists, not on whether the service returned
                // data. Results only for unknown or unnamed inventories therefore still end in the
                // no-data message.
                if (ItemToColumnInfoKeyValuePair.AnyOpt())
                {
                    LoadedViewModel = this;
                }
                else
                {
                    LoadedViewModel = new NotificationMessageViewModel(Resource.LocalAvailabilityNoData, MessageBoxImage.Asterisk,
                        NotificationMessageViewModel.SupportTypeToShow.None);
                }

                return LoadedViewModel;
            }
            catch (Exception e)
            {
                // The exception is recorded and replaced by a message view model, which is cached
                // and returned, so the caller gets no throw.
                ExceptionsCollector.Add(e);
                LoadedViewModel = HandleUpdateDataError(e);
                return LoadedViewModel;
            }
        }

        private void CreateLocalAvailabilityItemViewModel(IEnumerable<IItemLocalAvailability> localAvailabilities)
        {
            if (localAvailabilities == null)
            {
                return;
            }

            var brandKey = Resource.Brand;
            var orderNumberKey = Resource.OrderNumber;
            var itemNumberKey = Resource.CustomerPartNumber;

            // Rows are rebuilt from scratch on each call.
            ItemToColumnInfoKeyValuePair.Clear();

            var iocData = ApplicationObjectsProvider.Instance.Get<ISession>();
            var dataProvider = iocData.Info.User.DataProvider;

            var inventories = dataProvider.InventoryDataProvider.GetCurrentUserInventories(true);

            // Every inventory present anywhere in the results, in ascending order; after each
            // order number, its rows get a column for each of these.
            var inventoryIds = localAvailabilities.Select(la => la.Item.UserInventoryId).Distinct().OrderBy(id => id).ToList();

            foreach (var pair in _brandToObjectIdToOrderNumber)
            {
                var brand = pair.Key;
                var objectIdToOrderNumberMap = pair.Value;

                foreach (var objectToOrderNumberPair in objectIdToOrderNumberMap)
                {
                    var objectId = objectToOrderNumberPair.Key;
                    var orderNumber = objectToOrderNumberPair.Value;

                    // Availabilities for the current brand and object id, grouped per user
                    // inventory id.
                    var userInventoriesToLocalAvailabilities = 
                        localAvailabilities.Where(la => la.Item.Brand == brand && la.Item.ObjectId == objectId).GroupBy(la => la.Item.UserInventoryId)
                        .ToDictionary(g => g.Key, g => g.ToList().Select(la => la));

                    if (userInventoriesToLocalAvailabilities.Any())
                    {
                        foreach (var keyValuePair in userInventoriesToLocalAvailabilities)
                        {
                            var userInventoryId = keyValuePair.Key;
                            var localAvailability = keyValuePair.Value.OrderBy(a => a.Item.UserInventoryId);
                            var inventory = inventories.FirstOrDefault(inv => inv.UserInventoryId == userInventoryId);

                            // Results for inventories missing from the current user's list, or
                            // without a name, are dropped, because the inventory name is the
                            // column key.
                            if (inventory == null || inventory.InventoryName == null)
                            {
                                continue;
                            }

                            var inventoryName = inventory.InventoryName;
                            var inventorySystemType = inventory.InventorySystemInfo.Type;

                            foreach (var la in localAvailability)
                            {
                                var itemNumber = la.Item.ItemNumber;

                                // A row is identified by brand, item number and order number. It
                                // is looked up once per availability record and then reused, so
                                // all location entries of that record land in the same row.
                                var row = ItemToColumnInfoKeyValuePair.FirstOrDefault(dict => Equals(dict.GetValueOrDefault(brandKey), brand) &&
                                                                                              Equals(dict.GetValueOrDefault(itemNumberKey), itemNumber) &&
                                                                                              Equals(dict.GetValueOrDefault(orderNumberKey), orderNumber));

                                if (la.LocalAvailabilities != null)
                                {
                                    foreach (var localAvailabilityItem in la.LocalAvailabilities)
                                    {
                                        // The first location entry creates the row with the three
                                        // fixed columns plus this inventory's cell. Later entries
                                        // go to the existing row through
                                        // AddIfNotExistElseDonotOverwrite under the same inventory
                                        // name key.
                                        if (row == null)
                                        {
                                            var columnNameToLocalAvailabilityPair = new Dictionary<string, object>
                                            {
                                                {orderNumberKey, orderNumber},
                                                {itemNumberKey, itemNumber},
                                                {brandKey, brand},
                                                {inventoryName, new LocalAvailabilityItemViewModel(localAvailabilityItem, inventorySystemType, orderNumber, itemNumber)}
                                            };
                                            ItemToColumnInfoKeyValuePair.Add(columnNameToLocalAvailabilityPair);
                                            row = columnNameToLocalAvailabilityPair;
                                        }
                                        else
                                        {
                                            row.AddIfNotExistElseDonotOverwrite(inventoryName, new LocalAvailabilityItemViewModel(localAvailabilityItem, inventorySystemType, orderNumber, itemNumber));
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Fill-in pass so that every row of this brand and order number has a cell for
                    // every inventory in the results. Example: results cover inventories 1 and 2,
                    // and object 10 with order "SO1" is found only in inventory 1. The loop above
                    // gives one row with the inventory 1 cell, and this pass adds an inventory 2
                    // column holding a placeholder.
                    inventoryIds.ForEach(userInventoryId =>
                    {
                        var inventoryName = inventories.FirstOrDefault(inv => inv.UserInventoryId == userInventoryId)?.InventoryName;
                        if (inventoryName == null)
                        {
                            return;
                        }

                        // Taken from this inventory's own record for the object; it is null when
                        // the inventory has none.
                        var itemNumber = localAvailabilities.FirstOrDefault(la => la.Item.UserInventoryId == userInventoryId &&
                                                                                  la.Item.Brand == brand &&
                                                                                  la.Item.ObjectId == objectId)
                                                                                  ?.Item?.ItemNumber;

                        // Placeholder with no availability data; a single instance is shared by
                        // every row that receives it for this inventory.
                        var noAvailabilityItem = new LocalAvailabilityItemViewModel(null, InventorySystemType.BlockToolCrib, orderNumber, itemNumber);

                        // This match ignores the item number, so every row of this brand and order
                        // number gets the missing column.
                        var dicts = ItemToColumnInfoKeyValuePair.Where(dict => 
                            Equals(dict.GetValueOrDefault(brandKey), brand) &&
                            Equals(dict.GetValueOrDefault(orderNumberKey), orderNumber)
                        );

                        if (dicts.Any())
                        {
                            dicts.Where(dict => !dict.ContainsKey(inventoryName)).ForEach(dict => dict.Add(inventoryName, noAvailabilityItem));
                        }
                        else
                        {
                            // No row exists yet for this order number, for example because its
                            // records carried no location entries. A row is created holding only
                            // the placeholder cell.
                            var columnNameToLocalAvailabilityPair = new Dictionary<string, object>
                            {
                                {orderNumberKey, orderNumber},
                                {itemNumberKey, itemNumber},
                                {brandKey, brand},
                                {inventoryName, noAvailabilityItem}
                            };
                            ItemToColumnInfoKeyValuePair.Add(columnNameToLocalAvailabilityPair);
                        }
                    });
                }
            }
        }

        private ExceptionMessageViewModel HandleUpdateDataError(Exception exception)
        {
            // The parser supplies the end-user wording; the raw exception was already recorded by
            // UpdateViewModel.
            var parser = new ClientWebServiceExceptionParser(exception);
            return new ExceptionMessageViewModel { Message = parser.EndUserMessage };
        }

        private string GetHeader()
        {
            switch (_inventorySystemInfo.Type)
            {
                // Unlisted types fall through to default and leave the header null.
                case InventorySystemType.ToolBOSS: return Resource.ToolBOSS;
                case InventorySystemType.Other: return Resource.OtherInventory;
                default: return null;
            }
        }
    }
}
