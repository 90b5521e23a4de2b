/*
 * Extends the shared purchasing account contract with customer ship-to, sold-to and sales
 * organization codes, settable display names for both codes, and the users linked to the account.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.PurchasingAccount
{
    public interface IJaldetiaCustomerAccountInfo : IPurchasingAccountInfo
    {
        string ShipTo { get; }
        string SoldTo { get; }
        string SalesOrg { get; }
        string ShipToName { get; set; }
        string SoldToName { get; set; }
        bool? IsValid { get; }

        List<IJaldetiaUserInfo> JaldetiaUserInfos { get; }
    }
}
