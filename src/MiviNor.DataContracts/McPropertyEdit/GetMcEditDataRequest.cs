/*
 * Request contract asking for edit data for the listed order numbers within a query context.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using System.Collections.Generic;

namespace MiviNor.DataContracts.McPropertyEdit
{
    [DataContract(Namespace = "MiviNor.DataContracts.McPropertyEdit")]
    [KnownType(typeof(QueryContextFields))]
    public class GetMcEditDataRequest
    {
        /// <summary>
        /// This member is typed as an interface, so it deserializes only because the class
        /// registers QueryContextFields as a known type.
        /// </summary>
        [DataMember]
        public IQueryContextFields QueryContext { get; set; }

        [DataMember]
        public List<string> OrderNumbers { get; set; }
    }
}
