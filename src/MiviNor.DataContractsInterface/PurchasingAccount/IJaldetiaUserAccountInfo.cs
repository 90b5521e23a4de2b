/*
 * Adds a validity flag, an internal flag and a default sales organization to the shared purchasing
 * account fields for a user-level account.
 */
namespace MiviNor.DataContractsInterface.PurchasingAccount
{
    public interface IJaldetiaUserAccountInfo : IPurchasingAccountInfo
    {
        bool? IsValid { get; }
        bool IsInternal { get; }
        string DefaultSalesOrg { get; }
    }
}
