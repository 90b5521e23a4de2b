/*
 * Pairs the caller's query context with the object ids whose customer part numbers are to be
 * shown.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class GetCustomerPartNumbersForDisplayOnlyRequest
    {
        [DataMember]
        public QueryContextFields QueryContext { get; set; }

        [DataMember]
        public List<long> ObjectIds { get; set; }
    }
}
