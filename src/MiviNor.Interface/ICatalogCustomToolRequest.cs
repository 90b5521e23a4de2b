/*
 * A custom tool request based on a catalog tool. It adds the base tool's object id and order
 * number, a leaf parent node id, and a settable single quantity.
 */
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations;
using MiviNor.Enumerations.User;
using MiviNor.Interface.Provider;

namespace MiviNor.Interface
{
    public interface ICatalogCustomToolRequest: ICustomToolRequest
    {
        long BaseToolObjectId { get; }
        string BaseToolOrderNumber { get; }
        long LeafParentNodeId { get; }

        int Quantity { get; set; }
    }
}
