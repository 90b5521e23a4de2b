/*
 * Adds OrganizationProductId to McSubscriptionInfo and registers McProductInfo as a known type for
 * its serializer.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.McSubscription;

namespace MiviNor.DataContracts.McSubscription
{
    [KnownType(typeof(McProductInfo))]
    public partial class McSubscriptionInfo
    {
        [DataMember]
        public long OrganizationProductId { get; set; }
    }
}
