/*
 * Combines a list of user privileges with an organization product's id and end time.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.McSubscription
{
    public interface IClientMcOrganizationProductInfo
    {
        IList<IUserPrivilege> UserPrivileges { get; }
        ZalveRoOrganizationProductInfo McOrganizationProductInfo { get; }
    }
}
