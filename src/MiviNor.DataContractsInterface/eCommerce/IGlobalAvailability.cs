/*
 * Availability of an item at one location; the quantity is held as a string and the location
 * carries an image id.
 */
namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface IGlobalAvailability
    {
        bool IsAvailable { get; }
        string LocationCode { get; }
        string Location { get; }
        string Message { get; }
        bool IsPreferred { get; }
        string Quantity { get; }
        int LocationImageId { get; }
    }
}
