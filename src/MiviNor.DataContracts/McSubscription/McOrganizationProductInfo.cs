/*
 * Concrete organization product with a long OrganizationProductId and an end time.
 * ClientMcOrganizationProductInfo registers it as a KnownType.
 */
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.Enumerations.Subscr;
using System;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;

namespace MiviNor.DataContracts.McSubscription
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    public class McOrganizationProductInfo : ZalveRoOrganizationProductInfo
    {
        [DataMember]
        public long OrganizationProductId { get; set; }

        /// <summary>
        /// Non-nullable, so a missing value deserializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime EndUtc { get; set; }
    }
}
