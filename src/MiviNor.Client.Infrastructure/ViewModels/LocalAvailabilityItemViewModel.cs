/*
 * Wraps one local availability record together with its order and item numbers. For each inventory
 * system it derives whether the record counts as available, which status icon to show and the text
 * that describes it. All three are computed on every read from the stored record and the system
 * type, and none of them is cached.
 */
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.ImageResources;
using MiviNor.Enumerations.User;
using System.Windows.Media;

namespace MiviNor.Client.Infrastructure.ViewModels
{
/// <summary>
/// How a record is read depends on the inventory system. MiviNoriMachining uses new and used
/// counts, Jalrolio uses one nullable quantity, and any other type shows nothing.
/// </summary>
public class LocalAvailabilityItemViewModel : ViewModelBase
{
    private readonly ILocalAvailability                                         _availability;
    private readonly InventorySystemType                                           _inventorySystemType;

    public LocalAvailabilityItemViewModel(ILocalAvailability availability, InventorySystemType inventorySystemType, string orderNumber, string itemNumber = null)
    {
        _availability = availability;
        _inventorySystemType = inventorySystemType;
        OrderNumber = orderNumber;
        ItemNumber = itemNumber;
    }

    public bool IsAvailable
    {
        get
        {
            switch (_inventorySystemType)
            {
                case InventorySystemType.MiviNoriMachining:
                   // A null record is unavailable. Either count above zero makes it available, so
                   // New 0 with Used 3 counts as available.
                   return _availability != null && (_availability.NewQuantity > 0 || _availability.UsedQuantity > 0);
                case InventorySystemType.Jalrolio:
                    // For Jalrolio, any record counts as available, even one with zero or unknown
                    // quantity. The icon still shows red for zero.
                    return _availability != null;
            }
            // Any other inventory system type is never available.
            return false;
        }
    }

    public ImageSource AvailabilityIcon
    {
        get
        {
            InventorySystemType inventorySystemType = _inventorySystemType;
            switch (inventorySystemType)
            {
                case InventorySystemType.MiviNoriMachining:
                    if (_availability == null)
                    {
                        return null;
                    }
                    // Both counts at zero give red and any positive count gives green. A case such
                    // as New 0 with Used -1 matches neither check and returns no icon.
                    if (_availability.NewQuantity == 0 && _availability.UsedQuantity == 0)
                    {
                        return StaticImageResource.RedLight;
                    }
                    if (_availability.NewQuantity > 0 || _availability.UsedQuantity > 0)
                    {
                        return StaticImageResource.GreenLight;
                    }
                    return null;
                case InventorySystemType.Jalrolio:
                    if (_availability == null)
                    {
                        return null;
                    }
                    // An unknown quantity shows a warning icon rather than red or green. A
                    // negative quantity falls through every check and returns no icon.
                    if (_availability.Quantity == null)
                    {
                        return StaticImageResource.WarningCircle;
                    }
                    if (_availability.Quantity == 0)
                    {
                        return StaticImageResource.RedLight;
                    }
                    if (_availability.Quantity > 0)
                    {
                        return StaticImageResource.GreenLight;
                    }
                    return null;
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Order number
    /// </summary>
    public string OrderNumber { get; }
    public string ItemNumber { get; }

    /// <summary>
    /// Null when there is no record.
    /// </summary>
    public string Location => _availability?.Location;

    public string Availability => GetAvailabilityString();

    private string GetAvailabilityString()
    {
        if (_availability == null)
        {
            return null;
        }

        string part1 = null;
        switch (_inventorySystemType)
        {
            case InventorySystemType.MiviNoriMachining:
                // Only both counts being exactly zero reads as not available, which matches the
                // red icon.
                part1 = _availability.NewQuantity == 0 && _availability.UsedQuantity == 0 ?
                                    Common.ClientLocalizableResources.Resource.NotAvailable :
                                    Common.ClientLocalizableResources.Resource.Available;

                // Produces three lines: the status followed by a colon, the location label and
                // value, then the new and used counts with days of supply. For example, New 2 with
                // Used 0 gives the Available text on the first line and "2" and "0" beside the
                // localized new and used words on the third.
                return $"{part1}:{System.Environment.NewLine}" +
                    $"{Common.ClientLocalizableResources.Resource.Location}: {Location}{System.Environment.NewLine}" +
                    $"{_availability.NewQuantity} {Common.ClientLocalizableResources.Resource.New}, {_availability.UsedQuantity} {Common.ClientLocalizableResources.Resource.Used}; {Common.ClientLocalizableResources.Resource.DaysSupply}: {_availability.DaysSupply}";

            case InventorySystemType.Jalrolio:
                // Only an exact zero reads as not available, so a null quantity is reported as
                // Available.
                part1 = _availability.Quantity == 0 ?
                                    Common.ClientLocalizableResources.Resource.NotAvailable :
                                    Common.ClientLocalizableResources.Resource.Available;

                // A known quantity follows on the same line; for example, Quantity 5 gives the
                // Available text followed by ": 5". A null quantity puts the no-quantity text on a
                // new line after the colon.
                return $"{part1}: {_availability.Quantity?.ToString() ?? System.Environment.NewLine + Common.ClientLocalizableResources.Resource.NoQuantityInformation}";
            default:
                return null;
        }
    }
}
}
