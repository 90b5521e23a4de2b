/*
 * Builds the view model for a cross-location availability check. The constructor keeps only brands
 * whose branding allows a global check, and UpdateViewModel queries the inventory service once per
 * kept brand, merges the results and turns them into table rows. Each returned item becomes one
 * row keyed by column name, with one column per named location; entries with a blank location go
 * to a separate list, and each location's image is recorded by location name. The first successful
 * load is cached in LoadedViewModel, an empty result yields an information notice instead of this
 * view model, and service failures yield an error message view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Availability;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.ViewModels
{
public class GlobalAvailabilityViewModel : AvailabilityViewModel
{
    private readonly Dictionary<Brand, Dictionary<long, string>> _brandToObjectIdToOrderNumber; // filtered Dictionary<Brand, Dictionary<long, OrderNumber>>

    public string Disclaimer => Common.ClientLocalizableResources.Resource.GlobalAvailabilityDisclaimer;
    /// <summary>
    /// Set once in the constructor. It is true when any input brand is missing from ClientBranding
    /// or cannot check global availability, or when any object id under an allowed brand is zero or
    /// negative, since such ids are never queried.
    /// </summary>
    public bool IsAnyItemCannotCheckGlobalAvailability { get; }

    /// <summary>
    /// Gets a value indicating whether [is any nearby availability].
    /// </summary>
    /// <value>
    /// 	<c>true</c> if [is any nearby availability]; otherwise, <c>false</c>.
    /// </value>
    public bool IsAnyAvailabilityWithLocation => ItemToColumnInfoKeyValuePair.AnyOpt();
    /// <summary>
    /// Gets a value indicating whether [is any global availability].
    /// </summary>
    /// <value>
    /// 	<c>true</c> if [is any global availability]; otherwise, <c>false</c>.
    /// </value>
    public bool IsAnyAvailabilityWithNoLocation => GlobalNoLocations.Count > 0;
    /// <summary>
    /// Gets the location to image.
    /// </summary>
    /// <value>
    /// The location to image.
    /// </value>
    public Dictionary<string, BrandedImageId> LocationToImage { get; }
    /// <summary>
    /// Gets the globally nearby availability.
    /// </summary>
    /// <value>
    /// The globally nearby availability.
    /// </value>
    public IList<GlobalAvailabilityItemViewModel> GlobalNoLocations { get; private set; }


    /// <summary>
    /// Initializes a new instance of the <see cref="GlobalAvailabilityViewModel"/> class.
    /// </summary>
    /// <param name="service">The service.</param>
    /// <param name="brandToObjectIdToOrderNumber">The brand to object identifier to order number.</param>
    public GlobalAvailabilityViewModel(IInventoryService service, Dictionary<Brand, Dictionary<long, string>> brandToObjectIdToOrderNumber) : base(service)
    {
        // A brand absent from ClientBranding.Instance.Brands is treated as not allowed and
        // dropped. For example, input {A, B} where only A has CanCheckGlobalAvailability keeps
        // just A.
        _brandToObjectIdToOrderNumber = brandToObjectIdToOrderNumber.Where(x => ClientBranding.Instance.Brands.FirstOrDefault(b => b.Brand == x.Key)?.CanCheckGlobalAvailability ?? false).ToDictionary(d => d.Key, d => d.Value);
        var objectIds = _brandToObjectIdToOrderNumber.Values.SelectMany(x => x.Keys).Distinct();
        // This reads the unfiltered argument rather than the field, so it is the brands dropped
        // above that make this true.
        IsAnyItemCannotCheckGlobalAvailability = brandToObjectIdToOrderNumber.Any(x => ClientBranding.Instance.Brands.FirstOrDefault(b => b.Brand == x.Key)?.CanCheckGlobalAvailability != true) || objectIds.Any(x => x<=0);

        LocationToImage = new Dictionary<string, BrandedImageId>();
        GlobalNoLocations = new List<GlobalAvailabilityItemViewModel>();
    }

    public override ViewModelBase UpdateViewModel()
    {
        try
        {
            // This method sets the flag only after the rows are built, so a failure from the
            // service leaves it unset and a later call queries again.
            if (IsViewModelLoaded)
            {
                return LoadedViewModel;
            }

            var globalAvailabilities = new List<IItemGlobalAvailability>();
            _brandToObjectIdToOrderNumber.Keys.ToList().ForEach(brand =>
            {
                var objectIds = _brandToObjectIdToOrderNumber.GetValueOrDefault(brand).Keys.Distinct().Where(id=>id>0).ToList();
                var globalAvailabilitiesForBrand = InventoryService.GetGlobalAvailability(objectIds, brand);
                // A brand returning no items adds nothing, and the remaining brands are still
                // queried.
                if (globalAvailabilitiesForBrand.AnyOpt())
                {
                    globalAvailabilities.AddRange(globalAvailabilitiesForBrand);
                }
            });


            CreateGlobalAvailabilityItemViewModel(globalAvailabilities);

            IsViewModelLoaded = true;
            // An empty result replaces this view model with an information notice, so the view
            // shows the no-data text instead of an empty table.
            LoadedViewModel = ItemToColumnInfoKeyValuePair.AnyOpt() || GlobalNoLocations.AnyOpt() ? this : new NotificationMessageViewModel(Common.ClientLocalizableResources.Resource.GlobalAvailabilityNoData, System.Windows.MessageBoxImage.Information);
            // DataTransfer is rebuilt and announced only on the success path; the catch blocks
            // leave it as it was.
            DataTransfer = new AvailabilityDataTransfer(this);
            RaisePropertyChanged(() => DataTransfer);
        }
        catch (ClientWebServiceException exception)
        {
            ExceptionsCollector.Add(exception);
            LoadedViewModel = HandleUpdateDataError(exception);
        }
        catch (Exception exception)
        {
            ExceptionsCollector.Add(exception);
            LoadedViewModel = new ExceptionMessageViewModel {Message = exception.ExpandedMessage()};
        }
        return LoadedViewModel;
    }

    /// <summary>
    /// Creates the globally nearby availability item view model.
    /// </summary>
    /// <param name="globalAvailabilities">The globally nearby availabilities.</param>
    private void CreateGlobalAvailabilityItemViewModel(IList<IItemGlobalAvailability> globalAvailabilities)
    {
        if (globalAvailabilities == null)
        {
            return;
        }

        // All three collections are cleared first so that a rebuild does not add to rows from an
        // earlier run.
        GlobalNoLocations.Clear();
        LocationToImage.Clear();
        ItemToColumnInfoKeyValuePair.Clear();

        // The order number column header depends on the brands kept in the constructor, not on the
        // brands that actually returned data.
        var brandOrderNumberHeader = GetBrandOrderNumberHeader(_brandToObjectIdToOrderNumber.Keys.ToList());

        foreach (IItemGlobalAvailability globalAvailabilityItem in globalAvailabilities)
        {
            string orderNumber = globalAvailabilityItem.OrderNumber;
            Brand brand = globalAvailabilityItem.Brand;
            Dictionary<string, object> itemToColumnDataDictionary = new Dictionary<string, object>
                                                                        {
                                                                            {brandOrderNumberHeader, orderNumber},
                                                                            {Resource.Brand, brand},
                                                                        };

            ItemToColumnInfoKeyValuePair.Add(itemToColumnDataDictionary);
            foreach (IGlobalAvailability item in globalAvailabilityItem.GlobalAvailabilities)
            {
                string location = item.Location;
                if (location.IsNullOrEmptyOrWhiteSpace())
                {
                    GlobalNoLocations.Add(new GlobalAvailabilityItemViewModel(item, brand, orderNumber));
                    continue;
                }
                // Within one item only the first entry for a location is kept, and a location
                // named like the order number or brand column is skipped. LocationToImage is keyed
                // by location across all items, so a later item with the same location overwrites
                // the image. For example, locations X, X and a blank one give one X column and one
                // GlobalNoLocations entry.
                if (!itemToColumnDataDictionary.ContainsKey(location))
                {
                    itemToColumnDataDictionary[location] = new GlobalAvailabilityItemViewModel(item, brand, orderNumber);
                    LocationToImage[location] = new BrandedImageId {Brand = brand, ImageId = item.LocationImageId};
                }
            }
        }
    }

    /// <summary>
    /// Handles updating of data error.
    /// </summary>
    /// <param name="exception">The exception.</param>
    private ExceptionMessageViewModel HandleUpdateDataError(ClientWebServiceException exception)
    {
        ClientWebServiceExceptionParser exceptionParser = new ClientWebServiceExceptionParser(exception);
        ExceptionMessageViewModel viewModel = new ExceptionMessageViewModel
        {
            Message = exceptionParser.EndUserMessage
        };

        // check for ECommerce connection errors
        if (exceptionParser.HasExceptionInformationOfType(typeof(Common.Core.Exceptions.MiviNorECommerceException)))
        {
            // Any eCommerce exception in the fault replaces the parser's end-user message with the
            // generic unavailable text.
            viewModel.Message = Resource.ECommerceNotAvailable;

            // The last fault detail with a non-empty Reason is chosen, but it is that detail's
            // ExceptionMessage that gets shown.
            var exceptionInformation = exceptionParser.FirstMiviNorServerFault.Detail.ExceptionInformationList.LastOrDefault(e => !string.IsNullOrEmpty(e.Reason));
            if (exceptionInformation != null)
            {
                // The server's own message replaces the generic one only when Jalrolio is among
                // the queried brands.
                if (_brandToObjectIdToOrderNumber.ContainsKey(Brand.Jalrolio))
                {
                    viewModel.Message = exceptionInformation.ExceptionMessage;
                }
            }
        }

        return viewModel;
    }
}
}
