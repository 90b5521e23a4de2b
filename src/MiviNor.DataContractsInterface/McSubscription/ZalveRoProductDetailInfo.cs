/*
 * Product info plus flags for validation, payment update and whether the product can be requested.
 */
namespace MiviNor.DataContractsInterface.McSubscription
{
    public interface ZalveRoProductDetailInfo : ZalveRoProductInfo
    {
        bool RequiresValidation { get; }
        bool PaymentUpdate { get; }
        bool CanRequest { get; }
    }
}
