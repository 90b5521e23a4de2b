/*
 * Common read-only fields that both the user-level and customer-level account contracts inherit:
 * id, account type, name, default flag, restricted brands and editing status.
 */
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.Enum;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.PurchasingAccount
{
    public interface IPurchasingAccountInfo
    {
        int Id { get; }
        PurchasingAccountType Type { get; }
        string Name { get; }
        bool IsDefault { get; }
        List<Brand> RestrictedToBrands { get; }
        bool IsUserInputComplete { get; }
        bool IsEditable { get; }
    }
}
