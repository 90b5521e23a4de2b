/*
 * Product request record with an integer request id, a Status value and a request date.
 */
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.Enumerations.Subscr;
using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    public class McProductRequestInfo : ZalveRoProductRequestInfo
    {
        [DataMember]
        public int OrganizationProductRequestId { get; set; }

        [DataMember]
        public Status Status { get; set; }

        [DataMember]
        public DateTime RequestDate { get; set; }
    }
}
