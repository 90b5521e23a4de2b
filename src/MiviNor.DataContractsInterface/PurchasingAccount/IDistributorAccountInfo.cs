/*
 * Adds read-only distributor email, customer code and description to purchasing account info.
 */
namespace MiviNor.DataContractsInterface.PurchasingAccount
{
    public interface IDistributorAccountInfo : IPurchasingAccountInfo
    {
        string DistributorEmailAddress { get; }
        string CustomerCode { get; }
        string Description { get; }
    }
}
