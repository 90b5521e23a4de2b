/*
 * Adds a configuration data document id and a single quantity, alongside the Quantities list, to
 * the custom tool request.
 */
using System.Runtime.Serialization;
using MiviNor.DataContracts.eCommerce;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts.CustomSolution
{
    public partial class CustomToolRequestContext
    {

        [DataMember]
        public int ConfigurationDataDocId { get; set; }

        [DataMember]
        public int Quantity { get; set; }
    }
}
