/*
 * Serializable name-value pair for one tool parameter, together with the author of that value.
 */
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.CustomSolution
{
    [DataContract(Namespace = "MiviNor.DataContracts.CustomSolution")]
    public partial class CustomToolVcDataInfo : DataContractsInterface.CustomSolution.ICustomToolVcDataInfo
    {
        [DataMember]
        public string ToolParameterName { get; set; }

        [DataMember]
        public string ToolParameterValue { get; set; }

        [DataMember]
        public string Author { get; set; }
    }
}
