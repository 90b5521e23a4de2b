/*
 * Client view of an organization product together with the user privileges attached to it.
 */
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.McSubscription;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    [KnownType(typeof(UserPrivilege))]
    [KnownType(typeof(McOrganizationProductInfo))]
    public class ClientMcOrganizationProductInfo : IClientMcOrganizationProductInfo
    {
        /// <summary>
        /// Elements deserialize as UserPrivilege, the KnownType listed for this interface-typed
        /// list.
        /// </summary>
        [DataMember]
        public IList<IUserPrivilege> UserPrivileges { get; set; }

        /// <summary>
        /// Declared as ZalveRoOrganizationProductInfo. McOrganizationProductInfo is the concrete
        /// type registered for it through KnownType.
        /// </summary>
        [DataMember]
        public ZalveRoOrganizationProductInfo McOrganizationProductInfo { get; set; }
    }
}
