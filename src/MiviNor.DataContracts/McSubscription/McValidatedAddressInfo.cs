/*
 * Result of validating an address: the validated AddressCoreInfo, an AddressStatus, and messages
 * grouped by AppMessageType.
 */
using MiviNor.DataContracts.eCommerce;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    public class McValidatedAddressInfo
    {
        [DataMember]
        public AddressCoreInfo ValidatedAddress { get; set; }

        /// <summary>
        /// Enumerations.Constants is a relative name, resolved against the enclosing MiviNor
        /// namespace.
        /// </summary>
        [DataMember]
        public Enumerations.Constants.AddressStatus Status { get; set; }

        [DataMember]
        public Dictionary<Enumerations.Constants.AppMessageType, List<string>> WarningsAndErros { get; set; }
    }

}
