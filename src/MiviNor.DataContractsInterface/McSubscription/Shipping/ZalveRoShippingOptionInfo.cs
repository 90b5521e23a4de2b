/*
 * Interface with no members; implementers need provide nothing at all.
 */
namespace MiviNor.DataContractsInterface.McSubscription.Shipping
{
    public interface ZalveRoShippingOptionInfo
    {
    }
}
