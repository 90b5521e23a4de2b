/*
 * Holds a set of user-level and customer-level purchasing accounts as two separately typed lists.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.PurchasingAccount
{
    public interface IPurchasingAccounts
    {
        List<IJaldetiaUserAccountInfo> JaldetiaUserAccounts { get; }
        List<IJaldetiaCustomerAccountInfo> JaldetiaCustomerAccounts { get; }
    }
}
