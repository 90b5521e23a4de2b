/*
 * Empty request interface; it carries no members to implement.
 */
namespace MiviNor.DataContractsInterface.InventoryServices
{
    public interface ILocalAvailabilityRequest
    {
    }
}
