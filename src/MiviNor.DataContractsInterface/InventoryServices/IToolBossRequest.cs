/*
 * Request carrying a query context, an auth token, an inventory system id and a user inventory id.
 */
namespace MiviNor.DataContractsInterface.InventoryServices
{
    public interface IToolBossRequest
    {
        IQueryContextFields QueryContext { get; }
        string AuthToken { get; }
        int InventorySystemId { get; }
        int UserInventoryId { get; }
    }
}
